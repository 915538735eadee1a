using System.Drawing;

namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Implements print image
    /// </summary>
    public interface IPrintablePictureBox : IPrintableControl
    {
        /// <summary>
        /// Image and size that the print output uses.
        /// </summary>
        Image PrintImage { get; }

        Size Size { get; }
    }
}
