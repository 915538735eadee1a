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
            // Main ends the process itself (Environment.Exit), so the program runs in its own process.
            var exe = Path.Combine(Path.GetDirectoryName(typeof(ServiceStarterTests).Assembly.Location), "ServiceStarter.exe");
            var unix = Environment.OSVersion.Platform == PlatformID.Unix;
            var start = new ProcessStartInfo(unix ? "mono" : exe, (unix ? "\"" + exe + "\" " : "") + "first second") { UseShellExecute = false, RedirectStandardError = true };

            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(60000), error);
                Assert.True(process.ExitCode != 2, error);
                // -1 is seen as 255 where exit codes are one byte.
                Assert.Contains(process.ExitCode, new[] { -1, 255 });
            }
        }
    }
}
