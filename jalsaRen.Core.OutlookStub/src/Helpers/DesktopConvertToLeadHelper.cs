/*
 * Converts a mail item into a lead inside a client-versioned ImportFromOutlook call and a repeated
 * transaction, then opens the new lead. When the mail is already linked to existing items, the
 * user is asked first whether to convert again.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Collections.Generic;

using jalsaRen.Core.Data;
using jalsaRen.Core.Constants;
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
	/// Provides the logic to convert mail item into a lead.
	/// </summary>
	internal class DesktopConvertToLeadHelper : ConvertToLeadHelper
	{
		readonly IUserLicenseLocalItemStore itemStore = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="DesktopConvertToLeadHelper"/> class.
		/// </summary>
		/// <param name="itemStore">The item store to edit data.</param>
		/// <param name="permissionsManager">The permissions manager to check the user permissions.</param>
		public DesktopConvertToLeadHelper(IUserLicenseLocalItemStore itemStore, PermissionsManager permissionsManager) : base(itemStore, permissionsManager)
		{
			this.itemStore = itemStore;
		}


		/// <summary>
		/// Looks up items related to the mail through the OutlookProject relation in folderName.
		/// Conversion goes ahead without asking when there are no relations or none of the related
		/// items loads. Otherwise the user is asked, with the first loaded item's FileAs in the
		/// message, and only Yes allows conversion.
		/// </summary>
		protected override bool ShouldEmailBeConverted(Guid mailGuid, string folderName, out IEnumerable<ItemIdentificator> existingItems)
		{
			existingItems = this.relationManager.GetRelatedItemIdentificators(mailGuid, RelationTypes.OutlookProject, folderName);

			if (existingItems.IsEmpty())
			{
				return true;
			}

			// The relations alone are not enough; related items that no longer load do not count
			// as an earlier conversion.
			var items = this.itemStore.LoadItems(existingItems.Select(x => x.ItemGuid).ToArray(), folderName);

			if (items.IsEmpty())
			{
				return true;
			}

			if (MessageBoxHelper.Ask(string.Format(CachedResourceManager.Instance.GetResourceString("MESSAGE_PROJECT_ALREADY_CONVERTED"), items[0].FileAs), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
			{
				return true;
			}

			return false;
		}

		protected override bool TryCreateItems(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> convertedItems)
		{
			IEnumerable<ItemIdentificator> leads = null;
			bool transactionResult = false;

			this.itemStore.ExecuteWithClientVersion("ImportFromOutlook", (itemStore) =>
			{
				transactionResult = new TransactionRepeater(itemStore).RunInTransaction(() => base.TryCreateItems(mailItem, mailGuid, out leads), false);
			});

			convertedItems = leads;

			if (transactionResult)
			{
				// Single throws unless the base created exactly one lead, so a successful
				// conversion here must yield one item.
				WindowManager.OpenWindow(convertedItems.Single(), true);
			}

			return transactionResult;
		}
	}
}
