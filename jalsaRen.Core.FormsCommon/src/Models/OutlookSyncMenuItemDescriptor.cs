/*
 * Base for the Outlook-related menu entries of an item detail form. It forwards caption, image and
 * an optional licence restriction to the menu descriptor base. It lets owners make bound UI
 * re-read Checked or Enabled, and maps an item type to the licence functionality that gates its
 * automatic synchronization.
 */
using System.Reflection;

using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Licence.Enumerations;

namespace jalsaRen.Core.FormsCommon.Models
{
    public abstract partial class OutlookSyncMenuItemDescriptor : MenuItemDescriptor
    {
        private readonly IDataItemDetailForm itemDetailForm;

        /// <summary>
        /// Internal, so only types in this assembly can derive from it.
        /// </summary>
        internal OutlookSyncMenuItemDescriptor(IDataItemDetailForm itemDetailForm, System.Action onClickAction, string captionResourceString = null, string imageResourceName = null, Functionality? restrictedByfunctionality = null)
            : base(captionResourceString, imageResourceName, onClickAction, null, typeof(OutlookSyncMenuItemDescriptor).Assembly, restrictedByfunctionality)
        {
            this.itemDetailForm = itemDetailForm;
        }
        /// <summary>
        /// Raising PropertyChanged makes bound UI read Checked again after the underlying state has
        /// changed.
        /// </summary>
        public void InvalidateIsChecked()
        {
            base.RaisePropertyChanged(nameof(Checked));
        }

        public void InvalidateIsEnabled()
        {
            base.RaisePropertyChanged(nameof(Enabled));
        }

        /// <summary>
        /// Types are compared exactly, so a subclass of ContactItem or TaskItem, like any other
        /// type, throws ArgumentException.
        /// </summary>
        protected static Functionality GetRestrictingFunctionalityByItemType(System.Type itemType)
        {
            if (itemType == typeof(ContactItem))
            {
                return Functionality.ContactsAutomaticSynchronizationWithOutlook;
            }
            if (itemType == typeof(TaskItem))
            {
                return Functionality.TasksAutomaticSynchronizationWithOutlook;
            }
            throw new System.ArgumentException("Unsupported item type", nameof(itemType));
        }
    }
}
