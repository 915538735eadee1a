using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using Microsoft.Win32;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.WmiWrapper
{
    public static class ServiceManager
    {
        /// <summary>
        /// Finds service in a registry using from the file path.
        /// </summary>
        /// <param name="serviceFilePath">Service file path.</param>
        /// <returns>Service name. Null if not found.</returns>
        public static string GetServiceNameByFilePath(string serviceFilePath)
        {
            if (string.IsNullOrEmpty(serviceFilePath))
                throw new ArgumentNullException("serviceFilePath");

            // Registry ImagePath values are often quoted, so both sides lose their quotes before
            // the case-insensitive comparison.
            serviceFilePath = NormalizePath(serviceFilePath);
            using (var reg = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services"))
            {
                var names = reg.GetSubKeyNames();
                if (names.IsEmpty())
                    return null;

                foreach (var svcName in names)
                {
                    using (var reg2 = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services" + "\\" + svcName))
                    {
                        // ImagePath may include arguments after the executable, in which case it
                        // will not match a bare path.
                        var val = (string) reg2.GetValue("ImagePath");
                        if (string.IsNullOrEmpty(val))
                            continue;

                        val = NormalizePath(val);
                        if (string.Compare(val, serviceFilePath, true) == 0)
                            return svcName;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Removes " char from the path of a service file in a registry value.
        /// </summary>
        /// <returns>Normalized path.</returns>
        private static string NormalizePath(string filePath)
        {
            return filePath.Replace("\"", "");
        }

        /// <summary>
        /// Resolves current process service.
        /// </summary>
        /// <param name="serviceName">Service name if found, null otherwise.</param>
        /// <returns>True if process is service, false otherwise.</returns>
        public static bool TryResolveMyProcessServiceName(out string serviceName)
        {
            return TryResolveProcessServiceName(Process.GetCurrentProcess().Id, out serviceName);
        }

        /// <summary>
        /// Resolves process service.
        /// </summary>
        /// <param name="processId">The process identifier.</param>
        /// <param name="serviceName">Service name if found, null otherwise.</param>
        /// <returns>True if process is service, false otherwise.</returns>
        public static bool TryResolveProcessServiceName(int processId, out string serviceName)
        {
            // Try to find in services
            foreach (var service in ServiceController.GetServices())
            {
                int mainModuleId;
                // Reads the WMI Win32_Service instance to get the host process id; a stopped
                // service reports 0.
                using (var svcWmi = new ManagementObject(string.Format("Win32_Service.Name='{0}'", service.ServiceName)))
                {
                    svcWmi.Get();
                    mainModuleId = Convert.ToInt32(svcWmi["ProcessId"]);
                }

                // A shared host process matches the first service found in enumeration order.
                if (mainModuleId == processId)
                {
                    serviceName = service.ServiceName;
                    return true;
                }
            }

            serviceName = null;
            return false;
        }
    }
}
