/*
 * Drives the SqlLocalDB.exe tool as a child process for every operation. Each public method builds
 * an argument string, RunTool starts the tool, collects its standard output line by line and
 * reports success by exit code 0, and the method then reads the collected lines. Nothing is
 * cached, so each call reflects the tool's current state and pays for a process start. Instance
 * names are wrapped in double quotes so a name with spaces reaches the tool as one argument.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace jalsaRen.Core
{
    /// <summary>
    /// SQL Server LocalDB instances, managed through the SqlLocalDB.exe command line tool.
    /// </summary>
    public static class LocalDbManager
    {
        private const string LOCALDB_PREFIX = @"(localdb)\";
        private const string TOOL = "SqlLocalDB.exe";

        public static bool IsLocalDbInstalled()
        {
            try
            {
                // A tool that cannot be started counts as not installed; one that runs but exits
                // non-zero also gives false.
                return RunTool("v", out _);
            }
            catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is FileNotFoundException)
            {
                return false;
            }
        }

        public static IList<string> GetLocalDbInstances()
        {
            // Every non-blank output line, trimmed, is taken as one instance name; a non-zero exit
            // gives an empty list. Unlike IsLocalDbInstalled, a tool that cannot be started throws
            // here.
            return RunTool("info", out var output)
                ? output.Where(line => !string.IsNullOrWhiteSpace(line)).Select(line => line.Trim()).ToList()
                : new List<string>();
        }

        public static bool IsLocalDbInstanceRunning(string instanceName)
        {
            // Running means some line starting "State:" also contains "Running", both matched
            // ignoring case.
            return RunTool("info \"" + instanceName + "\"", out var output)
                && output.Any(line => line.StartsWith("State:", StringComparison.OrdinalIgnoreCase) && line.IndexOf("Running", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// Creates the instance unless it exists already.
        /// </summary>
        public static bool TryCreateInstance(string instanceName)
        {
            // Names are compared ignoring case, so an existing "mydb" satisfies a request for
            // "MyDb" and no create is attempted.
            if (GetLocalDbInstances().Contains(instanceName, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }
            return RunTool("create \"" + instanceName + "\"", out _);
        }

        public static bool StartLocalDbInstance(string instanceName)
        {
            return RunTool("start \"" + instanceName + "\"", out _);
        }

        /// <summary>
        /// A "(localdb)\name" data source is replaced by the running instance's named pipe, which
        /// older clients can open; other connection strings are returned unchanged.
        /// </summary>
        public static string ReplaceLocalDbInstanceWithNamedPipe(string connectionString)
        {
            var builder = new SqlConnectionStringBuilder(connectionString);
            // The prefix test ignores case, so "(LocalDB)\x" is handled too.
            if (!builder.DataSource.StartsWith(LOCALDB_PREFIX, StringComparison.OrdinalIgnoreCase))
            {
                return connectionString;
            }

            // Example: "(localdb)\Proj" gives the instance name "Proj".
            var instanceName = builder.DataSource.Substring(LOCALDB_PREFIX.Length);
            if (!RunTool("info \"" + instanceName + "\"", out var output))
            {
                return connectionString;
            }

            var pipeLine = output.FirstOrDefault(line => line.StartsWith("Instance pipe name:", StringComparison.OrdinalIgnoreCase));
            // Everything after the first ':' of the line is kept and trimmed, so colons inside the
            // pipe name stay; a missing line or empty value leaves the connection string
            // unchanged.
            var pipeName = pipeLine?.Substring(pipeLine.IndexOf(':') + 1).Trim();
            if (string.IsNullOrEmpty(pipeName))
            {
                return connectionString;
            }

            // Rebuilding through the builder keeps every other setting of the original connection
            // string.
            builder.DataSource = pipeName;
            return builder.ConnectionString;
        }

        private static bool RunTool(string arguments, out List<string> output)
        {
            var startInfo = new ProcessStartInfo(TOOL, arguments)
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            output = new List<string>();
            // Output is read to its end before WaitForExit, so the tool cannot stall on a full
            // output pipe while this method waits for it. Standard error is not captured.
            using (var process = Process.Start(startInfo))
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null)
                {
                    output.Add(line);
                }
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }
    }
}
