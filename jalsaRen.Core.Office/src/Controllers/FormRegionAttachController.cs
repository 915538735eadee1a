/*
 * Attach controller for a subclassed window handle supplied by the caller; it stores both handles
 * through the base and builds a FormRegionPanelContainer from them on request.
 */
using System;
using System.Runtime.InteropServices;
using jalsaRen.Core.Office.Controls;
using jalsaRen.Core.Office.Controls.Base;
using jalsaRen.Core.Office.Controllers.Base;

namespace jalsaRen.Core.Office.Controllers
{
    [ComVisible(false)]
    public class FormRegionAttachController : AttachControllerBase
    {
        public FormRegionAttachController(IntPtr outlookWindowHandle, IntPtr subclassedWindowHandle)
            : base(outlookWindowHandle, subclassedWindowHandle)
        {
        }

        public override PanelContainerBase CreatePanelContainer()
        {
            return new FormRegionPanelContainer(OutlookWindowHandle, SubclassedWindowHandle);
        }
    }
}
