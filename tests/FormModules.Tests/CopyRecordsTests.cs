using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Office;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>Records copied by their module's copy rules: Duplicate record of a folder grid, goods pasted into a cart.</summary>
    public class CopyRecordsTests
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

        /// <summary>A company made from a contact gets the contact's phone, normalized, as its normalized phone.</summary>
        [Fact]
        public void CompanyFromContactTakesTheNormalizedPhoneOfTheContact()
        {
            IDataItemDetailForm form = Driver.Open("Contacts", Driver.SaveRecord("Contacts", ("FileAs", "Phone, Pat"), ("LastName", "Phone"), ("TelephoneNumber1", "+1 (555) 010-0199")));
            try
            {
                var items = Driver.Ui(() =>
                {
                    new jalsaRen.Core.GUI.Data.ItemCopyManager((IIndexableDataItem)form, Driver.Store).GetNewItemCopyInfo("Companies", out var copyItems, out _);
                    return copyItems;
                });
                Assert.Equal("0015550100199", items.Single(item => item.ItemName == "PhoneNormalized").ItemValue);
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }

        /// <summary>A goods set's row pasted into a cart's goods grid is added to the cart's goods, with its member after it.</summary>
        [Fact]
        public void GoodsRowPastedIntoACartIsAdded()
        {
            Guid row = Driver.SaveRecord("GoodsInCart", ("FileAs", "Widget set"), ("Code", "S-1"));
            Driver.SaveRecord("GoodsInCart", ("FileAs", "Widget"), ("Code", "W-1"), ("ParentGUID", row));
            IDataItemDetailForm form = Driver.Open("Carts", Driver.SaveRecord("Carts", ("FileAs", "Paste target")));
            try
            {
                var goods = Driver.Ui(() => DataImportTests.AllControls((Control)form).OfType<ZalteVel.ItemContainerWithInMemoryChildItems>().Single());
                var table = Driver.Ui(() => goods.InMemoryItemStore.ChildItems.Tables[0]);
                // The cache double answers the goods query with untyped columns: the key is typed as the cache's.
                Driver.Ui(() => table.Columns["ItemID"].DataType = typeof(Guid));

                // The grid's paste of a copied row (its values, the row's ItemID among them).
                GridView view = Driver.Ui(() => goods.DataGrid.GridView);
                Driver.Ui(() => FormDriver.Field<ClipboardRowPastingEventHandler>(view, "ClipboardRowPasting")(view, new ClipboardRowPastingEventArgs(new object[] { row })));

                Assert.Equal(new[] { "Widget set 1", "Widget 2" }, Driver.Ui(() => table.Select(null, "Rank").Select(pasted => pasted["FileAs"] + " " + pasted["Rank"]).ToArray()));
            }
            finally
            {
                Driver.Ui(() => ((Form)form).Dispose());
            }
        }
    }
}
