/*
 * Links company and contact items to each other with a COMPANY relation.
 * CreateCompanyRelationToContact first looks in the opposite folder for an item whose
 * Server_PohodaId equals this item's own ServerPohodaId. If none is found, it reads the single
 * Contacts.Company mapping to learn which source column holds the partner's Pohoda id, and
 * searches by that value. A match becomes a UniqueRelation that is added to the inherited
 * relationsToCreate list instead of being stored at once. The constructors only forward their
 * arguments to the base class.
 */
using jalsaRen.Core.Api.Pohoda.Constants;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using System;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
	/// <summary>
	/// Derived types pass the folder name, and CreateCompanyRelationToContact works only when it is
	/// Companies or Contacts.
	/// </summary>
	internal abstract class CompaniesAndContactsOutlookItemBase : SynchronizationOulookItemBase
	{
		protected CompaniesAndContactsOutlookItemBase(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager,
            Guid itemGuid, string folderName, PohodaLocalization pohodaLocalization, DataRow sourceData = null)
            : base(itemStore, enumerationsManager, itemGuid, folderName, pohodaLocalization, sourceData)
        {
        }

        protected CompaniesAndContactsOutlookItemBase(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager,
            string folderName, PohodaLocalization pohodaLocalization, DataRow sourceData = null) 
            : base(itemStore, enumerationsManager, folderName, pohodaLocalization, sourceData)
        {
        }

        protected CompaniesAndContactsOutlookItemBase(IClientVersionAwareItemStore itemStore, string folderName)
            : base(itemStore, folderName)
        {
        }

        /// <summary>
        /// Returns without adding anything when there is no mapping, the mapped source value is
        /// null, or no partner item exists. It throws InvalidOperationException for any other
        /// folder or for more than one Contacts.Company mapping.
        /// </summary>
        protected void CreateCompanyRelationToContact()
        {
			string searchedFolderName;

			// The partner is searched in the opposite folder: a company looks among contacts, a
			// contact among companies.
			switch (FolderName)
			{
				case FolderNameConstants.Companies:
					searchedFolderName = FolderNameConstants.Contacts;
					break;

				case FolderNameConstants.Contacts:
					searchedFolderName = FolderNameConstants.Companies;
					break;

				default:
					throw new InvalidOperationException(string.Format("FolderName of this instance should be {0} or {1}", FolderNameConstants.Contacts, FolderNameConstants.Companies));
			}

			var parameters = new DbQueryParameter("@PohodaID", this.GetInteger(ColumnNameConstants.ServerPohodaId)).ConvertToArray();

			// If several items share the id, the first one returned is used.
			var companyOutlookItemIdentificator = ItemStore.SearchItemsIdentifiers("Server_PohodaId = @PohodaID", searchedFolderName, parameters).FirstOrDefault();

			if (companyOutlookItemIdentificator == null)
			{
				parameters = new[]
                {
					new DbQueryParameter("@SynchronizationObjectName", "Contacts"),
					new DbQueryParameter("@Field", "Contacts.Company")
				};

				// The lookup uses the Contacts object and Contacts.Company field whichever folder
				// this item belongs to.
				var mappings = ItemStore.SearchItems("SynchronizationObjectName = @SynchronizationObjectName AND Field = @Field", FolderNameConstants.Mappings, parameters);

				if (mappings.IsEmpty())
					return;

				if (mappings.Length > 1)
					throw new InvalidOperationException("There should be only one mapping with Field = 'Contacts.Company'");

				var field = mappings.First().GetString(ColumnNameConstants.MappedField);
				// The mapping's MappedField names the source column, and that column's normalized
				// value is the partner's Pohoda id.
				var pohodaId = SourceData.GetColumnValueNormalized(field);

				if (pohodaId == null)
					return;

				parameters = new DbQueryParameter("@PohodaID", pohodaId).ConvertToArray();

				var companyOutlookItemIdentificators = ItemStore.SearchItemsIdentifiers("Server_PohodaId = @PohodaID", searchedFolderName, parameters);

				if (companyOutlookItemIdentificators.IsEmpty())
					return;

				companyOutlookItemIdentificator = companyOutlookItemIdentificators.First();
			}

			UniqueRelation uniqueRelation;

			// In both cases the contact comes first and the company second. For example, a company
			// that finds contact C builds (C, this, Contacts, Companies).
			switch (searchedFolderName)
			{
				case FolderNameConstants.Contacts:
					uniqueRelation = new UniqueRelation(companyOutlookItemIdentificator.ItemGuid, ItemGuid,
						companyOutlookItemIdentificator.FolderName, FolderName, ItemStore.UserGuid,
						jalsaRen.Core.Constants.RelationTypes.COMPANY);
					break;

				case FolderNameConstants.Companies:
					uniqueRelation = new UniqueRelation(ItemGuid, companyOutlookItemIdentificator.ItemGuid,
						FolderName, companyOutlookItemIdentificator.FolderName, ItemStore.UserGuid,
						jalsaRen.Core.Constants.RelationTypes.COMPANY);
					break;

				default:
					// searchedFolderName is only ever set to Contacts or Companies above, so this
					// branch is not reached.
					throw new NotImplementedException();
			}

			// The relation is queued with the others this item will create.
			relationsToCreate.Add(uniqueRelation);
		}
    }
}
