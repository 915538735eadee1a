/*
 * Wraps an Outlook contact inspector window that has no docked panel; most of the save and
 * synchronization work is left to SynchronizableItemWindowWrapperBase<ContactItem>. This class
 * supplies the command bar name and the contact-specific toolbar settings. When full automatic
 * synchronization is allowed, LoadInitialValues holds the current contact and, on each Write,
 * stamps the descriptor's ItemGuid onto it. Saving a new contact through SaveItemAndImport opens a
 * categorize dialog for it. The held contact is disposed when it is reloaded or when the wrapper
 * is disposed with disposing true.
 */
using System;
using System.Windows.Forms;
using jalsaRen.Core.Office.Controllers.Base;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Office.ItemManagers;
using jalsaRen.Core.Office;
using jalsaRen.Core.Office.Wrappers;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Properties;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.GUI.Dialogs;

#pragma warning disable 618

namespace jalsaRen.Core.Office.Wrappers
{
    [Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class ContactWindowWrapper : SynchronizableItemWindowWrapperBase<ContactItem>
	{
	    public ContactWindowWrapper(
                Inspector inspector,
				ItemManagerBase itemManger, 
				IFormManager formManager, 
				AttachControllerBase attachController
			) : base (inspector, itemManger, formManager, attachController)
		{
		}

        #region Overrides

        public override RelationItems RelationItems { get { throw new NotImplementedException(); } }

        protected override string CommandBarName
        {
            get { return "Toolbar.Contact.jalsaRen"; }
        }

        protected override bool IsFullAutomaticSynchronizationAllowed
		{
			get { return ApplicationSettings.IsFullAutomaticSynchronizationAllowed; }
		}

        protected override bool IsImportToOutlookEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// The four toolbar properties read and write the contact-specific ApplicationSettings
        /// entries, so contact windows keep a toolbar placement separate from other inspector
        /// types.
        /// </summary>
        protected override int? InspectorToolBarLeft
        {
            get { return ApplicationSettings.InspectorContactToolBarLeft; }
            set { ApplicationSettings.InspectorContactToolBarLeft = value; }
        }
        
        protected override int? InspectorToolBarTop
        {
            get { return ApplicationSettings.InspectorContactToolBarTop; }
            set { ApplicationSettings.InspectorContactToolBarTop = value; }
        }
        
        protected override int? InspectorToolBarRowIndex
        {
            get { return ApplicationSettings.InspectorContactToolBarRowIndex; }
            set { ApplicationSettings.InspectorContactToolBarRowIndex = value; }
        }
        
        protected override int? InspectorToolBarPosition
        {
            get { return ApplicationSettings.InspectorContactToolBarPosition; }
            set { ApplicationSettings.InspectorContactToolBarPosition = value; }
        }

		/// <summary>
		/// When the item has no ItemGuid, a new one comes from Guid.NewGuid. OnContactItemWrite
		/// later copies this guid onto the held contact.
		/// </summary>
		public override bool Initialize(ItemBase item)
		{
			if (!base.Initialize(item))
                return false; 
		    itemDescriptor.ItemGuid = item.ItemGuid ?? Guid.NewGuid();
		    return true;
		}

		public override void OnLinkWithChange(
			ItemBase item,
			RelationChangedEventArgs args
			)
		{
			throw new NotImplementedException();
		}

		public override bool OnLinkWithNew(
			ItemBase item,
			LinkEventArgs args
			)
		{
			throw new NotImplementedException();
		}

		public override bool OnLinkWithExisting(LinkEventArgs args)
		{
			throw new NotImplementedException();
		}

		protected override void LinkWithNew(LinkEventArgs args)
		{
			throw new NotImplementedException();
		}

		protected override bool LinkWithExisting(LinkEventArgs args)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returning null means no docked panel, which matches DockedPanelMinimumHeight returning
		/// 0.
		/// </summary>
		protected override Control CreateDockedControl()
		{
			return null;
		}

        public override void OnItemCreated()
        {
            SetShouldUpdateWindow();
        }

        public override void OnItemRemoved(ItemBase itemBase)
        {
            
        }

        /// <summary>
        /// Held between LoadInitialValues calls so its Write subscription stays active; the
        /// previous contact is disposed before it is replaced.
        /// </summary>
        private ContactItem contactItem;
		public override void LoadInitialValues(Inspector inspector)
		{
		    if (contactItem != null)
		    {
		        contactItem.Dispose();
		        contactItem = null;
		    }

			// The contact is held and hooked only when full automatic synchronization is allowed.
			// Otherwise contactItem stays null after this call.
			if (ApplicationSettings.IsFullAutomaticSynchronizationAllowed)
			{
                contactItem = inspector.GetCurrentItem() as ContactItem;
                contactItem.BindWriteEvent();
                contactItem.Write += OnContactItemWrite;
			}
		}

        public override bool IsNew
        {
            get { return itemDescriptor == null || string.IsNullOrEmpty(itemDescriptor.EntryId); }
        }

        protected override int DockedPanelMinimumHeight
        {
            get { return 0; }
        }

        /// <summary>
        /// isNew comes from the base save. Only when it is true is the categorize dialog shown, for
        /// the single guid that Initialize stored in the descriptor.
        /// </summary>
        protected override bool SaveItemAndImport(ContactItem item, out bool isNew)
        {
            var result = base.SaveItemAndImport(item, out isNew);

            if(isNew)
                CategorizeContacts.ShowCategorizeDialog(formManager.ItemStore, new[] { itemDescriptor.ItemGuid.Value }, true); // show dialog for set categories for new contacts

            return result;
        }

		#endregion

		#region IDisposable members

	    /// <summary>
	    /// Only the held contact is released here, and only when disposing is true; the base class
	    /// handles the rest.
	    /// </summary>
	    protected override void Dispose(bool disposing)
		{
			if (disposing && contactItem != null)
			{
			    contactItem.Dispose();
			    contactItem = null;
			}

			base.Dispose(disposing);
		}
#endregion

        /// <summary>
        /// Runs on every write of the held contact and stamps the descriptor's guid on it, so the
        /// saved contact carries the same ItemGuid as this wrapper.
        /// </summary>
        private void OnContactItemWrite(object sender, System.ComponentModel.CancelEventArgs args)
        {
            contactItem.ItemGuid = itemDescriptor.ItemGuid;
        }
	}
}
