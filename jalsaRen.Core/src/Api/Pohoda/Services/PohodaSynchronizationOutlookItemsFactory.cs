/*
 * Creates and finds synchronization items for a fixed set of folder names. Every item-producing
 * method goes through GetPohodaSynchronizationOulookItem, which maps the folder name to an item
 * class. CreateItem then builds that class by reflection with one of three argument lists:
 * definition mode for field metadata, new-item mode without a GUID, or existing-item mode with
 * one. TryLoadOutlookItem first searches the item store by Pohoda id to get a GUID. Both
 * TryLoadOutlookItem and CreateNewOutlookItem then stamp the accounting unit, the id and the
 * optional data source type through SetSystemFields.
 */
using System;
using System.Collections.Generic;
using System.Data;

using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Services
{
    public class PohodaSynchronizationOutlookItemsFactory
    {
        /// <summary>
        /// These dependencies are passed into the constructor of every created item and are set
        /// once, when this factory is built.
        /// </summary>
        private readonly IClientVersionAwareItemStore itemStore;
        private readonly EnumerationsManager enumerationsManager;
        private readonly PohodaLocalization pohodaLocalization;

        internal PohodaSynchronizationOutlookItemsFactory(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, PohodaLocalization pohodaLocalization)
        {
            this.itemStore = itemStore;
            this.enumerationsManager = enumerationsManager;
            this.pohodaLocalization = pohodaLocalization;
        }

        /// <summary>
        /// Builds a throw-away item in definition mode, constructed from the item store alone, only
        /// to read its AdditionalSynchronizationFields and IgnoredFields. An unsupported folder
        /// name throws InvalidOperationException.
        /// </summary>
        internal void GetAdditionalSynchronizationFields(string folderName, out Dictionary<string, ISynchronizationField> additionalSynchronizationFields, out string[] ignoredFields)
        {
            var pohodaSynchronizationOutlookItem = this.GetPohodaSynchronizationOulookItem(folderName, additionalFieldsDefinitionObtainer: true);
            additionalSynchronizationFields = pohodaSynchronizationOutlookItem.AdditionalSynchronizationFields;
            ignoredFields = pohodaSynchronizationOutlookItem.IgnoredFields;
        }

        /// <summary>
        /// Builds the same definition-mode item as above on every call and keeps only
        /// IgnoredFields.
        /// </summary>
        internal string[] GetIgnoredFields(string folderName)
        {
            return this.GetPohodaSynchronizationOulookItem(folderName, additionalFieldsDefinitionObtainer: true).IgnoredFields;
        }

        /// <summary>
        /// Always loads an existing item, because the GUID from the identificator selects the
        /// constructor that takes an item GUID.
        /// </summary>
        internal SynchronizationOulookItemBase LoadItem(IItemIdentificator itemIdentificator, DataRow pohodaSourceData = null)
        {
            if (itemIdentificator == null)
            {
                throw new ArgumentNullException(nameof(itemIdentificator));
            }

            return this.GetPohodaSynchronizationOulookItem(itemIdentificator.FolderName, itemIdentificator.ItemGuid, pohodaSourceData);
        }

        /// <summary>
        /// Finds the stored item linked to pohodaId and loads it. With no data source type, only
        /// Server_PohodaId is matched. With one, Server_PohodaDataSourceType must match too, and a
        /// SalesVoucher also needs a matching Server_PohodaAccountingUnit, for example pohodaId 7
        /// plus SalesVoucher gives three conditions. Returns false, with outlookItem null, when
        /// nothing matches.
        /// </summary>
        internal bool TryLoadOutlookItem(out SynchronizationOulookItemBase outlookItem, string folderName, DataRow sourceData, string accountingUnit, int pohodaId, CartSourceType? pohodaCartDataSourceType = null)
        {
            outlookItem = null;

            var commandText = "Server_PohodaId = @PohodaId";
            var queryParameters = new List<DbQueryParameter> { new DbQueryParameter("@PohodaId", pohodaId) };

            if (pohodaCartDataSourceType != null)
            {
                // ISNULL makes a stored null compare as 0, and a null accounting unit as '', so
                // rows stored without these values can still match.
                commandText += " AND ISNULL(Server_PohodaDataSourceType, 0) = @DataSourceType";
                queryParameters.Add(
                    new DbQueryParameter(
                        "@DataSourceType",
                        (int)pohodaCartDataSourceType));

                if (pohodaCartDataSourceType == CartSourceType.SalesVoucher)
                {
                    commandText += " AND ISNULL(Server_PohodaAccountingUnit, '') = @AccountingUnit";
                    queryParameters.Add(new DbQueryParameter("@AccountingUnit", accountingUnit));
                }
            }

            var itemSet = this.itemStore.SearchItemsIntoDataSet(commandText, folderName, queryParameters, null, new[] { "ItemGUID" });

            if (!itemSet.DataSetHasData())
            {
                return false;
            }

            // When several rows match, the first one returned is used; no order is requested here.
            var itemRow = itemSet.GetFirstRow();
            // GetGuid yields a nullable value, and .Value requires the matched row to have an
            // ItemGUID.
            var itemGuid = itemRow.GetGuid("ItemGUID");

            outlookItem = this.LoadItem(new ItemIdentificator(itemGuid.Value, folderName), sourceData);
            // The system fields are rewritten on the loaded item. The accounting unit is set from
            // the argument even when the search did not filter on it.
            this.SetSystemFields(outlookItem, accountingUnit, pohodaId, pohodaCartDataSourceType);

            return true;
        }

        /// <summary>
        /// A null GUID selects the new-item constructor. The new item then gets the same system
        /// fields as a loaded one.
        /// </summary>
        internal SynchronizationOulookItemBase CreateNewOutlookItem(
            string folderName,
            DataRow sourceData,
            string accountingUnit,
            int pohodaId,
            CartSourceType? pohodaCartDataSourceType = null)
        {
            var item = this.GetPohodaSynchronizationOulookItem(folderName, null, sourceData);
            this.SetSystemFields(item, accountingUnit, pohodaId, pohodaCartDataSourceType);
            return item;
        }

        /// <summary>
        /// The accounting unit and the Pohoda id are always written. The data source type is
        /// written as a byte only when one is given, so a null argument leaves the item's existing
        /// value untouched.
        /// </summary>
        internal void SetSystemFields(SynchronizationOulookItemBase outlookItem, string accountingUnit, int pohodaId, CartSourceType? pohodaDataSourceType = null)
        {
            outlookItem.SetString("Server_PohodaAccountingUnit", accountingUnit);
            outlookItem.SetInteger("Server_PohodaId", pohodaId);

            if (pohodaDataSourceType != null)
            {
                outlookItem.SetByte("Server_PohodaDataSourceType", (byte)pohodaDataSourceType);
            }
        }

        /// <param name="additionalFieldsDefinitionObtainer">Additional synchronization fields contains information about additional field at Pohoda database and it is usually not used at other circumstances than server install. It should be false if DataRow instance is obtained from ItemStore or it is expected that DataRow instance has columns for additional fields</param>
        /// <param name="itemGuid">Instance to identificate Outlook item. It has to be null if creating of new outlook item is requested</param>
        /// <param name="sourceData">Raw data requiered for items synchronization. If creating of new outlook item is requested, the sourceData can be obtained from Cz* AddIn proxy object</param>
        private SynchronizationOulookItemBase GetPohodaSynchronizationOulookItem(string folderName, Guid? itemGuid = null, DataRow sourceData = null, bool additionalFieldsDefinitionObtainer = false)
        {
            // Folder names are matched exactly and case-sensitively, and each supported name maps
            // to one item class. Common is recognised but rejected, and any other name throws as
            // unsupported.
            switch (folderName)
            {
                case "Contacts":
                    return this.CreateItem<ContactsOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "Companies":
                    return this.CreateItem<CompaniesOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "Carts":
                    return this.CreateItem<CartsOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "Goods":
                    return this.CreateItem<GoodsOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "GoodsInCart":
                    return this.CreateItem<GoodsInCartOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "GoodsInSet":
                    return this.CreateItem<GoodsInSetOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "PriceListGroups":
                    return this.CreateItem<PriceListGroupsOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "IndividualDiscounts":
                    return this.CreateItem<IndividualDiscountsOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "SalePrices":
                    return this.CreateItem<SalePricesOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "Prices":
                    return this.CreateItem<PricesOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "Payments":
                    return this.CreateItem<PaymentsOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "Projects":
                    return this.CreateItem<ProjectsOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "Leads":
                    return this.CreateItem<LeadsOutlookItem>(itemGuid, sourceData, additionalFieldsDefinitionObtainer);
                case "Common":
                    throw new InvalidOperationException("Creating of new outlook item or obtaining additional fields definition is not not supported for folder name = '" + folderName + "'");
                default:
                    throw new InvalidOperationException($"{folderName} is unsupported folder name");
            }
        }

        /// <summary>
        /// Builds T by reflection, so each item class needs matching constructors. Definition mode
        /// uses (itemStore) and ignores itemGuid and sourceData. A new item uses (itemStore,
        /// enumerationsManager, localization, sourceData), and an existing one uses (itemStore,
        /// enumerationsManager, itemGuid, localization, sourceData). If no constructor fits,
        /// Activator.CreateInstance throws MissingMethodException rather than returning null.
        /// </summary>
        private SynchronizationOulookItemBase CreateItem<T>(Guid? itemGuid, DataRow sourceData = null, bool additionalFieldsDefinitionObtainer = false) where T : SynchronizationOulookItemBase
        {
            SynchronizationOulookItemBase pohodaSynchronizationOutlookItem;
            if (additionalFieldsDefinitionObtainer)
            {
                var constructorParams = new object[] { this.itemStore };
                pohodaSynchronizationOutlookItem = Activator.CreateInstance(typeof(T), constructorParams) as SynchronizationOulookItemBase;
            }
            else
            {
                var constructorParams = !itemGuid.HasValue ? new object[] { this.itemStore, this.enumerationsManager, this.pohodaLocalization, sourceData } : new object[] { this.itemStore, this.enumerationsManager, itemGuid.Value, this.pohodaLocalization, sourceData };
                pohodaSynchronizationOutlookItem = Activator.CreateInstance(typeof(T), constructorParams) as SynchronizationOulookItemBase;
            }

            if (pohodaSynchronizationOutlookItem == null)
            {
                throw new InvalidOperationException($"Could not create instance of '{typeof(T)}'");
            }

            return pohodaSynchronizationOutlookItem;
        }
    }
}
