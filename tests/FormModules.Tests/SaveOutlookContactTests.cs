/*
 * Saves a contact built in the in-memory Outlook to the CRM along the add-in's import path, then
 * checks both the stored record and the message the user sees. The contact is wrapped and put into
 * a one-item ImportBatch with its descriptor. It is synchronized against the shared store outside
 * the UI, and the single result is then processed inside Driver.Ui. The record is loaded back by
 * the GUID that the descriptor holds after synchronizing.
 */
using System.Collections;
using System.Collections.Generic;
using jalsaRen.Core;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookStub;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace FormModules.Tests
{
    /// <summary>
    /// The add-in's Save to CRM of a contact selected in Outlook (ConnectOutlook.DoImport, a batch as
    /// OutlookImportThread.AddContacts makes it), over the Outlook stand-in and the cache double.
    /// </summary>
    public class SaveOutlookContactTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        [Fact]
        public void AnOutlookContactSavedToTheCrmIsOnTheServerAndTheUserIsTold()
        {
            var outlook = new Outlook.Application();
            var contact = (Outlook.ContactItem)outlook.CreateItem(Outlook.OlItemType.olContactItem);
            contact.FirstName = "Ada";
            contact.LastName = "Lovelace";
            contact.Email1Address = "ada.lovelace@example.com";
            contact.Save();
            var application = new Application(outlook);
            var item = application.GetWrapperObject(contact);

            var batch = new ImportBatch(true, false, true, OutlookImportType.ContactFromExplorer);
            // The descriptor is built from the wrapper with an empty Hashtable; batch[0] below is
            // this entry.
            batch.Add(Driver.Store, item, OutlookItemDescriptor.Create(application, item, new Hashtable()), true);
            var result = OutlookImportManager.SynchronizeSynchronously(Driver.Store, batch[0].ItemDescriptor, item);
            Driver.Ui(() => new ImportResultProcessor(Driver.Store, batch, new Dictionary<ImportResult, int> { { result, 1 } }).ProcessResults());

            // ItemGuid is read only after SynchronizeSynchronously; .Value throws if it is still
            // null, so the test stops here when no GUID was assigned.
            var saved = Driver.Load("Contacts", batch[0].ItemDescriptor.ItemGuid.Value);
            Assert.Equal(new object[] { "Ada", "Lovelace", "ada.lovelace@example.com" }, new[] { saved["FirstName"], saved["LastName"], saved["Email1Address"] });
            Assert.Contains("The contact has been saved to the CRM. Do you want to open it?", Driver.Messages);
        }
    }
}
