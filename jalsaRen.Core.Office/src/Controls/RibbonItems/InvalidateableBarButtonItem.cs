/*
 * Bar button whose Enabled, Visibility and click behavior come from callback names in a
 * RibbonButton definition, resolved against OutlookAddinRibbonHelper. The enabled and visible
 * results are computed on first read and cached in nullable fields. Invalidate clears those
 * caches, so the next read asks the helper again. A callback name the switches do not know throws
 * NotImplementedException only when it is evaluated or clicked, not at construction.
 */
#region using

using System;
using DevExpress.XtraBars;
using jalsaRen.Core.Office.Xml;

#endregion

namespace jalsaRen.Core.Office.Controls.RibbonItems
{
    class InvalidateableBarButtonItem : BarButtonItem, IInvalidateableItem
    {
        #region Private data
        /// <summary>
        /// Null means not computed yet; any other value is the cached callback result or the last
        /// value assigned.
        /// </summary>
        private Boolean? visible = null;
        private Boolean? enabled = null;
        #endregion

        #region Protected data
        protected Func<Boolean> getEnabled;
        protected Func<Boolean> getVisible;
        #endregion

        #region Constructors

        internal InvalidateableBarButtonItem(BarManager barManager, RibbonButton ribbonControl, OutlookAddinRibbonHelper ribbonHelper)
            : this(barManager)
        {
            AssignEnabledAndVisibleHandlers(ribbonControl, ribbonHelper);

            AssignOnActionEvent(ribbonControl, ribbonHelper);
        }

        /// <summary>
        /// Leaves getEnabled and getVisible null, so both properties fall through to the base item
        /// until handlers are assigned.
        /// </summary>
        protected InvalidateableBarButtonItem(BarManager barManager)
            : base(barManager, null)
        {
        }
        #endregion

        public override Boolean Enabled
        {
            get
            {
                // With a callback, the first read calls it and stores the result, and later reads
                // return the stored value until Invalidate or the setter changes it.
                return getEnabled == null ? base.Enabled : (Boolean) (enabled ?? (enabled = getEnabled()));
            }

            set
            {
                // With a callback, assigning only overwrites the cache; the base item's own
                // Enabled is left unchanged.
                if (getEnabled == null) base.Enabled = value;
                enabled = value;
            }
        }

        public override BarItemVisibility Visibility
        {
            get
            {
                if (getVisible == null) return base.Visibility;

                // A cached true maps to Always and a cached false to Never.
                return (Boolean) (visible ?? (visible = getVisible())) ? BarItemVisibility.Always : BarItemVisibility.Never;
            }

            set
            {
                if (getVisible == null) base.Visibility = value;
                // Any value other than Never counts as visible, so both OnlyInCustomizing and
                // Always cache true.
                visible = value == BarItemVisibility.Never ? false : true;
            }
        }

        public virtual void Invalidate()
        {
            // Clearing both caches makes the next read of Enabled or Visibility call the helper
            // again.
            enabled = null;
            visible = null;
        }

        protected void AssignEnabledAndVisibleHandlers(RibbonControl ribbonControl, OutlookAddinRibbonHelper ribbonHelper)
        {
            if (!String.IsNullOrEmpty(ribbonControl.GetEnabled))
            {
                getEnabled = () =>
                {
                    // The callback name is read again on every evaluation rather than captured
                    // once.
                    switch (ribbonControl.GetEnabled)
                    {
                        case "EnableDisable":
                            return ribbonHelper.GetEnabled(ribbonControl.Tag);

                        case "GetNewMenuItemEnabled":
                            return ribbonHelper.GetNewMenuItemEnabled(ribbonControl.Tag);

                        case "EnableDisableSaveButton":
                            return false;

                        default:
                            throw new NotImplementedException();
                    }
                };
            }

            if (!String.IsNullOrEmpty(ribbonControl.GetVisible))
            {
                getVisible = () =>
                {
                    switch (ribbonControl.GetVisible)
                    {
                        case "GetButtonVisible":
                            return ribbonHelper.GetVisible(ribbonControl.Tag);

                        case "GetFolderViewVisible":
                            return ribbonHelper.GetFolderViewVisible(ribbonControl.Tag);

                        case "GetNewMenuItemVisible":
                            return ribbonHelper.GetNewMenuItemVisible(ribbonControl.Tag);

                        case "GetGtdRibbonControlVisible":
                            return false;

                        default:
                            throw new NotImplementedException();
                    }
                };
            }
        }

        private void AssignOnActionEvent(RibbonButton ribbonControl, OutlookAddinRibbonHelper ribbonHelper)
        {
            if (String.IsNullOrEmpty(ribbonControl.OnAction)) return;

            // One handler is added per construction; each time the item is clicked, it dispatches
            // on the OnAction name.
            ItemClick += (sender, e) =>
            {
                switch (ribbonControl.OnAction)
                {
                    case "OnClick":
                        ribbonHelper.OnClick(ribbonControl.Tag);
                        break;

                    case "NewItem_Click":
                        ribbonHelper.OnCreateNewItemClick(ribbonControl.Tag);
                        break;

                    default:
                        throw new NotImplementedException();
                }
            };
        }
    }
}
