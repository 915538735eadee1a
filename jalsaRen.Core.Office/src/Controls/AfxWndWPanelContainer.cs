/*
 * Places a WinForms panel inside an Outlook window directly below a subclassed child window,
 * taking its height from that window. Both public entry points end in ResizeBarControl(int), which
 * first shrinks the subclassed window and then moves the panel into the freed space.
 */
using jalsaRen.Core.Office.Controls.Base;
using jalsaRen.Core.Office.Win32;
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.Office.Controls
{
    [ComVisible(false)]
    class AfxWndWPanelContainer : PanelContainerBase
    {
        const uint SWP_NOMOVE = 0x0002;
        const uint SWP_NOZORDER = 0x0004;

        public AfxWndWPanelContainer(IntPtr outlookWindowHandle, IntPtr subclassedWindowHandle)
            : base(outlookWindowHandle, subclassedWindowHandle)
        {
            
        }

        /// <summary>
        /// Passes the old height so the subclassed window gives up exactly the growth; a negative
        /// expansion shrinks the panel and returns space.
        /// </summary>
        public override void ExpandOutlookPanelHeight(int expansion)
        {
            int oldHeight = SingleControlContainer.Height;

            SingleControlContainer.Height += expansion;

            this.ResizeBarControl(oldHeight);
        }

        public override void ResizeBarControl()
        {
            this.ResizeBarControl(0);
        }

        /// <summary>
        /// previousHeight is panel height already taken from the subclassed window. Example: window
        /// 400 high after an earlier 100 panel, panel grown to 150, previousHeight 100: cy = 400 +
        /// 100 - 150 = 350, panel top at window top + 350.
        /// </summary>
        public void ResizeBarControl(Int32 previousHeight)
        {
            GetWindowRectange(this.OutlookWindowHandle);

            Rectangle hwndRec = GetWindowRectange(this.SubclassedWindowHandle);

            SafeNativeMethods.POINT hwndP = new SafeNativeMethods.POINT(hwndRec.Left, hwndRec.Top);

            SafeNativeMethods.ScreenToClient(this.OutlookWindowHandle, ref hwndP);

            Int32 cy = hwndRec.Height + previousHeight - SingleControlContainer.Height;
            Int32 y = hwndP.Y + cy;
            Int32 cx = hwndRec.Width;
            Int32 x = hwndP.X;

            if (this.SubclassedWindowHandle != IntPtr.Zero)
            {
                // Size-change listening is off only for this call and restored in finally, even if
                // it throws.
                ListenSizeChangedEvent(false);

                try
                {
                    SafeNativeMethods.SetWindowPos(this.SubclassedWindowHandle, IntPtr.Zero, 0, 0, hwndRec.Width, cy, SWP_NOMOVE | SWP_NOZORDER);
                }
                finally
                {
                    ListenSizeChangedEvent(true);
                }
            }

            // If the pane exists the panel goes after it in z-order; otherwise SWP_NOZORDER keeps
            // the current z-order.
            IntPtr socialConnectorWindowHandle = APIWrapper.FindWindowEx(this.OutlookWindowHandle, IntPtr.Zero, "MerenguePane", "Microsoft Outlook Social Connector");
            uint windowPositionFlags = 0;

            if (socialConnectorWindowHandle == IntPtr.Zero)
            {
                windowPositionFlags = SWP_NOZORDER;
            }
            SafeNativeMethods.SetWindowPos(SingleControlContainer.Handle, socialConnectorWindowHandle, x, y, cx, this.SingleControlContainer.Height, windowPositionFlags);
        }
    }
}
