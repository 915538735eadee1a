/*
 * A popup menu whose bar control installs a WindowsFormsSynchronizationContext on the current
 * thread before it handles a mouse-up, when the thread has none.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Controls;

namespace jalsaRen.Core.GUI.Bars
{
    public class PopupMenu : DevExpress.XtraBars.PopupMenu
    {
        public PopupMenu(IContainer container)
            : base(container)
        {
        }

        public PopupMenu(DevExpress.XtraBars.BarManager manager)
            : base(manager)
        {
        }

        protected override DevExpress.XtraBars.Controls.PopupMenuBarControl CreatePopupControl(DevExpress.XtraBars.BarManager manager)
        {
            return new PopupMenuBarControl(manager, this);
        }

        public class PopupMenuBarControl : DevExpress.XtraBars.Controls.PopupMenuBarControl
        {
            public PopupMenuBarControl(DevExpress.XtraBars.BarManager barManager, DevExpress.XtraBars.PopupMenu menu)
                : base(barManager, menu)
            {
            }

            /// <summary>
            /// The context is set before base.OnMouseUp, so code run from the menu item click finds
            /// it. A context that already exists is left in place, and the one installed here stays
            /// on the thread afterwards.
            /// </summary>
            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (SynchronizationContext.Current == null)
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext()); // set correct ui synchronization context
                }

                base.OnMouseUp(e);
            }
        }
    }
}
