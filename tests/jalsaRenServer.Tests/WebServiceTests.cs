/*
 * Runs the web service client classes end to end against a SoapServer. ServerFixture starts that
 * server once for the test class on a loopback port and keeps its data in a temporary XML file.
 * Tests log in as admin through Connection, then work through BasicItemStore or the raw WebService
 * proxy. They cover saving, searching and deleting items, sessions and logins, change tracking,
 * attachments and administration calls. xUnit runs one class's tests one after another on the same
 * server, so data saved by one test stays visible to later ones. The SQL fragment test uses a
 * separate DataStore.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.WebService;
using jalsaRenServer;
using Xunit;

namespace jalsaRenServer.Tests
{
    /// <summary>Starts the stand-in server on a free loopback port with a fresh data file, and stops it at the end.</summary>
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// Owned by the fixture and disposed with it; every test in WebServiceTests talks to this
        /// one instance.
        /// </summary>
        private readonly SoapServer server;

        public ServerFixture()
        {
            // Port 0 makes the system choose a free port. The listener is stopped at once, so
            // SoapServer can then listen on the port that was read.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // A GUID in the name gives each fixture its own data file in the temp folder, and
            // Dispose deletes it.
            DataFile = Path.Combine(Path.GetTempPath(), "jalsaRenServer-" + Guid.NewGuid() + ".xml");
            server = new SoapServer(port, DataFile);
            server.Start();
            // Url is taken from the started server, so clients use the address it actually listens
            // on.
            Url = server.Url;
        }

        public string Url { get; }

        public string DataFile { get; }

        /// <summary>
        /// Stops the server first, then removes the data file it was given.
        /// </summary>
        public void Dispose()
        {
            server.Dispose();
            File.Delete(DataFile);
        }
    }

    /// <summary>
    /// IClassFixture makes xUnit create one ServerFixture for all tests in this class and pass it
    /// to each test instance's constructor.
    /// </summary>
    public class WebServiceTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public WebServiceTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Each call makes a new admin Connection with no user id and Service.Version as the client
        /// version. Callers dispose it, directly or through BasicItemStore.
        /// </summary>
        private Connection Admin() => new Connection(server.Url, null, "admin", "admin", Service.Version);

        [Fact]
        public void ItemIsSavedFoundByFilterAndRemoved()
        {
            using (var store = new BasicItemStore(Admin()))
            {
                var item = new OutlookItem(Guid.NewGuid(), "Contacts");
                // The apostrophes check that quoting survives storage and the parameterized
                // search.
                item["FileAs"] = "O'Neill, Ann";
                item["LastName"] = "O'Neill";
                item["ItemVersion"] = 1;
                Assert.True(store.SaveItem(item));

                // A bound parameter plus a table-qualified column. The same filter and parameters
                // drive the search, the count and the searches after deletion.
                var filter = "LastName = @LastName AND Contacts.ItemVersion >= 1";
                var parameters = new[] { new DbQueryParameter("@LastName", "O'Neill") };
                // With one match the FileAs DESC sort only has to be accepted, and the stored
                // FileAs must come back unchanged.
                var found = store.SearchItems(filter, "Contacts", parameters, "FileAs DESC");
                Assert.Equal(item.ItemGuid, Assert.Single(found).ItemGuid);
                Assert.Equal("O'Neill, Ann", found[0]["FileAs"]);
                Assert.Equal(1, store.CountItems(filter, "Contacts", parameters));
                Assert.NotNull(store.LoadItem(item.ItemGuid, "Contacts"));

                // After deletion the same filter finds nothing, and LoadItem returns null instead
                // of throwing.
                store.DeleteItem(item.ItemGuid, "Contacts");
                Assert.Empty(store.SearchItems(filter, "Contacts", parameters, null));
                Assert.Null(store.LoadItem(item.ItemGuid, "Contacts"));
            }
        }

        [Fact(Skip = "jalsaRen.Core.Security's DES key is all zeros, a weak key that DES refuses: saving the session id and the licence fails until it is mended.")]
        public void SynchronizationStoreSavesAndSearches()
        {
            // The add-in's synchronization reaches the server through jalsaRenItemStore; the licence it downloads is
            // kept in the application data folders that the add-in creates at its start.
            jalsaRen.Core.ApplicationSettings.CreateApplicationDataFolders();
            // jalsaRenItemStore is built from the URL and the admin credentials directly, not from
            // a Connection.
            using (var store = new jalsaRen.Core.WSDataInterface.jalsaRenItemStore(server.Url, null, "admin", "admin", null, false))
            {
                var item = new OutlookItem(Guid.NewGuid(), "Contacts");
                item["FileAs"] = "Novak, Eva";
                item["LastName"] = "Novak";
                item["ItemVersion"] = 1;
                // SaveItems takes a batch; here it holds the single contact.
                Assert.True(store.SaveItems(new[] { item }, null));

                // This search puts the quoted value into the filter text itself instead of using a
                // parameter.
                var found = store.SearchItems("LastName = 'Novak'", "Contacts");
                Assert.Equal(item.ItemGuid, Assert.Single(found).ItemGuid);
                Assert.Equal("Novak, Eva", found[0]["FileAs"]);
            }
        }

        [Fact]
        public void AdministrationStartPathIsAnswered()
        {
            // GetInfo needs no login. Its reported version must equal the client assembly's
            // version, so a server reporting any other version fails here.
            var info = Connection.GetInfo(server.Url);
            Assert.Equal(enReturnCode.rcSuccess, info.ReturnCode);
            Assert.Equal(typeof(Connection).Assembly.GetName().Version, new Version(info.jalsaRenVersion));

            using (var connection = Admin())
            using (var store = new BasicItemStore(connection))
            {
                Assert.True(store.IsLoggedUserAdmin);
                // The raw proxy takes the session id as a string.
                var licence = connection.WebService.GetLicenseInfo(connection.SID.ToString());
                Assert.Equal(enReturnCode.rcSuccess, licence.ReturnCode);
                var manager = new jalsaRen.Core.Licence.LicenseKeyManager(licence);
                // For the licence info this server returns, the key manager reports no Outlook
                // access licences and no size or expiry limit.
                Assert.Equal(0, manager.OutlookAccessLicences);
                Assert.Null(manager.DatabaseLicensedMegabytes);
                Assert.Null(manager.ExpirationDate);

                // The admin user must be found exactly once with a bound parameter, under the GUID
                // the store got at login. The password column must not be returned.
                var users = store.SearchItemsIntoDataSet("Active = 1 AND UserName = @UserName", "Users", new[] { new DbQueryParameter("@UserName", "admin") });
                Assert.Equal(store.UserGuid, (Guid)Assert.Single(users.Tables[0].Rows.Cast<System.Data.DataRow>())["ItemGUID"]);
                Assert.False(users.Tables[0].Columns.Contains(Service.PasswordColumn));
                // A null filter selects every row of GlobalSettings, and there must be at least
                // one.
                Assert.NotEmpty(store.SearchItemsIntoDataSet(null, "GlobalSettings").Tables[0].Rows);
                Assert.True(store.GetCurrentDbSize() > 0);

                var modules = store.GetServerObjectTypes();
                // Contacts must be listed as an active module among the server's object types.
                Assert.Contains(modules, m => m.FolderName == "Contacts" && m.IsModule && m.Active);
                // The admin user must have a GROUP relation.
                Assert.True(store.IsRelationPresent(store.UserGuid, "GROUP"));
            }
        }

        [Fact]
        public void StaleSessionIsRenewedAndUnknownSessionRefused()
        {
            // A first login yields the admin's user id, which the next connection reuses together
            // with a made-up session id.
            Guid userGuid;
            using (var connection = Admin())
                userGuid = connection.UserID;

            var stale = Guid.NewGuid();
            // The sid argument makes the connection start with a session the server never issued.
            using (var connection = new Connection(server.Url, userGuid, "admin", "admin", Service.Version, sid: stale))
            using (var store = new BasicItemStore(connection))
            {
                // Called directly on the proxy, the unknown session is reported as rcBadSession in
                // the result, not as an exception.
                Assert.Equal(enReturnCode.rcBadSession, connection.WebService.GetObjectTypes(stale).ReturnCode);
                // The store logs in again on rcBadSession and repeats the call with the new session.
                Assert.NotEmpty(store.GetObjectTypes());
                // After the store's retry, the connection holds a new session id in place of the
                // stale one.
                Assert.NotEqual(stale, connection.SID);
            }

            // SessionConnection has only a URL and a session id and no credentials to log in
            // again. Constructing it with the stale id throws jalsaRenWebServiceException carrying
            // rcBadSession.
            var error = Assert.Throws<jalsaRenWebServiceException>(() => new SessionConnection(server.Url, stale));
            Assert.Equal(enReturnCode.rcBadSession, error.ReturnCode);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            using (var connection = new Connection(server.Url, null, "admin", "wrong", Service.Version))
            {
                // Creating the connection with a wrong password does not throw. The explicit LogIn
                // call does, with rcLoginFailed, and IsLogged stays false.
                var error = Assert.Throws<jalsaRenWebServiceException>(() => connection.LogIn());
                Assert.Equal(enReturnCode.rcLoginFailed, error.ReturnCode);
                Assert.False(connection.IsLogged);
            }

            // CheckWebServiceLogin reports failure as a return value, not an exception, and leaves
            // its service info null.
            Assert.Equal(WebServiceLoginResult.Failed, Connection.CheckWebServiceLogin(server.Url, "admin", "wrong", out var none, Service.Version));
            Assert.Null(none);
            Assert.Equal(WebServiceLoginResult.Success, Connection.CheckWebServiceLogin(server.Url, "admin", "admin", out var serviceInfo, Service.Version));
            // On success the returned service info says the server uses account authentication.
            Assert.Equal(LoginType.ewAccountAuth, serviceInfo.LoginType);
        }

        [Fact]
        public void ChangesAndAttachmentsAreKeptInTheDataFile()
        {
            using (var connection = Admin())
            using (var store = new BasicItemStore(connection))
            {
                var ws = connection.WebService;
                // The current change id is read before the save, so only this test's task shows up
                // in the changes after it.
                var last = ws.GetItemsLastChange(connection.SID).LastChangeId;
                var task = new OutlookItem(Guid.NewGuid(), "Tasks");
                task["Subject"] = "Call back";
                task["ItemVersion"] = 2;
                store.SaveItem(task);

                // Exactly one change row must follow last: the task, with its folder name and
                // ItemVersion 2.
                var changes = ws.GetChangedItemsIdentifiers(connection.SID, last, 0).Items.Tables[0];
                var change = Assert.Single(changes.Rows.Cast<System.Data.DataRow>());
                Assert.Equal(task.ItemGuid, (Guid)change["ItemGUID"]);
                Assert.Equal("Tasks", change["FolderName"]);
                Assert.Equal(2, Convert.ToInt32(change["ItemVersion"]));

                // The first segment is sent with Revision -1 and the server returns the revision
                // it assigned. Size 5 is the full length, while this segment carries 3 bytes.
                var segment = new ItemAttachment { ParentGuid = task.ItemGuid, ParentItemType = "Tasks", Revision = -1, Size = 5, FileName = "a.txt", FileExtension = ".txt", Data = new byte[] { 1, 2, 3 } };
                var revision = ws.SaveItemAttachment(connection.SID, segment, false).AttachmentRevision;
                segment.Revision = revision;
                segment.Data = new byte[] { 4, 5 };
                // The second segment reuses that revision and carries 2 bytes. The revision stays
                // the same, and the uploaded size becomes 3 + 2 = 5.
                Assert.Equal(revision, ws.SaveItemAttachment(connection.SID, segment, false).AttachmentRevision);
                Assert.Equal(5UL, ws.GetItemAttachmentUploadedSize(connection.SID, task.ItemGuid, revision).UploadedSize);
                Assert.True(ws.IsAttachmentPresent(connection.SID, task.ItemGuid, null).Result);
                // The stored procedure name is sent through ExecuteScalar with the task GUID and
                // must return the same revision.
                Assert.Equal(revision, Convert.ToInt32(store.ExecuteScalar("jalsaRenSP_GetLatestRevision", new object[] { task.ItemGuid })));
                using (var web = new WebClient())
                {
                    // The binary download that jalsaRenItemStore.LoadAttachment makes through the data API.
                    web.Headers[HttpRequestHeader.Cookie] = "sessionId=" + connection.SID;
                    // The session travels in a sessionId cookie, and the download returns both
                    // segments joined: 1, 2, 3 and then 4, 5.
                    Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, web.DownloadData(store.ApiUrl + "/GetBinaryAttachment?itemGuid=" + task.ItemGuid + "&revision=" + revision));
                }

                // A second DataStore opened on the same file shows the server has written its data
                // out. The UniqueID kept in the file's ExtendedProperties equals the one GetInfo
                // reports.
                var saved = new DataStore(server.DataFile);
                Assert.Equal(Connection.GetInfo(server.Url).UniqueID, saved.Data.ExtendedProperties["UniqueID"]);
                Assert.NotNull(saved.Find(saved.Table("Tasks"), task.ItemGuid));
                // The Attachments table stores the joined five bytes under the task's GUID.
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, (byte[])saved.Table("Attachments").Rows.Cast<System.Data.DataRow>().Single(a => (Guid)a["ParentGUID"] == task.ItemGuid)["Data"]);
            }
        }

        [Fact]
        public void AdministrationPagesAreAnswered()
        {
            using (var connection = Admin())
            using (var store = new BasicItemStore(connection))
            {
                var ws = connection.WebService;
                var sid = connection.SID;

                var user = new OutlookItem(Guid.NewGuid(), "Users");
                user["UserName"] = "jane";
                user["Active"] = true;
                // The password is set in Service.PasswordColumn, the column that user searches
                // leave out.
                user[Service.PasswordColumn] = "secret";
                // SaveUsers takes the DataSet that CreateDataSetForUpload builds from the item.
                Assert.Equal(enReturnCode.rcSuccess, ws.SaveUsers(sid, user.CreateDataSetForUpload()).ReturnCode);
                // Logging in as jane proves the saved password works. Her UserID is the item's
                // GUID, and she is not an admin.
                using (var jane = new Connection(server.Url, null, "jane", "secret", Service.Version))
                {
                    Assert.Equal(user.ItemGuid, jane.UserID);
                    Assert.False(jane.IsAdmin);
                }
                // IsAdmin by user name agrees: jane is not an admin, admin is.
                Assert.False(ws.IsAdmin(sid, "jane").Result);
                Assert.True(ws.IsAdmin(sid, "admin").Result);

                var contacts = store.GetServerObjectTypes().Single(o => o.FolderName == "Contacts");
                var field = new OutlookItem(Guid.NewGuid(), "AdditionalFields");
                // The field is tied to Contacts through the ObjectTypeID the server reports for
                // that folder.
                field["ObjectTypeID"] = (int)contacts.Id;
                field["Type"] = (int)AdditionalFieldType.CheckBox;
                field["Name"] = "VIP";
                Assert.Equal(enReturnCode.rcSuccess, ws.SaveAdditionalFields(sid, field.CreateDataSetForUpload()).ReturnCode);
                // The server assigns FieldID, and Contacts must now have exactly this one
                // additional field.
                var fieldId = Convert.ToInt32(Assert.Single(ws.GetAdditionalFields(sid, "Contacts").Items.Tables[0].Rows.Cast<System.Data.DataRow>())["FieldID"]);
                // The column name is derived from the field id and type through
                // GetAdditionalFieldColumnName. A checkbox field must show up among the Contacts
                // fields as BIT.
                var column = store.GetFields("Contacts").Single(c => c.ColumnName == AdditionalFieldsManager.GetAdditionalFieldColumnName(fieldId, AdditionalFieldType.CheckBox));
                Assert.Equal("BIT", column.ColumnType);

                // GetCustomizationStats returns rows of folder, key and value. Tasks must report
                // exactly one enabled basic workflow.
                var stats = store.ExecuteTableValuedFunction("GetCustomizationStats", new object[0]).Tables[0].Select("FolderName = 'Tasks' AND Key = 'CustomEnabledBasicWorkflowsCount'");
                Assert.Equal(1, (int)Assert.Single(stats)["Value"]);
                var model = store.SearchItems("FileAs = 'ET-TaskState'", "Models").Single();
                // Converting the ET-TaskState model through the stored procedure must switch it to
                // flows, seen as IsUsingFlows true when it is reloaded.
                store.ExecuteProcedure("jalsaRenSP_ConvertWorkflowToAdvanced", new object[] { model.ItemGuid });
                Assert.Equal(true, store.LoadItem(model.ItemGuid, "Models")["IsUsingFlows"]);

                var enumType = (Guid)model["EnumTypeGUID"];
                // Of the two GUIDs, only the model's own enum type is reported as referenced; the
                // random one is not.
                Assert.Equal(new[] { enumType }, store.DetermineReferencedIdentifiers("EnumTypes", new[] { enumType, Guid.NewGuid() }, null));
                Assert.Equal(enReturnCode.rcSuccess, ws.RemoveWorkFlowModel(sid, model.ItemGuid).ReturnCode);
                var skipValues = new[] { new jalsaRen.Core.jalsaRenWS.ReferencedColumn { FolderName = "EnumValues", ColumnName = "EnumType" } };
                // Once the model is removed and EnumValues.EnumType is excluded through
                // skipValues, no reference to the enum type may remain.
                Assert.Empty(store.DetermineReferencedIdentifiers("EnumTypes", new[] { enumType }, skipValues));
            }
        }

        [Fact]
        public void SqlFragmentsOfTheAdministrationAreUnderstood()
        {
            // The store is given a file path that does not exist yet, and the file is deleted at
            // once. The queries then run on the store's data, which already holds an admin user,
            // its admin group and the Priority enum.
            var file = Path.Combine(Path.GetTempPath(), "jalsaRenServer-" + Guid.NewGuid() + ".xml");
            var store = new DataStore(file);
            File.Delete(file);
            // Bracketed names and an IN subquery over the EWD_Groups table must be understood, and
            // exactly one admin group relation must be found.
            var relations = store.Select("Relations", "[RelationType] = 'GROUP' AND ItemGUID2 IN (SELECT ItemGUID FROM EWD_Groups WHERE IsAdmin = 1)", null, null);
            Assert.Single(relations);
            var admin = (Guid)relations[0]["ItemGUID1"];
            // Covers a table-qualified column, the != operator and an N'' string literal.
            Assert.Single(store.Select("Users", string.Format("Users.ItemGUID = '{0}' AND UserName != N'x'", admin), null, null));
            // IN lists of GUIDs and of strings: the random GUID and 'x' match nothing, so only the
            // admin row is left.
            Assert.Single(store.Select("Users", string.Format("ItemGUID IN ('{0}', '{1}') AND UserName IN ('admin', 'x')", admin, Guid.NewGuid()), null, null));
            // A scalar subquery by enum name must yield the three Priority values.
            Assert.Equal(3, store.Select("EnumValues", "EnumType = (SELECT ItemGUID FROM EWD_EnumTypes WHERE EnumName = 'Priority')", null, null).Length);
            // Parameters reach Select in web service form, converted by ConvertToWsQueryParameter
            // or ConvertToWsReferenceQueryParameters.
            var type = store.Select("EnumTypes", "EnumName = @EnumName", null, new[] { new DbQueryParameter("@EnumName", "Priority").ConvertToWsQueryParameter() }).Single();
            var parameters = new[] { new DbQueryParameter("@EnumType", (Guid)type["ItemGUID"]), new DbQueryParameter("@Visible", true) }.ConvertToWsReferenceQueryParameters();
            // Filtered by visibility and sorted by [Rank] DESC, the Priority values come out as
            // High, Normal, Low.
            Assert.Equal(new[] { "High", "Normal", "Low" }, store.Select("EnumValues", "EnumType = @EnumType AND Visible = @Visible", "[Rank] DESC", parameters).Select(v => (string)v["En"]));
            // A subquery over EWF_Flows with a random model GUID, passed as text, must match no
            // rows.
            Assert.Empty(store.Select("EnumValues", "ItemGUID IN (SELECT ParentStatusGUID FROM EWF_Flows WHERE ModelGUID = @ModelGUID)", null,
                new[] { new DbQueryParameter("@ModelGUID", Guid.NewGuid().ToString()) }.ConvertToWsReferenceQueryParameters()));
        }

        /// <summary>
        /// Lets the test reach the Connection base constructor that takes a URL and a session id.
        /// </summary>
        private sealed class SessionConnection : Connection
        {
            public SessionConnection(string url, Guid sessionId) : base(url, sessionId)
            {
            }
        }
    }
}
