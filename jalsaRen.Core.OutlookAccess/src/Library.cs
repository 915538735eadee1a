/*
 * Moves items between the program's local item store and Outlook, and decides when that is
 * allowed. The sync checks read per-folder settings from XmlManager.SynchronizationSettings, then
 * a registry switch, export permissions and folder-specific conditions before an Outlook item is
 * created or changed. The import paths find the Outlook item by GUID and compare it field by field
 * with the store's copy. They rewrite it only when a checked field or a related-table field
 * differs, flag it with the jalsaRenCoreChange user property and run the store's save-to-Outlook
 * triggers afterwards. Journal text and an encoded GUID sit below the jalsaRenJournalNote marker
 * in a note or body, and helper methods append, strip and read that trailer. All members are
 * static, and COM objects taken here are released in finally or using blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.Xml;
using Microsoft.Office.Interop.Outlook;
using File = System.IO.File;
using Exception = System.Exception;
using Application = System.Windows.Forms.Application;
using jalsaRen.Core.OutlookAccess.Extensions;

namespace jalsaRen.Core.OutlookAccess
{
    public class Library
    {
        /// <summary>
        /// Marker that separates user text from the generated trailer in notes and bodies.
        /// GetNoteWithoutInternalText drops everything from it onward, and AddGuidToBody writes the
        /// encoded GUID right after it.
        /// </summary>
        public const string jalsaRenJournalNote = "----------jalsaRen-CRM----------";

        public static void UpdateMainRibbonButtonsAndMenus(IOutlookApplication outlookApplication)
        {
            if (outlookApplication == null)
                throw new ArgumentNullException("outlookApplication");

            // Window message 0x8001 goes to the active explorer's handle with both parameters
            // zero, before the open ribbon forms are refreshed.
            APIWrapper.SendMessage(outlookApplication.ActiveExplorerHandle, 0x8001, IntPtr.Zero, IntPtr.Zero);

            // aktualizace ribbonu po provedení funkce
            foreach (IModulesRibbonForm mrf in System.Windows.Forms.Application.OpenForms.OfType<IModulesRibbonForm>())
                mrf.RefreshRibbon();
        }

        public static void SetOutlookItemSyncInfo(OutlookItem diItem, IItemBase olItem)
        {
            // Short overload that always sets the core-change flag to true.
            SetOutlookItemSyncInfo(diItem, olItem, true);
        }

        public static void SetOutlookItemSyncInfo(OutlookItem diItem, IItemBase olItem, bool setCoreChange)
        {
            // The GUID written here is what GetItemByGuid later uses to find this Outlook item
            // again.
            olItem.ItemGuid = diItem.ItemGuid;
            SeteWayCoreChangedItem(olItem, setCoreChange);
        }

        public static void SeteWayCoreChangedItem(IItemBase olItem, bool changed)
        {
            // Stored as a yes/no user property. SetOutlookItemUserProperty creates it on first use
            // and overwrites it afterwards.
            SetOutlookItemUserProperty(olItem, "jalsaRenCoreChange", OlUserPropertyType.olYesNo, changed);
        }

        /// <summary>
        /// Looks the property up by name and adds it only when it is missing, so repeated calls
        /// overwrite one property instead of adding duplicates. The false passed to Add keeps the
        /// property out of the folder's field list. A null item or an empty name throws before any
        /// COM object is touched.
        /// </summary>
        public static void SetOutlookItemUserProperty(IItemBase item, string propertyName, OlUserPropertyType propertyType, object val)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            UserProperties userProperties = null;
            Microsoft.Office.Interop.Outlook.UserProperty userProperty = null;
            try
            {
                // The item indexer returns a plain object, so the UserProperties collection has to
                // be cast.
                userProperties = (Outlook.UserProperties)item["UserProperties"];

                userProperty = userProperties[propertyName];

                if (userProperty == null)
                {
                    userProperty = userProperties.Add(propertyName, propertyType, false, null);
                }

                // Sets the value of the user property for this item.
                userProperty.Value = val;
            }
            finally
            {
                // Both COM wrappers are released even when Add or the value assignment throws. The
                // property is released before the collection it came from.
                if (userProperty != null)
                {
                    InteropUtils.ReleaseComObject(userProperty);
                    userProperty = null;
                }

                if (userProperties != null)
                {
                    InteropUtils.ReleaseComObject(userProperties);
                    userProperties = null;
                }
            }
        }



        public static bool IsFolderSynchronizedWithOutlook(string folderName)
        {
            Xml.SynchronizationSettings.OutlookSynchronization os;
            // The setting returned through the out parameter is discarded here.
            return IsFolderSynchronizedWithOutlook(folderName, out os);
        }

        public static bool IsFolderSynchronizedWithOutlook(string folderName, out Xml.SynchronizationSettings.OutlookSynchronization outlookSynchronization)
        {
            var sSettings = XmlManager.SynchronizationSettings;
            // May be null when the folder has no synchronization setting at all.
            outlookSynchronization = sSettings.GetOutlookSynchronizationSetting(folderName);

            // A folder counts as synchronized only when a setting exists and its Automatic flag is
            // set. The out value is handed back even when this returns false.
            if (outlookSynchronization == null || !outlookSynchronization.Automatic)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A folder that is not auto-synced always gets false. When the item already exists in
        /// Outlook, the item decides, using the removal check or the sync check. When it does not
        /// exist, a delete request gets false because there is nothing to remove, and a sync
        /// request falls through to the creation rules. Example: delete = true and no Outlook item
        /// found gives false.
        /// </summary>
        public static bool ShouldSynchronizeWithOutlook(Guid itemGuid, string folderName, IOutlookApplication olApplication, IUserLicenseLocalItemStore itemStore, bool delete = false)
        {
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");

            if (olApplication == null)
                throw new ArgumentNullException("olApplication");

            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            Xml.SynchronizationSettings.OutlookSynchronization outlookSynchronization;
            if (!IsFolderSynchronizedWithOutlook(folderName, out outlookSynchronization))
                return false;

            // using disposes the looked-up wrapper, and it also accepts a null result.
            using (IItemBase olItem = olApplication.GetItemByDescription(OutlookItemDescriptor.Create(itemGuid, folderName)))
            {
                if (olItem != null)
                    return delete ? olItem.CanRemoveFromOutlook(itemStore, itemGuid) : olItem.CanSynchronizeToOutlook(itemStore, itemGuid);

                if (delete)
                    return false;

                return AllowCreateNewItem(outlookSynchronization, itemStore, folderName, itemGuid);
            }
        }

        /// <summary>
        /// Loads the folder's setting itself. If the folder has no setting, the inner overload
        /// throws ArgumentNullException.
        /// </summary>
        public static bool AllowCreateNewItem(IUserLicenseLocalItemStore itemStore, string folderName, Guid itemGuid)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");

            return AllowCreateNewItem(XmlManager.SynchronizationSettings.GetOutlookSynchronizationSetting(folderName), itemStore, folderName, itemGuid);
        }

        /// <summary>
        /// New items may be created only when every gate passes in this order: a registry key name
        /// is configured, that key's value is nonzero, export is permitted for the folder, and then
        /// the folder-specific rules below apply. Folders other than contacts and tasks pass once
        /// the first three gates are met.
        /// </summary>
        public static bool AllowCreateNewItem(Xml.SynchronizationSettings.OutlookSynchronization outlookSynchronization, IUserLicenseLocalItemStore itemStore, string folderName, Guid itemGuid)
        {
            if (outlookSynchronization == null)
                throw new ArgumentNullException("outlookSynchronization");

            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");

            var allowImportNewSettingsKey = outlookSynchronization.AllowImportNewSettingsKey;
            // With no registry key name configured, new items are never created.
            if (String.IsNullOrEmpty(allowImportNewSettingsKey))
                return false;

            // The DWORD defaults to 0 when it is absent, so a missing value means creation is
            // disallowed; any nonzero value enables it.
            if (RegistrySettings.GetDWordUserSetting(allowImportNewSettingsKey, 0) == 0)
                return false;

            if (!new ControlPermissions(itemStore).IsExportEnabled(folderName))
                return false;

            switch (folderName)
            {
                case FolderBase.FolderNameContacts:
                    // The contact condition filter applies only when full automatic
                    // synchronization is allowed. Otherwise contacts pass this step.
                    if (ApplicationSettings.IsFullAutomaticSynchronizationAllowed && !CanSynchronizeContactItemWithCurrentCondition(itemStore, itemGuid))
                        return false;
                    break;
                case FolderBase.FolderNameTasks:
                    // Tasks need automatic task sync switched on and sync-on-start switched off.
                    // The current user must also be linked to the task by a TASKSOLVER relation.
                    if (!ApplicationSettings.AutomaticTaskSynchronization || ApplicationSettings.SynchronizeTasksOnStart)
                        return false;

                    if (!itemStore.IsRelationPresent(itemGuid, itemStore.UserGuid, "TASKSOLVER"))
                        return false;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Returns true when condition filtering is off or the condition text is empty. Otherwise
        /// the contact must match the user's filter.
        /// </summary>
        private static bool CanSynchronizeContactItemWithCurrentCondition(IUserLicenseLocalItemStore itemStore, Guid contactGuid)
        {
            if (!ApplicationSettings.SynchronizationContactsWithCondition)
                return true;

            var condition = ApplicationSettings.SynchronizationContactsConditionString;
            if (string.IsNullOrEmpty(condition))
                return true;

            // The user's condition becomes an SQL filter, which is combined with this contact's
            // ItemID. A count of zero means the contact falls outside the condition.
            var sqlFilter = new FilterStringHelper(condition, itemStore, FolderBase.FolderNameContacts).GetSQLFilter();
            if (itemStore.CountItems(String.Format("[ItemID] = '{0}' AND ({1})", contactGuid, sqlFilter), FolderBase.FolderNameContacts) == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finds or creates the Outlook item for diItem. Data is copied in only when auto sync is
        /// being switched on. Then the IsSynchronized flag and the core-change flag are set and the
        /// item is saved. Throws if Outlook cannot create a new item. The triggers run after
        /// disposal, whether sync was switched on or off.
        /// </summary>
        public static void SetSynchronizeWithOutlook(IOutlookApplication application, OutlookItem diItem, bool jalsaRenAutoSync, IOutlookItemStore itemStore)
        {
            var settings = XmlManager.SynchronizationSettings;

            IItemBase olItem = null;
            try
            {
                olItem = GetBaseItem(application, diItem);
                // Remembered because ImportDataFromOutlookItem is told whether it is filling a
                // brand-new item.
                bool newOlItem = olItem == null;
                if (newOlItem)
                {
                    olItem = application.CreateItem(FolderWrapperFactory.GetOlItemTypeByFolderName(diItem.FolderName));

                    if (olItem == null)
                        throw new Exception("Failed to create new item in outlook");

                    // A new item gets its GUID before the import, so the import and the later save
                    // see a linked item.
                    SetOutlookItemSyncInfo(diItem, olItem);
                }

                if (jalsaRenAutoSync)
                {
                    olItem.ImportDataFromOutlookItem(diItem, itemStore, null, newOlItem);
                }

                olItem.IsSynchronized = jalsaRenAutoSync;
                SeteWayCoreChangedItem(olItem, true);
                olItem.Save();
            }
            finally
            {
                if (olItem != null)
                {
                    olItem.Dispose();
                    olItem = null;
                }
            }

            // Reached only when the save succeeded, because an exception in the try skips the
            // triggers.
            itemStore.ExecuteSaveToOutlookTriggers(diItem, application);
        }

        public static IItemBase GetBaseItem(IOutlookApplication application, OutlookItem diItem)
        {
            // Shortcut that takes the GUID and folder from the store item.
            return GetBaseItem(application, diItem.ItemGuid, diItem.FolderName);
        }

        public static IItemBase GetBaseItem(IOutlookApplication application, Guid itemGuid, string folderName)
        {
            if (application == null)
                throw new ArgumentNullException("application");

            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");

            // Callers treat a null result as "not present in Outlook".
            return application.GetItemByGuid(itemGuid, folderName);
        }

        /// <summary>
        /// Applies to contacts only: other folders get false. Contacts get true whether or not an
        /// Outlook item exists. The item is saved only when the flag actually changes, so an
        /// unchanged item is not rewritten.
        /// </summary>
        public static bool ChangeSynchronizationFlag(IOutlookApplication application, OutlookItem diItem, bool jalsaRenAutoSync)
        {
            if (diItem.FolderName != FolderBase.FolderNameContacts)
                return false;

            using (var olItem = GetBaseItem(application, diItem))
            {
                if (olItem == null)
                    return true;

                if (olItem.IsSynchronized != jalsaRenAutoSync)
                {
                    olItem.IsSynchronized = jalsaRenAutoSync;
                    SeteWayCoreChangedItem(olItem, true);
                    olItem.Save();
                }

                return true;
            }
        }

        /// <summary>
        /// Writes the related-record value into the Outlook field only when it differs from the
        /// current value. Null on either side counts as an empty string, so null versus "" means no
        /// change and nothing is written.
        /// </summary>
        public static void UpdateFieldFromRelation(OutlookItem item, ILocalItemStore itemStore, ItemBase baseItem, Xml.SynchronizationSettings.OutlookField field)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (baseItem == null)
                throw new ArgumentNullException("baseItem");

            if (field == null)
                throw new ArgumentNullException("field");

            string relationVal = baseItem.GetRelatedItemValue(itemStore, field, item) ?? string.Empty;
            var onFieldVal = (string)baseItem[field.OutlookFieldName] ?? string.Empty;

            // check if there is a change
            if (onFieldVal == relationVal)
                return;

            baseItem[field.OutlookFieldName] = relationVal;
        }

        /// <summary>
        /// If the caller passes baseItem, it is updated and stays owned by the caller. Otherwise a
        /// new item is created here and disposed in finally. The item is saved only when IsChanged
        /// reports edits, then the triggers run. Any failure is logged with the item's FileAs and
        /// rethrown.
        /// </summary>
        public static void ImportItemIntoOutlook(OutlookItem item, IOutlookApplication outlookApplication, IOutlookItemStore itemStore, IItemBase baseItem = null)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (outlookApplication == null)
                throw new ArgumentNullException("outlookApplication");

            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            
            bool isNewOlItem = false;
            try
            {
                if (baseItem != null)
                {
                    UpdateOutlookItem(baseItem, item, outlookApplication, itemStore);
                }
                else
                {

                    // The flag is set before creation. If CreateOutlookItem throws, baseItem stays
                    // null and finally has nothing to dispose.
                    isNewOlItem = true;
                    baseItem = CreateOutlookItem(item, outlookApplication, itemStore);

                }
                if (baseItem.IsChanged)
                {
                    baseItem.Save();
                }
                itemStore.ExecuteSaveToOutlookTriggers(item, outlookApplication);
            }
            catch (Exception e)
            {
                Logger.LogError("Unable to import item '" + item.FileAs + "' to Outlook", e);
                throw;
            }
            finally
            {
                if (isNewOlItem && baseItem != null)
                {
                    baseItem.Dispose();
                    baseItem = null;
                }
            }
        }

        /// <summary>
        /// When an Outlook item with this GUID already exists, it is updated instead, so a second
        /// copy is not created. Otherwise a new item is linked to the GUID and filled. The caller
        /// owns the returned item and must save and dispose it.
        /// </summary>
        public static IItemBase CreateOutlookItem(OutlookItem item, IOutlookApplication olApplication, IUserLicenseLocalItemStore itemStore)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (olApplication == null)
                throw new ArgumentNullException("olApplication");

            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            var outlookItem = olApplication.GetItemByDescription(OutlookItemDescriptor.Create(item.ItemGuid, item.FolderName));

            if (outlookItem != null)
            {
                UpdateOutlookItem(outlookItem, item, olApplication, itemStore);
            }
            else
            {
                outlookItem = olApplication.CreateItem(FolderWrapperFactory.GetOlItemTypeByFolderName(item.FolderName));

                // For a freshly created item, the core-change flag is written as false.
                SetOutlookItemSyncInfo(item, outlookItem, false);

                outlookItem.ImportDataFromOutlookItem(item, itemStore);

            }


            return outlookItem;
        }

        /// <summary>
        /// Takes a snapshot of the current Outlook item as an OutlookItem, adds related journals to
        /// the incoming item's note for contacts and tasks, and then compares the two. If they are
        /// equal on the checked fields and no related-table field differs, nothing is written.
        /// Otherwise the item is flagged as changed and re-imported.
        /// </summary>
        public static void UpdateOutlookItem(IItemBase baseItem, OutlookItem item, IOutlookApplication olApplication, IUserLicenseLocalItemStore itemStore)
        {
            var sSettings = XmlManager.SynchronizationSettings;
            var synchronizationSetting = sSettings.GetOutlookSynchronizationSetting(item.FolderName);

            // The snapshot is keyed by the incoming item's GUID, not by the GUID stored on the
            // Outlook item.
            var curOlItem = CreateItem(itemStore, baseItem, item.ItemGuid, item.FolderName);

            if (item.FolderName == FolderBase.FolderNameContacts || item.FolderName == FolderBase.FolderNameTasks)
            {
                var noteField = GetNoteFieldName(item.FolderName);
                // This changes the passed item in place. It runs before the comparison, so the
                // comparison sees the note as it will be written.
                item.SetString(noteField, AddRelatedJournalsToNote(itemStore, item.ItemGuid, item.GetString(noteField)));
            }


            // True means the two items match on every field marked CheckChanges.
            if (CompareItems(curOlItem, item, synchronizationSetting))
            {
                // check if there is relatedFields that needs to be updated
                // if not, we dont need to update anything, because there is no change
                var update = false;
                // Related-table fields get their value from a related record, so the Outlook value
                // is compared with that record's value. The first difference is enough to force an
                // update.
                foreach (var field in synchronizationSetting.Fields.Where(x => !string.IsNullOrEmpty(x.RelatedTable)))
                {
                    var onFieldVal = (string)baseItem[field.OutlookFieldName] ?? string.Empty;
                    var relatedVal = baseItem.GetRelatedItemValue(itemStore, field, item) ?? string.Empty;

                    // check if there is a change
                    if (onFieldVal != relatedVal)
                    {
                        update = true;
                        break;
                    }
                }

                if (update == false)
                    return;
            }

            SeteWayCoreChangedItem(baseItem, true);
            baseItem.ImportDataFromOutlookItem(item, itemStore, synchronizationSetting);
        }


        /// <summary>
        /// A null dictionary does nothing. Each key is assigned through the item indexer,
        /// overwriting any existing value.
        /// </summary>
        public static void SetDefaultValues(ItemBase olItem, Dictionary<string, object> values)
        {
            if (values == null)
            {
                return;
            }

            foreach (var v in values)
            {
                olItem[v.Key] = v.Value;
            }
        }

        public static OutlookItem CreateItem(IUserLicenseLocalItemStore itemStore, IItemBase olItem, string folder)
        {
            // Defaults to saving the built item to the store.
            return CreateItem(itemStore, olItem, folder, true);
        }

        public static OutlookItem CreateItem(IUserLicenseLocalItemStore itemStore, IItemBase olItem, string folder, bool save)
        {
            // Uses the GUID stored on the Outlook item itself.
            return CreateItem(itemStore, olItem, olItem.ItemGuid.Value, folder, save);
        }

        public static OutlookItem CreateItem(IUserLicenseLocalItemStore itemStore, IItemBase olItem, Guid itemGuid, string folder, bool save)
        {
            var item = CreateItem(itemStore, olItem, itemGuid, folder);
            // SaveItem may still skip writing when the stored copy already matches.
            if (save)
            {
                SaveItem(itemStore, item);
            }

            return item;
        }
        /// <summary>
        /// Builds a new store item with the given GUID and folder and fills it from the Outlook
        /// item. Nothing is saved here.
        /// </summary>
        public static OutlookItem CreateItem(ILocalItemStore itemStore, IItemBase olItem, Guid itemGuid, string folder)
        {
            if (olItem == null)
            {
                throw new ArgumentNullException("olItem");
            }

            if (string.IsNullOrEmpty(folder))
            {
                throw new ArgumentNullException("folder");
            }

            var item = new OutlookItem(itemGuid, folder);
            olItem.CopyDataIntoOutlookItem(item, itemStore);
            return item;
        }

        /// <summary>
        /// If a stored copy exists and compares equal, both the save and the relation creation are
        /// skipped. Otherwise the item is saved and linked to the current user.
        /// </summary>
        public static void SaveItem(IUserLicenseLocalItemStore itemStore, OutlookItem item)
        {
            var loadedItem = itemStore.LoadItem(item.ItemGuid, item.FolderName);
            if (loadedItem != null && CompareItems(item, loadedItem))
            {
                return;
            }

            itemStore.SaveItem(item);
            new RelationWithCurrentUserCreator(itemStore).Create(item);
        }

        public static bool CompareItems(OutlookItem item1, OutlookItem item2)
        {
            if (item1 == null)
            {
                throw new ArgumentNullException("item1");
            }

            if (item2 == null)
            {
                throw new ArgumentNullException("item2");
            }

            var sSettings = XmlManager.SynchronizationSettings;
            // The comparison rules come from item1's folder.
            var synchronizationSetting = sSettings.GetOutlookSynchronizationSetting(item1.FolderName);

            return CompareItems(item1, item2, synchronizationSetting);
        }

        public static bool CompareItems(OutlookItem item1, OutlookItem item2, Xml.SynchronizationSettings.OutlookSynchronization synchronizationSetting)
        {
            if (item1 == null)
                throw new ArgumentNullException("item1");

            if (item2 == null)
                throw new ArgumentNullException("item2");

            if (synchronizationSetting == null)
                throw new ArgumentNullException("synchronizationSetting");

            // Only database fields listed in the folder settings whose CheckChanges flag is set
            // take part. A listed field with CheckChanges false is ignored.
            return ConflictSupervisor.CompareItems(item1, item2, x => synchronizationSetting.DatabaseFieldNames.Contains(x)
                && synchronizationSetting.Fields.First(y => y.DatabaseFieldName == x).CheckChanges);
        }

        public static void RemoveJournalsFromNote(OutlookItem item)
        {
            var noteFieldName = GetNoteFieldName(item.FolderName);
            if (item == null)
                throw new ArgumentNullException("item");

            // A note that is absent is left alone. Only contacts and tasks have a note field;
            // other folders throw in GetNoteFieldName.
            if (item[noteFieldName] == null)
                return;

            item[noteFieldName] = GetNoteWithoutInternalText(item.GetString(noteFieldName));
        }

        public static string GetNoteFieldName(string folderName)
        {
            // Tasks keep the trailer in Body and contacts in Note. Any other folder throws
            // InvalidOperationException.
            switch (folderName)
            {
                case FolderBase.FolderNameTasks:
                    return "Body";
                case FolderBase.FolderNameContacts:
                    return "Note";
                default:
                    throw new InvalidOperationException("Unsupported folder name '" + folderName + "'");
            }
        }

        /// <summary>
        /// Cuts at the first marker and trims the user text before it. Without a marker, the note
        /// comes back unchanged and untrimmed. Example: "Hello \r\n" + marker + "\r\nX" gives
        /// "Hello".
        /// </summary>
        public static string GetNoteWithoutInternalText(string note)
        {
            if (string.IsNullOrEmpty(note))
                return string.Empty;

            var outlookNoteMarkerIdx = note.IndexOf(jalsaRenJournalNote);
            if (outlookNoteMarkerIdx >= 0)
                return note.Substring(0, outlookNoteMarkerIdx).Trim();

            return note;
        }

        public static string AddRelatedJournalsToNote(ILocalItemStore itemStore, Guid itemGuid, string originalNote)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            // The trimmed result equals the bare marker only when the generator produced no
            // journal text.
            var relatedJournals =
                (jalsaRenJournalNote + Environment.NewLine + Environment.NewLine + OutlookItemNoteGenerator.GetRelatedJournalsInNote(itemStore, itemGuid)).Trim();

            // With no related journals, the original note is returned as given, with no marker
            // added.
            if (relatedJournals == jalsaRenJournalNote)
                return originalNote;

            // originalNote is used as given, followed by two line breaks and the marker block.
            var strB = new StringBuilder();

            strB.Append(originalNote);
            strB.AppendLine();
            strB.AppendLine();

            strB.Append(relatedJournals);

            return strB.ToString();
        }

        /// <summary>
        /// Contacts need create rights in Contacts. They also need create rights in Companies when
        /// the global setting to create companies while importing contacts is on. Tasks need create
        /// rights in Tasks. Any other folder throws NotSupportedException.
        /// </summary>
        public static bool IsImportItemToOutlookPermitted(IUserLicenseLocalItemStore itemStore, string folderName)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");

            var permissionsManager = PermissionsManager.Create(itemStore);

            switch (folderName)
            {
                case FolderBase.FolderNameContacts:
                    if (!permissionsManager.CanCreateItemsInModule(FolderBase.FolderNameContacts))
                        return false;

                    // in this case we need also companies
                    if (!permissionsManager.CanCreateItemsInModule(FolderBase.FolderNameCompanies)
                        && new GlobalSettingsManager(itemStore).CreateCompanyWhileImportingContactFromOutlook)
                        return false;

                    break;
                case FolderBase.FolderNameTasks:
                    return permissionsManager.CanCreateItemsInModule(FolderBase.FolderNameTasks);
                default:
                    throw new NotSupportedException(folderName + " is unsupported folder name.");
            }

            return true;
        }

        /// <summary>
        /// Maps contacts and tasks to their automatic-sync licence functionality. Other folders are
        /// never treated as restricted.
        /// </summary>
        private static bool IsImportItemIntoOutlookRestrictedByLicence(string itemFolderName)
        {
            switch (itemFolderName)
            {
                case FolderBase.FolderNameContacts:
                    return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Licence.Enumerations.Functionality.ContactsAutomaticSynchronizationWithOutlook);
                case FolderBase.FolderNameTasks:
                    return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Licence.Enumerations.Functionality.TasksAutomaticSynchronizationWithOutlook);
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the item was found and Remove returned normally. A missing item
        /// gives false, and so does an exception, which is logged.
        /// </summary>
        public static bool RemoveItemFromOutlook(IOutlookApplication application, Guid itemGuid, string folderName)
        {
            try
            {
                using (var outlookItem = application.GetItemByGuid(itemGuid, folderName))
                {
                    if (outlookItem == null)
                        return false;

                    outlookItem.Remove();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Cannot remove the item from Outlook.", ex);
                return false;
            }
        }

        /// <summary>
        /// The folder's object type must be flagged Gdpr first. Then the item's GDPR column is read
        /// with the GUID passed as a parameter, skipping items in the removed state. No matching
        /// row gives false.
        /// </summary>
        public static bool IsGdprRelevant(ILocalItemStore itemStore, ItemIdentificator itemIdentificator)
        {
            if (!ObjectTypeItem.GetObjectTypeItem(itemStore, itemIdentificator.FolderName).Gdpr)
                return false;

            var parameter = new DbQueryParameter("@ItemGUID", itemIdentificator.ItemGuid);

            // Filtrujeme dle ItemState, nepotřebujeme znát informaci u smazané položky...
            var data = itemStore.SearchItemsIntoDataSet(
                string.Format("[ItemID] = @ItemGUID AND [ItemState] <> {0}", (int)ItemState.isRemoved)
                , itemIdentificator.FolderName, parameter.ConvertToArray(), null, "GDPR");

            if (!data.DataSetHasData())
                return false;

            return data.GetFirstRow().GetBoolean("GDPR").Value;
        }

        public static IItemBase GetItemByGuid(Guid itemGuid, FolderBase folder)
        {
            if (folder == null)
                throw new ArgumentNullException("folder");

            // The first lookup matches the GUID's string form stored in BillingInformation.
            var olItem = folder.Find(string.Format("[BillingInformation] = '{0}'", itemGuid));

            if (olItem != null)
                return olItem;

            Logger.LogDebug(string.Format("Item with Guid '{0}' not found in '{1}' folder", itemGuid, folder.FolderPath));

            // Pokud jsme v Kerio... v celém nasledujícím bordelu vyhledávání 
            // položek je obrovský problém s časovým pásmem (v DB zapsán lokalní čas)

            if (!folder.OutlookApplication.IsKerioOutlookConnect)
                return null;

            // The fallback exists only for tasks and calendar items. Other folders return null.
            switch (folder.FolderName)
            {
                case FolderBase.FolderNameTasks:
                    return FindTaskUsingGuidInBody(itemGuid, folder);
                case FolderBase.FolderNameCalendar:
                    return FindAppointmentUsingGuidInBody(itemGuid, folder);
            }

            // Položka není nalezena
            return null;
        }

        /// <summary>
        /// Runs two Find restrictions that differ only in the value compared for one named
        /// property: 0 first, then 1. Both require the body to contain the Base64 form of the GUID.
        /// The first match wins.
        /// </summary>
        private static ItemBase FindTaskUsingGuidInBody(Guid itemGuid, FolderBase folder)
        {
            var olItem = folder.Find(string.Format("@SQL=((\"http://schemas.microsoft.com/mapi/id/{{00062003-0000-0000-C000-000000000046}}/811C000B\" = 0) And (\"http://schemas.microsoft.com/mapi/proptag/0x1000001F\" LIKE '%{0}%'))", Security.Base64Encode(itemGuid.ToString())));

            if (olItem != null)
                return olItem;

            return folder.Find(string.Format("@SQL=((\"http://schemas.microsoft.com/mapi/id/{{00062003-0000-0000-C000-000000000046}}/811C000B\" = 1) And (\"http://schemas.microsoft.com/mapi/proptag/0x1000001F\" LIKE '%{0}%'))", Security.Base64Encode(itemGuid.ToString())));
        }

        /// <summary>
        /// Same pattern as the task search, but the named property is tried with 1 first and then
        /// 0.
        /// </summary>
        private static ItemBase FindAppointmentUsingGuidInBody(Guid itemGuid, FolderBase folder)
        {
            var olItem = folder.Find(string.Format("@SQL=((\"http://schemas.microsoft.com/mapi/id/{{00062008-0000-0000-C000-000000000046}}/8503000B\" = 1) And (\"http://schemas.microsoft.com/mapi/proptag/0x1000001F\" LIKE '%{0}%'))", Security.Base64Encode(itemGuid.ToString())));

            if (olItem != null)
                return olItem;

            return folder.Find(string.Format("@SQL=((\"http://schemas.microsoft.com/mapi/id/{{00062008-0000-0000-C000-000000000046}}/8503000B\" = 0) And (\"http://schemas.microsoft.com/mapi/proptag/0x1000001F\" LIKE '%{0}%'))", Security.Base64Encode(itemGuid.ToString())));
        }

        /// <summary>
        /// If the body already has the marker, the existing encoded hash is replaced, every
        /// occurrence of it, with the new one. If the marker has nothing after it, the body is
        /// returned unchanged. Otherwise the body, a blank line, the marker and the encoded GUID
        /// are appended, each ending with a line break.
        /// </summary>
        public static string AddGuidToBody(string guid, string body)
        {
            if (!string.IsNullOrEmpty(body) && body.Contains(jalsaRenJournalNote))
            {
                string oldGuid = GetGuidHashFromBody(body);

                if (string.IsNullOrEmpty(oldGuid))
                    return body;

                return body.Replace(oldGuid, Security.Base64Encode(guid));
            }
            else
            {
                StringBuilder stb = new StringBuilder();
                stb.AppendLine(body);
                stb.AppendLine();
                stb.AppendLine(jalsaRenJournalNote);
                stb.AppendLine(Security.Base64Encode(guid));

                return stb.ToString();
            }
        }

        /// <summary>
        /// Reads the hash after the marker, Base64-decodes it and parses it as a Guid. A decode or
        /// parse failure is logged as a warning and gives null, as does a missing hash.
        /// </summary>
        public static Guid? GetGuidFromBody(string body)
        {
            string stringGuid = GetGuidHashFromBody(body);

            if (String.IsNullOrEmpty(stringGuid))
                return null;

            try
            {
                Guid guid = new Guid(Security.Base64Decode(stringGuid));
                return guid;
            }
            catch (Exception ex)
            {
                Logger.LogWarning("Unable to decode Base64 '" + stringGuid + "'", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the text right after the journal marker, trimmed and cut at the first line
        /// break. It returns null when the body is empty, has no marker, or has nothing after it.
        /// For "...----------jalsaRen-CRM----------\r\nQUJD\r\nmore" it returns "QUJD".
        /// </summary>
        public static string GetGuidHashFromBody(string body)
        {
            if (String.IsNullOrEmpty(body))
                return null;

            int nMarkerIndex = body.IndexOf(jalsaRenJournalNote);

            if (nMarkerIndex == -1)
                return null;

            string rightBody = body.Substring(nMarkerIndex + jalsaRenJournalNote.Length).Trim();

            if (string.IsNullOrEmpty(rightBody))
                return null;

            // Only the first line after the marker is kept, because other text can follow it.
            int endIndex = rightBody.IndexOf(Environment.NewLine);

            // Musíme oříznout... DbReference se do jalsaRenJournalNote přidává bez oddělovače
            // např. ----------jalsaRen-CRM----------AAAAAAAAAAAAAAA106
            if (endIndex != -1)
                rightBody = rightBody.Substring(0, endIndex);

            return rightBody;
        }

        /// <summary>
        /// Late-bound call of a member by name on the target's runtime type, with no arguments, and
        /// by default reads a property. The en-US culture is used for any value conversion, so the
        /// result does not depend on the user's locale.
        /// </summary>
        public static object InvokeExcelMember(object target, string name, BindingFlags bindingFlags = BindingFlags.GetProperty)
        {
            var culture = new CultureInfo("en-US");

            return target.GetType().InvokeMember(name, bindingFlags, null,
                target, null, culture);
        }
    }
}
