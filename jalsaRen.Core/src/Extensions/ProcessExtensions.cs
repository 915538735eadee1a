using System.Diagnostics;
using System.Threading;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for Process.
    /// </summary>
    public static class ProcessExtensions
    {
        /// <summary>
        /// Returns parent process based on the assumption that current process was started
        /// by the process with specified Id.
        /// </summary>
        /// <param name="process">The process that method will be executed on.</param>
        /// <returns>
        /// Parent process.
        /// </returns>
        public static Process Parent(this Process process)
        {
            // Uses performance counters, which are slow and need counter access. If the parent has
            // exited or the PID has been reused, this throws or returns an unrelated process.
            return FindPidFromIndexedProcessName(FindIndexedProcessName(process.Id));
        }

        /// <summary>
        /// WaitForInputIdle is not working with Office applications, so we wait for main window to show up.
        /// Then move it to foreground.
        /// </summary>
        /// <param name="process">Outlook.exe process</param>
        public static void MoveMainWindowToForeground(this Process process)
        {
            // Polls every 100 ms; it gives up if the process exits or no window shows within a
            // minute.
            for (int polls = 0; !APIWrapper.IsWindowVisible(process.MainWindowHandle); polls++)
            {
                if (process.HasExited || polls >= 600)
                {
                    return;
                }
                Thread.Sleep(100);
                process.Refresh();
            }
            APIWrapper.SetForegroundWindow(process.MainWindowHandle);
        }

        /// <summary>
        /// Creates the process associated with the indexed process name.
        /// </summary>
        /// <param name="indexedProcessName">Name of the process indexed.</param>
        /// <returns>The process that has specified process name.</returns>
        private static Process FindPidFromIndexedProcessName(string indexedProcessName)
        {
            var parentId = new PerformanceCounter("Process", "Creating Process ID", indexedProcessName);

            // The counter reports its value as a float that is cast to int. Each
            // PerformanceCounter is left undisposed.
            return Process.GetProcessById((int)parentId.NextValue());
        }

        /// <summary>
        /// Gets the indexed process name based on the process with specified Id.
        /// </summary>
        /// <param name="processId">The process ID.</param>
        /// <returns>Indexed process name.</returns>
        private static string FindIndexedProcessName(int processId)
        {
            string processName = Process.GetProcessById(processId).ProcessName;
            Process[] processesByName = Process.GetProcessesByName(processName);

            string processIndexedName = null;

            for (int index = 0; index < processesByName.Length; index++)
            {
                // Counter instances are named "name", "name#1", "name#2" and so on. Indexes can
                // shift when processes of the same name start or exit during the scan.
                processIndexedName = index == 0 ? processName : processName + "#" + index;
                var processId2 = new PerformanceCounter("Process", "ID Process", processIndexedName);

                if ((int)processId2.NextValue() == processId)
                {
                    return processIndexedName;
                }
            }

            // When no match is found, the last tried name is returned, or null if there were no
            // processes, so the caller may read the counter of the wrong process.
            return processIndexedName;
        }
    }
}
