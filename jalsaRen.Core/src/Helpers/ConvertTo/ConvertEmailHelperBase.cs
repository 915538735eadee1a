using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces.Office;

namespace jalsaRen.Core.Helpers.ConvertTo
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;
	/// <summary>
	/// Base for turning an e-mail into items of one folder and linking them to the mail, to
	/// categories, to projects, to contacts and to companies.
	/// </summary>
	public abstract class ConvertEmailHelperBase
	{		
		protected readonly Interfaces.IItemStore itemStore;
		protected readonly RelationsManager relationManager;
		protected readonly Data.PermissionsManager permissionsManager;

		public ConvertEmailHelperBase(Interfaces.IItemStore itemStore, Data.PermissionsManager permissionsManager)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException(nameof(itemStore));
			}

			if (permissionsManager == null)
			{
				throw new ArgumentNullException(nameof(permissionsManager));
			}

			this.itemStore = itemStore;
			this.permissionsManager = permissionsManager;

			relationManager = new RelationsManager(this.itemStore);
		}
		
		/// <summary>
		/// Gets the folder name of the item type this helper converts email to.
		/// </summary>
		protected abstract string ConvertToFolderName { get; }

		/// <summary>
		/// Returns <see langword="true"/> when an email converted to this item type should be checked regarding gdpr email address block list.
		/// </summary>
		public abstract bool IsGdprRelevant { get; }

		/// <summary>
		/// Creates items of the item type this helper converts email to and fills out with data provided from given mail item.
		/// </summary>
		/// <param name="mailItem">The mail item to get the data from.</param>
		/// <param name="mailGuid">Guid of the email item. When null then the email item GUID is retrieved via <see cref="Core.Interfaces.Office.IOfficeMailItem.GetMailItemGuid()"/> method.</param>
		/// <param name="convertedItems">When this method returns, contains the converted item identificators; otherwise, <see langword="null"/>.</param>
		/// <returns><see langword="true"/> when items of the item type this helper converts email to were successfully created; otherwise, <see langword="false"/>.</returns>
		protected abstract bool TryCreateItems(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> convertedItems);

		/// <summary>
		/// Gets duplicated items of the item type this helper converts email to.
		/// </summary>
		protected virtual IEnumerable<ItemIdentificator> DuplicatedItems => null;

		/// <summary>
		/// Prepares and runs converting email to the item type this helper converts email to. Moreover, it updates the email item SourceItemId field with Guid of the converted item.
		/// </summary>
		/// <param name="mailItem">The mail item to get the data from.</param>
		/// <param name="mailGuid">Guid of the email item. When null then the email item GUID is retrieved via <see cref="Core.Interfaces.Office.IOfficeMailItem.GetMailItemGuid()"/> method.</param>
		/// <param name="convertedItems">When this method returns, contains the converted item identificators; otherwise, <see langword="null"/>.</param>
		/// <param name="existingItems">When this method returns, contains the existing item identificators; otherwise, <see langword="null"/>.</param>
		/// <returns><see langword="true"/> when the email item has been successfully converted; otherwise, <see langword="false"/>.</returns>
		public bool ConvertEmail(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> convertedItems, out IEnumerable<ItemIdentificator> existingItems)
		{
			if (mailItem == null)
			{
				throw new ArgumentNullException(nameof(mailItem));
			}

			// When the mail should not be converted, existingItems comes from the check itself and
			// convertedItems is null.
			if (!ShouldEmailBeConverted(mailGuid, ConvertToFolderName, out existingItems))
			{
				convertedItems = null;
				return false;
			}

			// When conversion goes ahead, the existing items are replaced by the duplicates the
			// derived class reports, which are null by default.
			existingItems = DuplicatedItems;

			return TryCreateItems(mailItem, mailGuid, out convertedItems);
		}

		protected virtual bool ShouldEmailBeConverted(Guid mailGuid, string folderName, out IEnumerable<ItemIdentificator> existingItems)
		{
			existingItems = null;
			return true;
		}

		/// <summary>
		/// Defines relation between email and related item.
		/// </summary>
		/// <param name="emailGuid">Email item guid.</param>
		/// <param name="relatedItemGuid">Current converting item guid.</param>
		protected void CreateEmailGeneralRelation(Guid emailGuid, Guid relatedItemGuid, string relatedFolder)
		{
			var relation = new Relation(relatedItemGuid, emailGuid, relatedFolder, "Emails",
				permissionsManager.UserGuid, "GENERAL");

			relation.SaveRelation(itemStore);
		}

		/// <summary>
		/// Creates item Outlook Category relations to Outlook categories from email item, if such exist.
		/// </summary>
		/// <param name="mailItem">Mail item to get categories from.</param>
		/// <param name="outlookItemIdentificator">The new item, which should get category relation.</param>
		protected void CreateCategoriesRelations(IOfficeMailItem mailItem, ItemIdentificator outlookItemIdentificator)
		{
			var outlookCategories = mailItem.GetCategoriesList();
			if (outlookCategories.IsEmpty())
			{
				return; 
			}

			var categoriesManager = new CategoriesManager(itemStore, permissionsManager);
			categoriesManager.CreateCategoriesRelations(outlookItemIdentificator, outlookCategories.ToArray(), true, false);
		}

		/// <summary>
		/// Checks for outlook project relation to email item and creates a SUPERIOR relation between item methods parameter and found outlook project.
		/// </summary>
		/// <param name="itemIdentificator">A superior item to SUPERIOR relation</param>
		/// <param name="mailItemGuid">Email item guid.</param>
		protected void CreateRelationByEmailOutlookProjectRelation(ItemIdentificator itemIdentificator,
			Guid mailItemGuid, string relationType = "SUPERIORITEM")
		{
			// Nothing is linked unless the mail has exactly one project relation that can be
			// resolved.
			var relatedProject = relationManager.GetSingleRelatedItemIdentificator(mailItemGuid, "OUTLOOKPROJECT");
			if (relatedProject == null)
			{
				return;
			}

			var relation = new Relation(itemIdentificator, relatedProject, itemStore.UserGuid, relationType);
			relation.SaveRelation(itemStore);
		}

		/// <summary>
		/// Creates relations to contact (if only one exists) for given item identifier.
		/// </summary>
		/// <param name="item">Target item</param>
		/// <param name="mailItem">Email item</param>
		/// <remarks>
		/// If more than one contact is installed with given email 
		/// a <see cref="Relation.RELATION_GENERAL_ID"/> is used for creation of relations.
		/// </remarks>
		protected void CreateContactsCompaniesRelationsByEmail(ItemIdentificator item, IOfficeMailItem mailItem)
		{
			// The address is the sender's, or the first To recipient when the current user sent
			// the mail; nothing is linked if there are no To recipients.
			var addressItem = GetContactPersonAddressItem(mailItem);
			if (addressItem == null)
			{
				return;
			}

			var emailAddress = addressItem.SmtpAddress;

			var contactsHelper = new ContactsHelper(itemStore);
			Guid[] contactsGuids = contactsHelper.GetContactsByEmail(new[] {emailAddress});

			if (contactsGuids.IsEmpty())
			{
				return;
			}

			// The first contact found gets the CONTACT relation; any others get GENERAL relations
			// only.
			CreateRelation(item.ItemGuid, item.FolderName, contactsGuids.First(), "Contacts", "CONTACT");

			const string COLUMN_COMPANY_GUID = "ItemGUID2";

			if (contactsGuids != null && contactsGuids.Length > 1)
			{
				for (var i = 1; i < contactsGuids.Length; i++)
				{
					CreateRelation(item.ItemGuid, item.FolderName, contactsGuids[i], relationType: "GENERAL");
				}
			}

			var columnsToSelect = new[] { COLUMN_COMPANY_GUID };

			// for multiple contacts found we consider in order to create relation to COMPANY, all contacts must have parent company and it must be the same
			var searchCondition = string.Format("ItemGUID1 IN ('{0}') AND ObjectTypeID1 = @ContactsObjectTypeID AND ObjectTypeID2 = @CompaniesObjectTypeID AND RelationTypeID = {1} AND ItemState <> {2}",
				string.Join("', '", contactsGuids), 13, (short)ItemState.isRemoved);

			var parameters = new[] 
			{
				new DbQueryParameter("@ContactsObjectTypeID", ObjectTypeItem.ObjectTypeId(itemStore, "Contacts")),
				new DbQueryParameter("@CompaniesObjectTypeID", ObjectTypeItem.ObjectTypeId(itemStore, "Companies")) 
			};

			var dataSet = itemStore.SearchItemsIntoDataSet(searchCondition, "Relations", parameters, null, columnsToSelect);
			if (!dataSet.DataSetHasData())
			{
				return;
			}

			// A company link is made only when every matching relation points to one and the same
			// company.
			var companiesGuids = dataSet.GetNullable<Guid>(COLUMN_COMPANY_GUID).Distinct().ToArray();
			if (companiesGuids.Length == 1)
			{
				// A null company guid is a single distinct value too, so it has to be checked
				// before use.
				if (companiesGuids.First() != null)
				{
					CreateRelation(item.ItemGuid, item.FolderName, companiesGuids.First().Value, "Companies", "COMPANY");
				}
			}
		}

		/// <summary>
		/// Creates relations to users for given item identifier.
		/// </summary>
		/// <param name="item">Target item</param>
		/// <param name="mailItem">Email item</param>
		protected void CreateUsersRelationsByEmail(ItemIdentificator item, IOfficeMailItem mailItem)
		{
			var addressItem = GetContactPersonAddressItem(mailItem);
			if (addressItem == null)
			{
				return;
			}

			var emailAddress = addressItem.SmtpAddress;

			var parameters = new DbQueryParameter("@Email1Address", emailAddress).ConvertToArray();
			foreach (var user in itemStore.SearchItemsIdentifiers("Email1Address = @Email1Address", "Users", parameters))
			{
				// Here the user is the owning side of the relation and the converted item is the
				// related side.
				CreateRelation(user.ItemGuid, "Users", item.ItemGuid, item.FolderName);
			}
		}

		/// <summary>
		/// Gets the <see cref="AddressItem"/> of the contact.
		/// </summary>
		/// <param name="mailItem">The mail item.</param>
		/// <returns>The <see cref="Core.Data.AddressItem"/> of mail item sender or  mail item receipt, if the current user email is the mail item sender.</returns>
		protected AddressItem GetContactPersonAddressItem(IOfficeMailItem mailItem)
		{
			return mailItem.IsCurrentUserEmailSender()
				? mailItem.GetRecipientsAddressItems(RecipientType.To).FirstOrDefault()
				: new AddressItem(mailItem.SenderAddress, mailItem.SenderEmailAddress, mailItem.SenderName);
		}

		protected OutlookItem GetCompanyByEmail(string emailAddress)
		{
			var parameters = new[]
			{
				new DbQueryParameter("@ContactEmailAddress", emailAddress)
			};

			// A company whose Email matches exactly comes first, before trying the company name
			// taken from the address.
			var items = itemStore.SearchItems($"Email = @ContactEmailAddress AND ItemState <> {(short)ItemState.isRemoved}", "Companies", parameters);

			if (!items.IsEmpty())
			{
				return items.First();
			}

			// find existing company by domain
			var companyName = NamingStandards.GetCompanyNameFromEmail(emailAddress);

			parameters = new[]
			{
				new DbQueryParameter("@CustomerName", companyName)
			};

			items = itemStore.SearchItems($"CompanyName = @CustomerName AND ItemState <> {(short)ItemState.isRemoved}", "Companies", parameters);

			// With several matches the first one returned by the store is used.
			return items.IsEmpty() ? null : items.First();
		}

		private void CreateRelation(Guid itemGuid, string itemFolderName, Guid relatedItemIdentifier, string relatedItemFolderName = "Contacts",
			string relationType = "GENERAL")
		{
			// A UniqueRelation is used so that calling this again for the same pair does not add a
			// duplicate link.
			var relation = new UniqueRelation(itemGuid, relatedItemIdentifier, itemFolderName, relatedItemFolderName, itemStore.UserGuid, relationType);
			relation.SaveRelation(itemStore);
		}
	}
}
