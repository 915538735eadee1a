using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Office;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>Duplicate record of a folder grid: the form manager copies the record by the module's copy rules.</summary>
    public class DuplicateRecordTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>
        /// The copy of a contact is a new record on the server with the contact's fields, less the e-mail address (the
        /// contacts' duplicity check).
        /// </summary>
        [Fact]
        public void DuplicateRecordMakesACopyOfTheContactOnTheServer()
        {
            Guid contact = Driver.SaveRecord("Contacts", ("FileAs", "Copied, Dana"), ("FirstName", "Dana"), ("LastName", "Copied"), ("Email1Address", "dana@example.org"));

            // As ExecuteFormCommand(CopyRecords) does once the add-in's cache is ready (its check asks for SQL Server).
            Driver.Ui(() => typeof(FormManager).GetMethod("CopyRecords", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Driver.Manager, new object[] { new Hashtable { { "ItemIdentificators", new List<ItemIdentificator> { new ItemIdentificator(contact, "Contacts") } } } }));

            var copy = Driver.WebStore.SearchItems("LastName = 'Copied'", "Contacts").Single(item => item.ItemGuid != contact);
            try
            {
                Assert.Equal(new object[] { "Copied, Dana", "Dana", null }, new[] { copy["FileAs"], copy["FirstName"], copy["Email1Address"] });
            }
            finally
            {
                Driver.Ui(() => Application.OpenForms.OfType<IDataItemDetailForm>().Where(form => form.ItemGuid == copy.ItemGuid).ToList().ForEach(form => form.Close()));
            }
        }
    }
}
