using System.Windows.Forms;


namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Represents control which contains a label.
  /// </summary>
  public interface ILabelContainingControl
  {
    /// <summary>
    /// Suspends the main control layout cycle data. For better performance when more functions should be called. ResumeLayout needs to be called eventually after the change subsequent with SuspendLayout call is performed.
    /// </summary>
    void SuspendLayout();
    /// <summary>
    /// Resumes the main control layout cycle.
    /// </summary>
    void ResumeLayout();

    /// <summary>
    /// Gets or sets control text width. Not a minimum but constant text width. Maximum value if the main layout column allows to do so.
    /// </summary>
    int TextWidth { get; set; }
    /// <summary>
    /// Gets or sets the distance between the text and follow up control.
    /// </summary>
    int TextToControlDistance { get; set; }
    /// <summary>
    /// Gets control's minimum text width.
    /// </summary>
    int MinTextWidth { get; }
  }
}
