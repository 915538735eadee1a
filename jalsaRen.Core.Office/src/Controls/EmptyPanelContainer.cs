using System.Runtime.InteropServices;
using jalsaRen.Core.Office.Controls.Base;

namespace jalsaRen.Core.Office.Controls
{
  /// <summary>
  /// Specifies the EmptyPanelContainer.
  /// </summary>
  [ComVisible(false)]
  public class EmptyPanelContainer : PanelContainerBase
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="outlookWindowHandle">Window handle of the inspector.</param>
    public EmptyPanelContainer(nint outlookWindowHandle)
      : base(outlookWindowHandle, outlookWindowHandle)
    {
    }

    #region Public methods
    /// <summary>
    /// EmptyPanelContainer cannot be shrunk.
    /// </summary>
    public override void ExpandOutlookPanelHeight(int expansion)
    {
    }

    /// <summary>
    /// EmptyPanelContainer cannot be resized.
    /// </summary>
    public override void ResizeBarControl()
    {
    }

    /// <summary>
    /// ResetMonitoring.
    /// </summary>
    public override void SuspendLayout()
    {
    }

    /// <summary>
    /// ResumeMonitoring.
    /// </summary>
    public override void ResumeLayout()
    {
    }
    #endregion
  }
}
