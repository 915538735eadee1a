/*
 * Tests the item wrapper over the in-memory Outlook model. A contact is created and wrapped with
 * GetWrapperObject. Values set through the wrapper are then checked on the raw ContactItem and on
 * a second wrapper of the same contact, which shows that the CRM link and the flags live on the
 * Outlook item itself. xUnit creates a new instance for each test, so every test starts with its
 * own Outlook application and wrapper factory.
 */
using System;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess.Tests
{
    /// <summary>
    /// Item wrappers over the in-memory Outlook: the CRM link and the user properties the add-in keeps on items.
    /// </summary>
    public class ItemBaseTests
    {
        private readonly Outlook.Application outlook = new Outlook.Application();
        private readonly Application application;

        public ItemBaseTests()
        {
            application = new Application(outlook);
        }

        /// <summary>
        /// The raw ContactItem is handed out alongside the wrapper, so tests can inspect or change
        /// the Outlook fields directly.
        /// </summary>
        private ItemBase NewContact(out Outlook.ContactItem contact)
        {
            contact = (Outlook.ContactItem)outlook.CreateItem(Outlook.OlItemType.olContactItem);
            return application.GetWrapperObject(contact);
        }

        [Fact]
        public void ItemGuidIsKeptInBillingInformation()
        {
            var item = NewContact(out var contact);
            var guid = Guid.NewGuid();

            item.ItemGuid = guid;

            // The GUID's standard string form is written into the contact's BillingInformation.
            Assert.Equal(guid.ToString(), contact.BillingInformation);
            // A fresh wrapper parses the same text back, so the link does not depend on the first
            // wrapper's state.
            Assert.Equal(guid, application.GetWrapperObject(contact).ItemGuid);
            // Setting ItemGuid also marks the wrapper as changed.
            Assert.True(item.IsChanged);
        }

        [Fact]
        public void ItemGuidIsNullWhenBillingInformationHoldsNoGuid()
        {
            var item = NewContact(out var contact);
            contact.BillingInformation = "invoice 12";

            // Text that is not a GUID gives null rather than an exception.
            Assert.Null(item.ItemGuid);
        }

        [Fact]
        public void TypedUserPropertiesAreReadBackAndNullRemovesThem()
        {
            var item = NewContact(out var contact);
            var guid = Guid.NewGuid();

            item.SetBooleanUserProperty("jalsaRen", true);
            item.SetGuidUserProperty(OutlookItemUserProperties.LinkWithNew_ItemId, guid);

            Assert.True(item.GetBooleanUserProperty("jalsaRen"));
            Assert.Equal(guid, item.GetGuidUserProperty(OutlookItemUserProperties.LinkWithNew_ItemId));
            // A GUID property is stored in the item's UserProperties as the GUID's string form.
            Assert.Equal(guid.ToString(), contact.UserProperties.Find(OutlookItemUserProperties.LinkWithNew_ItemId).Value);

            item.SetGuidUserProperty(OutlookItemUserProperties.LinkWithNew_ItemId, null);

            // Setting null removes the property from the item entirely, and the typed getter then
            // returns null.
            Assert.Null(contact.UserProperties.Find(OutlookItemUserProperties.LinkWithNew_ItemId));
            Assert.Null(item.GetGuidUserProperty(OutlookItemUserProperties.LinkWithNew_ItemId));
        }

        [Fact]
        public void LocallyOriginatedFlagTravelsWithTheItem()
        {
            var item = NewContact(out var contact);
            // A new contact starts with the flag false.
            Assert.False(item.ItemLocallyOriginated);

            item.ItemLocallyOriginated = true;

            // The flag is read back through a new wrapper, so it is stored on the Outlook item.
            Assert.True(application.GetWrapperObject(contact).ItemLocallyOriginated);
        }

        [Fact]
        public void DescriptorCarriesTheCrmLink()
        {
            var item = NewContact(out _);
            var guid = Guid.NewGuid();
            item.ItemGuid = guid;

            var descriptor = item.GetDescriptor();

            // The descriptor takes its GUID from the wrapper's ItemGuid, and for a contact item it
            // reports the folder name Contacts.
            Assert.Equal(guid, descriptor.ItemGuid);
            Assert.Equal("Contacts", descriptor.FolderName);
        }
    }
}
