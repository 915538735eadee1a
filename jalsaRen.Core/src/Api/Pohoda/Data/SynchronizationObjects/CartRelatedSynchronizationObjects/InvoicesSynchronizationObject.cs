using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.CartRelatedSynchronizationObjects {
    /// <summary>
    /// Synchronizes invoice carts with Pohoda. Only the six invoice cart types listed below are
    /// imported. Each invoice's items are synchronized through the InvoiceItems child object.
    /// </summary>
    public class InvoicesSynchronizationObject : CartsSynchronizationObjectBase {
        /// <summary>
        /// These Pohoda columns are added to the ones the base class already ignores. They are
        /// never compared or copied during synchronization.
        /// </summary>
        private readonly string[] ignoredInvoiceSynchronizationFields = { "RelPk", "RelTpDPH", "RelTpKVDPH", "RelDrFak", "RelMobch", "RelObDPH", "RelObSH", "RelDruh" };

        #region Constructors

        /// <summary>
        /// The number 8 is passed to the base class as given. Its meaning is defined by the base
        /// class, not here.
        /// </summary>
        public InvoicesSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.Invoices, 8, settingsProvider, dataProvider) {
        }

        #endregion

        #region Properties

        public override CartSourceType PohodaDataSourceType {
            get { return CartSourceType.Invoice; }
        }

        protected override string[] IgnoredPohodaSynchronizationFields {
            // A new array is built on every read, so callers can't mutate a shared list.
            get { return base.IgnoredPohodaSynchronizationFields.Concat(ignoredInvoiceSynchronizationFields).ToArray(); }
        }

        protected override SynchronizationObject ChildSynchronizationObject {
            get { return SynchronizationObject.InvoiceItems; }
        }

        #endregion

        #region Methods

        protected override GoodsInCartsItemsBase GetChildSynchronizationObject() {
            return new InvoiceItemsSynchronizationObject(settingsProvider, dataProvider);
        }

        /// <summary>
        /// An invoice counts as changed when its own change or creation time is at or after the
        /// last synchronization. It also counts as changed when the matching stored cart is in some
        /// state other than the configured paid state.
        /// </summary>
        protected override bool IsPohodaItemChanged(DataRow pohodaItem, DateTime? lastSynchronized) {
            // check changes on PohodaItem itself
            if ((pohodaItem.GetDateTime(LAST_CHANGE_POHODA_ITEM_FIELD_NAME) ?? pohodaItem.GetDateTime(ITEM_CREATED_POHODA_ITEM_FIELD_NAME) ?? DateTime.MinValue)
                >= (lastSynchronized ?? DateTime.MinValue)) {
                return true;
            }

            DbQueryParameter queryParameter;
            string cond = SynchronizationHelper.GetPohodaItemSearchCondition(GetPohodaItemIdentifier(pohodaItem), out queryParameter);

            // Only TypeEn and StateEn are loaded, since the paid-state check needs nothing else.
            // If no stored cart is found, the method falls through and returns false.
            DataSet pohodaInvoices = itemStore.SearchItemsIntoDataSet(cond, synchronizationFolderName, queryParameter.ConvertToArray(), null, new[] { "TypeEn", "StateEn" });
            if (pohodaInvoices.DataSetHasData())
            {
                DataRow row = pohodaInvoices.GetFirstRow();

                // Value throws if TypeEn is empty, so a stored cart without a type stops the
                // check.
                Guid cartTypeGuid = row.GetGuid("TypeEn").Value;

                // The paid state is looked up by name in the enumeration bound to the cart type's
                // workflow model. Different cart types can therefore hold different state values.
                Guid? invoiceTypesModelItemGuid = BasicWorkflowManager.GetWorkflowModelByParentTypeGuid(this.itemStore, cartTypeGuid, out bool isStaticModel);
                if (!invoiceTypesModelItemGuid.HasValue) {
                    throw new InvalidOperationException($"Workflow model cannot be found for parent type = '{cartTypeGuid}'");
                }
                DataSet invoiceTypesDataset = itemStore.SearchItemsIntoDataSet($"ItemID = '{invoiceTypesModelItemGuid.Value}'", "Models", null, null, new[] { "EnumTypeGUID" });
                if (!invoiceTypesDataset.DataSetHasData()) {
                    throw new InvalidOperationException($"Model item with ItemGuid = '{invoiceTypesModelItemGuid.Value}' cannot be loaded");
                }

                Guid invoiceTypesEnumerationGuid = invoiceTypesDataset.GetFirstRow().GetGuid("EnumTypeGUID").Value;

                string invoiceTypesEnumName = this.itemStore.LoadItem(invoiceTypesEnumerationGuid, "EnumTypes").GetString("EnumName");

                string paidStateName = new GlobalSettingsManager(this.itemStore).CartPaidState;

                // Without a configured paid state, the state cannot be compared, so only the
                // timestamp test above decides.
                if (string.IsNullOrEmpty(paidStateName)) {
                    //No 'Paid' state name have been set, invoice cannot be state as paid, skip
                    return false;
                }

                EnumValueItem state = this.enumerationsManager.GetEnumValueItemByName(paidStateName, invoiceTypesEnumName);

                // If the configured name doesn't exist in this enumeration, the invoice is
                // reported as unchanged rather than treated as an error.
                if (state == null) {
                    return false;
                }

                Guid enumValueItemExternalNonInvoicedGuid = state.ItemGuid;

                // Any state other than the paid state reports a change, and this includes a null
                // StateEn.
                if (row.GetGuid("StateEn") != enumValueItemExternalNonInvoicedGuid) return true;
            }

            // in all other cases return "FALSE"
            return false;
        }

        /// <summary>
        /// A missing local item is skipped silently. An item without an accounting unit is deleted
        /// only if its EffectiveFrom year is the current year or later.
        /// </summary>
        protected override void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted) {
            // load and check that item is non-locked in custom Pohoda database
            OutlookItem itemToDelete = itemStore.LoadItem(itemToBeDeleted.Key, synchronizationFolderName);

            if (itemToDelete == null)
                return;

            // allow to delete only staging items or items witch DateOfAccounting is from this year
            if (itemToDelete.GetString("Server_PohodaAccountingUnit") == null)
            {
                // If EffectiveFrom is missing it defaults to MinValue, so such an item counts as
                // from an earlier year and is kept.
                DateTime? dateOfAccounting = itemToDelete.GetDateTime("EffectiveFrom", DateTime.MinValue);

                if (dateOfAccounting.Value.Year < DateTime.Now.Year)
                    return;
            }

            // delete the item from file
            base.OnDeleteItem(itemToBeDeleted);
        }

        #region Static Methods

        #region GetCartType(s)SupportedForImportToPohoda()

        /// <summary>
        /// Check whether Cart type is supported to be imported to Pohoda
        /// </summary>
        /// <param name="cartType">cart type value which is checked whether is supported to be imported to Pohoda</param>
        /// <exception cref="ArgumentNullException">Throws if cart type parameter is empty</exception>
        /// <returns>TRUE if cart type is supported for import to Pohoda, otherwise FALSE</returns>
        public static bool IsCartTypeSupportedForImportToPohoda(string cartType) {
            // Null and empty input both throw, rather than returning false.
            if (string.IsNullOrEmpty(cartType))
                throw new ArgumentNullException(nameof(cartType));
            // The comparison is exact and case-sensitive against the enumeration value names.
            return _typesOfCartSupportsInvoiceImport.Contains(cartType);
        }

        /// <summary>
        /// These names must match the CartType enumeration value names and the case labels in
        /// SetCartType. A name added here without a matching case there makes import throw.
        /// </summary>
        private static readonly string[] _typesOfCartSupportsInvoiceImport = { "CartType - Sales invoice", "CartType - Purchase invoice", "CartType - Sales proforma invoice", "CartType - Purchase proforma invoice", "CartType - Issued correction invoice", "CartType - Received correction invoice" };
      
        /// <summary>
        /// Get all enumeration values Guids for all cart types which are supported to be imported to Pohoda
        /// </summary>
        /// <returns>array of enumeration values Guids for all cart types which are supported to be imported to Pohoda</returns>
        public Guid[] GetSupportedCartTypesIdentificators() {
            // If any one listed type is missing from the enumeration, the whole lookup throws
            // instead of returning a partial list.
            List<Guid> identificators = new List<Guid>();
            foreach (string cartType in _typesOfCartSupportsInvoiceImport) {
                EnumValueItem enumerationValueItem =
                    enumerationsManager.GetEnumValueItemByName(cartType,
                        jalsaRen.Core.Constants.EnumTypes.CartType);
                if (enumerationValueItem == null)
                    throw new InvalidOperationException("'" + cartType + "' enumeration value was not found");
                identificators.Add(enumerationValueItem.ItemGuid);
            }
            return identificators.ToArray();
        }

        #endregion

        #endregion

        internal string GetToBeInvoicedWorkflowStateName() {
            return this.settingsProvider.CartToBeInvoicedState;
        }

        #endregion

        #region Import Methods

        /// <summary>
        /// Carts of unsupported types are dropped silently before import. A cart with no TypeEn
        /// becomes Guid.Empty and is dropped too.
        /// </summary>
        protected override PohodaImportResponse[] ImportToPohoda(IItemIdentificator[] itemIdentificators, IProgressReporter reporter = null) {
            Guid[] supportedCartSourceTypeIdentificators = GetSupportedCartTypesIdentificators();
            OutlookItem[] allRelevantSourceCarts = itemStore.LoadItems(itemIdentificators).Where(x => supportedCartSourceTypeIdentificators.Contains(x.GetGuid("TypeEn", Guid.Empty).Value)).ToArray();
            return base.ImportToPohoda(allRelevantSourceCarts, reporter);
        }

        /// <summary>
        /// For received invoices with no variable symbol and no original document, the original
        /// document is filled from FileAs. When FileAs is empty, the configured default text is
        /// used instead.
        /// </summary>
        protected override void OnAfterItemDataProcessed(DataPack dataPack, OutlookItem outlookItem)
        {
            base.OnAfterItemDataProcessed(dataPack, outlookItem);

            // This runs after the base processing, so values set by field mapping take priority
            // and are never overwritten.
            if (dataPack.DataPackItem.Invoice.InvoiceHeader.InvoiceType != InvoiceType.ReceivedInvoice)
                return;

            if (!string.IsNullOrEmpty(dataPack.DataPackItem.Invoice.InvoiceHeader.VariableSymbol))
                return;

            if (!string.IsNullOrEmpty(dataPack.DataPackItem.Invoice.InvoiceHeader.OriginalDocument))
                return;

            string originalDocumentContent = (string.IsNullOrEmpty(outlookItem.FileAs)) ? settingsProvider.DefaultTextForRequiredFields : outlookItem.FileAs;

            dataPack.DataPackItem.Invoice.InvoiceHeader.OriginalDocument = originalDocumentContent;
        }

        /// <summary>
        /// Creates a new cart's data in the data's exchange format for a given source database item for import
        /// </summary>
        /// <param name="outlookItem">Source database item for import</param>
        /// <returns>Data object containing the new imported item's data</returns>
        protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
        {
            // Every import gets a fresh random DataPackItem id, so importing the same cart twice
            // produces two separate items.
            var pohodaItem = new DataPack(settingsProvider.CompanyIdentificationNumber);
            pohodaItem.DataPackItem = new DataPackItem(Guid.NewGuid().ToString())
            {
                Invoice = new Invoice(ImportActionType.Create, outlookItem, settingsProvider)
            };

            // This runs before field mapping, so a mapped CisloObj can still replace the order
            // number set here.
            SetRelatedOrderData(pohodaItem, outlookItem);

            return pohodaItem;
        }

        /// <summary>
        /// If necessary, set PohodaId (RelAgPk) to the source database item after an item is created in Pohoda database successfully and no error occurs
        /// </summary>
        /// <param name="item">a source database item</param>
        /// <param name="pohodaId">an unique identifier of a cart in Pohoda database (RelAgPk)</param>
        protected override void OnSetPohodaSystemFieldsOnItem(IItemIdentificator item, int pohodaId) {
            // The byte 0 tells the helper the item is an invoice. The Orders object passes 1.
            SynchronizationHelper.SetPohodaSystemFieldsOnItem(settingsProvider, item, pohodaId, (byte)0);
        }

        #endregion

        #region SetPohodaField Methods

        /// <summary>
        /// Get 'header' as part of 'body' node for Purchase order and Sales order cart
        /// </summary>
        /// <param name="dataPack">a destination Pohoda item for a new cart</param>
        /// <returns>'invoiceHeader' node for Invoice and 'orderHeader' node for Order cart </returns>
        protected override IPohodaInvoiceOrOrderHeader GetHeaderObject(DataPack dataPack) => dataPack.DataPackItem.Invoice.InvoiceHeader;

        /// <summary>
        /// Get 'summary' part for Purchase order and Sales order cart
        /// </summary>
        /// <param name="dataPack">a destination Pohoda item for a new cart</param>
        /// <returns>'invoiceSummary' node for Invoice and 'orderSummary' node for Order cart</returns>
        protected override IPohodaInvoiceOrOrderSummary GetSummaryObject(DataPack dataPack) => dataPack.DataPackItem.Invoice.InvoiceSummary;


        /// <summary>
        /// Set a field on a node in the resulting object. 
        /// In this object type, we're dealing with an Invoice cart or Order cart object (regarding provided type).
        /// </summary>
        /// <param name="dataPack">a destination Pohoda item for a new cart</param>
        /// <param name="outlookItem">a source database item for import</param>
        /// <param name="fieldName">a mapped field's name</param>
        /// <param name="value">a value from source database item</param>
        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string fieldName, object value) {
            InvoiceHeader header = dataPack.DataPackItem.Invoice.InvoiceHeader;

            // Field names are Pohoda column names. Names not handled here fall through to the base
            // mapping.
            switch (fieldName) {
                case "RelTpFak":
                    // no need to check if it has value,
                    // this condition is handled from BusinessObject -> CartInvoice -> SetHeaderDate(...);
                    OnSetValueOnReadOnlyField(fieldName);
                    break;
                case "VarSym":
                    header.VariableSymbol = GetValueAsNotNullString(value);
                    break;
                case "ParSym":
                    header.PairedSymbol = GetValueAsNotNullString(value);
                    break;
                case "DatUcP":
                    header.DateAccounting = (DateTime?)value;
                    break;
                case "DatSplat":
                    header.DateDue = (DateTime?)value;
                    break;
                // DatLikv and DatLDPH write the same Liquidation.Date, so whichever is mapped
                // later wins.
                case "DatLikv":
                    // Liquidation is created on first use, so several liquidation fields can share
                    // one instance.
                    CheckLiquidationInitialization(header);
                    header.Liquidation.Date = (DateTime?)value;
                    break;
                case "DatZdPln":
                    header.DateTax = (DateTime?)value;
                    break;
                case "DatLDPH":
                    CheckLiquidationInitialization(header);
                    header.Liquidation.Date = (DateTime?)value;
                    break;
                case "DatObj":
                    header.DateOrder = (DateTime?)value;
                    break;
                case "CisloObj":
                    header.OrderNumber = GetValueAsNotNullString(value);
                    break;
                case "PDoklad":
                    header.OriginalDocument = GetValueAsNotNullString(value);
                    break;
                case "Ucet":
                    CheckPaymentAccountInitialization(header);
                    header.PaymentAccount.AccountNo = GetValueAsNotNullString(value);
                    break;
                case "KodBanky":
                    CheckPaymentAccountInitialization(header);
                    header.PaymentAccount.BankCode = GetValueAsNotNullString(value);
                    break;
                // PrijZprava writes the same PairedSymbol as ParSym, so the later mapping
                // overwrites the earlier one.
                case "PrijZprava":
                    header.PairedSymbol = GetValueAsNotNullString(value);
                    break;
                case "SpecSym":
                    header.SpecificSymbol = GetValueAsNotNullString(value);
                    break;
                case "KonstSym":
                    header.ConstantSymbol = GetValueAsNotNullString(value);
                    break;
                case "KcLikv":
                    CheckLiquidationInitialization(header);
                    header.Liquidation.AmountHome = ConvertToNullableDecimal(value);
                    break;
                case "CmLikv":
                    CheckLiquidationInitialization(header);
                    header.Liquidation.AmountForeign = ConvertToNullableDecimal(value);
                    break;
                case "CmU":
                    OnSetValueOnReadOnlyField(fieldName);
                    break;
                case "RelDobr":
                case "RelStorn":
                    OnSetValueOnReadOnlyField(fieldName);
                    break;
                // This writes the same OriginalDocument as PDoklad, so the later mapping wins.
                case "KVDPHPDoklad":
                    header.OriginalDocument = GetValueAsNotNullString(value);
                    break;
                case "KVDPHPorCislo":
                    header.OriginalDocumentNumber = GetValueAsNotNullString(value);
                    break;
                case "sUcet.IDS":
                    // Both account cases assign header.Account, as does RefUcet, so the last one
                    // mapped wins.
                    header.Account = dataProvider.GetPohodaAccount(Convert.ToString(value), "IDS");
                    break;
                case "sUcet.SText":
                    header.Account = dataProvider.GetPohodaAccount(Convert.ToString(value), "SText");
                    break;
                case "sDPH.IDS":
                    header.ClassificationVAT = dataProvider.GetPohodaClassificationVat(GetValueAsString(value), "IDS");
                    break;
                case "sDPH.SText":
                    header.ClassificationVAT = dataProvider.GetPohodaClassificationVat(GetValueAsString(value), "SText");
                    break;
                case "KcZaloha":
                case "CmZaloha":
                case "TpStorn":
                case "DatStorn":
                case "HistSzDPH":
                case "DICRegDPHEU":
                case "RelObMOSS":
                case "KcKRZaloha":
                case "KcU":
                case "KcZaokr":
                case "KcUplat":
                case "KcP":
                case "KcPUpr":
                case "CmP":
                case "CmPUpr":
                case "OrigKc1":
                case "OrigKc2":
                case "KZapoctu":
                case "DatDodZb":
                case "ZpOdpZal":
                case "DanDokl":
                case "Vyrizeno":
                case "TextDokl":
                case "BPrenes":
                case "IsCasRoz":
                case "TiskFM":
                case "PlatTerm":
                case "UcetKod":
                case "DatPrik":
                    // fields are ignored, but we'll keep the switch block for simplier future development
                    OnSetValueOnReadOnlyField(fieldName);
                    break;
                case "RefUcet":
                    header.Account = new AccountType { Id = GetValueAsString(value) };
                    break;
                // These fields are dropped without the read-only notification the other skipped
                // fields raise.
                case "Zaplaceno":
                case "KLikvidaci":
                case "DatLikvSkut":
                    break;
                default:
                    base.SetPohodaFieldValueInternal(dataPack, outlookItem, fieldName, value);
                    break;
            }
        }

        /// <summary>
        /// Maps the cart type enumeration value to the Pohoda invoice type. An unknown Guid or an
        /// unsupported type throws.
        /// </summary>
        protected override void SetCartType(DataPack dataPack, OutlookItem outlookItem, object value) {
           // The cast throws if the value is not a boxed Guid.
           EnumValueItem cartTypeEnumValue = enumerationsManager.GetEnumValueItem((Guid)value, jalsaRen.Core.Constants.EnumTypes.CartType);

            if (cartTypeEnumValue == null) {
                throw new InvalidOperationException(string.Format("Cart type '{0}' is missing in enumeration values.", value));
            }

            InvoiceType invoiceType;

            switch (cartTypeEnumValue.Name) {
                case "CartType - Sales invoice":
                    invoiceType = InvoiceType.IssuedInvoice;
                    break;
                case "CartType - Purchase invoice":
                    invoiceType = InvoiceType.ReceivedInvoice;
                    break;
                case "CartType - Sales proforma invoice":
                    invoiceType = InvoiceType.IssuedAdvanceInvoice;
                    break;
                case "CartType - Purchase proforma invoice":
                    invoiceType = InvoiceType.ReceivedAdvanceInvoice;
                    break;
                case "CartType - Issued correction invoice":
                    invoiceType = InvoiceType.IssuedCorrectiveTax;
                    break;
                case "CartType - Received correction invoice":
                    invoiceType = InvoiceType.ReceivedCorrectiveTax;
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Cart type '{0}' is not allowed to import.", value));
            }

            dataPack.DataPackItem.Invoice.InvoiceHeader.InvoiceType = invoiceType;
        }

        #endregion

        #region Custom methods

        private void CheckLiquidationInitialization(InvoiceHeader header) {
            if (header.Liquidation == null)
                header.Liquidation = new Liquidation();
        }

        private void CheckPaymentAccountInitialization(InvoiceHeader header) {
            if (header.PaymentAccount == null)
                header.PaymentAccount = new MyGroupOfAccount();
        }

        /// <summary>
        /// Set information about original order in Pohoda (PurchaseOrder)
        /// </summary>
        /// <param name="dataPack">a destination Pohoda item for a new cart</param>
        /// <param name="invoiceCartItem">a source database item of cart type Sales invoice for import</param>
        private void SetRelatedOrderData(DataPack dataPack, OutlookItem invoiceCartItem)
        {
            // Only sales invoices are linked to an order. The link requires exactly one copy
            // source, and that source must be a purchase order already synchronized to Pohoda.
            if (this.enumerationsManager.GetEnumValueItem(invoiceCartItem.GetGuid("TypeEn").Value)?.Name != "CartType - Sales invoice")
                return;

            var sources = ItemCopyRelationsHelper.GetSourceItems(itemStore, invoiceCartItem.ItemGuid);
            if (sources.IsEmpty())
                return;

            // With several source items the order is ambiguous, so nothing is set.
            if (sources.Count() > 1)
                return;


            var guid = sources.First();
            var item = itemStore.LoadItem(guid, "Carts");
            if (item == null)
                return;

            // This throws if the source cart has no TypeEn.
            if (this.enumerationsManager.GetEnumValueItem(item.GetGuid("TypeEn").Value)?.Name != "CartType - Purchase order")
                return;

            var pohodaItemId = item.GetInteger("Server_PohodaId");
            if (!pohodaItemId.HasValue)
                return;

            var orderNumber = this.dataProvider.GetPohodaOrderNumber(pohodaItemId.Value);
            dataPack.DataPackItem.Invoice.InvoiceHeader.OrderNumber =  orderNumber;
        }

        #endregion
    }
}
