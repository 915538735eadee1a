using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.CartRelatedSynchronizationObjects {
    /// <summary>
    /// Synchronizes sales and purchase order carts with Pohoda. Each order's items are synchronized
    /// through the OrderItems child object.
    /// </summary>
    public class OrdersSynchronizationObject : CartsSynchronizationObjectBase
    {
        /// <summary>
        /// This is added to the base list of ignored fields. The number 9 passed to the base class
        /// is not interpreted here.
        /// </summary>
        private readonly string[] ignoredPohodaSynchronizationFields = { "RelTpIo" };

        #region Constructors

        public OrdersSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.Orders, 9, settingsProvider, dataProvider) {
        }

        #endregion

        #region Properties

        public override CartSourceType PohodaDataSourceType {
            get { return CartSourceType.Order; }
        }

        protected override string[] IgnoredPohodaSynchronizationFields
        {
            get { return base.IgnoredPohodaSynchronizationFields.Concat(ignoredPohodaSynchronizationFields).ToArray(); }
        }

        protected override SynchronizationObject ChildSynchronizationObject {
            get { return SynchronizationObject.OrderItems; }
        }

        #endregion

        #region Methods

        protected override GoodsInCartsItemsBase GetChildSynchronizationObject() {
            return new OrderItemsSynchronizationObject(settingsProvider, dataProvider);
        }

        /// <summary>
        /// A missing local item is skipped silently. An item without an accounting unit is deleted
        /// only if its EffectiveFrom year is the current year or later, and a missing date counts
        /// as MinValue.
        /// </summary>
        protected override void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted) {
            // load and check that item is non-locked in custom Pohoda database
            OutlookItem itemToDelete = itemStore.LoadItem(itemToBeDeleted.Key, synchronizationFolderName);

            if (itemToDelete == null)
                return;

            // allow to delete only staging items or items witch DateOfAccounting is from this year
            if (itemToDelete.GetString("Server_PohodaAccountingUnit") == null) {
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
            return _typesOfCartsSupportsOrderImport.Contains(cartType);
        }

        /// <summary>
        /// These names must match the case labels in SetCartType and the CartType enumeration value
        /// names.
        /// </summary>
        private static readonly string[] _typesOfCartsSupportsOrderImport = { "CartType - Sales order", "CartType - Purchase order" };

        /// <summary>
        /// Get all enumeration values Guids for all cart types which are supported to be imported to Pohoda
        /// </summary>
        /// <returns>array of enumeration values Guids for all cart types which are supported to be imported to Pohoda</returns>
        public Guid[] GetSupportedCartTypesIdentificators() {
            // If either order type is missing from the enumeration, the whole lookup throws.
            List<Guid> identificators = new List<Guid>();
            foreach (string cartType in _typesOfCartsSupportsOrderImport) {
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

        internal string GetInProcessWorkflowStateName() {
            return this.settingsProvider.CartOrderInProcessState;
        }

        #endregion

        #region Import Methods

        /// <summary>
        /// Carts that are not orders are dropped silently. A cart with no TypeEn becomes Guid.Empty
        /// and is dropped too.
        /// </summary>
        protected override PohodaImportResponse[] ImportToPohoda(IItemIdentificator[] itemIdentificators, IProgressReporter reporter = null) {
            Guid[] supportedCartSourceTypeIdentificators = GetSupportedCartTypesIdentificators();
            OutlookItem[] allRelevantSourceCarts =
                itemStore.LoadItems(itemIdentificators).Where(x => supportedCartSourceTypeIdentificators.Contains(x.GetGuid("TypeEn", Guid.Empty).Value)).ToArray();
           return base.ImportToPohoda(allRelevantSourceCarts, reporter);
        }

        /// <summary>
        /// Creates a new cart's data in the data's exchange format for a given source database item for import
        /// </summary>
        /// <param name="outlookItem">Source database item for import</param>
        /// <returns>Data object containing the new imported item's data</returns>
        protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
        {
            // Every import gets a new random DataPackItem id.
            var pohodaItem = new DataPack(settingsProvider.CompanyIdentificationNumber);
            pohodaItem.DataPackItem = new DataPackItem(Guid.NewGuid().ToString())
            {
                Order = new Order(ImportActionType.Create, settingsProvider)
            };

            return pohodaItem;
        }

        /// <summary>
        /// If necessary, set PohodaId (RelAgPk) to the source database item after an item is created in Pohoda database successfully and no error occurs
        /// </summary>
        /// <param name="item">a source database item</param>
        /// <param name="pohodaId">an unique identifier of a cart in Pohoda database (RelAgPk)</param>
        protected override void OnSetPohodaSystemFieldsOnItem(IItemIdentificator item, int pohodaId) {
            // The byte 1 tells the helper the item is an order. The Invoices object passes 0.
            SynchronizationHelper.SetPohodaSystemFieldsOnItem(settingsProvider, item, pohodaId, (byte)1);
        }

        #endregion

        #region SetPohodaField Methods

        /// <summary>
        /// Get 'header' as part of 'body' node for Purchase order and Sales order cart
        /// </summary>
        /// <param name="dataPack">a destination Pohoda item for a new cart</param>
        /// <returns>'invoiceHeader' node for Invoice and 'orderHeader' node for Order cart </returns>
        protected override IPohodaInvoiceOrOrderHeader GetHeaderObject(DataPack dataPack) => dataPack.DataPackItem.Order.OrderHeader;

        /// <summary>
        /// Get 'summary' part for Purchase order and Sales order cart
        /// </summary>
        /// <param name="dataPack">a destination Pohoda item for a new cart</param>
        /// <returns>'invoiceSummary' node for Invoice and 'orderSummary' node for Order cart</returns>
        protected override IPohodaInvoiceOrOrderSummary GetSummaryObject(DataPack dataPack) => dataPack.DataPackItem.Order.OrderSummary;


        /// <summary>
        /// Set a field on a node in the resulting object. 
        /// In this object type, we're dealing with an Invoice cart or Order cart object (regarding provided type).
        /// </summary>
        /// <param name="dataPack">a destination Pohoda item for a new cart</param>
        /// <param name="outlookItem">a source database item for import</param>
        /// <param name="fieldName">a mapped field's name</param>
        /// <param name="value">a value from source database item</param>
        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string fieldName, object value) {
            OrderHeader header = dataPack.DataPackItem.Order.OrderHeader;

            switch (fieldName) {
                case "RelTpObj":
                    // no need to check if it has value,
                    // this condition is handled from BusinessObject -> CartInvoice -> SetHeaderDate(...);
                    OnSetValueOnReadOnlyField(fieldName);
                    break;
                // Date-dependent mapping reads OrderType. If SetCartType hasn't run yet, the
                // type-specific dates are not set.
                case "PlatnostOd":
                    header.Date = (DateTime?)value;

                    // required on import to Pohoda
                    if (dataPack.DataPackItem.Order.OrderHeader.OrderType == OrderType.ReceivedOrder)
                        header.DateFrom = header.Date;

                    break;
                case "PlatnostDo":
                    // For any other order type, PlatnostDo is dropped.
                    switch (dataPack.DataPackItem.Order.OrderHeader.OrderType) {
                        case OrderType.IssuedOrder:
                            header.DateDelivery = (DateTime?)value;
                            break;
                        case OrderType.ReceivedOrder:
                            header.DateTo = (DateTime?)value;
                            break;
                    }
                    break;
                case "DatOd":
                    header.DateFrom = (DateTime?)value;
                    break;
                case "DatDo":
                    header.DateTo = (DateTime?)value;
                    break;
                case "DatDod":
                    header.DateDelivery = (DateTime?)value;
                    break;
                case "DatStorn":
                    header.DateCancellation = (DateTime?)value;
                    break;
                case "Vyrizeno":
                    // These casts throw if the value is not a boxed bool or null.
                    header.IsExecuted = (Boolean?)value;
                    break;
                case "BDodano":
                    header.IsDelivered = (Boolean?)value;
                    break;
                case "PDoklad":
                    header.OrderNumber = GetValueAsNotNullString(value);
                    break;
                case "HistSzDPH":
                case "DICRegDPHEU":
                case "KcZaokr":
                case "TrvalyDok":
                case "Rezer":
                case "IoID":
                case "tmpEshopObjID":
                case "tmpEshopIoID":
                    // fields are ignored, but we'll keep the switch block for simplier future development
                    OnSetValueOnReadOnlyField(fieldName);
                    break;

                // if there is no implementation in switch code blocks above,
                // Base method of SetPohodaFieldValue is called to handle binded fields in the same context 
                default:
                    base.SetPohodaFieldValueInternal(dataPack, outlookItem, fieldName, value);
                    break;
            }
        }

        /// <summary>
        /// Maps the cart type value to the Pohoda order type. An unknown Guid or a type other than
        /// an order throws.
        /// </summary>
        protected override void SetCartType(DataPack dataPack, OutlookItem item, object value) {
            // The cast throws if the value is not a boxed Guid.
            EnumValueItem cartTypeEnumValue = enumerationsManager.GetEnumValueItem((Guid)value, jalsaRen.Core.Constants.EnumTypes.CartType);

            if (cartTypeEnumValue == null) {
                throw new InvalidOperationException(string.Format("Cart type '{0}' is missing in enumeration values.", value));
            }

            OrderType orderType;

            switch (cartTypeEnumValue.Name) {
                case "CartType - Sales order":
                    orderType = OrderType.IssuedOrder;
                    break;
                case "CartType - Purchase order":
                    orderType = OrderType.ReceivedOrder;
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Cart type '{0}' is not allowed to import.", value));
            }

            dataPack.DataPackItem.Order.OrderHeader.OrderType = orderType;
        }

        #endregion

    }
}
