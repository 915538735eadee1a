using System;
using DevExpress.XtraBars;
using DevExpress.XtraBars.ViewInfo;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.GUI.ToolBar
{
    /// <summary>
    /// This BarButtonItem is necessary because the PerformClick method is protected in its parent class.
    /// </summary>
    public class jalsaRenDropButtonItem : BarButtonItem
    {
        /// <summary>
        /// Override this property to be able to downbutton from ribbon button menu 
        /// </summary>
        public override bool CanDown
        {
            // Always true, so the item can be shown pressed from a ribbon button menu.
            get
            {
                return true;
            }
        }

        public jalsaRenDropButtonItem()
        {
        }

        /// <summary>
        /// Clicks the first link through the manager's selection service; does nothing when the
        /// service is missing or the item has no links.
        /// </summary>
        public void PerformClick()
        {
            try
            {
                BarSelectionInfo service = Manager.InternalGetService(typeof(BarSelectionInfo)) as BarSelectionInfo;

                if (service != null && Links.Count > 0)
                {
                    service.ClickLink(Links[0]);
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged as an error and not rethrown, so callers never see a
                // failure.
                Logger.LogEntry(string.Concat("", exc.Message, "\n"), LogEntryType.leError);
            }
        }
    }
}
