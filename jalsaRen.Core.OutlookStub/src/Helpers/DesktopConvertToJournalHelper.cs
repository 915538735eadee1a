using System;
using System.Windows.Forms;

using System.Linq;
using System.Collections.Generic;

using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Helpers.ConvertTo;
using jalsaRen.Core.Interfaces.Office;

namespace jalsaRen.Core.OutlookStub.Helpers
{
	/// <summary>
	/// Provides the logic to convert mail item into a journal.
	/// </summary>
	internal class DesktopConvertToJournalHelper : ConvertToJournalHelper
	{
		readonly IUserLicenseLocalItemStore itemStore = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="DesktopConvertToJournalHelper"/> class.
		/// </summary>
		/// <param name="itemStore">The item store to edit data.</param>
		/// <param name="permissionsManager">The permissions manager to check the user permissions.</param>
		public DesktopConvertToJournalHelper(IUserLicenseLocalItemStore itemStore, PermissionsManager permissionsManager) : base(itemStore, permissionsManager)
		{
			this.itemStore = itemStore;
		}

		/// <summary>
		/// Creation runs in a repeated transaction, and the journal window opens only after a
		/// successful commit. Single() expects exactly one created journal.
		/// </summary>
		protected override bool TryCreateItems(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> createdItems)
		{
			IEnumerable<ItemIdentificator> journals = null;
			bool transactionResult = false;

			this.itemStore.ExecuteWithClientVersion("ImportFromOutlook", (itemStore) =>
			{
				transactionResult = new TransactionRepeater(itemStore).RunInTransaction(() => base.TryCreateItems(mailItem, mailGuid, out journals), false);
			});

			createdItems = journals;

			if (transactionResult)
			{
				WindowManager.OpenWindow(journals.Single(), true);
			}

			return transactionResult;
		}
	}
}
