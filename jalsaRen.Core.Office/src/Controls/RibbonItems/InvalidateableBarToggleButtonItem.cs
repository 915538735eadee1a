/*
 * Check-style variant of the invalidateable bar button whose pressed state comes from the
 * GetExplorerPressed helper callback. That state is cached in a nullable field, and Invalidate
 * clears it along with the inherited caches.
 */
#region using

using System;
using DevExpress.XtraBars;
using jalsaRen.Core.Office.Xml;

#endregion

namespace jalsaRen.Core.Office.Controls.RibbonItems
{
    internal class InvalidateableBarToggleButtonItem : InvalidateableBarButtonItem
    {
        private Boolean? pressed;
        private Func<Boolean> getPressed;

        internal InvalidateableBarToggleButtonItem(BarManager barManager, RibbonToggleButton toggleButton, OutlookAddinRibbonHelper ribbonHelper)
            : base(barManager, toggleButton, ribbonHelper)
        {
            ButtonStyle = BarButtonStyle.Check;

            if (!String.IsNullOrEmpty(toggleButton.GetPressed))
            {
                getPressed = () =>
                                 {
                                     if (toggleButton.GetPressed.Equals("GetExplorerPressed"))
                                     {
                                         return ribbonHelper.GetPressed(toggleButton.Tag);
                                     }
                                     throw new NotImplementedException();
                                 };
            }
        }

        public override Boolean Down
        {
            get
            {
                // With a callback, Down reports the cached callback result, and values written
                // through the setter reach only the base item.
                return getPressed == null ? base.Down : (pressed ?? (pressed = getPressed())).Value;
            }

            set
            {
                base.Down = value;
            }
        }

        public override void Invalidate()
        {
            // Clears the inherited enabled and visible caches first, then the pressed cache.
            base.Invalidate();

            pressed = null;
        }
    }
}
