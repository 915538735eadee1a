/*
 * Keeps values of columns marked unique from clashing with other rows of the same folder.
 * IsFieldValueUnique counts other items holding a value, and GetUniqueFieldValue appends a growing
 * number in parentheses until that count is zero. ResolveUniqueFieldsDuplicatedValues applies this
 * to every unique column of an item. SaveItemAndResolveUniqueFieldsDuplicatedValues saves the
 * item; after a unique constraint violation it resolves the values and saves again, and inside an
 * active transaction it resolves first.
 */
using System;
using System.Data.SqlClient;

using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
    public static class MandatoryUniqueFieldsHelper
    {
        private const string ITEM_ID_QUERY_PARAM = "@ItemGUID";
        private const string PARAMETER_FIELD_VALUE = "@FieldValue";

        /// <summary>
        /// Resolve duplicated unique fields values by addition "(1)" sign to value or increementing exist number.
        /// </summary>
        public static void ResolveUniqueFieldsDuplicatedValues(
            IItemStore itemStore,
            PermissionsManager permissionsManager,
            OutlookItem item)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if (permissionsManager == null)
            {
                throw new ArgumentNullException("permissionsManager");
            }
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            var uniqueColumns = permissionsManager.GetColumnNamesOfMandatoryType(item.FolderName, ColumnMandatoryType.Unique);

            foreach (var uniqueColumn in uniqueColumns)
            {
                item[uniqueColumn] = GetUniqueFieldValue(itemStore, item, uniqueColumn);

                // When the unique column is the folder's file-as alias, the file-as column gets
                // the same adjusted value so the two stay equal.
                if (FileAsColumnAliases.IsFileAsAlias(item.FolderName, uniqueColumn))
                {
                    item[FileAsColumnAliases.FILE_AS_COLUMN_NAME] = item[uniqueColumn];
                }
            }
        }

        public static string GetUniqueFieldValue(
            IItemStore itemStore,
            OutlookItem originalItem,
            string fieldName)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if (originalItem == null)
            {
                throw new ArgumentNullException("originalItem");
            }
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            var originalValue = originalItem.ContainsField(fieldName)
                ? (string)originalItem[fieldName]
                : null;
            // A missing or empty value becomes N/A before checking, so the loop never tests null.
            if (string.IsNullOrEmpty(originalValue))
            {
                originalValue = "N/A";
            }

            var resultValue = originalValue;
            var tryCount = 1;

            // Example: with Report and Report (2) taken, the loop tries Report, then Report (2),
            // then returns Report (3). The first suffix used is 2, not 1.
            while (!IsFieldValueUnique(itemStore, originalItem, fieldName, resultValue))
            {
                resultValue = string.Format("{0} ({1})", originalValue, ++tryCount);
            }

            return resultValue;
        }

        public static bool IsFieldValueUnique(
            IItemStore itemStore,
            IItemIdentificator itemIdentificator,
            string fieldName,
            string value, bool excludeRemovedItemStateItems = true)
        {
            var queryParams = new[] {
                new DbQueryParameter(ITEM_ID_QUERY_PARAM, itemIdentificator.ItemGuid),
                new DbQueryParameter(PARAMETER_FIELD_VALUE, value)
            };

            // The item's own row is excluded by primary key, so keeping its current value is not a
            // clash. A null value matches rows whose column is null. A closing bracket in the
            // field name is doubled so it stays inside the bracketed identifier.
            var whereClause = string.Format(
                "[{0}] <> {2} AND ([{1}] = {3} OR {3} IS NULL AND [{1}] IS NULL)",
                itemStore.GetPrimaryKeyColumnName(),
                fieldName == null ? null : fieldName.Replace("]", "]]"),
                ITEM_ID_QUERY_PARAM,
                PARAMETER_FIELD_VALUE);

            if (excludeRemovedItemStateItems && itemStore.IsClientDatabase)
            {
                whereClause += " AND [ItemState] <> 3";
            }

            return itemStore.CountItems(whereClause, itemIdentificator.FolderName, queryParams) == 0;
        }

        public static bool SaveItemAndResolveUniqueFieldsDuplicatedValues(
            this IItemStore itemStore,
            PermissionsManager permissionsManager,
            OutlookItem item)
        {
            // Values are resolved against the store before the second save. A failure of that save
            // is not caught, so a second violation propagates to the caller.
            Func<bool> resolveAndRetry = () =>
            {
                ResolveUniqueFieldsDuplicatedValues(itemStore, permissionsManager, item);

                return itemStore.SaveItem(item);
            };

            var itemStoreWithTransaction = itemStore as IDatabaseTransaction;

            // Inside an active transaction, values are resolved before the first save instead of
            // after a failure.
            if ((itemStoreWithTransaction != null) && itemStoreWithTransaction.ActiveTransaction)
            {
                return resolveAndRetry();
            }

            try
            {
                return itemStore.SaveItem(item);
            }
            catch (jalsaRenWebServiceException exc)
            {
                if (exc.ReturnCode != enReturnCode.rcUniqueConstraintViolation)
                {
                    throw;
                }

                return resolveAndRetry();
            }
            catch (StoreException exc)
            {
                // A store exception counts as a unique violation through either its inner SQL
                // exception or a return code equal to the web service code's name. Anything else
                // is rethrown unchanged.
                if ((exc.InnerException is SqlException) && ((SqlException)exc.InnerException).IsUniqueConstraintViolationException())
                {
                    return resolveAndRetry();
                }

                if (exc.ReturnCode == enReturnCode.rcUniqueConstraintViolation.ToString())
                {
                    return resolveAndRetry();
                }

                throw;
            }
        }
    }
}
