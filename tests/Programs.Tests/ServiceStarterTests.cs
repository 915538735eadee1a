using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Programs.Tests
{
    public class ServiceStarterTests
    {
        [Fact]
        public void WrongArgumentCountEndsWithMinusOne()
        {
            // Main ends the process itself (Environment.Exit), so the program runs in its own process,
            // started from the build folder (CodeBase, not the test runner's shadow copy).
            var folder = Path.GetDirectoryName(new Uri(typeof(ServiceStarterTests).Assembly.CodeBase).LocalPath);
            var exe = Path.Combine(folder, "ServiceStarter.exe");
            var unix = Environment.OSVersion.Platform == PlatformID.Unix;
            var start = new ProcessStartInfo(unix ? "mono" : exe, (unix ? "\"" + exe + "\" " : "") + "first second")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };

            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(60000), error);
                // -1 is seen as 255 where exit codes are one byte.
                Assert.True(process.ExitCode == -1 || process.ExitCode == 255, process.ExitCode + " " + error);
            }
        }
    }
}
