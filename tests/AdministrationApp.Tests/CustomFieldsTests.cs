using System;
using System.Linq;
using jalsaRen.Core;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.CustomFieldsPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.WebService;
using jalsaRenServer;
using Xunit;

namespace AdministrationApp.Tests
{
    /// <summary>
    /// A custom field is added to the Contacts module the way the custom fields page does it (new
    /// AdditionalFields item saved through the management store) and is then listed for the module.
    /// </summary>
    public class CustomFieldsTests : ServerTestBase
    {
        [Fact]
        public void CustomFieldIsAddedToModuleThroughManagementStore()
        {
            var store = NewStore();
            var contacts = store.GetModules(true).Single(x => (string)x["FolderName"] == "Contacts");
            int objectTypeId = Convert.ToInt32(contacts["ObjectTypeID"]);

            Assert.Equal(PageTypes.CustomFields, new CustomFieldsModule().PageType);
            Assert.True(CustomFieldsModule.IsGeneralSectionAbleModule(store, objectTypeId));

            var field = new OutlookItem("AdditionalFields")
            {
                ["ObjectTypeID"] = objectTypeId,
                ["Type"] = (int)AdditionalFieldType.TextBox,
                ["ItemVersion"] = 0,
                ["Name"] = "Shoe size",
                ["FileAs"] = "Shoe size"
            };
            ItemManager.SetCreatedItemCompulsoryFields(field, store.UserItem.ItemGuid);
            Assert.True(store.SaveAdditionalField(field));

            var listed = Assert.Single(store.GetAdditionalFields("Contacts"), x => x.GetString("Name") == "Shoe size");
            Assert.NotNull(listed["FieldID"]);
        }
    }
}
