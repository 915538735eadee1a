/*
 * Docks a panel in an appointment inspector that shows, and lets the user pick, the appointment's
 * superior item from the project/company/contact view. Initialize binds the appointment wrapper
 * and gives the descriptor a fresh id. GetDockedControl creates the panel, and LoadInitialValues
 * then fills it from SuperiorItemId, from a stored TASKPARENT relation, or from the "Link with
 * New" user properties. A user's selection raises EditValueChanged, which writes the chosen id and
 * folder back to the appointment unless initial loading is in progress. The panel's combo is
 * locked when the application is not synchronized or the appointment was imported.
 */
using System;

using welmeVia;
using welmeVia.ChannelData;
using welmeVia.Wrappers;
using welmeVia.Storage;
using welmeVia.ItemManagers;


using jalsaRen.Core.GUI.EventArgs;

using System.Collections;

using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;

using Microsoft.Win32;

using jalsaRen.Core.Remoting;

using System.Reflection;

using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.OutlookAccess;
using System.Windows.Forms;

using jalsaRen.Core;
using System.Runtime.InteropServices;
using jalsaRen.Core.DataInterface;
using welmeVia.Utils;
using System.Data;
using brataLio.Controls;

namespace brataLio.Wrappers
{
    [Serializable]
    [ComVisible(false)]
    class CalendarWindowWrapper : WindowWrapperBase
    {
        /// <summary>
        /// The panel, appointment and store are excluded from serialization, so only the descriptor
        /// state and the flag below are kept.
        /// </summary>
        [NonSerialized]
        private OutlookCalendarWindowPanel panel;

        [NonSerialized]
        private AppointmentItem appointment;

        [NonSerialized]
        readonly ILocalItemStore itemStore = jalsaRenCoreUtils.Instance.ItemStoreSingleton;

        /// <summary>
        /// True only while LoadInitialValues pushes values into the panel, so the edit events that
        /// causes are not taken as user choices.
        /// </summary>
        private bool disableSuperiorItemChange;

        public CalendarWindowWrapper(Inspector inspector, ItemManagerBase itemManger, IFormManager formManager)
            : base(inspector, itemManger, formManager)
        {
            WindowUpdate += new EventHandler(CalendarWindowWrapper_WindowUpdate);
        }

        private void CalendarWindowWrapper_WindowUpdate(object sender, EventArgs e)
        {
            // This is re-checked on each window update, so the combo locks as soon as the
            // appointment is found to be imported or synchronization is off.
            if (appointment != null)
                if (!ApplicationSettings.Synchronized || appointment.IsImported)
                    panel.ComboReadOnly = true;
        }

        public override void Initialize(object item)
        {
            base.Initialize(item);
            appointment = jalsaRen.Core.OutlookAccess.Application.GetWrapperObject(item) as AppointmentItem;

            // This id is used as the appointment's ItemId only if the user picks a parent for an
            // appointment that has no id yet (see OnSuperiorItemChanged).
            _itemDescriptor.ItemId = Guid.NewGuid().ToString();
        }

