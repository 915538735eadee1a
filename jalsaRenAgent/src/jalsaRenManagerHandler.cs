using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

using jalsaRen.Core;

namespace jalsaRen.Applications.Agent
{
	// jalsaRen Manager
	public class jalsaRenManagerHandler
	{
        private static IntPtr hManagerWindow;

		// Start jalsaRen Manager
		public static bool RunManager()
		{
			if (ApplicationSettings.InstallPath == null)
				return false;

            // run new manager
            Process.Start(ApplicationSettings.InstallPath + "\\jalsaRenManager.exe");
            return true;
		}

        // Close manager
        public static void ExitManager()
        {
            while (LookForRunningManager())
            {
                APIWrapper.SendMessage(hManagerWindow, 1037u, 0, 0);
                Thread.Sleep(100);
            }
        }
      
		// Detect if manager is running
		private static bool LookForRunningManager()
		{
			hManagerWindow = IntPtr.Zero;
            APIWrapper.EnumWindows(new APIWrapper.EnumWindowsProc(EvalWindow), 0);
			if (hManagerWindow == IntPtr.Zero)
				return false;
			else
				return true;
		}

		private static bool EvalWindow(IntPtr hWnd, int lParam)
		{
			if (APIWrapper.GetWindowLong(hWnd, -21) == 292)
			{
				hManagerWindow = hWnd;
				return false;
			}
            else
            {
                return true;
            }

		}
    }
}
