/*
 * Declares Win32 imports from user32, shell32 and kernel32, along with the constants, enums and
 * structs whose layouts those calls expect, and adds a few managed helpers built on them. The
 * helpers hold no state and call the imports directly. For example, GetWindowText sizes its buffer
 * from GetWindowTextLength first, and BringWindowToFront restores a minimized window before
 * raising it. Imports declared with SetLastError record an error code, which GetLastError can read
 * only until the next such call.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace jalsaRen.Core
{
    /// <summary>
    /// Win32 calls used across the product (windows, messages, hot keys, stock icons, ini files).
    /// </summary>
    public static class APIWrapper
    {
        /// <summary>
        /// A WM_COPYDATA message carries a pointer to a COPYDATASTRUCT in lParam, and that data
        /// must stay valid until SendMessage returns.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// When sent with one of the HT values below as wParam, Windows handles the mouse as if
        /// that part of the caption or frame had been pressed.
        /// </summary>
        public const uint WM_NCLBUTTONDOWN = 0x00A1;
        /// <summary>
        /// Index for GetWindowLong and SetWindowLong; on a top-level window it reads or sets the
        /// owner window.
        /// </summary>
        public const int GWL_HWNDPARENT = -8;

        /// <summary>
        /// Hit-test codes are kept as IntPtr so they fit the IntPtr wParam of SendMessage without a
        /// cast.
        /// </summary>
        public static readonly IntPtr HTCAPTION = new IntPtr(2);
        public static readonly IntPtr HTLEFT = new IntPtr(10);
        public static readonly IntPtr HTRIGHT = new IntPtr(11);
        public static readonly IntPtr HTTOP = new IntPtr(12);
        public static readonly IntPtr HTTOPLEFT = new IntPtr(13);
        public static readonly IntPtr HTTOPRIGHT = new IntPtr(14);
        public static readonly IntPtr HTBOTTOM = new IntPtr(15);
        public static readonly IntPtr HTBOTTOMLEFT = new IntPtr(16);
        public static readonly IntPtr HTBOTTOMRIGHT = new IntPtr(17);

        /// <summary>
        /// The values are the Win32 SW_ codes passed straight to ShowWindow, so they must not be
        /// renumbered.
        /// </summary>
        public enum ShowOptions
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_RESTORE = 9
        }

        /// <summary>
        /// Modifiers of a global hot key, as RegisterHotKey takes them and WM_HOTKEY reports them.
        /// </summary>
        [Flags]
        public enum ModifierKeys : uint
        {
            /// <summary>
            /// Bits combine with OR and go to RegisterHotKey as a uint; for example, Control |
            /// Shift is 2 | 4 = 6.
            /// </summary>
            Alt = 1,
            Control = 2,
            Shift = 4,
            Win = 8
        }

        public enum StockIconId : uint
        {
            Help = 23,
            Application = 2,
            Warning = 78,
            Info = 79,
            Error = 80
        }

        /// <summary>
        /// LargeIcon is 0, so it simply means SmallIcon is absent. Icon must be set for hIcon to be
        /// filled, and that handle must later be freed with DestroyIcon.
        /// </summary>
        [Flags]
        public enum SHGSI : uint
        {
            LargeIcon = 0x000000000,
            SmallIcon = 0x000000001,
            Icon = 0x000000100
        }

        /// <summary>
        /// The layout must match the shell's structure: set cbSize to Marshal.SizeOf of this struct
        /// before calling SHGetStockIconInfo. szPath is a fixed 260-character Unicode buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHSTOCKICONINFO
        {
            public int cbSize;
            public IntPtr hIcon;
            public int iSysIconIndex;
            public int iIcon;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szPath;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            /// <summary>
            /// Byte count of the block at lpData; for example, 10 for a 5-character UTF-16 string
            /// without its terminator.
            /// </summary>
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// Return false to stop EnumWindows early; lParam is the value that was passed to
        /// EnumWindows.
        /// </summary>
        public delegate bool EnumWindowsProc(IntPtr hWnd, int lParam);

        /// <summary>
        /// SendMessage blocks until the target window has handled the message. This overload passes
        /// pointers and handles, and the next one passes small integers.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        /// <summary>
        /// With IntPtr.Zero as both parent and child-after, the search covers top-level windows
        /// from the first one. A null class or title matches any window, and no match returns
        /// IntPtr.Zero.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hWndParent, IntPtr hWndChildAfter, string className, string windowTitle);

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr FindWindowA(string className, string windowName);

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(EnumWindowsProc enumProc, int lParam);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int index, IntPtr newValue);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetFocus();

        /// <summary>
        /// Returns whether the window was visible before the call, not whether the call succeeded.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, ShowOptions command);

        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool altTab);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Fails if the key combination is already registered, and GetLastError then gives the
        /// reason. The id must be unique per window, and a pressed hot key arrives as WM_HOTKEY at
        /// hWnd.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, uint modifiers, uint virtualKey);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// The private imports are reached through the public wrappers below, which give them
        /// managed signatures.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool AllowSetForegroundWindow(int processId);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

        [DllImport("user32.dll")]
        public static extern IntPtr GetThreadDpiAwarenessContext();

        /// <summary>
        /// Frees the hIcon returned by SHGetStockIconInfo when SHGSI.Icon is set; each handle must
        /// be freed exactly once.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Returns an HRESULT: 0 on success and negative on failure, in which case hIcon must not
        /// be used.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int SHGetStockIconInfo(StockIconId iconId, SHGSI flags, ref SHSTOCKICONINFO info);

        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();

        /// <summary>
        /// Copies the value, or defaultValue when the section or key is missing, into returnValue,
        /// cut at size - 1 characters. Returns the number of characters copied.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnValue, int size, string filePath);

        /// <summary>
        /// Error code of the last Win32 call made with SetLastError.
        /// </summary>
        public static int GetLastError()
        {
            // Reads the code stored by the most recent import declared with SetLastError = true.
            // Imports without that flag, such as SetWindowPos, leave it unchanged, so read it
            // right after the failing call.
            return Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// Lets the given process bring its windows to the foreground.
        /// </summary>
        public static bool AllowSetForegroundWindowEx(int processId)
        {
            return AllowSetForegroundWindow(processId);
        }

        public static string GetClassName(IntPtr hWnd)
        {
            // The capacity also serves as maxCount, so a longer class name is cut instead of
            // overrunning the buffer. The returned count is ignored, so a failure yields an empty
            // string.
            var className = new StringBuilder(256);
            GetClassName(hWnd, className, className.Capacity);
            return className.ToString();
        }

        public static string GetWindowText(IntPtr hWnd)
        {
            // One extra slot holds the terminating null, because GetWindowText copies at most
            // maxCount - 1 characters; for example, "Report" gives capacity 7 and all 6
            // characters. A title that grows between the two calls is cut to the old length.
            var windowText = new StringBuilder(GetWindowTextLength(hWnd) + 1);
            GetWindowText(hWnd, windowText, windowText.Capacity);
            return windowText.ToString();
        }

        /// <summary>
        /// Shows the window: a minimized one is restored, any other is shown as it is.
        /// </summary>
        public static void ShowWindow(IntPtr hWnd)
        {
            // SW_RESTORE returns a minimized window to its previous size and position, while
            // SW_SHOW keeps any other window as it is, including maximized.
            ShowWindow(hWnd, IsIconic(hWnd) ? ShowOptions.SW_RESTORE : ShowOptions.SW_SHOW);
        }

        /// <summary>
        /// Brings the window in front of the others without moving the focus to it.
        /// </summary>
        public static void BringWindowToFront(IntPtr hWnd)
        {
            // Raising a minimized window in the Z order would leave it minimized, so it is
            // restored first. Unlike the SetWindowPos call below, SW_RESTORE also activates the
            // window.
            if (IsIconic(hWnd))
            {
                ShowWindow(hWnd, ShowOptions.SW_RESTORE);
            }

            // HWND_TOP (0) with SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE
            SetWindowPos(hWnd, IntPtr.Zero, 0, 0, 0, 0, 0x0002 | 0x0001 | 0x0010);
        }

        /// <summary>
        /// Main window of the Word instance with the given caption (Word's window class is "OpusApp").
        /// </summary>
        public static IntPtr GetWordMainWindowHandle(string caption)
        {
            // Matches the caption exactly and returns the first top-level match, or IntPtr.Zero if
            // there is none. A null caption matches any Word window.
            return FindWindowEx(IntPtr.Zero, IntPtr.Zero, "OpusApp", caption);
        }
    }
}
