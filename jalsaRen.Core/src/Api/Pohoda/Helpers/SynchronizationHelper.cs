/*
 * Static helpers that link item store records to Pohoda records through the Server_PohodaId field.
 * They look items up by Pohoda id and choose the items still waiting to be imported into Pohoda;
 * invoices and orders are also limited by cart type and workflow state. They also split field
 * signatures into folder and field names, and write or clear the Pohoda system fields through a
 * stored procedure. The class holds no state. Every lookup by id takes its condition and @PohodaId
 * parameter from GetPohodaItemSearchCondition, so all lookups match items the same way.
 */
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.CartRelatedSynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.Api.Pohoda.Helpers
{
    internal class SynchronizationHelper
    {
        /// <summary>
        /// Gets the item by item pohodaId.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="folderName">Name of the folder.</param>
        /// <param name="pohodaId">The Pohoda identifier.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">itemStore</exception>
        /// <exception cref="System.ArgumentNullException">folderName</exception>
        public static OutlookItem GetItemByPohodaId(IItemStore itemStore, string folderName, int pohodaId)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            DbQueryParameter query;
            var condition = GetPohodaItemSearchCondition(pohodaId, out query);
            var outlookItems = itemStore.SearchItems(condition, folderName, query.ConvertToArray(), null);
            // When several items share the Pohoda id, the first one returned by the search is
            // used.
            if (outlookItems == null)
            {
                return null;
            }
            return outlookItems.FirstOrDefault();
        }

        /// <summary>
        /// Returns only the identifier of the first match without loading the item, or null when
        /// there is no match.
        /// </summary>
        public static ItemIdentificator GetItemIdentificatorByPohodaId(IItemStore itemStore, string folderName, int pohodaId)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            DbQueryParameter query;
            var condition = GetPohodaItemSearchCondition(pohodaId, out query);
            return itemStore.SearchItemsIdentifiers(condition, folderName, query.ConvertToArray(), null).FirstOrDefault();
        }

        /// <summary>
        /// Counts matches instead of loading them. The result is true when at least one item in the
        /// folder has the Pohoda id.
        /// </summary>
        public static bool ItemExists(IItemStore itemStore, string folderName, int pohodaId)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            DbQueryParameter query;
            var condition = GetPohodaItemSearchCondition(pohodaId, out query);
            return itemStore.CountItems(condition, folderName, query.ConvertToArray()) > 0;
        }

        /// <summary>
        /// Chooses the items to send to Pohoda. By default these are the items with no Pohoda id
        /// yet. A non-empty customDefaultFilter replaces that default entirely rather than adding
        /// to it, and an empty string counts as no custom filter.
        /// </summary>
        public static IItemIdentificator[] GetItemsForImportToPohoda(SynchronizationObjectBase synchronizationObject, IItemStore itemStore, string customDefaultFilter = null)
        {
            if (synchronizationObject == null)
            {
                throw new ArgumentNullException("synchronizationObject");
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            var folder = synchronizationObject.SynchronizationFolderName;

            var filter = "Server_PohodaID IS NULL";
            if (!String.IsNullOrEmpty(customDefaultFilter))
            {
                filter = customDefaultFilter;
            }

            // The raw filter is translated by the synchronization object, with null as its second
            // argument, before any type-specific conditions are added.
            var condition = synchronizationObject.GetTranslatedFilterForImportToPohoda(filter, null);

            switch (synchronizationObject.SynchronizationObjectType)
            {
                case SynchronizationObject.Invoices:
                    // Invoices and orders get extra conditions on cart type and workflow state,
                    // and both casts throw if the object has the wrong concrete type.
                    condition = GetInvoicesFilter(itemStore, synchronizationObject, condition);
                    break;
                case SynchronizationObject.Orders:
                    condition = GetOrdersFilter(itemStore, synchronizationObject, condition);
                    break;
                case SynchronizationObject.Contracts:
                    // Contracts are always searched in the Projects folder, whatever
                    // SynchronizationFolderName holds.
                    folder = "Projects";
                    break;
            }

            // No query parameters are passed, so every condition used here must be self-contained
            // text.
            var items =
                itemStore.SearchItemsIdentifiers(
                    condition,
                    folder,
                    null,
                    null);

            return items;
        }

        /// <summary>
        /// Gets the <see cref="SynchronizationObject.Invoices"/>  filter - including conditions to handle to-be-invocied state.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="synchronizationObject">The synchronization object.</param>
        /// <param name="commonFilterCondition">The common filter condition.</param>
        private static string GetInvoicesFilter(IItemStore itemStore, SynchronizationObjectBase synchronizationObject, string commonFilterCondition)
        {
            var invoicesSynchronizationObject = synchronizationObject as InvoicesSynchronizationObject;
            if (invoicesSynchronizationObject == null)
            {
                throw new InvalidOperationException("synchronizationObject must be of type InvoicesSynchronizationObject");
            }

            return GetCartsFilter(
                itemStore,
                invoicesSynchronizationObject.GetSupportedCartTypesIdentificators(),
                invoicesSynchronizationObject.GetToBeInvoicedWorkflowStateName(),
                commonFilterCondition);
        }

        /// <summary>
        /// Gets the <see cref="SynchronizationObject.Orders"/>  filter - including conditions to handle in-process state.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="synchronizationObject">The synchronization object.</param>
        /// <param name="commonFilterCondition">The common filter condition.</param>
        private static string GetOrdersFilter(IItemStore itemStore, SynchronizationObjectBase synchronizationObject, string commonFilterCondition)
        {
            var ordersSynchronizationObject = synchronizationObject as OrdersSynchronizationObject;
            if (ordersSynchronizationObject == null)
            {
                throw new InvalidOperationException("synchronizationObject must be of type OrdersSynchronizationObject");
            }

            return GetCartsFilter(
                itemStore,
                ordersSynchronizationObject.GetSupportedCartTypesIdentificators(),
                ordersSynchronizationObject.GetInProcessWorkflowStateName(),
                commonFilterCondition);
        }

        /// <summary>
        /// Builds "(common) AND TypeEn IN (...) AND StateEn IN (...)" from quoted GUID lists.
        /// Wrapping the common condition in parentheses stops an OR inside it from escaping the
        /// AND. An empty list becomes "NULL", and "IN (NULL)" matches no row in SQL. So with no
        /// types, or with no matching state for any type, no carts are selected.
        /// </summary>
        private static string GetCartsFilter(IItemStore itemStore, Guid[] types, string workflowStateName, string commonFilterCondition)
        {
            var queryTypes = "NULL";
            var queryStates = "NULL";
            var separator = "', '";

            if (!types.IsEmpty())
            {
                // Joining with "', '" inside outer quotes gives, for two types g1 and g2, "'g1',
                // 'g2'".
                queryTypes = "'" + String.Join(separator, types) + "'";
            }

            var states = new List<Guid>();
            foreach (var type in types)
            {
                // For each cart type, the state GUID is found in three steps. First the type's
                // workflow model is found. Then that model is loaded from Models, and EnumValues
                // is searched for the value of that enum type whose FileAs equals the requested
                // state name. Types without a model or without a matching state add nothing.
                var stateType = BasicWorkflowManager.GetWorkflowModelByParentTypeGuid(itemStore, type, out _);
                if (stateType != null)
                {
                    var enumType = itemStore.LoadItem(stateType.Value, "Models");
                    var commonItem = itemStore.SearchItemsIdentifiers(
                        "EnumType = @EnumType AND FileAs = @StateName",
                        "EnumValues",
                        new[]
                        {
                            new DbQueryParameter("@EnumType", enumType.GetGuid("EnumTypeGUID").Value),
                            new DbQueryParameter("@StateName", workflowStateName)
                        },
                        null);
                    if (!commonItem.IsEmpty())
                    {
                        // Only the first matching state per type is taken. Two types sharing a
                        // model add the same GUID twice, which has no effect inside IN.
                        states.Add(commonItem.First().ItemGuid);
                    }
                }
            }

            if (!states.IsEmpty())
            {
                queryStates = "'" + String.Join(separator, states) + "'";
            }

            var filter = "TypeEn IN (" + queryTypes + ") AND StateEn IN (" + queryStates + ")";

            return "(" + commonFilterCondition + ") AND " + filter;
        }

        /// <summary>
        /// Overload for callers that need only the field name. It wraps the folder in an
        /// identificator with an empty GUID and discards the folder part that is returned.
        /// </summary>
        public static void GetFieldIdentificators(string fieldSignature, string folderName, out string fieldName)
        {
            if (String.IsNullOrEmpty(fieldSignature))
            {
                throw new ArgumentNullException("fieldSignature");
            }

            string _;
            GetFieldIdentificators(fieldSignature, new ItemIdentificator(Guid.Empty, folderName), out _, out fieldName);
        }

        public static void GetFieldIdentificators(string fieldSignature, IItemIdentificator itemIdentificator, out string folderName, out string fieldName)
        {
            if (String.IsNullOrEmpty(fieldSignature))
            {
                throw new ArgumentNullException("fieldSignature");
            }

            if (itemIdentificator == null)
            {
                throw new ArgumentNullException("itemIdentificator");
            }

            // A multi-source signature lists one part per folder. For example,
            // "Orders.Number/Invoices.Number" with folder Invoices picks "Invoices.Number", which
            // splits into folder "Invoices" and field "Number".
            if (fieldSignature.Contains("/"))
            {
                fieldSignature =
                    fieldSignature.Split('/').FirstOrDefault(x => x.StartsWith(itemIdentificator.FolderName + "."));
            }

            var dataSource = fieldSignature.Split('.');
            folderName = dataSource[0];
            fieldName = dataSource[1];
        }

        /// <summary>
        /// Takes the text after the last dot. "Orders.Number" gives "Number", and a signature with
        /// no dot is returned whole.
        /// </summary>
        public static string GetFieldName(string fieldSignature)
        {
            return fieldSignature.Split('.').Last();
        }

        /// <summary>
        /// Public entry point. It logs the new id, then passes the provider's item store and
        /// synchronized accounting unit to the private overload.
        /// </summary>
        public static void SetPohodaSystemFieldsOnItem(
            PohodaSynchronizationSettingsProviderBase settingsProvider,
            IItemIdentificator item,
            int pohodaId,
            byte? dataSource = null)
        {
            Logger.LogDebug($"Import to Pohoda finished, ServerPohodaID = {pohodaId}.");
            SetPohodaSystemFieldsOnItem(settingsProvider.ItemStore, item, pohodaId, settingsProvider.SynchronizedAccountingUnit, dataSource);
        }

        /// <summary>
        /// Passes a null Pohoda id, so the stored procedure receives null and the link to Pohoda is
        /// cleared.
        /// </summary>
        internal static void ResetPohodaSystemFieldsOnItem(
            PohodaSynchronizationSettingsProviderBase settingsProvider,
            IItemIdentificator item,
            byte? dataSource = null)
        {
            Logger.LogDebug($"Reseting ServerPohodaID on item '{item.ItemGuid}'.");
            SetPohodaSystemFieldsOnItem(settingsProvider.ItemStore, item, null, settingsProvider.SynchronizedAccountingUnit, dataSource);
        }

        private static void SetPohodaSystemFieldsOnItem(
            IItemStore itemStore,
            IItemIdentificator item,
            int? pohodaId,
            string pohodaSynchronizedAccountingUnit,
            byte? dataSource = null)
        {
            // The stored procedure takes its arguments by position: item GUID, folder, Pohoda id
            // (null when resetting) and accounting unit. dataSource is appended only when it has a
            // value, so the procedure receives four or five arguments.
            var parameters = new List<object> { item.ItemGuid, item.FolderName, pohodaId, pohodaSynchronizedAccountingUnit };
            if (dataSource.HasValue)
            {
                parameters.Add(dataSource.Value);
            }

            itemStore.ExecuteProcedure("jalsaRenSP_SetPohodaSynchronizationSystemFields", parameters.ToArray());
        }

        /// <summary>
        /// The one place that defines how an item is matched to a Pohoda id. Callers pass the
        /// returned parameter to the store through ConvertToArray.
        /// </summary>
        internal static string GetPohodaItemSearchCondition(int pohodaId, out DbQueryParameter queryParameter)
        {
            queryParameter = new DbQueryParameter("@PohodaId", pohodaId);
            return "Server_PohodaId = @PohodaId";
        }
    }
}
