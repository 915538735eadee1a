/*
 * Abstract host that places one WinForms bar control inside an Outlook window. AttachBarControl
 * lazily creates a SingleControlContainer and reparents it to the window chosen by
 * GetControlContainerParentWindowHandle. It also subclasses the window at SubclassedWindowHandle,
 * so each size change reruns the derived ResizeBarControl and shows the container.
 * AssignToNewWindow moves the same control to another subclassed window. SuspendLayout,
 * ResumeLayout and AssignToNewWindow dereference the container, so AttachBarControl must run
 * before any of them.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Core.Office.Win32;

namespace jalsaRen.Core.Office.Controls.Base
{
    [ComVisible(false)]
    public abstract class PanelContainerBase : DisposableObject
    {
        public abstract void ExpandOutlookPanelHeight(int expansion);
        public abstract void ResizeBarControl();

        public IntPtr SubclassedWindowHandle { get; private set; }
        public IntPtr OutlookWindowHandle { get; private set; }

        protected SubclassedWindow SubclassedWindow { get; private set; }
        protected internal SingleControlContainer SingleControlContainer { get; private set; }

        /// <summary>
        /// Both handles must be nonzero; the constructor only stores them and creates no window or
        /// subclass yet.
        /// </summary>
        public PanelContainerBase(IntPtr outlookWindowHandle, IntPtr subclassedWindowHandle)
        {
            if (outlookWindowHandle == IntPtr.Zero) throw new ArgumentException("IntPtr.Zero is invalid", "outlookWindowHandle");
            if (subclassedWindowHandle == IntPtr.Zero) throw new ArgumentException("IntPtr.Zero is invalid", "subclassedWindowHandle");

            SubclassedWindowHandle = subclassedWindowHandle;
            OutlookWindowHandle = outlookWindowHandle;
        }

        /// <summary>
        /// Later calls reuse the existing container and only swap the nested control, then resize
        /// and show it.
        /// </summary>
        public void AttachBarControl(Control nestedControl)
        {
            if (SingleControlContainer == null)
            {
                var controlContainer = new SingleControlContainer(GetControlContainerParentWindowHandle());
                AttachControlContainerToWindow(controlContainer);
                SingleControlContainer = controlContainer;
            }

            SingleControlContainer.AttachControl(nestedControl);
            ResizeBarControl();
            ShowBarControl();
        }

        public virtual void SuspendLayout()
        {
            SingleControlContainer.SuspendLayout();
        }

        public virtual void ResumeLayout()
        {
            SingleControlContainer.ResumeLayout();
        }

        public void AssignToNewWindow(IntPtr subclassedWindowHandle)
        {
            if (subclassedWindowHandle == IntPtr.Zero) throw new ArgumentException("IntPtr.Zero is invalid", "subclassedWindowHandle");

            // Set before reattaching, because AttachControlContainerToWindow subclasses whatever
            // handle this property holds at that moment.
            SubclassedWindowHandle = subclassedWindowHandle;

            if (SingleControlContainer.IsHandleCreated)
            {
                AttachControlContainerToWindow(SingleControlContainer);
            }
            else // our control container wasn't attached to any window so we remove control from it's controls collection
            {
                // The container holds a single control, so index 0 is the bar control. Clearing
                // SingleControlContainer makes AttachBarControl build and attach a fresh container
                // for it.
                var nestedControl = SingleControlContainer.Controls[0];

                SingleControlContainer.Controls.RemoveAt(0);
                SingleControlContainer = null;

                AttachBarControl(nestedControl);
            }
        }

        public Rectangle GetWindowRectange(IntPtr windowHandle)
        {
            SafeNativeMethods.RECT windowRect;
            SafeNativeMethods.GetWindowRect(windowHandle, out windowRect);
            // GetWindowRect yields screen coordinates, which are converted to a Rectangle through
            // the explicit cast defined on the native RECT.
            return (Rectangle)windowRect;
        }

        /// <summary>
        /// The container and the subclass are disposed or released only on explicit disposal; a
        /// finalizer pass skips both and goes straight to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    if (SingleControlContainer != null)
                    {
                        SingleControlContainer.Dispose();
                        SingleControlContainer = null;
                    }

                    if (SubclassedWindow != null)
                    {
                        SubclassedWindow.ReleaseHandle();
                        SubclassedWindow = null;
                    }
                }
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lets derived classes pause and resume the resize reaction; while no window is subclassed
        /// yet, this does nothing.
        /// </summary>
        protected void ListenSizeChangedEvent(bool listen)
        {
            if (SubclassedWindow == null) return; // pokud nemame zaveseno okno

            if (listen)
            {
                SubclassedWindow.SizeChanged += subclassedParentSiblingWindow_SizeChanged;
            }
            else
            {
                SubclassedWindow.SizeChanged -= subclassedParentSiblingWindow_SizeChanged;
            }
        }

        /// <summary>
        /// Derived classes can override this to parent the container elsewhere; by default it sits
        /// directly in the Outlook window.
        /// </summary>
        protected virtual IntPtr GetControlContainerParentWindowHandle()
        {
            return OutlookWindowHandle;
        }

        private void subclassedParentSiblingWindow_SizeChanged(object sender, EventArgs e)
        {
            ResizeBarControl();
            ShowBarControl();
        }

        private void AttachControlContainerToWindow(SingleControlContainer controlContainer)
        {
            IntPtr outlookWindowParent = GetControlContainerParentWindowHandle();

            // Reading Handle forces the container's window to be created, and SetParent is skipped
            // when the container already has the wanted parent.
            if (APIWrapper.GetParent(controlContainer.Handle) != outlookWindowParent)
            {
                // SetParent returns zero on failure, so the Win32 error code is logged before
                // throwing.
                if (SafeNativeMethods.SetParent(controlContainer.Handle, outlookWindowParent) == IntPtr.Zero)
                {
                    Logger.LogError(String.Format(
                        "Unable to attach window with handle '{0}' to a new window with handle '{1}', error code was: {2}", 
                        controlContainer.Handle, outlookWindowParent, APIWrapper.GetLastError()));
                    throw new InvalidOperationException("Unable to set parent");
                }
            }

            if (SubclassedWindowHandle != IntPtr.Zero)
            {
                // Each call subclasses the current SubclassedWindowHandle with a new
                // SubclassedWindow and hooks its SizeChanged event to the resize handler.
                SubclassedWindow = new SubclassedWindow();
                SubclassedWindow.AssignHandle(SubclassedWindowHandle);
                ListenSizeChangedEvent(true);
            }
        }

        private void ShowBarControl()
        {
            // Returns quietly when no container exists yet or disposal has already cleared it.
            if (SingleControlContainer == null) return;

            if (SingleControlContainer.Visible == false)
            {
                SingleControlContainer.Show();
            }
        }
    }
}