        public override void OnLinkWithChange(object sender, RelationChangedEventArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool OnLinkWithNew(object sender, LinkEventArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool OnLinkWithExisting(object sender, LinkEventArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override void OnLinkWithFinished(object sender, LinkEventArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override void LinkWithNew(object sender, LinkEventArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override void LinkWithExisting(object sender, LinkEventArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override object ExecuteAction(jalsaRenActions action, Hashtable parameters)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override System.Windows.Forms.Control GetDockedControl()
        {
            // LoadInitialValues, TranslateControls and the update handler all use this field, so
            // they rely on this method having run first.
            panel = new OutlookCalendarWindowPanel();
            panel.EditValueChanged += new EventHandler(panel_EditValueChanged);
            return panel;
        }

        void panel_EditValueChanged(object sender, EventArgs e)
        {
            // A null edit value compares as null, so clearing the combo on an appointment with no
            // parent raises no change.
            string newId = panel.ComboEditValue == null ? null : panel.ComboEditValue.ToString();
            if (appointment != null && appointment.SuperiorItemId != newId)
                OnSuperiorItemChanged();
        }

        protected override void LoadInitialValues(Inspector inspector)
        {
            try
            {
                // The empty-combo text tells the user whether parents are unavailable because the
                // application is not synchronized or simply not set.
                if (!ApplicationSettings.Synchronized)
                    panel.NullText = LangResource.GetResourceString(Assembly.GetExecutingAssembly(), "CALENDAR_PARENT_NOT_SYNCHRONIZED");
                else panel.NullText = LangResource.GetResourceString(Assembly.GetExecutingAssembly(),"CALENDAR_PARENT_EMPTY");

                panel.InitializeControl(itemStore, "vw_ProjectCompanyContact");                

                if (appointment != null)
                {
                    // A stored superior id wins. Otherwise an appointment that already has an id
                    // reads its parent from Relations, and a brand-new one falls back to the "Link
                    // with New" properties.
                    if (appointment.SuperiorItemId != null)
                    {
                        disableSuperiorItemChange = true;
                        panel.SetValue(appointment.SuperiorItemId);
                    }
                    else if (appointment.ItemId != null)
                    {
                        disableSuperiorItemChange = true;

                        OutlookItem[] parentItem = itemStore.SearchItems(String.Format("ItemGUID1 = '{0}' AND RelationType = '{1}'", appointment.ItemId, "TASKPARENT"), "Relations");
                        // Exactly one TASKPARENT row is shown. None or several leave the combo
                        // empty with "N/A", and the combo is locked either way.
                        if (parentItem != null && parentItem.Length == 1)
                        {
                            panel.SetValue(parentItem[0]["ItemGUID2"].ToString());
                        }
                        else panel.NullText = "N/A";
                        panel.ComboReadOnly = true;
                    }                    
                    else
                    {                        
                        //Selection from jalsaRen "Link with New" button
                        string newParentId = appointment.GetOutlookItemUserPropertyValue("LinkWithNew-ItemId") as string;
                        string folderName = appointment.GetOutlookItemUserPropertyValue("LinkWithNew-Folder") as string;

                        // Linking with a user invites that user instead of setting a parent, and
                        // the parent relation that was made on creation is dropped.
                        if (folderName != null && folderName == "Users")
                        {
                            InviteUser(newParentId, inspector);
                            _itemManager.RemoveParentRelationFromItemCreated(appointment);
                        }
                        else if (newParentId != null)
                        {
                            panel.SetValue(newParentId);
                        }
                    }
                }
            }
            finally
            {
                // The finally block clears the flag even if loading throws. TranslateControls runs
                // only when loading succeeds.
                disableSuperiorItemChange = false;
            }
            TranslateControls();
        }

        private void InviteUser(string itemId, Inspector inspector)
        {
            string currentUserId = new PluginManager().PermissionManagerInterface.UserItem.ItemID;
            // The current user is never invited to their own appointment. Users without an
            // Email1Address are skipped.
            if (currentUserId != itemId)
            {
                string email = itemStore.LoadItem(itemId, "Users")["Email1Address"] as string;                
                if (!String.IsNullOrEmpty(email))
                    appointment.InviteUser(email);                
            }
        }

        private void OnSuperiorItemChanged()
        {
            if (disableSuperiorItemChange) return;
            
            DataRow dr = panel.SelectedRow;
            if (dr != null)
            {
                // A new appointment gets the descriptor id before its superior is set, so the
                // relation saved later has an ItemId to start from.
                if (appointment.ItemId == null)
                {
                    base.SetIsNew(true);
                    appointment.ItemId = _itemDescriptor.ItemId;
                }
                appointment.SuperiorItemId = dr["ItemID"].ToString();
                // The view's ObjectType column gives the folder name, which becomes null if the
                // column is not a string.
                appointment.SuperiorFolderName = dr["ObjectType"] as string;
            }            
        }


        private void TranslateControls()
        {
            panel.LabelText = jalsaRenResources.Translate(Assembly.GetExecutingAssembly(), "CALENDAR_PARENT_LABEL");
        }

        public override void OnItemCreated()
        {
            
        }

        protected override void GetOutlookItem()
        {
            GetOutlookItem(true);
        }

        protected override void GetOutlookItem(bool searchInspectors)
        {
            // The item is looked up only once. After that, the cached wrapper is returned until
            // disposal.
            if (appointment != null) return;

            appointment = _itemManager.Application.GetItemByDescription(_itemDescriptor, searchInspectors) as AppointmentItem;
        }

        protected override void Dispose(bool disposing)
        {
            // The panel and appointment are released only on the first dispose, while the base
            // Dispose is called on every call.
            if (!_disposed)
            {
                if (panel != null)
                    panel.Dispose();

                if (appointment != null)
                    appointment.Dispose();
            }
            
            base.Dispose(disposing);
        }

        public override bool IsItemWindow(object item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override ItemBase Item
        {
            get { return appointment; }
        }

        protected override ItemBase ItemUnrefreshed
        {
            get { return appointment; }
        }

        public override bool IsNew
        {
            get
            {
                // An item counts as new until its descriptor exists and carries a non-empty
                // EntryId.
                return _itemDescriptor == null || String.IsNullOrEmpty(_itemDescriptor.EntryId);
            }
        }
    }
}
