/*
 * Configures the contacts part of the Outlook add-in on top of a generic synchronizable-item base.
 * It supplies the item type, folder name, import mode and context-menu prefix that the base works
 * with, plus factories for the contact window wrapper and the item manager. Ribbon and
 * context-menu commands for saving contacts both lead to OnAddContactClick, which imports the
 * selected contacts through the form manager's item store under the "ImportFromOutlook"
 * client-version name. Other commands go to the base handlers, and the synchronize command is
 * further limited to contacts in the default folder.
 */
using System.Linq;
using System.Runtime.InteropServices;

using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Office.Base;
using jalsaRen.Core.Office.Controllers;
using jalsaRen.Core.Office.Controllers.Base;
using jalsaRen.Core.Office.ItemManagers;
using jalsaRen.Core.Office.Import;
using jalsaRen.Core.Office.Interop.Ribbon;
using jalsaRen.Core.Office.Wrappers;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookStub;

using MsOffice = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;
using OutlookImportType = jalsaRen.Core.OutlookStub.OutlookImportType;
using OutlookImportThread = jalsaRen.Core.Office.Import.OutlookImportThread;

namespace jalsaRen.Core.Office.Addins.ContactsAddin
{
	#region Class Connect, part ContactsAddin
	/// <summary>
	/// The object for registering the addin.
	/// </summary>
	[ComVisible(false)]
	public class Connect: SynchronizableItemConnectBase<ContactItem>
	{
		public Connect(Application application, Outlook.Explorer mainExplorer) : base(application, mainExplorer)
		{
		}
        
		protected override Outlook.OlItemType ItemType
		{ get { return Outlook.OlItemType.olContactItem; } }

		protected override OutlookImportType ImportType
		{ get { return OutlookImportType.FromFolderHandler; } }

		protected override string FolderName
		{ get { return "Contacts"; } }

		/// <summary>
		/// Automatic synchronization for contacts follows the full automatic synchronization
		/// setting, read again on each access.
		/// </summary>
		protected override bool IsAutomaticSynchronizationAllowed
		{ get { return ApplicationSettings.IsFullAutomaticSynchronizationAllowed; } }

		protected override string ContextMenuPrefix
		{ get { return "ContextMenuContacts"; } }
		
		protected override WindowWrapperBase CreateWindow(Inspector inspector, ItemManagerBase itemManager,
		                                                  FormManager formManager, AttachControllerBase attachController)
		{ return new ContactWindowWrapper(inspector, itemManager, formManager, attachController); }

		protected override ItemManagerBase CreateItemManager(Application outlookApplication, OutlookWindowsManager windowManager)
        {
            var iteamManager = new ContactItemManager(outlookApplication, windowManager);
            // The manager starts tracking the default contacts folder before it is returned, so
            // the base receives a manager already watching that folder.
            iteamManager.TrackDefaultFolder();
            return iteamManager;
        }
		
		protected override void OnNewInspector(Inspector inspector)
		{
			// Every new inspector is attached with an EmptyAttachController built from that
			// inspector's window handle.
			this.AttachWindow(inspector, new EmptyAttachController(inspector.Handle));
		}
		
		public override void RibbonOnLoad(IRibbonUI ribbon)
		{
			// Only the reference is kept, in the ribbonUI field from the base; nothing else
			// happens on load.
			ribbonUI = ribbon;
		}
		
		public override string GetCustomUI(string RibbonID)
		{
			// Only the contact inspector ribbon gets this add-in's XML; every other ribbon ID
			// returns null.
			if (RibbonID == "Microsoft.Outlook.Contact")
				return jalsaRenResources.LoadStringFromResource(GetType(), "AddinContactRibbon.xml");
			return null;
		}
        
		public override void RibbonOnMenuAction(Selection selection, string tag, bool pressed = false)
		{
            // Only the save tag is handled here; all other tags, with their pressed state, are
            // passed to the base handler.
            if (tag == MENU_SAVE_TO_JALSAREN)
                this.OnAddContactClick(selection);
            else 
                base.RibbonOnMenuAction(selection, tag, pressed);
		}

        /// <summary>
        /// The item store is cast to the client-version-aware interface, which throws
        /// InvalidCastException if the store does not implement it. The import then runs inside
        /// ExecuteWithClientVersion with the selected contacts as an array.
        /// </summary>
        private void OnAddContactClick(Selection selection)
        {
            ((IClientVersionAwareItemStore<IUserLicenseLocalItemStore>)FormManager.Instance.ItemStore).ExecuteWithClientVersion("ImportFromOutlook",
                itemStore => OutlookImportThread.Instance.AddContacts(outlookApplication, itemStore, selection.GetItemsAsArray<ContactItem>()));
        }

        protected override MsOffice.CommandBarButton CreateContexMenuSaveToeWayButton(MsOffice.CommandBar commandBar, int position)
		{
			// The "AddContact" identifier given here is the one ContextMenuButton_Click dispatches
			// back to OnAddContactClick.
			var button = this.CreateContextMenuButton(commandBar,
			                                          "SAVE_TO_JALSAREN", "AddContact", "SaveToeWay", position);
			using (var selection = this.outlookApplication.GetSelection())
			{
				// With no selection the button is disabled; the selection is disposed as soon as
				// the state is known.
				button.Enabled = selection != null ? GetImportItemMenuItemEnabledState(selection) : false;
            }
            return button;
        }

		public override void ContextMenuButton_Click(string buttonIdentifier, Selection selection)
		{
			// Exceptions from either branch are reported through ErrorForm.DumpException and not
			// rethrown, so they do not leave the click handler.
			try
			{
				switch (buttonIdentifier)
				{
					case "AddContact":
                        OnAddContactClick(selection);
						break;
					default:
						base.ContextMenuButton_Click(buttonIdentifier, selection);
						break;
				}
            }
			catch (System.Exception ex)
			{
				ErrorForm.DumpException("Unhandled exception in the ContextMenuButton_Click method", ex);
			}
		}

		public override bool? GetGdprSeparatorVisible(Inspector inspector)
		{
			return null;
		}

		protected override bool GetSynchronizeItemMenuItemEnabledState(Selection selection)
		{
			if (!base.GetSynchronizeItemMenuItemEnabledState(selection))
				return false;
			
			// Only the first selected contact is checked, and only after the base check passes.
			// For example, a default-folder contact selected ahead of one from another folder
			// still enables the command.
			return selection.GetItems<ContactItem>().First().IsInDefaultFolder();
		}
	}
    #endregion
}
