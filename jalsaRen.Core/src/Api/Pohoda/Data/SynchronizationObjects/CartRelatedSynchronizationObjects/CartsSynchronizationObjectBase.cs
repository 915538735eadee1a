/*
 * Builds POHODA import data for carts and reconciles the results after import; the subclass's
 * ChildSynchronizationObject chooses the line agenda. A cart first has to pass
 * IsItemValidForImport. The subclass header and summary objects are then filled field by field
 * through SetPohodaFieldValueInternal. Cart lines are handed to a child GoodsInCartsItemsBase
 * object, or, for an empty cart, the cart's own totals go straight into the summary. After a
 * successful import the POHODA IDs of the created lines are written back onto the goods-in-cart
 * items and the cart can be re-read from POHODA; deletion goes through a stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Extensions;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.CartRelatedSynchronizationObjects
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;

    /// <summary>
    /// Common base class for all cart synchronization object providers.
    /// </summary>
    public abstract class CartsSynchronizationObjectBase : SynchronizationObjectUsingDataSourceBase
    {
        /// <summary>
        /// Represents an array of fields that are not eligible for synchronizing to POHODA.
        /// </summary>
        private readonly string[] ignoredPohodaSynchronizationFields = new[] { "UsrOrder", "RelCR", "RelZpVypDPH", "RefDopravci", "RefADdod" };

        /// <summary>
        /// Constant for field name containing currency enumeration reference.
        /// </summary>
        protected const string CART_CURRENCY_ENUMERATION_FIELD_NAME = "CurrencyEn";

        /// <summary>
        /// Constant for field name containing cumulative price excluding VAT sum in the relevant cart.
        /// </summary>
        protected const string CART_PRICE_TOTAL_EXCLUDING_VAT_FIELD_NAME = "PriceTotalExcludingVAT";

        /// <summary>
        /// Constant for field name containing cumulative price sum in the relevant cart.
        /// </summary>
        protected const string CART_PRICE_TOTAL_FIELD_NAME = "PriceTotal";

        /// <summary>
        /// Constant for field name containing VAT in the relevant cart.
        /// </summary>
        protected const string CART_VAT_FIELD_NAME = "Vat";

        /// <summary>
        /// Represents <see cref="EnumerationsManager"/> instance.
        /// </summary>
        protected readonly EnumerationsManager enumerationsManager;

        /// <summary>
        /// Represents <see cref="RelationsManager"/> instance.
        /// </summary>
        protected readonly RelationsManager relationsManager;

        /// <summary>
        /// Gets the <see cref="SynchronizationObject"/> of child objects.
        /// </summary>
        protected abstract SynchronizationObject ChildSynchronizationObject { get; }

        /// <summary>
        /// Creates a new instance of <see cref="CartsSynchronizationObjectBase"/>.
        /// </summary>
        /// <param name="synchronizationObject">The <see cref="SynchronizationObject"/>.</param>
        /// <param name="synchronizationOrder">Synchronization order.</param>
        /// <param name="settingsProvider">Settings provider.</param>
        /// <param name="dataProvider">The <see cref="IPohodaDataProvider"/> instance to use.</param>
        public CartsSynchronizationObjectBase(SynchronizationObject synchronizationObject, int synchronizationOrder, PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider) :
            base(synchronizationObject, "Carts", synchronizationOrder, settingsProvider, dataProvider)
        {
            // Both managers work on itemStore, which is already set because the base constructor
            // runs before this body; the validation, line mapping and currency code below share
            // them.
            enumerationsManager = new EnumerationsManager(itemStore, true);
            relationsManager = new RelationsManager(itemStore);
        }

        /// <inheritdoc />
        protected override string[] IgnoredPohodaSynchronizationFields { get { return this.ignoredPohodaSynchronizationFields; } }

        /// <inheritdoc />
        protected override bool ArePohodaItemsDistributedBetweenAccountingUnits { get { return false; } }

        /// <summary>
        /// Gets the value indicating whether import of child items to POHODA is active.
        /// </summary>
        private bool IsImportOfChildItemsToPohodaActive
        {
            get
            {
                // Manual synchronization forces the child lines to be handled regardless of
                // settings; otherwise the child's global Active setting is read under the enum
                // member's name, for example "InvoiceItems".
                if (settingsProvider.IsManualSynchronization) return true;
                var childSynchronizationObjectName = Enum.GetName(typeof(SynchronizationObject), ChildSynchronizationObject);
                var isActive = (bool)settingsProvider.GetSynchronizationObjectGlobalSettingValue(childSynchronizationObjectName, SynchronizationObjectGlobalSettingNames.Active, true);
                return isActive;
            }
        }

        /// <inheritdoc />
        protected override bool IsItemValidForImport(OutlookItem item)
        {
            // A cart that already carries a POHODA ID has been imported before, so it is not
            // offered again.
            if (item.GetInteger("Server_PohodaId") != null) return false;
            // In batch mode a cart also needs a state and a related WorkflowHistory record whose
            // ChildStatusGUID equals that current state; a missing state, no history at all, or no
            // record for the current state rejects the cart before the base checks run.
            if (settingsProvider.IsBatchSynchronization)
            {
                var stateEnumValueID = item.GetGuid("StateEn");
                if (stateEnumValueID == null) return false;
                var itemHistoryRecordGuids = relationsManager.GetRelatedItemIdentifiers(item.ItemGuid, "GENERAL", "WorkflowHistory");
                if (itemHistoryRecordGuids.IsEmpty()) return false;
                var filterExpression = new DbQueryFilterExpression("ChildStatusGUID = @ChildStatusGUID",
                    new[] { new DbQueryParameter("@ChildStatusGUID", stateEnumValueID.Value) });
                // Any stops at the first history record that passes the filter, so a single
                // matching record is enough.
                if (!itemHistoryRecordGuids.Any(x => itemStore.ItemExists(x, "WorkflowHistory",
                    filterExpression)))
                {
                    Logger.LogDebug($"Cart '{item.ItemGuid}' has not yet been moved into the ToBeInvoiced state, skipping import");
                    return false;
                }
            }

            // Only carts that pass the checks above reach the base rules, which can still reject
            // them.
            return base.IsItemValidForImport(item);
        }

        /// <inheritdoc />
        protected override void OnAfterItemDataProcessed(DataPack dataPack, OutlookItem outlookItem)
        {
            // The header fields are already processed at this point, so the lines are attached to
            // a populated data pack.
            var goodsInCart = GetSortedGoodsInCart(outlookItem.ItemGuid);
            // The stored GoodsInCartCount serves only as a consistency check: with 3 expected and
            // 2 loaded a warning is logged and processing continues with the 2 loaded items.
            int itemCount = outlookItem.GetInteger("GoodsInCartCount") ?? 0;
            if (itemCount != (goodsInCart?.Length ?? 0))
            {
                Logger.LogWarning($"The cart with Guid '{outlookItem.ItemGuid}' should have '{itemCount}' items, but '{goodsInCart?.Length ?? 0}' items has been loaded");
            }
            // A document without lines still needs totals, so they are taken from the cart's own
            // price fields and no child object is created.
            if (goodsInCart.IsEmpty())
            {
                SetSummaryPriceWhenInvoiceHasNoItems(dataPack, outlookItem);
                return;
            }

            // A fresh child object is created for each cart and must be initialized before its
            // IsImportToPohodaActive flag is read or items are imported.
            var goodsInCartInvoiceItems = GetChildSynchronizationObject();
            goodsInCartInvoiceItems.Initialize();

            // Manual synchronization imports the lines even when the child object reports its
            // import as inactive.
            if ((goodsInCartInvoiceItems.IsImportToPohodaActive) || settingsProvider.IsManualSynchronization)
            {
                goodsInCartInvoiceItems.ImportIntoParentItem(dataPack, outlookItem, goodsInCart);
            }
        }

        /// <inheritdoc />
        protected override void OnAfterSuccessfulImport(PohodaImportResponse response)
        {
            // The base handler runs first. The new line IDs are then written onto the goods in
            // cart, and only after that mapping is the cart re-read from POHODA.
            base.OnAfterSuccessfulImport(response);
            var itemIdentificator = response.GetItemIdentificator();

            if (IsImportOfChildItemsToPohodaActive)
            {
                var goodsInCart = GetSortedGoodsInCart(itemIdentificator.ItemGuid);
                if (!goodsInCart.IsEmpty())
                {
                    MapNestedItemsToGoodsInCart(response, goodsInCart);
                }
            }

            if (IsImportFromPohodaActive)
            {
                // response.PohodaID is dereferenced with .Value, so after a successful import it
                // has to hold the new document ID.
                ImportFromPohoda(response.PohodaID.Value);
            }
        }

        private void ImportFromPohoda(int pohodaItemId)
        {
            // For pohodaItemId 1234 the filter reads [ID] = '1234', selecting just the document
            // that was imported.
            var filterExpression = $"[ID] = '{pohodaItemId}'";
            ImportFromPohodaInternal(filterExpression, null, false);
        }

        /// <inheritdoc />
        protected override void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted)
        {
            // The POHODA ID is only logged; the local cart is removed by the stored procedure
            // keyed by its ItemGUID.
            Logger.LogDebug($"Delete cart is being called on item with ItemGUID = '{itemToBeDeleted.Key}', Pohoda ID = '{itemToBeDeleted.Value}'");
            itemStore.ExecuteProcedure("jalsaRenSP_DeleteCart", itemToBeDeleted.Key);
        }

        /// <summary>
        /// Maps items on invoice in POHODA to goods in cart.
        /// <para>
        /// This is using the already imported invoice items to Pohoda as data source,
        /// they had already been imported to Pohoda before.
        /// </para>
        /// </summary>
        /// <param name="response">The <see cref="PohodaImportResponse"/>.</param>
        /// <param name="goodsInCart">List of items in cart.</param>
        private void MapNestedItemsToGoodsInCart(PohodaImportResponse response, OutlookItem[] goodsInCart)
        {
            // Two strategies are tried. The line identifiers returned in the import response are
            // paired with the goods by position. If they are missing or their count differs, the
            // child agenda's data is queried and each good is matched by rank, then by store card
            // or code.
            var pohodaId = response.PohodaID.Value;
            string agendaName;
            // The child object decides which POHODA line agenda the response details are searched
            // for; a child type without a case here throws NotImplementedException.
            switch (ChildSynchronizationObject)
            {
                case SynchronizationObject.InvoiceItems:
                    agendaName = "FApol";
                    break;

                case SynchronizationObject.OrderItems:
                    agendaName = "OBJpol";
                    break;

                case SynchronizationObject.ProposalItems:
                    agendaName = "NABpol";
                    break;

                case SynchronizationObject.SalesVoucherItems:
                    agendaName = "PHpol";
                    break;

                default:
                    throw new NotImplementedException();
            }

            // The first detail block whose Type equals the agenda name, such as "FApol" for
            // invoice items, supplies the produced lines; the identifiers of all its lines are
            // flattened into one array.
            var items = response.ProducedDetails?.ItemDetails?.FirstOrDefault(x => x.Type == agendaName);
            if (items != null && !items.Items.IsEmpty())
            {
                var ids = items.Items.SelectMany(x => x.ProducedItem.Identifiers).ToArray();
                // Pairing is positional: ids[0] goes to goodsInCart[0] and so on, so both
                // sequences must be in the same order, and each identifier must parse as an
                // integer or int.Parse throws. A mismatch such as 4 ids for 3 goods falls through
                // to the lookup below.
                if (ids.Length == goodsInCart.Length)
                {
                    for (int i = 0; i < goodsInCart.Length; i++)
                    {
                        OnSetPohodaSystemFieldsOnItem(goodsInCart[i], int.Parse(ids[i]));
                    }
                    return;
                }

                Logger.LogWarning($"Count of produced items during import ({ids.Length}) does not match bookkeeping records count ({goodsInCart.Length}).");
            }

            // The fallback keeps only rows whose RefAg equals the new document ID; rows without
            // RefAg read as -1.
            var invoiceItems = dataProvider.GetData(ChildSynchronizationObject)
                .Rows
                .Cast<System.Data.DataRow>()
                .Where(x => x.GetInteger("RefAg", -1).Value == pohodaId) // Actual items on order in pohoda
                .ToArray();

            // A count mismatch is only logged; each good is still matched individually, and
            // GetItemPohodaId throws for any good that has no counterpart.
            if (invoiceItems.Length != goodsInCart.Length) // if not every invoice item should be in pohoda...
            {
                Logger.LogWarning($"Pohoda invoice items count ({invoiceItems.Length}) does not match bookkeeping records count ({goodsInCart.Length}).");
            }

            foreach (var goodInCart in goodsInCart)
            {
                // The out value, the linked good's own POHODA ID, is used only inside
                // GetItemPohodaId for its error message and is discarded here.
                var itemPohodaId = GetItemPohodaId(goodInCart, invoiceItems, pohodaId, out int? _);
                OnSetPohodaSystemFieldsOnItem(goodInCart, itemPohodaId.Value);
            }
        }

        /// <summary>
        /// Writes the summary for a cart without lines from its stored totals. In the home currency
        /// the VAT rate is back-calculated and the amounts go into the bucket of the matching rate
        /// type. In a foreign currency only the total, a unit amount and the current exchange rate
        /// are set.
        /// </summary>
        private void SetSummaryPriceWhenInvoiceHasNoItems(DataPack dataPack, OutlookItem outlookItem)
        {
            // Unit amount the foreign-currency rate refers to.
            int amount = 1;

            var summary = GetSummaryObject(dataPack);
            // A cart reaching this method must have a currency; a null CurrencyEn makes .Value
            // throw InvalidOperationException.
            var currencyItemGuid = outlookItem.GetGuid(CART_CURRENCY_ENUMERATION_FIELD_NAME).Value;
            // Holds the PriceTotal field, the total including VAT, or 0 when it is empty; the
            // amount excluding VAT is read into cartTotalPrice below.
            var cartTotalPriceWithoutVat = outlookItem.GetDecimal(CART_PRICE_TOTAL_FIELD_NAME) ?? 0;
            var currencyCode = enumerationsManager.GetEnumValue(currencyItemGuid, "Currency");
            var defaultCurrencyCode = dataProvider.GetDefaultCurrencyCode();

            // The cart currency is compared with POHODA's default currency code to choose between
            // the home and foreign summary blocks.
            if (currencyCode == defaultCurrencyCode)
            {
                var cartTotalPrice = outlookItem.GetDecimal(CART_PRICE_TOTAL_EXCLUDING_VAT_FIELD_NAME) ?? 0;
                var cartTotalPriceVat = cartTotalPriceWithoutVat - cartTotalPrice;
                int vat = 0;
                // With a total of 121 and a base of 100, vat = round((121 / 100 - 1) * 100) = 21
                // and cartTotalPriceVat = 21. Equal amounts or a zero base leave the rate at 0,
                // which also avoids a division by zero. Math.Round on decimal rounds midpoints to
                // even, so 12.5 becomes 12.
                if (cartTotalPriceWithoutVat != cartTotalPrice && cartTotalPrice != 0)
                {
                    vat = (int)Math.Round((cartTotalPriceWithoutVat / cartTotalPrice - 1) * 100, 0);
                }
                // The integer percentage is turned into a POHODA rate type; an unknown rate
                // surfaces as a PohodaSynchronizationException for this cart.
                var vatType = GetVatRateType(outlookItem, vat);

                switch (vatType)
                {
                    // The zero-rate bucket carries only the total. Each rated bucket gets the
                    // base, the total and the VAT, for example 100, 121 and 21.
                    case VatRateType.None:
                        summary.HomeCurrency.PriceNone = cartTotalPriceWithoutVat;
                        break;

                    case VatRateType.High:
                        summary.HomeCurrency.PriceHigh = cartTotalPrice;
                        summary.HomeCurrency.PriceHighSum = cartTotalPriceWithoutVat;
                        summary.HomeCurrency.PriceHighVAT = cartTotalPriceVat;
                        break;

                    case VatRateType.Low:
                        summary.HomeCurrency.PriceLow = cartTotalPrice;
                        summary.HomeCurrency.PriceLowSum = cartTotalPriceWithoutVat;
                        summary.HomeCurrency.PriceLowVAT = cartTotalPriceVat;
                        break;

                    case VatRateType.Third:
                        summary.HomeCurrency.PriceThridRate = cartTotalPrice;
                        summary.HomeCurrency.PriceThridRateSum = cartTotalPriceWithoutVat;
                        summary.HomeCurrency.PriceThridRateVAT = cartTotalPriceVat;
                        break;

                    default:
                        throw new InvalidOperationException($"{vatType} is unsupported VatRateType.");
                }
            }
            else
            {
                // The rate stays null when POHODA's default currency cannot be found in the
                // currency enumeration; only a warning is logged and the summary is written
                // without a rate.
                decimal? rate = null;
                var defaultCurrencyEnumValueItem = enumerationsManager.GetEnumValueItemByValue(defaultCurrencyCode, "Currency");
                var defaultCurrencyItemGuid = defaultCurrencyEnumValueItem?.ItemGuid;
                if (defaultCurrencyItemGuid != null)
                {
                    var exchangeRateHelper = new CurrencyExchangeRateHelper(itemStore, false);
                    // The rate is looked up for the current moment, converting from the cart
                    // currency to the default currency.
                    rate = exchangeRateHelper.GetRate(DateTime.Now, currencyItemGuid, defaultCurrencyItemGuid.Value);
                }
                else
                {
                    Logger.LogWarning("Pohoda default currency code could not be found in jalsaRen currency enumeration.");
                }
                // Receives the same PriceTotal amount that the home-currency branch uses as the
                // total.
                summary.ForeignCurrency.Currency = dataProvider.GetPohodaCurrency(currencyCode);
                summary.ForeignCurrency.PriceSum = cartTotalPriceWithoutVat;
                summary.ForeignCurrency.Amount = amount;
                summary.ForeignCurrency.Rate = rate;
            }
        }

        private VatRateType GetVatRateType(OutlookItem outlookItem, int vatRate)
        {
            try
            {
                // The provider's ArgumentOutOfRangeException for an unknown rate is rethrown as a
                // synchronization error tied to the cart item, for example "7% VAT rate does not
                // correspond with any of Pohoda VAT rates."
                return dataProvider.GetVatRateType(vatRate);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new PohodaSynchronizationException(outlookItem, $"{vatRate}% VAT rate does not correspond with any of Pohoda VAT rates.");
            }
        }

        private int? GetItemPohodaId(OutlookItem goodInCart, System.Data.DataRow[] invoiceItems, int pohodaId, out int? goodPohodaId)
        {
            // Finds the POHODA line row by OrderFld equal to the item's Rank, confirms it by store
            // card reference or by code, and returns the row's ID. goodPohodaId is reset first, so
            // it stays null unless a linked good is found.
            goodPohodaId = null;
            // The int? comparison is lifted, so a row without OrderFld matches an item without
            // Rank because null == null is true; the first matching row wins.
            var mappedInvoiceItem = invoiceItems.FirstOrDefault(x => x.GetInteger("OrderFld", null) == goodInCart.GetInteger("Rank", null));
            if (mappedInvoiceItem == null)
            {
                throw new InvalidOperationException(
                        $"Problem with mapping items on {Name} (ID = {pohodaId}) to items in jalsaRen cart (ItemGUID = {goodInCart.ItemGuid}). " +
                        $"Could not find Pohoda counter part by FAPol.OrderFld = {goodInCart.GetInteger("Rank", null)}");
            }

            // The goods item related to this cart line decides whether the store card check can be
            // made.
            var good = relationsManager.GetSingleRelatedItem(goodInCart.ItemGuid, "Goods", "GOODSINFO");
            if (good != null)
            {
                // FaPol.StoreCard set to some value
                goodPohodaId = good.GetInteger("Server_PohodaId", null);
                // A linked good counts as matched only when the row's RefSKz0 equals its POHODA
                // ID; otherwise the code comparison below still runs.
                if ((goodPohodaId != null) && mappedInvoiceItem.GetInteger("RefSKz0", null) == goodPohodaId.Value)
                {
                    return mappedInvoiceItem.GetInteger("ID", null);
                }
            }

            // FaPol.StoreCard is not set, FaPol.Kod should be filled.
            if (mappedInvoiceItem.GetString("Kod", null) == InvoiceItemAndOrderItemBase.GetCodeFormatedForXml(goodInCart.GetString("Code", null)))
            {
                return mappedInvoiceItem.GetInteger("ID", null);
            }

            // OK, nothing helps, something is wrong
            var exceptionMessageBuilder = new[]
            {
                $"Problem with mapping items on {Name} (ID = {pohodaId}) to items in jalsaRen cart (ItemGUID = {goodInCart.ItemGuid}). ",
                $"Could not map item with GoodsInCart.Rank = '{goodInCart.GetInteger("Rank", null)}' ",
                $"{(goodPohodaId == null ? string.Empty : $"Goods.Server_PohodaID ({goodPohodaId}) does not match FaPol.RefSKz0 ({mappedInvoiceItem.GetInteger("RefSKz0", null)?.ToString() ?? "NULL"}) and ")}",
                $"FaPol.Kod ({mappedInvoiceItem.GetString("Kod", "NULL")}) does not match GoodsInCart.Code ({InvoiceItemAndOrderItemBase.GetCodeFormatedForXml(goodInCart.GetString("Code", null)) ?? "NULL"}).",
            };

            // The message names the rank and the code comparison. The store card mismatch is
            // included only when the linked good had a POHODA ID. The cart code is shown after
            // GetCodeFormatedForXml, as it was compared.
            throw new InvalidOperationException(string.Concat(exceptionMessageBuilder));
        }

        protected OutlookItem[] GetSortedGoodsInCart(Guid cartItemGuid)
        {
            // Returns the cart's related goods-in-cart items loaded with "Rank" passed to
            // LoadItems, or null when there are none; the positional mapping above depends on the
            // order of this array.
            var itemIdentificators = relationsManager.GetRelatedItemIdentificators(cartItemGuid, "GOODSINCART", "GoodsInCart");
            if (itemIdentificators.IsEmpty()) return null;
            var returnValue = itemStore.LoadItems(itemIdentificators, "Rank");
            return returnValue;
        }

        /// <inheritdoc />
        protected override CustomParametersObjectBase GetCustomParametersContainerObject(DataPack dataPack)
        {
            // The header object doubles as the custom-parameter container, so the subclass header
            // must derive from CustomParametersObjectBase or the cast throws InvalidCastException.
            return (CustomParametersObjectBase)GetHeaderObject(dataPack);
        }

        /// <inheritdoc />
        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string fieldName, object value)
        {
            // Header and summary are fetched once before the dispatch. Read-only fields go to
            // OnSetValueOnReadOnlyField, document totals and numbers are skipped, and a name
            // without a case throws, so every newly mapped field needs its own case here.
            var header = GetHeaderObject(dataPack);
            var summary = GetSummaryObject(dataPack);

            switch (fieldName)
            {
                case "RelTp":
                    // How the cart type is applied is left to the subclass.
                    SetCartType(dataPack, outlookItem, value);
                    break;

                case "SourceType":
                case "ID":
                    OnSetValueOnReadOnlyField(fieldName);
                    break;

                case "RefCM":
                    // RefCM resolves the foreign currency by POHODA ID and KodMeny by currency
                    // code; either way SetCurrency keeps an amount, rate or total that is already
                    // set.
                    SetCurrency(summary.ForeignCurrency, dataProvider.GetPohodaForeignCurrency(GetValueAsString(value), "ID"));
                    break;

                case "KodMeny":
                    // The home currency leaves the foreign-currency block untouched.
                    // Equals(object, object) compares by value, so the code arrives as the same
                    // type the provider returns.
                    if (Equals(dataProvider.GetDefaultCurrencyCode(), value)) break;
                    SetCurrency(summary.ForeignCurrency, dataProvider.GetPohodaForeignCurrency(GetValueAsString(value), "Kod"));
                    break;

                case "RefAD":
                    // Customer resolution uses the relations manager together with the cart item.
                    header.SetCustomer(relationsManager, outlookItem, GetValueAsString(value));
                    break;

                case "CisloZAK":
                    header.SetProjectByReferencedValue(dataProvider, settingsProvider, value);
                    break;

                case "SText":
                    header.Text = GetValueAsNotNullString(value);
                    break;

                case "Datum":
                    header.Date = (DateTime?)value;
                    break;

                case "MOSS":
                    header.Moss = new SingleIdentificatorType()
                    {
                        Id = GetValueAsString(value),
                    };
                    break;

                case "MOSSDukaz":
                    header.EvidentiaryResourcesMoss = new SingleIdentificatorType()
                    {
                        Id = GetValueAsString(value),
                    };
                    break;

                case "CmMnoz":
                    summary.ForeignCurrency.Amount = ConvertToNullableDecimal(value);
                    break;

                case "CmKurs":
                    // A zero rate is ignored, so it cannot replace a rate set elsewhere; a
                    // non-null value here has to be a boxed decimal for the cast.
                    if (value != null && (decimal)value == 0) break;
                    summary.ForeignCurrency.Rate = ConvertToNullableDecimal(value);
                    break;

                case "CmCelkem":
                    summary.ForeignCurrency.PriceSum = ConvertToNullableDecimal(value);
                    break;

                case "Firma":
                    // Billing identity fields go to PartnerIdentity.Address, and the fields ending
                    // in 2 go to ShipToAddress.
                    header.PartnerIdentity.Address.Company = GetValueAsNotNullString(value);
                    break;

                case "Utvar":
                    header.PartnerIdentity.Address.Division = GetValueAsNotNullString(value);
                    break;

                case "Jmeno":
                    header.PartnerIdentity.Address.Name = GetValueAsNotNullString(value);
                    break;

                case "Ulice":
                    header.PartnerIdentity.Address.Street = GetValueAsNotNullString(value);
                    break;

                case "PSC":
                    header.PartnerIdentity.Address.Zip = GetValueAsNotNullString(value);
                    break;

                case "Obec":
                    header.PartnerIdentity.Address.City = GetValueAsNotNullString(value);
                    break;

                case "Email":
                    header.PartnerIdentity.Address.Email = GetValueAsNotNullString(value);
                    break;

                case "Tel":
                    header.PartnerIdentity.Address.Phone = GetValueAsNotNullString(value);
                    break;

                case "GSM":
                    header.PartnerIdentity.Address.MobilPhone = GetValueAsNotNullString(value);
                    break;

                case "Fax":
                    header.PartnerIdentity.Address.Fax = GetValueAsNotNullString(value);
                    break;

                case "ICO":
                    header.PartnerIdentity.Address.Ico = GetValueAsNotNullString(value);
                    break;

                case "DIC":
                    header.PartnerIdentity.Address.Dic = GetValueAsNotNullString(value);
                    break;

                case "ICDPH":
                    header.PartnerIdentity.Address.IcDph = GetValueAsNotNullString(value);
                    break;

                case "Firma2":
                    header.PartnerIdentity.ShipToAddress.Company = GetValueAsNotNullString(value);
                    break;

                case "Utvar2":
                    header.PartnerIdentity.ShipToAddress.Division = GetValueAsNotNullString(value);
                    break;

                case "Jmeno2":
                    header.PartnerIdentity.ShipToAddress.Name = GetValueAsNotNullString(value);
                    break;

                case "Ulice2":
                    header.PartnerIdentity.ShipToAddress.Street = GetValueAsNotNullString(value);
                    break;

                case "PSC2":
                    header.PartnerIdentity.ShipToAddress.Zip = GetValueAsNotNullString(value);
                    break;

                case "Obec2":
                    header.PartnerIdentity.ShipToAddress.City = GetValueAsNotNullString(value);
                    break;

                case "Email2":
                    header.PartnerIdentity.ShipToAddress.Email = GetValueAsNotNullString(value);
                    break;

                case "Tel2":
                    header.PartnerIdentity.ShipToAddress.Phone = GetValueAsNotNullString(value);
                    break;

                case "Pozn":
                    header.Note = GetValueAsNotNullString(value);
                    break;

                case "Pozn2":
                    header.NoteInternal = GetValueAsNotNullString(value);
                    break;

                case "CenyIDS":
                    // An existing PriceLevel reference is kept and only its Id is replaced.
                    header.PriceLevel = header.PriceLevel ?? new Reference();
                    header.PriceLevel.Id = GetValueAsString(value);
                    break;

                case "FormaUhrady":
                case "sFormUh.IDS":
                    // Payment type, centre and activity are resolved through the data provider by
                    // IDS or by SText depending on the field suffix. The Ref and Rel cases below
                    // set plain references by ID instead, and whichever field is processed later
                    // overwrites the earlier value.
                    header.PaymentType = dataProvider.GetPohodaPaymentType(GetValueAsString(value), "IDS");
                    break;

                case "sFormUh.SText":
                    header.PaymentType = dataProvider.GetPohodaPaymentType(GetValueAsString(value), "SText");
                    break;

                case "sFormUh.Hodnota":
                    OnSetValueOnReadOnlyField(fieldName);
                    break;

                case "Dopravce":
                    header.Carrier = dataProvider.GetPohodaCarrier(GetValueAsString(value));
                    break;

                case "sStr.IDS":
                    header.Centre = dataProvider.GetPohodaCentre(GetValueAsString(value), "IDS");
                    break;

                case "sStr.SText":
                    header.Centre = dataProvider.GetPohodaCentre(GetValueAsString(value), "SText");
                    break;

                case "sCIN.IDS":
                    header.Activity = dataProvider.GetPohodaActivity(GetValueAsString(value), "IDS");
                    break;

                case "sCIN.SText":
                    header.Activity = dataProvider.GetPohodaActivity(GetValueAsString(value), "SText");
                    break;

                case "UsrOrder":
                case "Sel":
                case "Labels":
                case "Cm0":
                case "CmZaokr":
                case "ZaokrFV":
                case "Polozky":
                case "DatVytEZ":
                case "DenEUR":
                    // These fields only report an attempted write to a read-only field.
                    OnSetValueOnReadOnlyField(fieldName);
                    break;

                case "RefCin":
                    header.Activity = new Reference() { Id = GetValueAsString(value) };
                    break;

                case "RefStr":
                    header.Centre = new Reference() { Id = GetValueAsString(value) };
                    break;

                case "RefZeme":
                    header.PartnerIdentity.Address.Country = new Reference() { Id = GetValueAsString(value) };
                    break;

                case "RefZeme2":
                    header.PartnerIdentity.ShipToAddress.Country = new Reference() { Id = GetValueAsString(value) };
                    break;

                case "RelForUh":
                    header.PaymentType = new PaymentType() { Id = GetValueAsString(value) };
                    break;

                case "RefDopravci":
                    header.Carrier = new PaymentType() { Id = GetValueAsString(value) };
                    break;

                case "RelCR":
                case "RelZpVypDPH":
                case "RefADdod":
                    OnSetValueOnReadOnlyField(fieldName);
                    break;

                case ITEM_CREATED_POHODA_ITEM_FIELD_NAME:
                case LAST_CHANGE_POHODA_ITEM_FIELD_NAME:
                case "Oznacil":
                case "Ucetni":
                case "Creator":
                case "Lock":
                case "Lock1":
                case "NullCheck_Cislo":
                    OnSetValueOnReadOnlyField(fieldName);
                    break;

                case "Kc0":
                case "Kc1":
                case "KcDPH1":
                case "Kc2":
                case "KcDPH2":
                case "Kc3":
                case "KcDPH3":
                case "KcCelkem":
                case "Cislo":
                case "sZAK.Cislo":
                case "Cena":
                case "KZaplaceni":
                case "CenaCelkemBezDPH":
                case "DPH":
                case "SmennyKurz":
                case "PocetPolozek":
                    // Totals, numbers and computed values are accepted here without changing the
                    // data pack.
                    break;

                default:
                    throw new InvalidOperationException("'" + fieldName + "' is unknown Pohoda field");
            }
        }

        private void SetCurrency(ForeignCurrency summaryForeignCurrency, ForeignCurrency newCurrency)
        {
            // The currency always takes the new value. Amount, rate and total are filled only
            // where they are still null, so values set by CmMnoz, CmKurs or CmCelkem win in any
            // field order: a rate of 25.3 already set stays 25.3 when the looked-up currency
            // carries 25.1.
            summaryForeignCurrency.Currency = newCurrency.Currency;
            summaryForeignCurrency.Amount = summaryForeignCurrency.Amount ?? newCurrency.Amount;
            summaryForeignCurrency.Rate = summaryForeignCurrency.Rate ?? newCurrency.Rate;
            summaryForeignCurrency.PriceSum = summaryForeignCurrency.PriceSum ?? newCurrency.PriceSum;
        }

        /// <summary>
        /// Subclass hooks: applying the cart type, creating the child lines object for each cart,
        /// and returning the header and summary objects inside the data pack that this class fills.
        /// </summary>
        protected abstract void SetCartType(DataPack dataPack, OutlookItem item, object value);
        protected abstract GoodsInCartsItemsBase GetChildSynchronizationObject();
        protected abstract IPohodaInvoiceOrOrderHeader GetHeaderObject(DataPack dataPack);
        protected abstract IPohodaInvoiceOrOrderSummary GetSummaryObject(DataPack dataPack);
    }
}
