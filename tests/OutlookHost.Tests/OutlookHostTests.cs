using System.Diagnostics;
using System.IO;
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
            // The build folder (CodeBase, not the test runner's shadow copy) holds OutlookHost.exe.
            string bin = Path.GetDirectoryName(new System.Uri(typeof(OutlookHostTests).Assembly.CodeBase).LocalPath);
            var start = new ProcessStartInfo("xvfb-run", "-a mono \"" + Path.Combine(bin, "OutlookHost.exe") + "\" -click Tab_jalsaRen_CRM_Contacts -exit-after 10")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";

            using (Process host = Process.Start(start))
            {
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit(120000);

                Assert.Contains("GetCustomUI(Microsoft.Outlook.Explorer)", output);
                Assert.Contains("OnClick(Tab_jalsaRen_CRM_Contacts) done", output);
                // No callback failed and nothing killed the host (its exit code counts the failed callbacks).
                Assert.Equal(0, host.ExitCode);
            }
        }
    }
}
