/*
 * Converts a mail item into contacts inside a client-versioned ImportFromOutlook call and a
 * repeated transaction, then opens the results for the user. The base class does the creation and
 * supplies duplicatedContacts, while this override adds the transaction wrapping and the follow-up
 * windows and prompts.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Helpers.ConvertTo;
using jalsaRen.Core.Interfaces.Office;

namespace jalsaRen.Core.OutlookStub.Helpers
{
	/// <summary>
	/// Provides the logic to convert mail item into a contact.
	/// </summary>
	/// <seealso cref="jalsaRen.Core.Helpers.ConvertTo.ConvertToContactHelper" />
	/// <seealso cref="jalsaRen.Core.Helpers.ConvertTo.ConvertEmailHelperBase" />
	internal class DesktopConvertToContactHelper : ConvertToContactHelper
	{
		readonly IUserLicenseLocalItemStore itemStore = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="DesktopConvertToContactHelper" /> class.
		/// </summary>
		/// <param name="itemStore">The item store to edit data.</param>
		/// <param name="permissionsManager">The permissions manager to check the user permissions.</param>
		public DesktopConvertToContactHelper(IUserLicenseLocalItemStore itemStore, PermissionsManager permissionsManager) : base(itemStore, permissionsManager)
		{
			this.itemStore = itemStore;
		}

		protected override bool TryCreateItems(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> convertedItems)
		{
			IEnumerable<ItemIdentificator> createdContacts = null;
			bool transactionResult = false;

			// transactionResult and createdContacts are written inside the lambdas and read once
			// this call has returned.
			this.itemStore.ExecuteWithClientVersion("ImportFromOutlook", (itemStore) =>
			{
				transactionResult = new TransactionRepeater(itemStore).RunInTransaction(() => base.TryCreateItems(mailItem, mailGuid, out createdContacts), false);
			});

			convertedItems = createdContacts;

			if (transactionResult)
			{
				// Created and duplicate contacts are counted together, so 3 created and 2
				// duplicates give 5. Above MaximumItemsToProcessWithoutConfirmation, the user is
				// asked before any window opens.
				var itemCount = (createdContacts?.Count() ?? 0) + duplicatedContacts.Count();

				if (itemCount > ApplicationSettings.MaximumItemsToProcessWithoutConfirmation)
				{
					var httpResult = MessageBoxHelper.Ask(string.Format(GetResourceString("MORE_ITEMS_OPEN"), itemCount), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

					// Declining still returns the transaction result, because the contacts already
					// exist; only the windows are skipped.
					if (httpResult != System.Windows.Forms.DialogResult.Yes)
					{
						return transactionResult;
					}
				}

				if (!createdContacts.IsEmpty())
				{
					createdContacts.ForEach(contact => WindowManager.OpenWindow(contact, true));					
				}

				// Each duplicate gets its own prompt showing its Value and opens by its Key. The
				// first answer other than Yes stops the loop and leaves later duplicates unopened.
				foreach (var contact in duplicatedContacts)
				{
					if (MessageBoxHelper.Ask(string.Format(GetResourceString("Duplicate_Contact_Warning"), contact.Value), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != System.Windows.Forms.DialogResult.Yes)
					{
						return transactionResult;
					}

					WindowManager.OpenWindow(LocalItemFolderNames.Contacts, contact.Key, null);
				}
			}

			return transactionResult;
		}

		string GetResourceString(string resourceKey)
		{
			return CachedResourceManager.Instance.GetResourceString(resourceKey);
		}
	}
}
