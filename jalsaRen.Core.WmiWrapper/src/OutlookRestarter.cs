using System;
using System.Diagnostics;

namespace jalsaRen.Core.WmiWrapper
{
    /// <summary>
    /// Starts, shuts down and checks the status of Outlook process.
    /// </summary>
    public static class OutlookRestarter
    {
        /// <summary>
        /// Closes both the Outlook and Agent processes.
        /// </summary>
        /// <param name="waitToClose">the number of milliseconds to wait for each process to close before killing it.</param>
        public static void CloseAgentAndOutlook(int? waitToClose = null)
        {
            // Outlook is closed before the agent; each call waits up to the given interval per
            // process, so the total wait can reach twice that value.
            CloseOutlook(waitToClose);
            CloseAgent(waitToClose);
        }

        /// <summary>
        /// Determines whether Outlook is running.
        /// </summary>
        /// <returns>The result of process check.</returns>
        public static bool IsOutlookRunning()
        {
            // Counts only instances owned by the current user.
            return ProcessManagement.IsOutlookRunning();
        }

        /// <summary>
        /// Opens a new instance of Outlook.
        /// </summary>
        /// <param name="arguments">Arguments to pass to the Outlook process if it's not running.</param>
        public static void OpenOutlook(string arguments = null)
        {
            if (ProcessManagement.IsOutlookRunning())
                return;

            // When no executable path is found, the bare process name is used and the shell
            // resolves it through the search path.
            var outlookExecutablePath = OfficeUtils.GetOutlookExecutablePath() ?? Utility.OUTLOOK_PROCESS_NAME;

            try
            {
                using (var process = new Process())
                {
                    if (! string.IsNullOrEmpty(arguments))
                        process.StartInfo.Arguments = arguments;

                    process.StartInfo.FileName = outlookExecutablePath;
                    process.Start();
                    // Blocks until Outlook's message loop is idle, so callers can interact with it
                    // right after this returns.
                    process.WaitForInputIdle();
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Win32Exception means the file could not be started; it is rethrown with the path
                // that was tried.
                throw new InvalidOperationException("Unable to start Outlook from '" + outlookExecutablePath + "'", ex);
            }
        }

        /// <summary>
        /// Closes the Agent process.
        /// </summary>
        /// <param name="waitInterval">The amount of time to wait before killing the process.</param>
        public static void CloseAgent(int? waitInterval = null)
        {
            ProcessManagement.CloseApplication("jalsaRenAgent.exe", waitInterval: waitInterval);
        }

        /// <summary>
        /// Closes the Outlook process.
        /// </summary>
        /// <param name="waitInterval">The amount of time to wait before killing the process.</param>
        public static void CloseOutlook(int? waitInterval = null)
        {
            ProcessManagement.CloseApplication(Utility.OUTLOOK_PROCESS_NAME, waitInterval: waitInterval);
        }
    }
}
