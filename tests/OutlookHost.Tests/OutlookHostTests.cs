using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace OutlookHost.Tests
{
    public class OutlookHostTests
    {
        // The build folder (CodeBase, not the test runner's shadow copy) holds OutlookHost.exe and jalsaRenAgent.exe.
        private static readonly string Bin = Path.GetDirectoryName(new System.Uri(typeof(OutlookHostTests).Assembly.CodeBase).LocalPath);

        /// <summary>
        /// The example host starts the add-in in the stand-in Outlook, and a click on the ribbon's Contacts
        /// button (go to a folder) runs through the add-in's OnClick handler to its end.
        /// </summary>
        [Fact]
        public void RibbonButtonOfTheAddinReachesItsHandler()
        {
            var (output, exitCode) = RunHost("-click Tab_jalsaRen_CRM_Contacts -exit-after 10");

            Assert.Contains("GetCustomUI(Microsoft.Outlook.Explorer)", output);
            Assert.Contains("OnClick(Tab_jalsaRen_CRM_Contacts) done", output);
            // No callback failed and nothing killed the host (its exit code counts the failed callbacks).
            Assert.Equal(0, exitCode);
        }

        /// <summary>
        /// The add-in's tab shows the Preferences group's Settings and the CRM group's Today: the ribbon asks
        /// no visibility of the controls that the add-in shows always (it hides the controls it does not know).
        /// </summary>
        [Fact]
        public void RibbonShowsThePreferencesGroupAndToday()
        {
            string output = RunHost("-exit-after 10").Output;

            string[] shown = output.Split('\n').Single(l => l.StartsWith("Ribbon buttons shown:")).Trim().Split(' ');
            Assert.Contains("jalsaRen_Preferences_Settings", shown);
            Assert.Contains("jalsaRen_CRM_Today", shown);
        }

        /// <summary>Runs the example host with these arguments under an X server of its own.</summary>
        private static (string Output, int ExitCode) RunHost(string arguments)
        {
            using (Process host = StartHost(arguments, null))
            {
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit(120000);
                return (output, host.ExitCode);
            }
        }

        /// <summary>
        /// On a fresh profile (empty home folder, so no licence and an empty user registry) the add-in's start-up
        /// brings its tray window and remoting server up, and the agent's -d reaches the add-in over remoting; the
        /// start-up then opens the sign-up dialog.
        /// </summary>
        [Fact]
        public void AgentReachesTheAddinsRemotingServerOnAFreshProfile()
        {
            string home = Path.Combine(Path.GetTempPath(), "OutlookHost.Tests-" + Path.GetRandomFileName());
            Directory.CreateDirectory(home);
            string log = Path.Combine(home, ".jalsaRen-CRM", "Log.txt");
            try
            {
                using (Process host = StartHost("-exit-after 45", home))
                {
                    // Logged once the remoting server is up and the add-in's default-domain helpers are set up.
                    for (int i = 0; i < 80 && !ReadLog(log).Contains("OutlookHost - Remoting client successfully registered"); i++)
                    {
                        Thread.Sleep(500);
                    }

                    var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "jalsaRenAgent.exe") + "\" -d") { UseShellExecute = false };
                    start.EnvironmentVariables["HOME"] = home;
                    using (Process agent = Process.Start(start))
                    {
                        Assert.True(agent.WaitForExit(60000));
                    }
                    host.StandardOutput.ReadToEnd();
                    host.WaitForExit(120000);
                }

                string text = ReadLog(log);
                Assert.Contains("OutlookHost - Remoting client successfully registered", text);
                Assert.Contains("Defragmentation of indexes has been requested", text);
                // The agent logs a call that does not reach the add-in's server.
                Assert.DoesNotContain("Remoting call of method", text);
                // The start-up goes on to the sign-up dialog, which stops at WebView2's browser (not here).
                Assert.Contains("WebView2 initialization failed", text);
                // No module that the ribbon shows is missing.
                Assert.DoesNotContain("FileNotFoundException", text);
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }

        /// <summary>
        /// After an upgrade (a configured profile whose stored What's-new version is older than the add-in's) the
        /// start-up reads the embedded change log and goes on to start the local database, which needs SQL Server
        /// and stops there.
        /// </summary>
        [Fact]
        public void StartupAfterAnUpgradePassesTheChangeLogCheck()
        {
            string home = Path.Combine(Path.GetTempPath(), "OutlookHost.Tests-" + Path.GetRandomFileName());
            // Mono keeps HKCU\Software\Memos\jalsaRen Outlook Client in this file under the home folder.
            string key = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "memos", "jalsaren outlook client");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"),
                "<values><value name=\"Server\" type=\"string\">http://127.0.0.1:1/</value>" +
                "<value name=\"Username\" type=\"string\">admin</value><value name=\"DatabaseUniqueId\" type=\"string\">1</value>" +
                "<value name=\"WhatIsNewNotificationDisplayedForVersion\" type=\"string\">0.9.0</value></values>");
            try
            {
                using (Process host = StartHost("-exit-after 30", home))
                {
                    host.StandardOutput.ReadToEnd();
                    host.WaitForExit(120000);
                }

                string text = ReadLog(Path.Combine(home, ".jalsaRen-CRM", "Log.txt"));
                Assert.DoesNotContain("ChangeLogHelper", text);
                Assert.Contains("AgentLoader.StartDatabaseServer", text);
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }

        private static Process StartHost(string arguments, string home)
        {
            var start = new ProcessStartInfo("xvfb-run", "-a mono \"" + Path.Combine(Bin, "OutlookHost.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (home != null)
            {
                start.EnvironmentVariables["HOME"] = home;
            }
            return Process.Start(start);
        }

        private static string ReadLog(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            // The host and the agent keep the log closed between writes (log4net's minimal lock).
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
