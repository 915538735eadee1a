using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Management;
using System.Threading;

namespace jalsaRen.Core.WmiWrapper
{
    /// <summary>
    /// Process helpers that act only on processes owned by the current user, found through WMI
    /// Win32_Process.
    /// </summary>
    public static class ProcessManagement
    {
        /// <summary>
        /// Represents a callback function for each processes found by
        /// ApplyToProcesses function.
        /// See ApplyToProcesses.
        /// </summary>
        public delegate void ProcessHandler(ManagementObject process, ref bool stop);

        // Gets main window handle of process owned by logged in user
        public static IntPtr GetMainWindowHandle(string processName)
        {
            var handle = IntPtr.Zero;

            // Iterate over each of running processes with the given name
            ApplyToProcesses(processName, null, (ManagementObject process, ref bool stop) =>
            {
                // Win32_Process "Handle" holds the process id as a string, hence the conversion.
                using (var seProcess = System.Diagnostics.Process.GetProcessById(Convert.ToInt32(process["Handle"])))
                {
                    handle = seProcess.MainWindowHandle;
                }

                // Only the first matching process owned by the current user is used.
                stop = true;
            });

            return handle;
        }

        public static void ApplyToProcesses(string processName, string filter, ProcessHandler iterator)
        {
            // Backslashes and single quotes are escaped so the name stays inside the WQL string
            // literal; a null name becomes an empty match.
            var escapedProcessName = (processName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            var query = "SELECT * FROM Win32_Process WHERE Caption = '" + escapedProcessName + "'";
            // The filter is appended raw as an extra WQL condition, so it must be valid WQL.
            if (!String.IsNullOrEmpty(filter))
                query += " AND " + filter;

            var searcher = new ManagementObjectSearcher(query);
            searcher.Options.ReturnImmediately = true;

            using (searcher)
            using (var collection = searcher.Get())
            {
                foreach (ManagementObject process in collection)
                {
                    // Ignore processes owned by other users
                    var owner = GetProcessOwner(process);
                    // A process whose owner cannot be read (null) is treated as not ours and
                    // skipped.
                    if (!Environment.UserName.Equals(owner ?? string.Empty))
                        continue;

                    var stop = false;
                    // The iterator sets stop to true to end the scan after the current process.
                    iterator(process, ref stop);
                    if (stop)
                        break;
                }
            }
        }

        [Obsolete("Method deprecated. Use IsProcessRunning(string processName, int? id = null) instead.")]
        public static bool IsProcessRunning(string processName, string filter)
        {
            var isRunning = false;

            // Check whether any instance is running
            ApplyToProcesses(processName, filter, (ManagementObject process, ref bool stop) =>
            {
                isRunning = true;
                stop = true;
            });

            return isRunning;
        }

        public static bool IsProcessRunning(string processName, int? id = null)
        {
            // GetProcessesByName expects the name without extension, e.g. "OUTLOOK.exe" becomes
            // "OUTLOOK".
            processName = processName.EndsWith(".exe", StringComparison.InvariantCultureIgnoreCase)
                ? processName.Substring(0, processName.Length - 4)
                : processName;

            var processes = Process.GetProcessesByName(processName);

            if (processes == null || processes.Length == 0)
                return false;

            foreach (var process in processes)
            {
                // Skip the process with the specified PID
                if (id != null && id.Value == process.Id)
                {
                    continue;
                }

                // If process has already exited it's not a valid process
                bool hasExited = false;
                try
                {
                    hasExited = process.HasExited;
                }
                catch (Win32Exception ex)
                {
                    // Skip the process on Win32 error 5 (Access is denied)
                    // as CurrentUser may not have access to check existance.
                    if (ex.NativeErrorCode != 5)
                        throw;

                    continue;
                }

                if (hasExited)
                {
                    continue;
                }

                try
                {
                    // Check whether it's process of current user
                    if (Utility.IsCurrentUserProcessOwner(process))
                        return true;
                }
                catch (Exception ex)
                {
                    // EWY-8099 (EWY-8618)
                    // Log error on WMI query
                    Logger.LogError(String.Format("Unable to check whether process '{0}' is running", processName), ex);

                    // In case of not being able to get process info
                    // assume that specified process is running and
                    // consider it runnning process that is in progress to prevent
                    // user from running importer while it's in progress.
                    return true;
                }
            }

            // No instances of specified process running
            return false;
        }

        private static string GetProcessOwner(ManagementObject process)
        {
            // GetOwner fills slot 0 with the user name and slot 1 with the domain.
            var result = new string[2];

            try
            {
                // Invoke GetOwner method
                process.InvokeMethod("GetOwner", result);
                return result[0];
            }
            catch (Exception ex)
            {
                Logger.LogError("Unable to get name of the process owner", ex);
                return null;
            }
        }

        public static void CloseApplication(string name, string filter = null, int? waitInterval = null)
        {
            // A new iterator per call keeps each call's wait interval separate.
            ApplyToProcesses(name, filter, new ShutDownProcessIterator(waitInterval).Iterate);
        }

        public static bool IsOutlookRunning()
        {
            return IsProcessRunning(Utility.OUTLOOK_PROCESS_NAME);
        }

        private class ShutDownProcessIterator
        {
            private readonly int? waitInterval = null;

            public ShutDownProcessIterator(int? waitInterval = null)
            {
                this.waitInterval = waitInterval;
            }

            public void Iterate(ManagementObject managementObject, ref bool stop)
            {
                using (var process = System.Diagnostics.Process.GetProcessById(Convert.ToInt32(managementObject["Handle"])))
                {
                    try
                    {
                        var isClosed = false;
                        var mainWindowHandle = IntPtr.Zero;
                        // The wait interval is measured from this moment, not per close request.
                        var allowTime = DateTime.Now;


                        while (!isClosed)
                        {
                            // Will stop closing process after reaching the specified time.
                            if (this.waitInterval != null &&
                                this.waitInterval.Value < (DateTime.Now - allowTime).TotalMilliseconds)
                                break;

                            // CloseMainWindow is sent only when the window handle changes, so a
                            // new main window, such as a dialog, gets its own close request.
                            if (mainWindowHandle != process.MainWindowHandle || mainWindowHandle == IntPtr.Zero)
                            {
                                mainWindowHandle = process.MainWindowHandle;
                                // False means there is no main window or it cannot take the
                                // message, so waiting is pointless and the process is killed.
                                if (!process.CloseMainWindow())
                                    break;
                            }

                            // Polls every 500 ms; with no interval the loop runs until the process
                            // exits.
                            Thread.Sleep(500);
                            process.Refresh();
                            isClosed = process.HasExited;
                        }

                        // If process could not be closed gracefully, force exit it
                        if (!isClosed)
                        {
                            try
                            {
                                Logger.LogDebug(string.Format("Killing process '{0}' - previous request to close it had no effect (waiting time was '{1}').",
                                    process.ProcessName, waitInterval == null ? "indefinite" : waitInterval + "ms"));
                                process.Kill();
                                process.WaitForExit();
                            }
                            catch (Win32Exception ex)
                            {
                                Logger.LogDebug(string.Format("Error closing process '{0}'.", process.ProcessName), ex);
                                // Still waits for exit when Kill fails, for example because the
                                // process is already terminating.
                                process.WaitForExit();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDebug(string.Format("Error closing process '{0}'.", process.ProcessName), ex);
                    }
                }

                // Only the first matching process is closed per call.
                stop = true;
            }
        }
    }
}
