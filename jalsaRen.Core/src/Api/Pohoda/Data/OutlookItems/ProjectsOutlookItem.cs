/*
 * Synchronizes project items in the Projects folder. It adds three relation fields: a superior
 * project, a customer company and a contact person. The field set is built lazily on first access,
 * because the superior-project field needs a mapping lookup in the item store. The static
 * GetCisloZakMappedField finds the Pohoda-to-Outlook Projects mapping whose MappedField is Cislo.
 * It returns that mapping's Field, either as is or resolved for a given folder.
 */
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Constants;
using IItemStore = jalsaRen.Core.Interfaces.IItemStore;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
	internal class ProjectsOutlookItem : SynchronizationOulookItemBase
	{
        /// <summary>
        /// Stays null until AdditionalSynchronizationFields is first read.
        /// </summary>
        private Dictionary<string, ISynchronizationField> synchronizationFields;

        public ProjectsOutlookItem(
            IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid,
            PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager,
                itemGuid, FolderNameConstants.Projects, pohodaLocalization, sourceData)
        {
        }

        public ProjectsOutlookItem(IClientVersionAwareItemStore itemStore)
            : base(itemStore, FolderNameConstants.Projects)
        {
        }

        /// <summary>
        /// Returns null when no matching mapping exists, and uses the first row when several match.
        /// With a null or empty folderName it returns the raw Field value. Otherwise it returns the
        /// mapped field that SynchronizationHelper.GetFieldIdentificators produces for that folder.
        /// </summary>
        internal static string GetCisloZakMappedField(IItemStore itemStore, string folderName = null)
        {
            // The enum value is cast to int and written into the filter text, so it is compared as
            // a number.
            string whereClause = string.Format("SynchronizationType = {0} AND SynchronizationObjectName = 'Projects' AND MappedField = 'Cislo'", (int)jalsaRen.Core.Api.Pohoda.Enumerations.SynchronizationType.PohodaToOutlook);
            // Only the Field column is fetched, since that is all that is read back.
            var dataSet = itemStore.SearchItemsIntoDataSet(whereClause, FolderNameConstants.Mappings, null, null, new[] { ColumnNameConstants.Field });

            if (!dataSet.DataSetHasData())
            {
                return null;
            }

            string field = dataSet.GetFirstRow().GetString(ColumnNameConstants.Field);

            if (string.IsNullOrEmpty(folderName))
            {
                return field;
            }

            string mappedField;
            SynchronizationHelper.GetFieldIdentificators(field, folderName, out mappedField);
            return mappedField;
        }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields
        {
            // Built once for each instance. Later reads return the cached dictionary without
            // querying the mappings again.
            get { return synchronizationFields ?? (synchronizationFields = CreateSynchronizationFields()); }
        }

        private Dictionary<string, ISynchronizationField> CreateSynchronizationFields()
        {
            return new Dictionary<string, ISynchronizationField>
            {
                {
                    ColumnNameConstants.SuperiorItem, new RelationField(ColumnNameConstants.SuperiorItem,
                        FolderNameConstants.Projects, "CART",
                        GetCisloZakMappedField(ItemStore, FolderNameConstants.Projects),
                        ReferencedValueMissingHandlingType.AssignNullValue, null)
                },

                {
                    ColumnNameConstants.Customer, new RelationField(
                        ColumnNameConstants.Customer,
                        FolderNameConstants.Companies,
                        jalsaRen.Core.Constants.RelationTypes.CUSTOMER,
                        ColumnNameConstants.ServerPohodaId,
                        ReferencedValueMissingHandlingType.AssignNullValue, null)
                },

                {
                    ColumnNameConstants.ContactPerson, new RelationField(
                        ColumnNameConstants.ContactPerson,
                        FolderNameConstants.Contacts,
                        jalsaRen.Core.Constants.RelationTypes.CONTACTPERSON,
                        ColumnNameConstants.ServerPohodaId,
                        ReferencedValueMissingHandlingType.AssignNullValue, null)
                }
            };
        }

        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            throw new NotImplementedException();
        }
	}
}
