using jalsaRen.Core.Office.Controls.Base;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Runtime.InteropServices;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace jalsaRen.Core.Office.Controllers.Base
{
    /// <summary>
    /// Controller for showing custom view on attach pane
    /// </summary>
    [ComVisible(false)]
    public abstract class AttachControllerBase
    {
        /// <summary>
        /// Gets or sets subclassed window handle 
        /// </summary>
        public IntPtr SubclassedWindowHandle { get; private set; }

        /// <summary>
        /// Gets or sets outlook window handle
        /// </summary>
        public IntPtr OutlookWindowHandle { get; private set; }

        /// <summary>Creates a new instance of the <see cref="AttachControllerBase" /> class.</summary>
        /// <param name="outlookWindowHandle">The pointer to the Outlook window.</param>
        /// <param name="subclassedWindowHandle">The pointer to the attach pane</param>
        /// <exception cref="System.ArgumentException">Throws when IntPtr zero is set.</exception>
        public AttachControllerBase(IntPtr outlookWindowHandle, IntPtr subclassedWindowHandle)
        {
            // Both handles must be non-zero; a zero handle throws before any property is set, so a
            // constructed controller never holds IntPtr.Zero.
            if (outlookWindowHandle == IntPtr.Zero)
            {
                throw new ArgumentException("IntPtr.Zero is invalid", nameof(outlookWindowHandle));
            }

            if (subclassedWindowHandle == IntPtr.Zero)
            {
                throw new ArgumentException("IntPtr.Zero is invalid", nameof(subclassedWindowHandle));
            }

            // The handles are only set here and have private setters, so they stay fixed for the
            // life of the controller and derived panel containers can rely on them.
            this.SubclassedWindowHandle = subclassedWindowHandle;
            this.OutlookWindowHandle = outlookWindowHandle;
        }

        /// <summary>
        /// Creates panel container
        /// </summary>
        /// <returns>Panel container</returns>
        public abstract PanelContainerBase CreatePanelContainer();
    }
}
