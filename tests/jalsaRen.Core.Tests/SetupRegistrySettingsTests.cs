/*
 * Saves DomainLoginUsed as 1 under the client key and snapshots the settings with a new
 * SetupRegistrySettings. It then overwrites the value with 0 and checks that
 * ImportLayoutAndSettings writes the snapshot's 1 back.
 */
using jalsaRen.Core.Setup;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class SetupRegistrySettingsTests
    {
        private const string CLIENT_KEY = "Software\\Memos\\jalsaRen Outlook Client";

        [Fact]
        public void AnUpgradeKeepsTheDomainLogin()
        {
            RegistrySettings.SaveUserSetting("DomainLoginUsed", (int?)1, CLIENT_KEY);
            // The snapshot is taken here, before the value is changed.
            var saved = new SetupRegistrySettings();
            RegistrySettings.SaveUserSetting("DomainLoginUsed", (int?)0, CLIENT_KEY);

            saved.ImportLayoutAndSettings();

            Assert.Equal(1, RegistrySettings.GetDWordUserSetting("DomainLoginUsed", 0, CLIENT_KEY));
        }
    }
}
