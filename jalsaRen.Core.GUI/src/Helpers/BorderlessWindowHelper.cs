/*
 * Lets a form without a border be moved and resized by passing mouse positions to the Windows
 * hit-test mechanism. GetCursorLocationPointer maps a point in the control to a border hit-test
 * code, or to null for the inner area. GetMouseCursorByLocation turns that code into a matching
 * resize cursor. MoveWindow and ResizeWindow release mouse capture and send a non-client
 * button-down message, so the system runs the drag as if the real caption or border had been
 * pressed.
 */
using System;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Helpers
{
    /// <summary>
    /// Helper class for borderless (<see cref="XtraForm.FormBorderStyle"/>=<see cref="FormBorderStyle.None"/>) window moving and resizing.
    /// </summary>
    internal class BorderlessWindowHelper
    {
        /// <summary>
        /// Moves the window.
        /// </summary>
        /// <param name="windwoHandle">The windwo handle.</param>
        public static void MoveWindow(IntPtr windwoHandle)
        {
            APIWrapper.ReleaseCapture();
            // HTCAPTION makes the system treat the press as a caption grab and start a window
            // move.
            APIWrapper.SendMessage(windwoHandle, APIWrapper.WM_NCLBUTTONDOWN, APIWrapper.HTCAPTION, IntPtr.Zero);
        }

        /// <summary>
        /// Resizes the window.
        /// </summary>
        /// <param name="windwoHandle">The windwo handle.</param>
        /// <param name="mouseLocationPointer">The mouse location pointer.</param>
        public static void ResizeWindow(IntPtr windwoHandle, IntPtr mouseLocationPointer)
        {
            APIWrapper.ReleaseCapture();
            // The pointer argument is expected to be a hit-test code from
            // GetCursorLocationPointer, which selects the border or corner being dragged.
            APIWrapper.SendMessage(windwoHandle, APIWrapper.WM_NCLBUTTONDOWN, mouseLocationPointer, IntPtr.Zero);
        }

        /// <summary>
        /// Gets the cursor location.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="cursorLocation">The cursor location.</param>
        /// <param name="resizeWindowBorderSize">Size of the resize window border.</param>
        /// <returns></returns>
        public static IntPtr? GetCursorLocationPointer(Control control, Point cursorLocation, int resizeWindowBorderSize)
        {
            // The inner area is the control shrunk by the border width on every side. Example:
            // 300x200 with border 5 gives x 5..294 and y 5..194, where null means no resize.
            var movingAreaRect = new Rectangle(
                resizeWindowBorderSize,
                resizeWindowBorderSize,
                control.Width - (resizeWindowBorderSize * 2),
                control.Height - (resizeWindowBorderSize * 2));

            if (movingAreaRect.Contains(cursorLocation))
                return null;

            // Corners are tested before edges, so a point inside a corner square resizes
            // diagonally rather than along one edge.
            var topLeftCornerArea = new Rectangle(0, 0, resizeWindowBorderSize, resizeWindowBorderSize);
            var topRightCornerArea = new Rectangle(control.Width - resizeWindowBorderSize, 0, resizeWindowBorderSize, resizeWindowBorderSize);
            var bottomLeftCornerArea = new Rectangle(0, control.Height - resizeWindowBorderSize, resizeWindowBorderSize, resizeWindowBorderSize);
            var bottomRightCornerArea = new Rectangle(control.Width - resizeWindowBorderSize, control.Height - resizeWindowBorderSize, resizeWindowBorderSize, resizeWindowBorderSize);

            if (topLeftCornerArea.Contains(cursorLocation))
                return APIWrapper.HTTOPLEFT;

            if (topRightCornerArea.Contains(cursorLocation))
                return APIWrapper.HTTOPRIGHT;

            if (bottomLeftCornerArea.Contains(cursorLocation))
                return APIWrapper.HTBOTTOMLEFT;

            if (bottomRightCornerArea.Contains(cursorLocation))
                return APIWrapper.HTBOTTOMRIGHT;

            if (cursorLocation.X < resizeWindowBorderSize)
                return APIWrapper.HTLEFT;

            if (cursorLocation.X > control.Width - resizeWindowBorderSize)
                return APIWrapper.HTRIGHT;

            if (cursorLocation.Y < resizeWindowBorderSize)
                return APIWrapper.HTTOP;

            // Whatever remains after the left, right and top checks counts as the bottom edge; for
            // example, (150,198) in the 300x200 case returns HTBOTTOM.
            return APIWrapper.HTBOTTOM;
        }

        /// <summary>
        /// Gets the mouse cursor by location.
        /// </summary>
        /// <param name="locationPointer">The location pointer.</param>
        /// <returns></returns>
        public static Cursor GetMouseCursorByLocation(IntPtr locationPointer)
        {
            // Opposite corners share a diagonal cursor, and any code not listed, including
            // HTCAPTION, falls back to the default cursor.
            if (locationPointer == APIWrapper.HTTOPLEFT || locationPointer == APIWrapper.HTBOTTOMRIGHT)
            {
                return Cursors.SizeNWSE;
            }
            else if (locationPointer == APIWrapper.HTTOPRIGHT || locationPointer == APIWrapper.HTBOTTOMLEFT)
            {
                return Cursors.SizeNESW;
            }
            else if (locationPointer == APIWrapper.HTLEFT || locationPointer == APIWrapper.HTRIGHT)
            {
                return Cursors.SizeWE;
            }
            else if (locationPointer == APIWrapper.HTTOP || locationPointer == APIWrapper.HTBOTTOM)
            {
                return Cursors.SizeNS;
            }

            return Cursors.Default;
        }
    }
}
