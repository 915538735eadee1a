/*
 * Connects an Outlook email inspector window to the application's item store, so the user can save
 * the email as a stored "Emails" record, unlink it, mark it GDPR relevant, save its attachments or
 * convert it into a lead, project, contact, journal entry or task. Toolbar click handlers and link
 * callbacks read the current mail through GetItemBase and send named actions to ExecuteAction,
 * which does the store work and forwards relation changes to the docked OutlookEmailWindowPanel.
 * The item descriptor's ItemGuid is the shared state: Initialize sets it to the stored email's
 * guid (or a fresh one), conversions to leads or projects and removals replace it, and
 * LoadProjectInfo reads it to find the superior item the panel shows. The _isItemRemoved flag, set
 * when the open mail is deleted, turns every toolbar button off and makes every CanConvertTo
 * action and CanSave2eWay return false.
 */
#region

using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Office.Addins.EmailsAddin;
using jalsaRen.Core.Office.Addins.EmailsAddin.Controls;
using jalsaRen.Core.Office.Controllers.Base;
using jalsaRen.Core.Office.ItemManagers;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.OutlookStub.Helpers;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.Base;
using Microsoft.Office.Core;

using MsExcel = Microsoft.Office.Interop.Excel;
using MsOutlook = Microsoft.Office.Interop.Outlook;
using MsWord = Microsoft.Office.Interop.Word;

#endregion

