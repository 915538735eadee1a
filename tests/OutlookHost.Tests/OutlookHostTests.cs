using System.Diagnostics;
using System.IO;
using Xunit;

namespace OutlookHost.Tests
{
    public class OutlookHostTests
    {
        /// <summary>
        /// The example host starts the add-in in the stand-in Outlook, and a click on the ribbon's About
        /// button reaches the add-in's OnClick handler.
        /// </summary>
        [Fact]
        public void RibbonButtonOfTheAddinReachesItsHandler()
        {
            string bin = Path.GetDirectoryName(typeof(OutlookHostTests).Assembly.Location);
            var start = new ProcessStartInfo("xvfb-run", "-a mono \"" + Path.Combine(bin, "OutlookHost.exe") + "\" -click jalsaRen_Preferences_About -exit-after 10")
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
                Assert.Contains("OnClick(jalsaRen_Preferences_About) done", output);
            }
        }
    }
}
