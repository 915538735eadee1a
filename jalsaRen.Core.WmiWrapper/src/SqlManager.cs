using System;
using System.Collections.Generic;
using System.Management;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.WmiWrapper
{
    public static class SqlManager
    {
        /// <summary>
        /// Lists all available database engine and LocalDB SQL Server intances among regular WMI namespaces.
        /// </summary>
        /// <returns>An <see cref="IList{T}"/> of SQL Server names.</returns>
        public static IList<string> SearchServers()
        {
            var servers = new List<string>();

            // EWY-10220 list LocalDB instances first
            if (LocalDbManager.IsLocalDbInstalled())
            {
                foreach (var instance in LocalDbManager.GetLocalDbInstances())
                {
                    // LocalDB instances are addressed through the "(localdb)\" prefix.
                    servers.Add("(localdb)\\" + instance);
                }
            }

            // Proceed with WMI Namespace listing unless nothing found
            var wmiNamespaces = GetWmiNameSpaces();
            if (wmiNamespaces.IsEmpty())
                return servers;

            foreach (string wmiNamespace in wmiNamespaces)
            {
                AddServersFromNameSpace(servers, wmiNamespace);
            }

            // Sorting places all names in ordinal string order.
            servers.Sort();
            return servers;
        }

        /// <summary>
        /// Finds and returns the SQL Service and Server names using Windows Management
        /// Instrumentation contained within the given namespace.
        /// </summary>
        /// <param name="servers">The list the found server names are added to.</param>
        /// <param name="nameSpace">The WMI namespace to search.</param>
        private static void AddServersFromNameSpace(List<string> servers, string nameSpace)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(nameSpace,
                    "SELECT * FROM SqlService WHERE SQLServiceType = 1"))
                {
                    foreach (var service in searcher.Get())
                    {
                        // Uppercasing lets the duplicate check below match the same instance
                        // reported by several namespaces.
                        var serverInstanceName = 
                            service["ServiceName"].ToString().ToUpperInvariant();

                        // "MSSQLSERVER" becomes "."; a named service "MSSQL$NAME" becomes ".\NAME"
                        // after its six-character prefix is dropped.
                        serverInstanceName = ParseServerName(serverInstanceName);

                        if (!servers.Contains(serverInstanceName))
                            servers.Add(serverInstanceName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Do not freak out upon a failure to access a single namespace
                Logger.LogWarning("Unable to list SQL Server instances from namespace '" + nameSpace + "'", ex);
            }
        }

        /// <summary>
        /// Parses a given SQL Server's ServiceName into
        /// the server's proper name.
        /// </summary>
        /// <param name="value">The SQL Server ServiceName</param>
        /// <returns></returns>
        private static string ParseServerName(string value)
        {
            string serverName = ".";

            //This is a "default" instance.
            if (value != "MSSQLSERVER")
                serverName = serverName + "\\" + value.Substring(6);
            return serverName;
        }

        /// <summary>
        /// Locates the WMI namespaces supported by various SQL Server versions.
        /// </summary>
        /// <returns>An array of WMI namespace strings.</returns>
        static string[] GetWmiNameSpaces()
        {
            // Always read from root/Microsoft/SqlServer
            string rootWmiNameSpace = @"\\.\root\Microsoft\SqlServer";
            try
            {
                // Get the (sub) namespaces
                var servernamespaces = 
                    new ManagementClass(new ManagementScope(rootWmiNameSpace), new ManagementPath("__namespace"), null);

                var namespaces = new List<string>();

                // They each contained a different namespace for the
                // SQL Server
                foreach (var sqlns in servernamespaces.GetInstances())
                {
                    var sqlName = sqlns["Name"].ToString();

                    // We're only interested in supporting these
                    // versions of SQL Server or later.
                    if (sqlName == "ComputerManagement14" ||
                        sqlName == "ComputerManagement13" ||
                        sqlName == "ComputerManagement12" ||
                        sqlName == "ComputerManagement11" ||
                        sqlName == "ComputerManagement10" ||
                        sqlName == "ComputerManagement") // SQL Server 2000 has a different namespace: Microsoft/SQLServer
                        namespaces.Add(rootWmiNameSpace + @"\" + sqlName);
                }

                return namespaces.ToArray();
            }
            catch (ManagementException ex)
            {
                if (ex.ErrorCode == ManagementStatus.InvalidNamespace)
                    return null;

                Logger.LogError("Unable to get SQL Server WMI Namespace", ex);
                return null;
            }
        }
    }
}
