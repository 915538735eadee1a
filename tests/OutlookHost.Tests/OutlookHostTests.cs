using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace OutlookHost.Tests
{
    public class OutlookHostTests
    {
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
            // The build folder (CodeBase, not the test runner's shadow copy) holds OutlookHost.exe.
            string bin = Path.GetDirectoryName(new System.Uri(typeof(OutlookHostTests).Assembly.CodeBase).LocalPath);
            var start = new ProcessStartInfo("xvfb-run", "-a mono \"" + Path.Combine(bin, "OutlookHost.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";

            using (Process host = Process.Start(start))
            {
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit(120000);
                return (output, host.ExitCode);
            }
        }
    }
}
