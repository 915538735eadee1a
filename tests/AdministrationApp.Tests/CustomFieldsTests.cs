using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
    public class CustomFieldsTests : IDisposable
    {
        private readonly SoapServer server;
        private readonly string dataFile = Path.Combine(Path.GetTempPath(), "adminapp-" + Guid.NewGuid() + ".xml");

        public CustomFieldsTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = new SoapServer(port, dataFile);
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            File.Delete(dataFile);
        }

        [Fact]
        public void CustomFieldIsAddedToModuleThroughManagementStore()
        {
            var store = new jalsaRenWSManagementStore(new Connection(server.Url, null, "admin", "admin", Service.Version));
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
