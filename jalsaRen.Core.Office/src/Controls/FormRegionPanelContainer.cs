using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Core.Office.Controls.Base;

using jalsaRen.Core.Office.Win32;

namespace jalsaRen.Core.Office.Controls
{
  /// <summary>
  /// Public interface for Shrink.NET form region panel container
  /// and an implementation that supports Outlook 2002/2000 and quirks mode Outlook 2003.
  /// </summary>
  [ComVisible(false)]
  public class FormRegionPanelContainer : PanelContainerBase
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="outlookWindowHandle">Window handle of the inspector.</param>
    /// <param name="subclassedWindowHandle">Window handle of the control.</param>
    public FormRegionPanelContainer(nint outlookWindowHandle,
      nint subclassedWindowHandle)
      : base(outlookWindowHandle, subclassedWindowHandle)
    {
    }

    /// <summary>
    /// FormRegionPanelContainer cannot be shrunk either.
    /// </summary>
    public override void ExpandOutlookPanelHeight(int expansion)
    {
    }

    /// <summary>
    /// Resize the PanelContainer to snuggly fit the subclassed window.
    /// </summary>
    public override void ResizeBarControl()
    {
      // Measures the subclassed Outlook window so the hosted control can take exactly its width
      // and height.
      var rectangle = GetWindowRectange(this.SubclassedWindowHandle);

      // NOMOVE keeps the current position and NOZORDER keeps stacking order, so only the size
      // changes and the zero x, y and null insert-after arguments are ignored.
      SafeNativeMethods.SetWindowPos(((Control)SingleControlContainer).Handle, IntPtr.Zero, 0,
        0, rectangle.Width, rectangle.Height, SWP.NOZORDER | SWP.NOMOVE);
    }

    /// <summary>
    /// Returns parent window handle for Outlook 2003 in quirks mode.
    /// </summary>
    /// <returns></returns>
    protected override nint GetControlContainerParentWindowHandle()
    {
      // In this container the hosted control is parented directly to the subclassed window rather
      // than to the Outlook window.
      return this.SubclassedWindowHandle;
    }
  }
}
