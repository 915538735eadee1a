/*
 * Chooses wrapper classes for Outlook folders. GetFolder picks a FolderBase subclass from the MAPI
 * folder's default item type. GetOlItemTypeByFolderName maps the folder names used in
 * synchronization settings ("Tasks", "Emails", "Calendar", "Contacts") to Outlook item types. Both
 * throw for values they do not handle rather than returning a default.
 */
using System;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.OutlookAccess.Folders
{
    public static class FolderWrapperFactory
    {
        /// <summary>
        /// Gets the folder.
        /// </summary>
        /// <param name="folder">The folder.</param>
        /// <returns></returns>
        public static FolderBase GetFolder(IOutlookApplication application, Microsoft.Office.Interop.Outlook.MAPIFolder folder)
        {
            // The null check has to come first, because the switch reads DefaultItemType from the
            // folder.
            if (folder == null)
            {
                throw new ArgumentNullException("folder");
            }

            // Five item types are supported. Each gets a wrapper built on the same application and
            // folder.
            switch (folder.DefaultItemType)
            {
                case Microsoft.Office.Interop.Outlook.OlItemType.olAppointmentItem:
                    return new CalendarFolder(application, folder);
                case Microsoft.Office.Interop.Outlook.OlItemType.olContactItem:
                    return new ContactFolder(application, folder);
                case Microsoft.Office.Interop.Outlook.OlItemType.olMailItem:
                    return new MailFolder(application, folder);
                case Microsoft.Office.Interop.Outlook.OlItemType.olTaskItem:
                    return new TaskFolder(application, folder);
                case Microsoft.Office.Interop.Outlook.OlItemType.olPostItem:
                    return new PostFolder(application, folder);
                default:
                    // Any other type, such as olNoteItem or olJournalItem, throws
                    // NotImplementedException.
                    throw new NotImplementedException(string.Format("No wrapper for folder with type '{0}'", folder.DefaultItemType));
            }
        }

        public static Microsoft.Office.Interop.Outlook.OlItemType GetOlItemTypeByFolderName(string folderName)
        {
            // Matching is exact and case-sensitive, so "tasks" falls through to the exception. No
            // name maps to olPostItem, even though GetFolder wraps post folders.
            switch (folderName)
            {
                case "Tasks":
                {
                    return Microsoft.Office.Interop.Outlook.OlItemType.olTaskItem;
                }

                case "Emails":
                {
                    return Microsoft.Office.Interop.Outlook.OlItemType.olMailItem;
                }

                case "Calendar":
                {
                    return Microsoft.Office.Interop.Outlook.OlItemType.olAppointmentItem;
                }

                case "Contacts":
                {
                    return Microsoft.Office.Interop.Outlook.OlItemType.olContactItem;
                }

                default:
                {
                    // Unknown names fail with InvalidOperationException instead of yielding a
                    // default type.
                    throw new InvalidOperationException("ItemType for FolderName \"" + folderName + "\" is not defined");
                }
            }
        }
    }
}
