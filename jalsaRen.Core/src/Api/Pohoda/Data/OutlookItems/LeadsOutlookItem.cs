/*
 * Declares the synchronization item for the Leads folder. Its extra synchronization fields are two
 * relation fields that link a lead to a customer in Companies and a contact person in Contacts.
 * Everything else is left to the shared base class: both constructors only fix the folder name,
 * and the property only returns the fixed field map.
 */
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Constants;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
	/// <summary>
	/// Lead record whose customer and contact person become relations to Companies and Contacts.
	/// </summary>
	internal class LeadsOutlookItem : SynchronizationOulookItemBase
	{
        /// <summary>
        /// Both relations match on Server_PohodaId; a missing company or contact leaves the
        /// relation null instead of failing the lead.
        /// </summary>
        private readonly Dictionary<string, ISynchronizationField> synchronizationFields = new Dictionary<string, ISynchronizationField>
        {
            {
                ColumnNameConstants.Customer, new RelationField(
                    ColumnNameConstants.Customer,
                    FolderNameConstants.Companies,
                    jalsaRen.Core.Constants.RelationTypes.CUSTOMER,
                    ColumnNameConstants.ServerPohodaId, ReferencedValueMissingHandlingType.AssignNullValue, null)
            },

            {
                ColumnNameConstants.ContactPerson, new RelationField(
                    ColumnNameConstants.ContactPerson,
                    FolderNameConstants.Contacts,
                    jalsaRen.Core.Constants.RelationTypes.CONTACTPERSON,
                    ColumnNameConstants.ServerPohodaId, ReferencedValueMissingHandlingType.AssignNullValue, null)
            },
        };

        /// <summary>
        /// Builds a lead from an accounting source row under a given item guid; the folder is
        /// always Leads, whatever the caller holds.
        /// </summary>
        public LeadsOutlookItem(
            IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid,
            PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager,
                itemGuid, FolderNameConstants.Leads, pohodaLocalization, sourceData)
        {
        }

        /// <summary>
        /// Takes only the store, so no source row, enumerations manager or localization reaches the
        /// base class; the folder is still Leads.
        /// </summary>
        public LeadsOutlookItem(IClientVersionAwareItemStore itemStore)
            : base(itemStore, FolderNameConstants.Leads)
        {
        }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields
        {
            // Returns the same dictionary instance on every read, so anything a caller adds or
            // removes changes the fields this lead uses later.
            get { return synchronizationFields; }
        }

        /// <summary>
        /// Not supported for leads; any caller reaching this throws.
        /// </summary>
        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            throw new NotImplementedException();
        }
	}
}
