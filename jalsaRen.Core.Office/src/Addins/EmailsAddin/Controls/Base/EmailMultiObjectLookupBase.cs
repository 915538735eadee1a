/*
 * Provides a lookup control for choosing the item an email is related to, built from a table
 * definition that the Emails module supplies. Initialize must run before the popup is used,
 * because it sets up the control from that definition. Each time the popup opens, and only if the
 * global EmailsActiveProjectsLeadsFilter setting is on, the popup filter is cleared. The first
 * popup column is then narrowed to the active projects and leads found for the mail's tracked
 * address. Subclasses supply the mail item through GetMailItem and say whether it must be
 * disposed.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
using jalsaRen.Core.GUI.Filtering;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.Office.Controls;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using CandidateFolderInfos = jalsaRen.Core.OutlookStub.CandidateFolderInfo[];
using MailDirection = jalsaRen.Core.OutlookAccess.MailDirection;
using ActiveProjectsAndLeads = System.Collections.Generic.Dictionary<System.Guid, string>;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Office.Addins.EmailsAddin.Controls.Base
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class EmailMultiObjectLookupBase : SuperiorItemControlBase
	{
		/// <summary>
		/// Gets the type of the database object descriptor.
		/// </summary>
		/// <value>The type of the database object descriptor.</value>
		protected override Type DatabaseObjectDescriptor
		{ get { return typeof(EmailSuperiorItemDescriptor); } }

		/// <summary>
		/// The out flag tells the caller whether it owns the returned item; SetProjectsLeadsFilter
		/// disposes the item only when the flag is true.
		/// </summary>
		protected abstract MailItem GetMailItem(out bool dispose);

		/// <summary>
		/// Initializes a new instance of the <see cref="EmailMultiObjectLookupBase"/> class.
		/// </summary>
		public EmailMultiObjectLookupBase()
		{
			// The filter is rebuilt on every popup opening, so it always reflects the mail the
			// subclass returns at that moment.
			Popup+= delegate { this.SetProjectsLeadsFilter(); };
		}

		public void Initialize(IDataItemContainer parentDialog, IUserLicenseLocalItemStore itemStore)
		{
			// This translated text is shown while no item is selected.
			NullText = jalsaRenResources.Translate(GetType(), "WITHOUT_SUPERIOR_ITEM_RELATION");

			// The item store is passed to the module under the key "ItemStore"; the result is
			// taken with "as", so it is null if the module returns another type.
			var parameters = new Hashtable { { "ItemStore", itemStore } };
			var tabDefinition =
				ModuleManager.GetSupportForFunctionality("Emails",
								"GetEmailSuperiorItemDefinition", parameters) as TableDefinition;
            
			// The value column is "ItemID" and the displayed column "FileAs", shown through the
			// definition's default view.
			base.InitializeControl(parentDialog, itemStore, "ItemID", "FileAs",
			                       tabDefinition.DefaultView, "FileAs");
		}

		public void SetFocus()
		{
			this.Focus();
		}

		private void SetProjectsLeadsFilter()
		{
			var globalSettingsManager = new GlobalSettingsManager(ItemStore, null);
			// When the setting is off, any existing popup filter is kept rather than cleared.
			if (globalSettingsManager.EmailsActiveProjectsLeadsFilter == false)
			{
				return;
			}
			// The filter is cleared before any lookup, so every early return below leaves the
			// popup unfiltered.
			this.ClearPopupFilter();

			MailItem mailItem = GetMailItem(out var disposeMailItem);
			if (mailItem == null)
			{
				return;
			}
			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				try
				{
					// Find sender/receiver addresses based on email direction

					MailDirection emailDirection;
					CandidateFolderInfos filterFoldersInfo;
					// Outgoing candidates are used when the current user sent the mail; otherwise
					// incoming candidates are used.
					if (mailItem.IsCurrentUserEmailSender())
					{
						emailDirection = MailDirection.Outgoing;
						filterFoldersInfo = OutlookStub.Utility.GetOutgoingMailCandidates(ItemStore, true, true, true, true);
					}
					else
					{
						emailDirection = MailDirection.Incoming;
						filterFoldersInfo = OutlookStub.Utility.GetIncomingMailCandidates(ItemStore, true, true, true, false);
					}

					// Only the first tracking address is used; for example, an incoming mail
					// yielding several addresses is filtered by the first one alone.
					string emailForTracking = mailItem.GetEmailAddressForTracking(ItemStore, emailDirection).FirstOrDefault();
					if (string.IsNullOrEmpty(emailForTracking))
					{
						return;
					}
					string[] emailAddresses = new[] { emailForTracking };

					// Confirm candidate folders of the email address

					string allowedEmailFolders;
					// Stops when no candidate folder accepts the address; otherwise
					// allowedEmailFolders limits the search for projects and leads.
					if (!OutlookStub.Utility.CheckEmailForRelationsCandidates(emailAddresses, filterFoldersInfo, ItemStore, out allowedEmailFolders))
					{
						return;
					}

					// Find items by the email

					ActiveProjectsAndLeads activeProjectsAndLeads =
						new EmailsHelper(ItemStore).GetActiveProjectsAndLeads(allowedEmailFolders, emailAddresses);
					// With no active items the popup stays unfiltered. Otherwise their Guid keys
					// and the address build the filter for the first popup column.
					if (activeProjectsAndLeads.IsEmpty())
					{
						return;
					}

					// Build and assign popup filter

					ColumnFilterInfo columnFilterInfo =
						new ItemIdentifierFilterBuilder().BuildProjectsLeadsByEmailFilter(emailForTracking,
						                                                                  activeProjectsAndLeads.Keys.ToArray());

					((ColumnView)Properties.PopupView).Columns[0].FilterInfo = columnFilterInfo;
				}
				finally
				{
					// Disposal happens in finally, so the mail item is released even after the
					// early returns inside the try block.
					if (disposeMailItem)
					{
						mailItem.Dispose();
					}
				}
			});
		}
	}
}
