/*
 * Loads the setup launcher's Program type by name and checks that after -SVR is parsed, the MSI
 * arguments carry SINGLE_VERSION=1.
 */
using Xunit;

namespace Programs.Tests
{
    public class SetupLuncherTests
    {
        [Fact]
        public void SvrParameterAsksTheMsiForASingleVersion()
        {
            var program = System.Type.GetType("jalsaRenSetupLuncher.Program, jalsaRenSetupLuncher", true);

            // The (object) cast passes the string array as one argument instead of as the params
            // array; it must run before GeteWayInstallArguments, which reads what it parsed.
            ProgramRunner.CallStatic(program, "ParseParameters", (object)new[] { "-SVR" });
            var arguments = (string)ProgramRunner.CallStatic(program, "GeteWayInstallArguments", @"C:\Setup\setup.msi");

            Assert.Equal("/i \"C:\\Setup\\setup.msi\" SINGLE_VERSION=1 ", arguments);
        }
    }
}
