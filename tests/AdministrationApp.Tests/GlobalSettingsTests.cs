using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.GlobalSettings;
using jalsaRen.Core.Data;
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

        /// <summary>A DefaultTimeZone value that is no time zone ID known here is listed as stored.</summary>
        [Fact]
        public void UnknownDefaultTimeZoneIsListedAsStored()
        {
            const string zone = "Unknown Standard Time";
            var item = new OutlookItem("GlobalSettings")
            {
                ["en"] = "Default time zone",
                ["Name"] = "DefaultTimeZone",
                ["Type"] = (byte)GlobalSettingsType.ComboBox,
                ["Value"] = zone,
                ["AvailableValues"] = new KeyValueSequenceBuilder().ComposeKeyValueSequence(new Dictionary<string, string> { [zone] = zone })
            };

            Assert.Equal(zone, new GlobalSetting(item, "en").DisplayText);
        }
    }
}
