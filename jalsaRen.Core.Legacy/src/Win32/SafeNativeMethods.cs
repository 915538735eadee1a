/*
 * Declares the user32 functions, structures and constants used to find an Outlook inspector
 * window, read and change its styles and position, reparent child windows into it, and send it
 * messages. GetInspectorWindowHandle is the only logic here. It searches top-level windows by
 * class and caption and returns the handle that the other calls then take.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace jalsaRen.Core
{
    /// <summary>
    /// Win32 calls used to find, place and size Outlook windows and the panels put into them.
    /// </summary>
    public static class SafeNativeMethods
    {
        /// <summary>
        /// Sequential layout keeps the field order X, Y that the native POINT expects, which
        /// ScreenToClient relies on when it rewrites the value in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }
        }

        /// <summary>
        /// The fields follow the native order left, top, right, bottom. Right and Bottom are edges,
        /// not sizes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public static explicit operator Rectangle(RECT rect)
            {
                // FromLTRB computes the size from the edges. For example, Left 10 and Right 110
                // give a Width of 100.
                return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
            }
        }

        /// <summary>
        /// A zero parent searches top-level windows. IntPtr.Zero comes back when nothing matches,
        /// and SetLastError lets Marshal.GetLastWin32Error report why.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hWndParent, IntPtr hWndChildAfter, string className, string windowTitle);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr GetWindow(IntPtr hWnd, uint command);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int index, int newValue);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        public static extern bool ScreenToClient(IntPtr hWnd, ref POINT point);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Same native SendMessage entry point as above, declared with int parameters and an int
        /// result for messages whose values fit in 32 bits.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
        public static extern int SendMessage2(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

        [DllImport("user32.dll")]
        public static extern bool UpdateWindow(IntPtr hWnd);

        /// <summary>
        /// Window of the Outlook inspector with the given caption (Outlook's window class is "rctrl_renwnd32").
        /// </summary>
        public static IntPtr GetInspectorWindowHandle(string caption)
        {
            // The caption must match exactly. The first matching window is returned, or
            // IntPtr.Zero when none exists.
            return FindWindowEx(IntPtr.Zero, IntPtr.Zero, "rctrl_renwnd32", caption);
        }
    }

    /// <summary>
    /// Flags of SetWindowPos.
    /// </summary>
    public static class SWP
    {
        /// <summary>
        /// Combined with bitwise OR and passed as the flags argument of SetWindowPos.
        /// WindowPositionFlags holds the same values as a Flags enum and needs a cast to uint for
        /// that call.
        /// </summary>
        public const uint NOSIZE = 0x0001;
        public const uint NOMOVE = 0x0002;
        public const uint NOZORDER = 0x0004;
        public const uint NOACTIVATE = 0x0010;
    }

    [Flags]
    public enum WindowPositionFlags : uint
    {
        SWP_NOSIZE = 0x0001,
        SWP_NOMOVE = 0x0002,
        SWP_NOZORDER = 0x0004,
        SWP_NOACTIVATE = 0x0010
    }

    /// <summary>
    /// Window messages handled by subclassed windows.
    /// </summary>
    public static class Win32Constants
    {
        public const int WM_DESTROY = 0x0002;
        public const int WM_SIZE = 0x0005;
        public const int WM_CLOSE = 0x0010;
        public const int WM_SHOWWINDOW = 0x0018;
    }
}
