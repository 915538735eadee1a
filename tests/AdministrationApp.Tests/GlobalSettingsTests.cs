using System;
using System.Linq;
using jalsaRen.Core;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.GlobalSettings;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.WebService;
using jalsaRenServer;
using Xunit;

namespace AdministrationApp.Tests
{
    /// <summary>
    /// The global settings page's rows (GlobalSetting, grouped by a GlobalSettingsCategory enum value) are made from the
    /// server's settings, and a setting saved the way the setting dialog saves it is read back changed.
    /// </summary>
    public class GlobalSettingsTests : ServerTestBase
    {
        [Fact]
        public void GlobalSettingIsListedAndChanged()
        {
            var store = NewStore();
            Assert.Equal(PageTypes.GlobalSettings, new GlobalSettingsModule().PageType);

            var categoryType = store.SearchItems("EnumName = 'GlobalSettingsCategory'", "EnumTypes").First().ItemGuid;
            var categories = store.SearchItems($"EnumType = '{categoryType}'", "EnumValues");
            var rows = store.GetGlobalSettings().Select(x => new GlobalSetting(x, "en")).ToList();
            var row = Assert.Single(rows, x => x.ItemID == store.GetGlobalSettingsItem("MinimumPasswordLength").ItemGuid);
            Assert.Equal(GlobalSettingsType.Integer, row.Type);
            Assert.Contains(categories, x => x.ItemGuid == row.Category);

            var item = store.LoadItem(row.ItemID, "GlobalSettings");
            item["Value"] = "8";
            Assert.True(store.SaveItem(item));
            Assert.Equal("8", store.GetGlobalSettingsItem("MinimumPasswordLength").GetString("Value"));
        }
    }
}
