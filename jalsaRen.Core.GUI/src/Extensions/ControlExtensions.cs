using System;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.GUI.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Walks up to the nearest ILayoutControl and returns the item for its direct child on that
        /// path, which may be an ancestor of the control. Returns null when there is no layout and
        /// suppressIntegrityChecks is set.
        /// </summary>
        public static LayoutControlItem GetLayoutControlItem(this Control control, bool suppressIntegrityChecks = false)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            var parent = control;
            ILayoutControl layoutControl = null;

            while (parent.Parent != null)
            {
                if (parent.Parent is ILayoutControl)
                {
                    layoutControl = (ILayoutControl)parent.Parent;
                    break;
                }

                parent = parent.Parent;
            }

            if(layoutControl == null && !suppressIntegrityChecks)
                throw new InvalidOperationException("Control is not child of layout control object.");
            
            var item = layoutControl?.GetItemByControl(parent);
            if (item != null)
            {
                return item;
            }

            return null;
        }
        /// <summary>
        /// Unlike GetLayoutControlItem, this finds only a concrete LayoutControl, starting from the
        /// parent, and returns null when none exists.
        /// </summary>
        public static LayoutControl GetControlLayoutControlContainer(this Control control)
        {
            var parent = control.Parent;

            while (parent != null)
            {
                LayoutControl layout = parent as LayoutControl;

                if (layout != null)
                {
                    return layout;
                }

                parent = parent.Parent;
            }

            return null;
        }

        /// <summary>
        /// Returns the nearest parent of the given type, or null when there is none.
        /// </summary>
        public static T GetFirstParentOfType<T>(this Control control) where T : class
        {
            for (var parent = control?.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is T found)
                    return found;
            }

            return null;
        }

        #region Invoke Methods

        /// <summary>
        /// Is used in situations when calling Invoke() method is not permited e.g. from UI thread.
        /// Extension method does nothing when handle is not created.
        /// </summary>
        public static void SafeBeginInvoke(this Control control, Delegate method, params object[] args)
        {
            if (control.IsHandleCreated)
            {
                // BeginInvoke queues the call, so it returns without waiting for the UI thread.
                control.BeginInvoke(method, args);
            }
            else
            {
                // The handle does not exist here, so SafeInvoke returns null and the method is
                // never run.
                control.SafeInvoke(method, args);
            }
        }

        /// <summary>
        /// Is used in situations when calling BeginInvoke() method is not supported
        /// e.g. when thread will checking for existance but will pause at until ShowDialog will have finished
        /// </summary>
        public static object SafeInvoke(this Control control, Delegate method, params object[] args)
        {
            // Invoking on a disposed control or one without a handle would throw, so the call is
            // dropped and null is returned instead.
            if (control.IsDisposed || control.Disposing || !control.IsHandleCreated)
            {
                return null;
            }
            return ISynchronizeInvokeExtensions.SafeInvoke(control, method, args);
        }
        #endregion
    }
}
