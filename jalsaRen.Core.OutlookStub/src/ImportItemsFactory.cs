/*
 * Maps an import descriptor's folder name to the matching ImportItemBase subclass. The Application
 * overload first looks the item up in Outlook. It gives up with null only when the item is not
 * found and no "Action" parameter is set, so descriptors carrying an action go on without a live
 * item. For emails the factory also reads the direction and GDPR parameters.
 */
using System;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.OutlookStub
{
    internal class ImportItemsFactory
    {
        public static ImportItemBase GetItem(IUserLicenseLocalItemStore itemStore, OutlookItemDescriptor itemDescriptor, Application outlookApplication)
        {
            var item = outlookApplication.GetItemByDescription(itemDescriptor);
            if (item == null && !itemDescriptor.Parameters.ContainsKey("Action"))
                return null;

            return GetItem(itemStore, itemDescriptor, item);
        }

        public static ImportItemBase GetItem(IUserLicenseLocalItemStore itemStore, OutlookItemDescriptor itemDescriptor, IItemBase baseItem)
        {
            switch (itemDescriptor.FolderName)
            {
                case "Contacts":
                    return new ContactImportItem(itemStore, baseItem, itemDescriptor);

                case "Emails":
                    // Direction defaults to Outgoing when the parameter is absent; the cast
                    // requires the stored value to be a MailDirection.
                    Enums.MailDirection mailDirection = itemDescriptor.Parameters.ContainsKey("MailDirection") ? (Enums.MailDirection)itemDescriptor.Parameters["MailDirection"] : Enums.MailDirection.Outgoing;
                    // Since FolderName is "Emails", the ImportItemBase constructor then sees no
                    // GUID and generates a new one before the item is built.
                    if (mailDirection == Enums.MailDirection.Outgoing)
                        //Load actual item ID with given message ID
                        itemDescriptor.ItemGuid = null;

                    bool? gdprRelevant = null;
                    // A missing GdprRelevant parameter leaves null, which stays distinct from an
                    // explicit false.
                    if (itemDescriptor.Parameters.Contains("GdprRelevant"))
                        gdprRelevant = (bool)itemDescriptor.Parameters["GdprRelevant"];

                    return new EmailImportItem(itemStore, baseItem, itemDescriptor, mailDirection, gdprRelevant);

                case "Tasks":
                    return new TaskImportItem(itemStore, baseItem, itemDescriptor);

                case "Calendar":
                    return new CalendarImportItem(itemStore, baseItem, itemDescriptor);

                // Any other folder name, null included, throws NotImplementedException.
                default:
                   throw new NotImplementedException("Import of item type " + itemDescriptor.FolderName + " is not implemented.");
            }
        }
    }
}
