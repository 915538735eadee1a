using jalsaRen.Core.OutlookAccess;

namespace jalsaRen.Core.FormsCommon.Forms
{
    public partial class OutlookSynchronizableItemOutlookForm<T>
    {
        /// <summary>
        /// The buttons follow the Outlook item linked to the form's item: "synchronize" is down while
        /// the item is synchronized, "open" needs the Outlook item, "import" is for items not in Outlook yet.
        /// </summary>
        protected virtual void UpdateOutlookRibbonButtonsState()
        {
            using (var outlookItem = diItem == null ? null : Library.GetBaseItem(OutlookApplicationManager.Instance, diItem) as T)
            {
                if (btnSynchronizeWithOutlook != null)
                    btnSynchronizeWithOutlook.Down = outlookItem != null && outlookItem.IsSynchronizedWithOutlook(ItemStore);
                if (btnOpenInOutlook != null)
                    btnOpenInOutlook.Enabled = outlookItem != null;
                if (btnImportToOutlook != null)
                    btnImportToOutlook.Enabled = outlookItem == null;
            }
        }
    }

    /// <summary>
    /// Keys of this assembly's strings that the Outlook buttons of the item forms use.
    /// </summary>
    internal static class ResourceStringManager
    {
        public const string K_MG_SynchronizationWithOutlook = "MG_SynchronizationWithOutlook";
        public const string K_MI_SynchronizeWithOutlook = "MI_SynchronizeWithOutlook";
        public const string K_MI_SynchronizeWithOutlook_TOOLTIP = "MI_SynchronizeWithOutlook_TOOLTIP";
        public const string K_MI_ImportToOutlook = "MI_ImportToOutlook";
        public const string K_MI_ImportToOutlook_TOOLTIP = "MI_ImportToOutlook_TOOLTIP";
        public const string K_MI_OpenInOutlook = "MI_OpenInOutlook";
        public const string K_MI_OpenInOutlook_TOOLTIP = "MI_OpenInOutlook_TOOLTIP";
    }
}
