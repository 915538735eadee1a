using System;
using System.Windows.Forms;

using System.Collections;
using System.Collections.Generic;

using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Helpers.ConvertTo;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.Interfaces.Office;
using MailDirection = jalsaRen.Core.Enums.MailDirection;

namespace jalsaRen.Core.OutlookStub.Helpers
{
	/// <summary>
	/// Provides the functionality to convert emails into custom items, such as leads, contats, ...
	/// </summary>
	public class ConvertToHelper
	{
		readonly IUserLicenseLocalItemStore itemStore = null;
		readonly PermissionsManager permissionsManager = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ConvertToHelper"/> class.
		/// </summary>
		/// <param name="itemStore">The item store to edit data.</param>
		/// <param name="permissionsManager">The permissions manager to check the user permissions.</param>
		public ConvertToHelper(IUserLicenseLocalItemStore itemStore, PermissionsManager permissionsManager)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			if (permissionsManager == null)
			{
				throw new ArgumentNullException("permissionsManager");
			}

			this.itemStore = itemStore;
			this.permissionsManager = permissionsManager;
		}

		/// <summary>
		/// Gets the instance of the convert mail helper according the type of requested custom item.
		/// </summary>
		/// <param name="folderName">Type of the custom item. For example "Leads" for a lead.</param>
		/// <param name="showTaskItemDetailDialogOnSuccessfulConversion">Indicates if the task item detail shows when the conversion is successful.</param>
		/// <param name="parameters">Additional parameters.</param>
		/// <returns>An instance of object that implements <see cref="ConvertEmailHelperBase"/> abstract class.</returns>
		public ConvertEmailHelperBase GetConvertToHelper(string folderName, bool showTaskItemDetailDialogOnSuccessfulConversion = true, Hashtable parameters = null)
		{
			// An empty folder name is rejected with ArgumentNullException as well, not only null.
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			switch (folderName)
			{
				case LocalItemFolderNames.Leads:
					return new DesktopConvertToLeadHelper(this.itemStore, this.permissionsManager);
				case LocalItemFolderNames.Projects:
					return new DesktopConvertToProjectHelper(this.itemStore, this.permissionsManager);
				case LocalItemFolderNames.Contacts:
					return new DesktopConvertToContactHelper(this.itemStore, this.permissionsManager);
				case LocalItemFolderNames.Journal:
					return new DesktopConvertToJournalHelper(this.itemStore, this.permissionsManager);
				case LocalItemFolderNames.Tasks:
					return new DesktopConvertToTaskHelper(this.itemStore, this.permissionsManager, showTaskItemDetailDialogOnSuccessfulConversion, parameters);
				default:
					// Only the leads, projects, contacts, journal and tasks folders are supported.
					throw new InvalidOperationException(string.Format("'" + folderName + "' is unsupported folderName"));
			}
		}

		/// <summary>
		/// Tries to convert the specified mail item into specified custom item. For example create new lead (if folderName = Leads).
		/// </summary>
		/// <param name="mailItem">The mail item to convert.</param>
		/// <param name="folderName">The type of the custom item.</param>
		/// <returns><c>True</c> if the conversion is successful, otherwise <c>False</c></returns>
		public bool TryConvertTo(IMailItem mailItem, string folderName)
		{
			Guid? mailGuid;

			return this.TryConvertTo(mailItem, folderName, out mailGuid);
		}

		/// <summary>
		/// Tries to convert the specified mail item into specified custom item. For example create new lead (if <paramref name="folderName"/> = Leads).
		/// </summary>
		/// <param name="mailItem">The mail item to convert.</param>
		/// <param name="folderName">The type of the custom item.</param>
		/// <param name="mailGuid">The item guid of the mail item. If the e-mail doesn't exist inside system it stores a new e-mail and determines the item guid. If e-mail already exists its stored item guid is used.</param>
		/// <param name="showTaskItemDetailDialogOnSuccessfulConversion">Indicates if the task item detail shows when the conversion is successful.</param>
		/// <returns><c>True</c> if the conversion is successful, otherwise <c>False</c></returns>
		public bool TryConvertTo(IMailItem mailItem, string folderName, out Guid? mailGuid, bool showTaskItemDetailDialogOnSuccessfulConversion = true, Hashtable parameters = null)
		{
			return this.TryConvertTo(this.GetConvertToHelper(folderName, showTaskItemDetailDialogOnSuccessfulConversion, parameters), mailItem, out mailGuid);
		}

		/// <summary>
		/// The checks run in a fixed order: permission to import, then sent state, then finding or
		/// importing the mail. A failure in any step returns false before ConvertEmail runs.
		/// mailGuid is null after a failure and always has a value before ConvertEmail.
		/// </summary>
		bool TryConvertTo(ConvertEmailHelperBase convertToHelper, IMailItem mailItem, out Guid? mailGuid)
		{
			if (!mailItem.CanImport(this.permissionsManager))
			{
				mailGuid = null;
				return false;
			}

			if (!mailItem.Sent)
			{
				MessageBoxHelper.Inform(CachedResourceManager.Instance.GetResourceString("EMAIL_MUSTBESENT_ERROR"), MessageBoxButtons.OK);
				mailGuid = null;
				return false;
			}

			if (!this.TryFindOrImportEmailItem(convertToHelper, mailItem, out mailGuid))
			{
				return false;
			}

			IEnumerable<ItemIdentificator> _;
			IEnumerable<ItemIdentificator> __;

			return convertToHelper.ConvertEmail(mailItem, mailGuid.Value, out _, out __);
		}

		bool TryFindOrImportEmailItem(ConvertEmailHelperBase convertToHelper, IMailItem mailItem, out Guid? mailGuid)
		{
			// A mail whose hash is already stored is reused, so the same e-mail is not imported a
			// second time.
			mailGuid = new EmailsHelper(this.itemStore).GetStoredMailGuidByHash(mailItem.Hash);

			if (mailGuid.HasValue)
			{
				return true;
			}

			return this.TryProcessEmailItem(convertToHelper, mailItem, out mailGuid);
		}

		/// <summary>
		/// Imports the mail as inbound synchronously and shows the failure message when the import
		/// fails. mailGuid stays null unless the import succeeds.
		/// </summary>
		protected bool TryProcessEmailItem(ConvertEmailHelperBase convertToHelper, IMailItem mailItem, out Guid? mailGuid)
		{
			mailGuid = null;

			var arguments = new Hashtable()
			{
				{ Strings.MailDirection, MailDirection.Incoming },
				{ Strings.GdprRelevant,  convertToHelper.IsGdprRelevant }
			};

			var itemDescriptor = mailItem.GetDescriptor(arguments);
			var importResult = OutlookImportManager.SynchronizeSynchronously(this.itemStore, itemDescriptor, mailItem);

			if (!importResult.IsSuccessful())
			{
				OutlookImportManager.ShowImportFailedMessage(mailItem, importResult);
				return false;
			}

			mailGuid = itemDescriptor.ItemGuid;

			return true;
		}
	}
}
