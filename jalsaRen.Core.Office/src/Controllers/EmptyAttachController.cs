/*
 * Attach controller that passes the Outlook window's own handle as both the Outlook handle and the
 * subclassed handle, and builds an EmptyPanelContainer from that single handle.
 */
using System;
using System.Runtime.InteropServices;
using jalsaRen.Core.Office.Controls;
using jalsaRen.Core.Office.Controls.Base;
using jalsaRen.Core.Office.Controllers.Base;

namespace jalsaRen.Core.Office.Controllers
{
    [ComVisible(false)]
    public class EmptyAttachController : AttachControllerBase
    {
        public EmptyAttachController(IntPtr outlookWindowHandle)
            : base(outlookWindowHandle, outlookWindowHandle)
        {
        }

        public override PanelContainerBase CreatePanelContainer()
        {
            return new EmptyPanelContainer(OutlookWindowHandle);
        }
    }
}