namespace jalsaRen.Core.Office.Wrappers
{
    /// <summary>
    /// Every field is NonSerialized because each one holds a WinForms control, a COM command bar
    /// object, a plain runtime flag or a value reloaded from the store, so serializing the wrapper
    /// writes none of them.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class EmailWindowWrapper : WindowWrapperBase
    {
        #region Private Members
		
        /// <summary>
        /// Panel docked in the inspector; created by CreateDockedControl and dereferenced without
        /// checks by ReloadControlsOnPanel, the CategorizeItem action, OnCategorizeItemClick and
        /// DockedPanelMinimumHeight, so those need it to exist.
        /// </summary>
        [NonSerialized]
        private OutlookEmailWindowPanel dockedControl;
        /// <summary>
        /// Set once by OnItemRemoved when the open mail is deleted, and never reset; from then on
        /// the CanConvertTo and CanSave2eWay actions return false.
        /// </summary>
        [NonSerialized]
        private bool _isItemRemoved;
        /// <summary>
        /// Guid and module folder of the item this email is filed under, filled together by
        /// LoadProjectInfo and handed to the panel by ReloadControlsOnPanel; both can be null when
        /// the email has no superior item.
        /// </summary>
        [NonSerialized]
        private Guid? superiorItemGuid; 
        [NonSerialized]
        private string superiorItemFolderName;
		
        /// <summary>
        /// Command bar holding the buttons below; LoadOffice2003ToolbarPosition and
        /// SaveOffice2003ToolbarPosition do nothing while it is null.
        /// </summary>
        [NonSerialized]
        private CommandBar office2003commandBar;
        /// <summary>
        /// Toggle button whose pressed state reflects whether the email is already stored (see
        /// UpdateToolbarButtonsState); its click handler saves or unlinks depending on that state.
        /// </summary>
        [NonSerialized]
        private CommandBarButton office2003btnSave2eWayButton;
        [NonSerialized]
        private CommandBarButton office2003btnSaveAttachmentsButton;
        [NonSerialized]
        private CommandBarButton office2003btnGdprRelevantButton;
        [NonSerialized]
        private CommandBarButton office2003btnConvertToTask;
        [NonSerialized]
        private CommandBarButton office2003btnConvertToLead;
        [NonSerialized]
        private CommandBarButton office2003btnConvertToProject;
        [NonSerialized]
        private CommandBarButton office2003btnConvertToContact;
        [NonSerialized]
        private CommandBarButton office2003btnConvertToJournal;
        /// <summary>
        /// Disposed together with the panel in Dispose(true).
        /// </summary>
        [NonSerialized]
		private readonly NavigationControlsBuilder navigationControlsBuilder = new NavigationControlsBuilder(true);
        
        #endregion

        #region Constructor
        public EmailWindowWrapper(Inspector inspector, ItemManagerBase itemManger, IFormManager formManager, AttachControllerBase attachController) : base(inspector, itemManger, formManager, attachController)
        {
            // Every window update refreshes the toolbar toggle states from the store through
            // OnMailWindowWrapperWindowUpdate.
            this.WindowUpdate += OnMailWindowWrapperWindowUpdate;
        }		
        #endregion
        
        /// <summary>
        /// related items
        /// </summary>
        public override RelationItems RelationItems
		{
			get
			{
			    throw new NotImplementedException();
			}
		}
        
        #region method overrides
		
		public override void OnItemCreated()
		{
            throw new NotImplementedException("Email synchronization is not implemented.");
		}
		
		/// <summary>
		/// Test if item is deleting
		/// </summary>
		/// <param name="itemBase"></param>
		public override void OnItemRemoved(ItemBase itemBase)
		{
            // Only a MailItem with an EntryID can match the open item; other items, and mails not
            // yet saved in Outlook, are ignored.
            MailItem mailItem = itemBase as MailItem;
            if (mailItem == null || string.IsNullOrEmpty(mailItem.EntryID))
            {
                return;
            }
            // Reacts only when the removed item is the mail shown in this window, matched by
            // EntryID.
            if (mailItem.EntryID == itemDescriptor.EntryId)
		    {
		        _isItemRemoved = true;
		        // Each button is checked for null because the command bar and its buttons may
		        // never have been created.
		        if (office2003btnConvertToTask != null) office2003btnConvertToTask.Enabled = false;
		        if (office2003btnConvertToLead != null) office2003btnConvertToLead.Enabled = false;
		        if (office2003btnGdprRelevantButton != null) office2003btnGdprRelevantButton.Enabled = false;
		        if (office2003btnConvertToProject != null) office2003btnConvertToProject.Enabled = false;
		        if (office2003btnConvertToContact != null) office2003btnConvertToContact.Enabled = false;
		        if (office2003btnConvertToJournal != null) office2003btnConvertToJournal.Enabled = false;
		        if (office2003btnSaveAttachmentsButton != null) office2003btnSaveAttachmentsButton.Enabled = false;
		        if (office2003btnSave2eWayButton != null) office2003btnSave2eWayButton.Enabled = false;
                if (office2003btnGtdCategorize != null) office2003btnGtdCategorize.Enabled = false;
                if (office2003btnGtdToday != null) office2003btnGtdToday.Enabled = false;
                if (office2003btnGtdTomorrow != null) office2003btnGtdTomorrow.Enabled = false;
                if (office2003btnGtdCustom != null) office2003btnGtdCustom.Enabled = false;
		    }
		}
		
		/// <summary>
		/// Override base method to update all gui components.
		/// </summary>
		public override void InternalUpdateWindow(ItemBase item)
		{
            // Refreshes the flag state of the four Gtd buttons from the item, then reloads the
            // panel before the base update runs.
            UpdateGdprButtonFlag(item, office2003btnGtdCategorize);
            UpdateGdprButtonFlag(item, office2003btnGtdToday);
            UpdateGdprButtonFlag(item, office2003btnGtdTomorrow);
            UpdateGdprButtonFlag(item, office2003btnGtdCustom);
            ReloadControlsOnPanel();
		    base.InternalUpdateWindow(item);
		}

	    /// <summary>
	    /// LoadProjectInfo must run first so the panel receives the superior item that belongs to
	    /// the current descriptor guid, which may have just changed after a conversion.
	    /// </summary>
	    private void ReloadControlsOnPanel()
	    {
	        LoadProjectInfo();
            dockedControl.ReloadCategoryBox();
	        dockedControl.ReloadSuperiorItemControlValue(superiorItemGuid, superiorItemFolderName);
	    }

        /// <summary>
        /// The item store has to be assigned before Initialize so the panel can load its data from
        /// it.
        /// </summary>
        protected override Control CreateDockedControl()
        {
            this.dockedControl = new OutlookEmailWindowPanel(this);
            this.dockedControl.ItemStore = this.formManager.ItemStore;
            this.dockedControl.Initialize();
            return this.dockedControl;
        }

        /// <summary>
        /// Runs one named action against the mail and returns a bool for the Can and Check actions,
        /// the record guid for AddNewRelation, and null for every other handled action.
        /// </summary>
        public override object ExecuteAction(jalsaRenActions action, ItemBase itemBase, Hashtable parameters)
        {
            // After disposal every action returns null, so callers that expect a bool get false
            // from Convert.ToBoolean.
            if (Disposed) return null;
            MailItem mailItem = itemBase as MailItem;
            
            switch (action)
            {
                // A conversion is offered only if the mail can be imported under the current
                // permissions, has not been deleted, and the user may create items in the target
                // module.
                case jalsaRenActions.CanConvertToLead:
                    return mailItem.CanImport(formManager.PermissionsManager) && !_isItemRemoved && CanCreateNewItemInModule("Leads");
                case jalsaRenActions.CanConvertToProject:
                    return mailItem.CanImport(formManager.PermissionsManager) && !_isItemRemoved && CanCreateNewItemInModule("Projects");
                case jalsaRenActions.CanConvertToContact:
                    return mailItem.CanImport(formManager.PermissionsManager) && !_isItemRemoved && CanCreateNewItemInModule("Contacts");
                case jalsaRenActions.CanConvertToJournal:
                    return mailItem.CanImport(formManager.PermissionsManager) && !_isItemRemoved && CanCreateNewItemInModule("Journal");
                case jalsaRenActions.CanConvertToTask:
                    return mailItem.CanImport(formManager.PermissionsManager) && !_isItemRemoved && CanCreateNewItemInModule("Tasks");
                // Saving to the store needs only import permission and a live mail, with no module
                // creation check.
                case jalsaRenActions.CanSave2eWay:
                    return mailItem.CanImport(formManager.PermissionsManager) && !_isItemRemoved;
                // For example, a mail with 0 attachments returns false, so no attachment saving is
                // offered.
                case jalsaRenActions.CanSaveEmailAttachment:
                    return mailItem != null && mailItem.AttachmentsCount != 0;
                // Links the mail to the store under a wait cursor; when mailItem is null the case
                // breaks and null is returned.
                case jalsaRenActions.AddNewRelation:
                    if (mailItem != null)
                    {
                        GUI.Common.Design.DisplayWaitCursor(() =>
                        {
                            // A GdprRelevant entry in the parameters is copied onto the
                            // descriptor, added or overwritten; without it any earlier flag is
                            // removed so a plain save does not reuse a previous choice.
                            if (!parameters.IsEmpty() && parameters.Contains("GdprRelevant"))
                            {
                                var gdprRelevant = (bool) parameters["GdprRelevant"];
                                if (!itemDescriptor.Parameters.Contains("GdprRelevant"))
                                {
                                    itemDescriptor.Parameters.Add("GdprRelevant", gdprRelevant);
                                }
                                else
                                {
                                    itemDescriptor.Parameters["GdprRelevant"] = gdprRelevant;
                                }
                            }
                            else
                            {
                                if (itemDescriptor.Parameters.Contains("GdprRelevant"))
                                {
                                    itemDescriptor.Parameters.Remove("GdprRelevant");
                                }
                            }

                            // The descriptor parameters must be set before SaveMailItem, because
                            // the import reads the descriptor.
                            SaveMailItem(mailItem);
                            // The panel is told about the new relation only after the store import
                            // has run.
                            if (dockedControl != null)
                                dockedControl.ExecuteAction(action, parameters);
                        });
                        // Returns the descriptor guid, which is the same whether the import
                        // succeeded or not.
                        return itemDescriptor.ItemGuid;
                    }
                    break;
                case jalsaRenActions.CheckRelation:
                    // True when a stored email record with the same hash already exists.
                    return new EmailsHelper(formManager.ItemStore).GetStoredMailGuidByHash(mailItem.Hash).HasValue;
                case jalsaRenActions.IsGdprRelevant:
                    // An email with no stored record is never GDPR relevant; otherwise the stored
                    // "Emails" record is checked.
                    var emailId = new EmailsHelper(formManager.ItemStore).GetStoredMailGuidByHash(mailItem.Hash);
                    if (emailId == null) return false;
                    return Library.IsGdprRelevant(FormManager.Instance.ItemStore, new ItemIdentificator(emailId.Value, "Emails"));
                case jalsaRenActions.RemoveRelation:
                    var relation = Addins.EmailsAddin.Utility.GetMailItemByHash(mailItem);
                    // Nothing is removed unless the permission check on the stored record passes;
                    // either way the case returns null.
                    if (Addins.EmailsAddin.Utility.CheckPermissionForRemove(relation))
                    {
                        GUI.Common.Design.DisplayWaitCursor(() =>
                        {
                            // The panel handles the removal before the stored record, and its
                            // local copy, are deleted.
                            if (dockedControl != null)
                                dockedControl.ExecuteAction(action, parameters);
                            RemoveSavedMailItem(mailItem, relation.ItemGuid);
                        });
                    }
                    break;
                case jalsaRenActions.ConvertToLead:
                    // Each conversion case only starts the conversion and returns null;
                    // ConvertEmailTo refreshes the toolbar afterwards.
                    ConvertToOutlookItem(mailItem, "Leads");
                    break;
                case jalsaRenActions.ConvertToProject:
                    ConvertToOutlookItem(mailItem, "Projects");
                    break;
                case jalsaRenActions.ConvertToContact:
                    ConvertToOutlookItem(mailItem, "Contacts");
                    break;
                case jalsaRenActions.ConvertToJournal:
                    ConvertToOutlookItem(mailItem, "Journal");
                    break;
                case jalsaRenActions.ConvertToTask:
                    ConvertToOutlookItem(mailItem, "Tasks");
                    break;
                case jalsaRenActions.SaveEmailAttachments:
                {
                    if (mailItem == null)
                    {
                        return null;
                    }
                    // The dialog receives the item store so the attachments can be saved into it.
                    SaveAttachments.ShowDialog(mailItem, formManager.ItemStore);
                    break;
                }              
                case jalsaRenActions.CategorizeItem:
                    // The parameters must carry both CategoryGuid and RemoveCategory; unboxing a
                    // missing entry throws.
                    Guid categoryGuid = (Guid) parameters[ActionParameterNames.CategoryGuid];
                    bool removeCategory = (bool) parameters[ActionParameterNames.RemoveCategory];
                    GtdBarControlsHelper.CategorizeItem(FormManager.Instance.ItemStore, itemBase, itemDescriptor, categoryGuid, removeCategory);
                    // The panel's category box is reloaded so it shows the changed category at
                    // once.
                    dockedControl.ReloadCategoryBox();
                    break;
                // Any action not listed above throws, so callers must only send these.
                default: throw new NotImplementedException();
            }
            return null;
        }

        protected override void OnCategorizeItemClick(CommandBarButton ctrl, ref bool CancelDefault)
        {
            base.OnCategorizeItemClick(ctrl, ref CancelDefault);
            // The base handler changes the category; reloading the box afterwards keeps the panel
            // in step.
            dockedControl.ReloadCategoryBox();
        }

        /// <summary>
        /// Converts the mail into a new item in folderName under a wait cursor.
        /// </summary>
        private void ConvertToOutlookItem(MailItem mailItem, string folderName)
        {
            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                Guid? guid;
                bool isSuccess = new ConvertToHelper(formManager.ItemStore, formManager.PermissionsManager)
                                   .TryConvertTo(mailItem, folderName, out guid, true);
                // A failed conversion leaves the descriptor and panel untouched.
                if (!isSuccess) return;
                // Only leads and projects rebind this window; after a contact, journal or task
                // conversion the descriptor keeps the email's guid.
                if (folderName != "Leads" && folderName != "Projects") return;
                // For a lead or project the descriptor takes the new item's guid, and
                // ReloadControlsOnPanel then reloads the superior item information for that guid.
                SetCurrentDescriptorGuid(guid.Value);
                ReloadControlsOnPanel();
            });
        }

	    private bool CanCreateNewItemInModule(string folderName)
	    {
            // True exactly when the permissions manager allows creating items in the module.
            if (!formManager.PermissionsManager.CanCreateItemsInModule(folderName)) return false;
            return true;
	    }

        /// <summary>
        /// Imports the mail into the store under the descriptor; a null mail throws, and a mail
        /// without import permission is silently skipped.
        /// </summary>
        private void SaveMailItem(MailItem mail)
		{
		    if (mail == null) throw new ArgumentNullException("mail");
			if (!mail.CanImport(formManager.PermissionsManager))
				return;
		    // Starts as Failed, so if the callback never runs the import counts as failed.
		    ImportResult importResult = ImportResult.Failed;
		    ((IClientVersionAwareItemStore<IUserLicenseLocalItemStore>) formManager.ItemStore)
		        .ExecuteWithClientVersion("ImportFromOutlook", (itemStore) =>
		                                                                   {
		                                                                       // The import runs inside ExecuteWithClientVersion,
		                                                                       // tagged "ImportFromOutlook"; the store must
		                                                                       // implement IClientVersionAwareItemStore or the cast
		                                                                       // throws.
		                                                                       importResult = OutlookImportManager.SynchronizeSynchronously(itemStore, itemDescriptor, mail);
		                                                                   });
	        // On failure the user sees the failure message and the toolbar and window are left as
	        // they were.
	        if (!importResult.IsSuccessful())
		    {
		        OutlookImportManager.ShowImportFailedMessage(mail, importResult);
		        return;
		    }
			// Only a successful import refreshes the toggle states and marks the window for its
			// next update.
			UpdateToolbarButtonsState(mail);
			SetShouldUpdateWindow();
		}
		
		/// <summary>
		/// Remove email item
		/// </summary>
		/// <param name="mailItem"></param>
		/// <param name="mailItemGuid"></param>
		private void RemoveSavedMailItem(MailItem mailItem, Guid mailItemGuid)
		{
		    if (mailItem == null) throw new ArgumentNullException("mailItem");
			
			// The record is loaded before deletion because its data is needed afterwards to find
			// the local email file.
			OutlookItem mailItemToRemove = formManager.ItemStore.LoadItem(mailItemGuid, "Emails");
            formManager.ItemStore.DeleteItemWithRelations(mailItemGuid, "Emails");
		    
            // Only IOException while deleting the local file is swallowed; the store record is
            // already gone by then.
            try
            {
                string localPath = AttachmentUtility.GetEmailLocalPath(mailItemToRemove);
                if (System.IO.File.Exists(localPath))
                {
                    System.IO.File.Delete(localPath);
                }
            }
            catch (System.IO.IOException) {}								    
			
			if (mailItem.ItemGuid != null)
			{
			    // Clearing the mail's ItemGuid detaches the Outlook item from the deleted record.
			    mailItem.ItemGuid = null;
			}
		    // A fresh guid means the next save of this window creates a new record instead of
		    // reusing the deleted one.
		    SetCurrentDescriptorGuid(OutlookItem.CreateNewGuid());
			// The Outlook mail is saved only if the changes above left it dirty.
			if (mailItem.IsChanged)
			{
				mailItem.Save();
			}
		}
			
  		#endregion      
   
        #region Properties
        public override bool IsNew
        {
            // A window counts as new when there is no descriptor or the Outlook item has no
            // EntryID yet.
            get { return itemDescriptor == null || string.IsNullOrEmpty(itemDescriptor.EntryId); }
        }

        protected override int DockedPanelMinimumHeight
        {
            // Reads the live panel, so it needs CreateDockedControl to have run.
            get { return dockedControl.MinimumSize.Height; }
        }        
        
		#endregion
		
        #region method overrides
       
		/// <summary>
		/// Binds the window to a stored email record: after a successful base initialization the
		/// descriptor gets the guid of the stored email with the same hash, or a fresh guid when
		/// none exists.
		/// </summary>
		public override bool Initialize(ItemBase item)
		{
			if (!base.Initialize(item))
			{
				return false;
			}
            MailItem mailItem = item as MailItem;
            // Reusing the stored guid means reopening an already saved mail points at the same
            // record.
            Guid? mailGuid = new EmailsHelper(formManager.ItemStore).GetStoredMailGuidByHash(mailItem.Hash) ?? OutlookItem.CreateNewGuid();		    
			SetCurrentDescriptorGuid(mailGuid.Value);				
			// Loads the superior item for the guid just set; LoadProjectInfo relies on ItemGuid
			// having a value.
			LoadProjectInfo();	
			return true;
		}

	    private void SetCurrentDescriptorGuid(Guid mailGuid)
	    {
	        // Changes only the descriptor guid; the panel shows it after ReloadControlsOnPanel.
	        itemDescriptor.ItemGuid = mailGuid;
	    }

	    private void LoadProjectInfo()
		{
            // ItemGuid.Value throws if no guid has been set, so this needs Initialize or
            // SetCurrentDescriptorGuid first.
            GetProjectGuid(itemDescriptor.ItemGuid.Value, out superiorItemGuid, out superiorItemFolderName);
		}

        private void GetProjectGuid(Guid mailItemGuid, out Guid? parentItemGuid, out string parentFolderName)
        {
            // Both out values come straight from the store lookup for the mail's record.
            new EmailsHelper(formManager.ItemStore).GetSuperiorItemInfoByMailItemId(mailItemGuid, out parentItemGuid, out parentFolderName);
        }
		
		public override void LoadInitialValues(Inspector inspector)
		{
		    // The mail wrapper from GetItemBase is disposed at the end of the using block.
		    using (MailItem mail = GetItemBase() as MailItem)
		    {
                // The panel stays enabled when the user may import the mail or the mail is already
                // stored; a missing mail or neither condition disables it.
                if (mail == null || (!mail.CanImport(formManager.PermissionsManager) && !new EmailsHelper(ItemStore).GetStoredMailGuidByHash(mail.Hash).HasValue))
                {
                    dockedControl.DisablePanelControls();
                    return;
                }

                // Before the database is ready the panel is disabled and shows the
                // "EMAIL_PARENT_NOT_SYNCHRONIZED" text.
                if (!ApplicationSettings.IsDatabaseReady)
                {
                    dockedControl.DisablePanelControls();
                    dockedControl.SetNullText("EMAIL_PARENT_NOT_SYNCHRONIZED");
                }
		    }
		}
		
		/// <summary>
		/// Sets each toggle to pressed when its check succeeds: save when a stored record exists,
		/// GDPR when that record is relevant.
		/// </summary>
		private void UpdateToolbarButtonsState(MailItem mailItem)
		{
		    if (office2003btnSave2eWayButton != null)
			{
				// ExecuteAction is called with null parameters, which these check actions do not
				// read.
				office2003btnSave2eWayButton.State = (Convert.ToBoolean(ExecuteAction(jalsaRenActions.CheckRelation, mailItem, null)) ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp);
			}
            if (office2003btnGdprRelevantButton != null)
            {
                office2003btnGdprRelevantButton.State = (Convert.ToBoolean(ExecuteAction(jalsaRenActions.IsGdprRelevant, mailItem, null)) ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp);
            }
		}
		
		/// <summary>
		/// Each stored setting is applied only when present, so a first run keeps Outlook's default
		/// placement.
		/// </summary>
		protected override void LoadOffice2003ToolbarPosition()
		{
			if (office2003commandBar == null)
			{
				return;
			}
			
			object o;
			
			o = ApplicationSettings.InspectorMailToolBarLeft;
			if (o != null)
			{
				office2003commandBar.Left = (int) o;
			}
			
			o = ApplicationSettings.InspectorMailToolBarTop;
			if (o != null)
			{
				office2003commandBar.Top = (int) o;
			}			
			
			o = ApplicationSettings.InspectorMailToolBarRowIndex;
			if (o != null)
			{
				office2003commandBar.RowIndex = (int) o;
			}			
			
			o = ApplicationSettings.InspectorMailToolBarPosition;
			if (o != null)
			{
				// Position is stored as an int by SaveOffice2003ToolbarPosition and read back here
				// as the enum.
				office2003commandBar.Position = (MsoBarPosition) o;
			}
			
			base.LoadOffice2003ToolbarPosition();
		}
		
		/// <summary>
		/// Writes the same four values that LoadOffice2003ToolbarPosition reads back, then lets the
		/// base save its own state.
		/// </summary>
		protected override void SaveOffice2003ToolbarPosition()
		{			
			if(office2003commandBar == null)
			{
				return;
			}
			
			ApplicationSettings.InspectorMailToolBarLeft = office2003commandBar.Left;
			ApplicationSettings.InspectorMailToolBarTop = office2003commandBar.Top;
			ApplicationSettings.InspectorMailToolBarRowIndex = office2003commandBar.RowIndex;
			ApplicationSettings.InspectorMailToolBarPosition = (int)(office2003commandBar.Position);
			
			base.SaveOffice2003ToolbarPosition();
		}
		
		/// <summary>
		/// Maps a folder name to its conversion action for the toolbar handlers; every exception,
		/// including the one for an unknown name, is logged and not rethrown.
		/// </summary>
		private void ConvertEmailTo(string folderName)
		{
			try
			{
			    using (MailItem mailItem = GetItemBase() as MailItem)
                {
                    if (mailItem == null)
                    {
                        return;
                    }

                    switch (folderName)
                    {
                        case "Leads":
                            ExecuteAction(jalsaRenActions.ConvertToLead, mailItem, null);
                            break;
                        case "Projects":
                            ExecuteAction(jalsaRenActions.ConvertToProject, mailItem, null);
                            break;
                        case "Contacts":
                            ExecuteAction(jalsaRenActions.ConvertToContact, mailItem, null);
                            break;
                        case "Journal":
                            ExecuteAction(jalsaRenActions.ConvertToJournal, mailItem, null);
                            break;
                        case "Tasks":
                            ExecuteAction(jalsaRenActions.ConvertToTask, mailItem, null);
                            break;
                        default:
                            throw new InvalidOperationException("Unsupported folderName : '" + folderName + "'");
                    }
				
                    // Toolbar states and the window are refreshed only after a conversion call
                    // returns without throwing.
                    UpdateToolbarButtonsState(mailItem);
                    SetShouldUpdateWindow();
                }
			}
			catch (Exception ex)
			{
                Logger.LogError("Unhandled exception in the ConvertEmailTo method", ex);
			}
		}
		
		/// <summary>
		/// Saves or unlinks depending on the button: up means the mail is not stored yet, down
		/// means it is.
		/// </summary>
		private void OnSave2eWayButtonClick(CommandBarButton control, ref bool cancelDefault)
		{
			try
			{
                using (MailItem mailItem = GetItemBase() as MailItem)
			    {
			        if (mailItem == null)
			        {
			            return;
			        }

			        if (control.State == MsoButtonState.msoButtonUp)
			        {
                        mailItem.Save(); //send changes to database
                        // A null guid means AddNewRelation did not run, and the handler stops
                        // before asking to open the record and before Update.
                        Guid? guid = (Guid?) ExecuteAction(jalsaRenActions.AddNewRelation, mailItem, null);
			            if (guid == null) return;
			            if (MessageBoxHelper.Ask(GetOutlookStubResourceString("EmailsImportSuccessReport_Co1"),
			                                     MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            WindowManager.OpenWindow("Emails", guid.Value);
                        }
			        }
			        else
                    {
                        Guid? gdprRelevantEmailId = new EmailsHelper(FormManager.Instance.ItemStore).GetStoredMailGuidByHash(mailItem.Hash);
                        bool isGdprRelevant = gdprRelevantEmailId != null &&
                                              Library.IsGdprRelevant(FormManager.Instance.ItemStore, new ItemIdentificator(gdprRelevantEmailId.Value, "Emails"));
                        // Unlinking a GDPR relevant email needs a Yes to the warning; any other
                        // answer leaves the record in place.
                        if (isGdprRelevant && MessageBoxHelper.Ask(GetOutlookStubResourceString("OnGdprEmailBeingRemoved"),
                                           MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                        {
                            return;
                        }
                        ExecuteAction(jalsaRenActions.RemoveRelation, mailItem, null);
			        }
			        // Reached after both a save and a removal, to refresh this window.
			        Update(mailItem);
			    }
			}
			catch (Exception ex)
			{
                Logger.LogError("Unhandled exception in the btnSave2eWayButton_Click method", ex);
			}
		}

		/// <summary>
		/// Opens the save attachments dialog for the current mail; errors are logged.
		/// </summary>
		private void OnSaveAttachmentsButtonClick(CommandBarButton Ctrl, ref bool CancelDefault)
        {
			try
            {
                using (MailItem mailItem = GetItemBase() as MailItem)
                {
                    if (mailItem == null)
                    {
                        return;
                    }
    				ExecuteAction(jalsaRenActions.SaveEmailAttachments, mailItem, null);
                }
			}
			catch (Exception ex)
			{
                Logger.LogError("Unhandled exception in the btnSaveAttachmentsButton_Click method", ex);
			}
        }

        /// <summary>
        /// Marks the email's GDPR relevance by saving it with a GdprRelevant parameter, importing
        /// it first if needed.
        /// </summary>
        private void OnGdprRelevantButtonClick(CommandBarButton button, ref bool CancelDefault)
        {
            try
            {
                using (MailItem mailItem = GetItemBase() as MailItem)
                {
                    if (mailItem == null) return;
                    // Checked before the save, because once imported the hash lookup would always
                    // find the record.
                    bool isNewMail = new EmailsHelper(FormManager.Instance.ItemStore).GetStoredMailGuidByHash(mailItem.Hash) == null;
                    mailItem.Save(); //send changes to database
                    // An up button gives true and a down button false; AddNewRelation copies this
                    // onto the descriptor.
                    bool setToRemove = button.State == MsoButtonState.msoButtonUp;
                    Hashtable data = new Hashtable
                    {
                        {"GdprRelevant", setToRemove}
                    };
                    Guid? guid = (Guid?) ExecuteAction(jalsaRenActions.AddNewRelation, mailItem, data);
                    Update(mailItem);

                    // The offer to open the record is made only for a mail imported by this click.
                    if (!isNewMail) return;
                    if (MessageBoxHelper.Ask(GetOutlookStubResourceString("EmailsImportSuccessReport_Co1"),
                                             MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        WindowManager.OpenWindow("Emails", guid.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Unhandled exception in the btnGdprRelevantButton_Click method", ex);
            }
        }

        /// <summary>
        /// Each convert handler passes its module folder to ConvertEmailTo.
        /// </summary>
        private void OnConvertToTaskClick(CommandBarButton commandBarButton, ref bool cancelDefault)
        {
            ConvertEmailTo("Tasks");
        }

        private void OnConvertToLeadClick(CommandBarButton commandBarButton, ref bool cancelDefault)
        {
            ConvertEmailTo("Leads");
        }

        private void OnConvertToProjectClick(CommandBarButton commandBarButton, ref bool cancelDefault)
        {
            ConvertEmailTo("Projects");
        }

        private void OnConvertToContactClick(CommandBarButton commandBarButton, ref bool cancelDefault)
        {
            ConvertEmailTo("Contacts");
        }

        private void OnConvertToJournalClick(CommandBarButton commandBarButton, ref bool cancelDefault)
        {
            ConvertEmailTo("Journal");
        }
        
        /// <summary>
        /// Called on every window update; a missing mail leaves the toggles as they are.
        /// </summary>
        private void OnMailWindowWrapperWindowUpdate(object sender, EventArgs e)
        {
            using (MailItem mailItem = GetItemBase() as MailItem)
            {
                if (mailItem == null)
                {
                    return;
                }
                UpdateToolbarButtonsState(mailItem);
            }
        }		
		#endregion

        #region IDisposable Implementation
        
        /// <summary>
        /// Managed parts, the panel and the builder, are disposed only when disposing is true; the
        /// COM button references are released on every first call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {                
                if (disposing)
                {
	                if (dockedControl != null)
	                {
	                    dockedControl.Dispose();
	                    dockedControl = null;
	                }   
	                if(this.navigationControlsBuilder != null)
	                {
	                    this.navigationControlsBuilder.Dispose();
	                }
                }

				// Each reference is nulled after release so no later code reaches a released COM
				// object.
				InteropUtils.ReleaseComObject(office2003btnSave2eWayButton);
                office2003btnSave2eWayButton = null;
                InteropUtils.ReleaseComObject(office2003btnSaveAttachmentsButton);
                office2003btnSaveAttachmentsButton = null;
                InteropUtils.ReleaseComObject(office2003btnGdprRelevantButton);
                office2003btnGdprRelevantButton = null;
                InteropUtils.ReleaseComObject(office2003btnConvertToTask);
                office2003btnConvertToTask = null;
                InteropUtils.ReleaseComObject(office2003btnConvertToLead);
                office2003btnConvertToLead = null;
                InteropUtils.ReleaseComObject(office2003btnConvertToProject);
                office2003btnConvertToProject = null;
                InteropUtils.ReleaseComObject(office2003btnConvertToContact);
                office2003btnConvertToContact = null;
                InteropUtils.ReleaseComObject(office2003btnConvertToJournal);
                office2003btnConvertToJournal = null;
                
                InteropUtils.ReleaseComObject(office2003commandBar);
                office2003commandBar = null;
            }
            
            // The base dispose runs on every call, even after this wrapper is already disposed.
            base.Dispose(disposing);
        }

        public override void Close()
        {
	        // For versions before Office2016 the window is destroyed, then a collection is forced
	        // and finalizers awaited so unreferenced COM wrappers are finalized now.
	        if (OutlookVersionType < jalsaRen.Core.Enums.OfficeVersionType.Office2016)
	        {
		        base.Close();
	            Destroy();
	            GC.Collect();
	            GC.WaitForPendingFinalizers();
	        }
            // We do not need to destroy the wrapper for outlook 16, as there are no memory leaks.
            // Also if we destroy the wrapper it will lead to collections modified exception
        }

        #endregion

        #region CompatibilityLogic
	    public override void OnLinkWithChange(ItemBase item, RelationChangedEventArgs args)
	    {
	    }

	    /// <summary>
	    /// Returns false when the mail is already stored, after pointing the descriptor at that
	    /// record; otherwise saves the mail through AddNewRelation and returns true.
	    /// </summary>
	    public override bool OnLinkWithNew(ItemBase item, LinkEventArgs args)
	    {
            var email = item as MailItem;
	        Guid? guid = new EmailsHelper(formManager.ItemStore).GetStoredMailGuidByHash(email.Hash);
	        if (guid != null)
	        {
	            // The descriptor guid is replaced only when it differs from the stored one.
	            if (guid != itemDescriptor.ItemGuid)
	            {
	                itemDescriptor.ItemGuid = guid;
                }
                return false;
	        }
	        ExecuteAction(jalsaRenActions.AddNewRelation, email, null);      
            return true;
	    }

	    /// <summary>
	    /// Always reports success without doing any linking here.
	    /// </summary>
	    public override bool OnLinkWithExisting(LinkEventArgs args)
	    {
            return true;
	    }

	    /// <summary>
	    /// Intentionally empty; linking new items goes through OnLinkWithNew.
	    /// </summary>
	    protected override void LinkWithNew(LinkEventArgs args)
	    {
	    }

	    /// <summary>
	    /// Always returns false, so nothing is linked with an existing item through this path.
	    /// </summary>
	    protected override bool LinkWithExisting(LinkEventArgs args)
	    {
            return false;
	    }

	    #endregion

        #region Private Methods

	    /// <summary>
	    /// Looks the key up among the resources of the assembly that contains OutlookImportManager.
	    /// </summary>
	    private string GetOutlookStubResourceString(string translateKey)
	    {
	        return StaticCachedResourceStringManager.GetResourceString(typeof (OutlookImportManager).Assembly, translateKey);
	    }

	    #endregion
    }
}
