using System;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Provides interface for windows whose position and size can be persisted.
    /// </summary>
    public interface IPersistStateWindow
    {
        #region Events

        /// <summary>
        /// Occurs when window is closing.
        /// </summary>
        event FormClosingEventHandler FormClosing;

        /// <summary>
        /// Occurs when window is resized.
        /// </summary>
        event EventHandler Resize;

        /// <summary>
        /// Occurs when window has moved to new location.
        /// </summary>
        event EventHandler Move;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the x-coordinate of a window's upper-left corner.
        /// </summary>
        int Left { get; set; }

        /// <summary>
        /// Gets or sets the y-coordinate of a window's upper-left corner.
        /// </summary>
        int Top { get; set; }

        /// <summary>
        /// Gets of sets the width of a window.
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Gets of sets the height of a window.
        /// </summary>
        int Height { get; set; }

        /// <summary>
        /// Gets or sets the location of a window.
        /// </summary>
        Point Location { get; set; }

        /// <summary>
        /// Gets of sets the size of a window.
        /// </summary>
        Size Size { get; set; }

        /// <summary>
        /// Specifies window's border style.
        /// </summary>
        FormBorderStyle FormBorderStyle { get; set; }

        /// <summary>
        /// Specigies window's state.
        /// </summary>
        FormWindowState WindowState { get; set; }

        /// <summary>
        /// Gets all controls associated with the window.
        /// </summary>
        Control.ControlCollection Controls { get; }

        #endregion
    }
}
