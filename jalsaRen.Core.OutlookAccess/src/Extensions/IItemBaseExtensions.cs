/*
 * Extension methods on IItemBase that copy an item's values into an OutlookItem, check its
 * BillingInformation, read typed user properties and test where the item is stored.
 * CopyDataIntoOutlookItem looks up the synchronization setting for the target item's folder,
 * checks that both folder names match, and then hands each configured field to
 * CopyDataIntoOutlookItemFromField. That method converts the value and writes it into the target.
 * For phone columns it also writes a normalized copy. The enumeration lookups and the phone
 * normalization are private steps of that write path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Xml.SynchronizationSettings;

namespace jalsaRen.Core.OutlookAccess.Extensions
{
    public static class IItemBaseExtensions
    {
        /// <summary>
        /// Wraps a single item as a one-element sequence, created lazily when the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<IItemBase> ToEnumerable(this IItemBase itemBase)
        {
            yield return itemBase;
        }

        public static void CopyDataIntoOutlookItem(this IItemBase itemBase, OutlookItem item, ILocalItemStore itemStore)
        {
            // The setting is looked up by the target item's folder name, and that folder name must
            // equal the source's, so the looked-up fields fit both items.
            var folderSetting = XmlManager.SynchronizationSettings.GetOutlookSynchronizationSetting(item.FolderName);
            if (item.FolderName != itemBase.FolderName)
            {
                // The parameter name reported is "item", the OutlookItem whose folder name did not
                // match.
                throw new ArgumentException("'" + item.FolderName + "' is invalid FolderName for ItemBase with FolderName = " + itemBase.FolderName, "item");
            }

            // Each field in the setting is copied in its listed order, so a throw on a required
            // field stops the copy part way through.
            folderSetting.Fields.ForEach(@field =>
            {
                switch (itemBase.FolderName)
                {
                    // Casting to ITaskItem or IContactItem changes which
                    // CopyDataIntoOutlookItemFromField overload is bound at compile time; an item
                    // in these folders that lacks the interface throws InvalidCastException.
                    case "Tasks":
                        ((ITaskItem)itemBase).CopyDataIntoOutlookItemFromField(field, item, itemStore);
                        break;
                    case "Contacts":
                        ((IContactItem)itemBase).CopyDataIntoOutlookItemFromField(field, item, itemStore);
                        break;
                    default:
                        itemBase.CopyDataIntoOutlookItemFromField(field, item, itemStore);
                        break;
                }
            });
        }

        public static void CopyDataIntoOutlookItemFromField(this IItemBase itemBase, OutlookField field, OutlookItem diItem, ILocalItemStore itemStore)
        {
            // Fields tied to a related table are skipped here, and nothing is written for them.
            if (field.RelatedTable != null)
            {
                return;
            }

            // A required field with a null value throws before anything is written for that field.
            if (field.Required && itemBase[field.OutlookFieldName] == null)
            {
                throw new InvalidOperationException("'" + field.OutlookFieldName + "' cannot be null");
            }

            object tmpValue = itemBase[field.OutlookFieldName];
            if (tmpValue != null)
            {
                // An enum value is unboxed to int when the column is int, so an enum member whose
                // underlying value is 2 is stored as 2.
                if (tmpValue.GetType().IsEnum && field.Type == typeof(int))
                {
                    tmpValue = (int)itemBase[field.OutlookFieldName];
                }
                else if (tmpValue.GetType().Equals(typeof(System.DateTime)))
                {
                    // The Office "unspecified" date sentinel is turned into null, so the column
                    // gets a null instead of that placeholder date.
                    tmpValue = (System.DateTime)tmpValue == ItemBase.OfficeDateTimeUnspecified ? (object)null : tmpValue;
                }
                else if (tmpValue.GetType() == typeof(string) && field.Type == typeof(Guid)
                         || !string.IsNullOrEmpty(field.EnumerationType) && tmpValue.GetType().IsEnum)
                {
                    // Strings are trimmed and matched by value, and enum values by rank. For
                    // example, an enum value of 3 is looked up with GetEnumValueItemByRank(3,
                    // type). If nothing matches, the result is null and the column is written as
                    // null.
                    tmpValue = tmpValue.GetType() == typeof(string)
                                                     ? GetEnumerationGuid(itemStore, ((string)tmpValue).Trim(), field.EnumerationType)
                                                     : GetEnumerationGuid(itemStore, (int)tmpValue, field.EnumerationType);
                }
                else if (tmpValue.GetType() == typeof(string))
                {
                    tmpValue = ((string)tmpValue).Trim();
                }
            }

            if (tmpValue == null)
            {
                // Nulls go through SetFieldValue with the field's declared type, not through the
                // indexer.
                diItem.SetFieldValue(field.DatabaseFieldName, field.Type, null);
            }
            else
            {
                diItem[field.DatabaseFieldName] = tmpValue;
            }

            // This runs after the write above, so the normalized copy is built from the value just
            // stored.
            if (PhoneNumberHelper.IsColumnPhoneNumberColumn(field.DatabaseFieldName))
            {
                SaveNormalizedPhoneNumberIntoItem(diItem, field.DatabaseFieldName);
            }
        }

        /// <summary>
        /// Checks the item GUID is valid.
        /// </summary>
        /// <param name="itemBase">The item base.</param>
        /// <returns></returns>
        public static bool CheckItemGuidIsValid(this IItemBase itemBase)
        {
            try
            {
                // Both an empty value and a parsable GUID count as valid.
                if (string.IsNullOrEmpty(itemBase.BillingInformation) || Utility.IsGuid(itemBase.BillingInformation))
                {
                    return true;
                }
            }
            catch (System.UnauthorizedAccessException ex)
            {
                // If the property cannot be read, the item is treated as invalid rather than
                // failing the caller.
                Logger.LogWarning("Unable to access BillingInformation", ex);
                return false;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                if (ex.IsOperationFailedException())
                {
                    Logger.LogWarning("Unable to access BillingInformation", ex);
                    return false;
                }
                // Only COM "operation failed" errors are swallowed, and any other COM error
                // propagates.
                throw;
            }
            // BillingInformation is read again here, outside the try, to build the warning.
            Logger.LogWarning("Invalid value '" + itemBase.BillingInformation + "' in BillingInformation of item '" + itemBase.FileAs + "' from folder '" + itemBase.FolderName + "'");
            return false;
        }

        /// <summary>
        /// Gets the descriptor.
        /// </summary>
        /// <param name="itemBase">The item base.</param>
        /// <returns></returns>
        public static OutlookItemDescriptor GetDescriptor(this IItemBase itemBase)
        {
            // The overload with no parameters passes a new, empty Hashtable.
            return GetDescriptor(itemBase, new Hashtable());
        }

        /// <summary>
        /// Gets the descriptor.
        /// </summary>
        /// <param name="itemBase">The item base.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public static OutlookItemDescriptor GetDescriptor(this IItemBase itemBase, Hashtable parameters)
        {
            return OutlookItemDescriptor.Create(itemBase.OutlookApplication, itemBase, parameters);
        }

        public static string GetStringUserProperty(this IItemBase itemBase, string propertyName)
        {
            // The direct cast requires the stored value to be a string or null. Any other type
            // throws InvalidCastException.
            return (string)itemBase.GetOutlookItemUserPropertyValue(propertyName);
        }

        public static Guid? GetGuidUserProperty(this IItemBase itemBase, string propertyName)
        {
            // A null or non-GUID string yields whatever ToNullableGuid returns for it.
            return GetStringUserProperty(itemBase, propertyName).ToNullableGuid();
        }

        public static bool? GetBooleanUserProperty(this IItemBase itemBase, string propertyName)
        {
            var value = itemBase.GetOutlookItemUserPropertyValue(propertyName);

            if (value == null)
            {
                return null;
            }

            // A value of the wrong type is logged and treated as missing instead of throwing.
            if (!(value is bool))
            {
                Logger.LogWarning(string.Format("Property '{0}' has invalid value '{1}'", propertyName, value));
                return null;
            }

            return (bool)value;
        }

        public static DateTime? GetDateTimeUserProperty(this IItemBase itemBase, string propertyName)
        {
            // Unboxing gives null for a missing value and needs a boxed DateTime otherwise.
            return (DateTime?)itemBase.GetOutlookItemUserPropertyValue(propertyName);
        }

        public static int? GetIntegerUserProperty(this IItemBase itemBase, string propertyName)
        {
            var value = itemBase.GetOutlookItemUserPropertyValue(propertyName);
            if (value == null)
            {
                return null;
            }

            // Convert.ToInt32 accepts numeric strings and other numbers. For example, "42" gives
            // 42 and 3.6 rounds to 4. Values outside the int range throw OverflowException.
            return Convert.ToInt32(value);
        }

        public static byte? GetByteUserProperty(this IItemBase itemBase, string propertyName)
        {
            var value = itemBase.GetOutlookItemUserPropertyValue(propertyName);
            if (value == null)
            {
                return null;
            }

            // Convert.ToByte throws OverflowException outside 0–255. For example, 300 throws.
            return Convert.ToByte(value);
        }

        public static bool IsInDefaultFolder(this IItemBase itemBase)
        {
            // Note: invoke GetDefaultFolder is less than effective because each time the COM object is invoked (dispatched). COM reference should be hold while using folders
            // FYI:  http://msdn.microsoft.com/en-us/library/bb254977.aspx
            using (var itemFolder = itemBase.GetParentFolder())
            using (var defaultFolder = itemBase.OutlookApplication.GetDefaultFolder(itemBase.DefaultFolder))
            {
                // A missing parent or default folder counts as "not in default folder".
                if (itemFolder == null || defaultFolder == null)
                {
                    return false;
                }

                // Folders are compared by EntryID, not by reference, because each COM call returns
                // a new wrapper.
                return itemFolder.EntryID == defaultFolder.EntryID;
            }
        }

        public static bool IsStoreImap(this IItemBase itemBase)
        {
            string storeID = itemBase.GetStoreId();
            // Without a store ID the application is never asked, and the result is false.
            if (string.IsNullOrEmpty(storeID))
            {
                return false;
            }

            return itemBase.OutlookApplication.IsStoreImap(storeID);
        }

        #region PrivateMethods

        private static Guid? GetEnumerationGuid(ILocalItemStore itemStore, int outlookValue, string enumerationType)
        {
            // A new EnumerationsManager is created on every call.
            var manager = new EnumerationsManager(itemStore, true);
            var value = manager.GetEnumValueItemByRank(outlookValue, enumerationType);
            if (value == null)
            {
                return null;
            }

            return value.ItemGuid;
        }

        private static Guid? GetEnumerationGuid(ILocalItemStore itemStore, string outlookValue, string enumerationType)
        {
            // Empty text returns null before any manager is created.
            if (string.IsNullOrEmpty(outlookValue))
            {
                return null;
            }

            var manager = new EnumerationsManager(itemStore, true);
            var value = manager.GetEnumValueItemByValue(outlookValue, enumerationType, true);
            if (value == null)
            {
                return null;
            }

            return value.ItemGuid;
        }

        /// <summary>
        /// Writes the normalized form of the stored number into the companion column named by
        /// PhoneNumberHelper.
        /// </summary>
        private static void SaveNormalizedPhoneNumberIntoItem(OutlookItem item, string phoneColumnName)
        {
            var originalNumber = item.GetString(phoneColumnName);
            var normalizedNumber = PhoneNumberHelper.GetNormalizedPhoneNumber(originalNumber);
            string columnName = PhoneNumberHelper.GetNormalizedPhoneNumberColumnName(phoneColumnName);
            item.SetString(columnName, normalizedNumber);
        }

        #endregion
    }
}
