/*
 * Locates the child window of class AfxWndW inside an Outlook window and hands both handles to the
 * attach controller base. Its CreatePanelContainer override returns an AfxWndWPanelContainer built
 * from those two handles. Construction fails with InvalidOperationException when no such child
 * window exists.
 */
using System;
using System.Runtime.InteropServices;
using jalsaRen.Core.Office.Controls;
using jalsaRen.Core.Office.Controls.Base;
using jalsaRen.Core.Office.Controllers.Base;

namespace jalsaRen.Core.Office.Controllers
{
    [ComVisible(false)]
    public class AfxWndWAttachController : AttachControllerBase
    {
        public AfxWndWAttachController(IntPtr outlookWindowHandle)
            : base(outlookWindowHandle, GetSubclassedWindowHandle(outlookWindowHandle))
        {
        }

        private static IntPtr GetSubclassedWindowHandle(IntPtr outlookWindowHandle)
        {
            // Searches direct children only, starting from the first child, and matches on both
            // the class name and an empty window title.
            IntPtr afxWndWHandle = APIWrapper.FindWindowEx(outlookWindowHandle, IntPtr.Zero, "AfxWndW", "");

            if (afxWndWHandle == IntPtr.Zero)
            {
                throw new InvalidOperationException("Failed to get subclassed window handle");
            }
            return afxWndWHandle;
        }

        public override PanelContainerBase CreatePanelContainer()
        {
            return new AfxWndWPanelContainer(OutlookWindowHandle, SubclassedWindowHandle);
        }
    }
}
