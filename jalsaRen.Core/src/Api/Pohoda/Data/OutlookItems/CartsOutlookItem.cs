/*
 * Turns one Pohoda document row (an invoice, order, proposal or sales voucher, chosen by the
 * "SourceType" column) into a "Carts" item in the item store during synchronization. Extra
 * synchronization fields link the cart to a superior project or lead, a customer company, a
 * contact person, groups, a currency, and a workflow type and state. Before saving, the item is
 * skipped when its type is unresolved. It then tries to add missing customer and contact relations
 * by ICO or e-mail. It is dropped, and an existing item deleted where allowed, when nothing is
 * related. Otherwise it computes profit, derives its workflow state from source columns and
 * numbers new items. After saving, a status change computed before the save drives workflow
 * notification, an optional invoice-state stored procedure and a project price recalculation.
 * OnBeforeSaveChangesToItemStore must therefore run before OnAfterSaveChangesToItemStore.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;

    /// <summary>
    /// Synchronized cart item that overrides field writes, change detection and the before/after
    /// save hooks of its base class.
    /// </summary>
    internal class CartsOutlookItem : SynchronizationOulookItemBase
    {
        /// <summary>
        /// Name of the cart type field; incoming values are Pohoda numeric type codes that
        /// SetTypeGuid turns into a CartType enumeration GUID.
        /// </summary>
        internal const string TYPE_FIELD_NAME = "TypeEn";
        /// <summary>
        /// Each of these constants is the name of a global setting whose value is the FileAs text
        /// of a workflow state enumeration value; GetWorkflowStateFileAs() picks one per source
        /// type and status.
        /// </summary>
        private const string INVOICE_TO_BE_INVOICED_STATE_GS_NAME = "CartToBeInvoicedState";
        private const string INVOICE_INVOICED_STATE_GS_NAME = "CartInvoicedState";
        internal const string INVOICE_PAID_STATE_GS_NAME = "CartPaidState";
        private const string ORDER_IN_PROCESS_STATE_GS_NAME = "CartOrderInProcessState";
        private const string ORDER_PROCESSED_STATE_GS_NAME = "CartOrderProcessedState";
        private const string ORDER_CANCELED_STATE_GS_NAME = "CartOrderCanceledState";
        private const string PROPOSAL_IN_PROCESS_STATE_GS_NAME = "CartProposalInProcessState";
        private const string PROPOSAL_PROCESSED_STATE_GS_NAME = "CartProposalProcessedState";
        private const string SALES_VOUCHERS_ISSUED_STATE_GS_NAME = "CartSalesVoucherIssuedState";

        /// <summary>
        /// Built lazily by the AdditionalSynchronizationFields getter and reused for the item's
        /// lifetime.
        /// </summary>
        private Dictionary<string, ISynchronizationField> synchronizationFields;
        /// <summary>
        /// Set by SetStateGuid during OnBeforeSaveChangesToItemStore and read after the save by
        /// OnAfterSaveChangesToItemStore and NotifyAboutNewInvoiceState.
        /// </summary>
        private bool isStatusChanged;

        /// <summary>
        /// The three constructors differ only in whether an item GUID and a source row are passed;
        /// each binds the item to the "Carts" folder.
        /// </summary>
        public CartsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid, PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager, itemGuid, "Carts", pohodaLocalization, sourceData)
        {
        }

        public CartsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager, "Carts", pohodaLocalization, sourceData)
        {
        }

        public CartsOutlookItem(IClientVersionAwareItemStore itemStore)
            : base(itemStore, "Carts")
        {
        }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields
        {
            get
            {
                // Created on first access; later calls return the same dictionary instance.
                return synchronizationFields ?? (synchronizationFields = CreateSynchronizationFields());
            }
        }

        /// <summary>
        /// Customer and contact are matched through Server_PohodaId and set to null when missing.
        /// Groups are a comma-separated list whose unknown names create new groups. An unmatched
        /// currency throws. The superior item field takes its referenced field definition from
        /// ProjectsOutlookItem, so it can describe fields in both Projects and Leads.
        /// </summary>
        private Dictionary<string, ISynchronizationField> CreateSynchronizationFields()
        {
            return new Dictionary<string, ISynchronizationField>
            {
                { "SuperiorItem", new CartsSuperiorItemRelationField(ProjectsOutlookItem.GetCisloZakMappedField(itemStore, null)) },
                { "Customer", new SynchronizationFields.RelationField("Customer", "Companies", "CUSTOMER", "Server_PohodaId", ReferencedValueMissingHandlingType.AssignNullValue, null) },
                { "ContactPerson", new SynchronizationFields.RelationField("ContactPerson", "Contacts", "CONTACTPERSON", "Server_PohodaId", ReferencedValueMissingHandlingType.AssignNullValue, null) },
                { "Groups", new SynchronizationFields.RelationField("Groups", "Groups", "GROUP", "GroupName", ReferencedValueMissingHandlingType.CreateNewValue, ",") },
                { "CurrencyEn", new SynchronizationFields.EnumerationField("CurrencyEn", "Currency", EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.ThrowException) },
                { TYPE_FIELD_NAME, new SynchronizationFields.WorkflowField(TYPE_FIELD_NAME) },
                { "StateEn", new SynchronizationFields.WorkflowField("StateEn") }
            };
        }

        /// <summary>
        /// While synchronization fields are processed outside a Pohoda import, the raw TypeEn code
        /// is converted to an enum GUID instead of being stored as is. StateEn writes are ignored
        /// because the state is computed in SetStateGuid. In every other case the write goes to the
        /// base class.
        /// </summary>
        public override void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
        {
            if (!suspendSynchronizationFieldsProcessing && !importFromPohoda)
            {
                switch (fieldName)
                {
                    case TYPE_FIELD_NAME:
                        SetTypeGuid(itemValue);
                        return;
                    case "StateEn":
                        return;
                }
            }
            base.SetFieldValue(fieldName, itemType, itemValue);
        }

        /// <summary>
        /// A changed StateEn forces a save even when no mapped field differs.
        /// </summary>
        protected override bool IsChanged(MappingItem[] mappingItems)
        {
            if (IsChanged("StateEn", null))
            {
                return true;
            }
            return base.IsChanged(mappingItems);
        }

        /// <summary>
        /// Returning false stops the item from being saved.
        /// </summary>
        internal override bool OnBeforeSaveChangesToItemStore()
        {
            // TypeEn stays null when SetTypeGuid found no CartType value for the Pohoda code;
            // SetStateGuid below also needs this value.
            if (this[TYPE_FIELD_NAME] == null)
            {
                Logger.LogDebug("TypeEn is not set, invoice would not be imported");
                return false;
            }

            // Fallback relations are tried only when no relation of that type exists yet, for
            // example one made by the Customer or ContactPerson field.
            if (!IsRelationExists("Companies", null, "CUSTOMER"))
            {
                CreateCompanyRelationByIdentificationNumber();
            }

            if (!IsRelationExists("Contacts", null, "CONTACTPERSON"))
            {
                CreateContactRelationByEmailAddress();
            }

            // A cart needs at least one company, contact, project or lead relation to be kept.
            if (!IsAnyCompanyOrContactRelated() && !IsAnyProjectOrLeadRelated())
            {
                Logger.LogWarning($"Cart with name '{FileAs}' {(IsNewItem ? "would not be imported" : "will be removed")} because there is no project or customer or contact related on Pohoda item with ID = '{SourceData.GetColumnValueNormalized("ID")}' CisloZAK = '{SourceData.GetColumnValueNormalized("CisloZAK")}', RefAD = '{SourceData.GetColumnValueNormalized("RefAD")}'");

                // An existing item is deleted together with its relations only when CanDeleteItem
                // allows it; a new item is simply not created.
                if (!IsNewItem && CanDeleteItem)
                {
                    itemStore.DeleteItemWithRelations(ItemGuid, FolderName);
                }
                return false;
            }

            // Missing prices count as 0, e.g. PriceTotalExcludingVAT 1000 and PurchaseExpenses 600
            // give Profit 400.
            this["Profit"] = this.GetDecimal("PriceTotalExcludingVAT", 0).Value - this.GetDecimal("PurchaseExpenses", 0).Value;
            // Runs before the base save so the new StateEn and PrevStateEn values are stored with
            // the item.
            SetStateGuid(out isStatusChanged);
            SetCartId();

            return base.OnBeforeSaveChangesToItemStore();
        }

        /// <summary>
        /// Runs after the item is stored, using the status change flag recorded before the save.
        /// </summary>
        protected override void OnAfterSaveChangesToItemStore()
        {
            if (isStatusChanged)
            {
                // PrevStateEn can be null when the cart gets its first state.
                BasicWorkflowManager.WorkflowStatusChanged(itemStore, this, itemStore.UserGuid, this.GetGuid("PrevStateEn"), this.GetGuid("StateEn").Value);
            }

            NotifyAboutNewInvoiceState();

            // Recalculation is requested on every save, passing only this cart's GUID.
            itemStore.ExecuteScalar("jalsaRenSP_CalculateProjectsPrices", new object[] { ItemGuid });
        }

        /// <summary>
        /// Sends a notification only for invoices that have a parent project and whose status
        /// changed in this save. The new state must also be the invoiced or paid state, with the
        /// matching global notification switch enabled.
        /// </summary>
        private void NotifyAboutNewInvoiceState()
        {
            if (SourceData.GetString("SourceType") != "Invoice")
            {
                return;
            }

            Guid? parentProjectItemStoreId = GetRelatedItem("Projects", "CART");
            if (!parentProjectItemStoreId.HasValue)
            {
                return;
            }

            if (isStatusChanged)
            {
                // The state is derived again from the source row rather than read from the StateEn
                // field.
                string state = GetWorkflowStateFileAs();
                // && binds tighter than ||, so each switch is paired with its own state
                // comparison.
                if (globalSettingsManager.NotifyAboutInvoicedInvoiceInPohoda && state == GetInvoicedStateFileAs() ||
                    globalSettingsManager.NotifyAboutPaidInvoiceInPohoda && state == GetPaidStateFileAs())
                {
                    Logger.LogDebug($"Cart with id = '{ItemGuid}' status changed, sending notification");

                    string invoicePohodaCisloVazby = SourceData.GetString("Cislo");
                    Guid? companyItemStoreId = GetRelatedItem("Companies", "CUSTOMER");
                    Guid? stateGuid = this.GetGuid("StateEn");

                    // The company GUID may be null when no customer is related; the timestamp is
                    // local time.
                    object[] parameters = { ItemGuid, invoicePohodaCisloVazby, parentProjectItemStoreId, companyItemStoreId, stateGuid, DateTime.Now };
                    itemStore.ExecuteScalar("jalsaRenSP_Pohoda_NotifyAboutNewInvoiceState", parameters);
                }
            }
        }

        /// <summary>
        /// Picks the date stored for a price-related change field. Orders prefer DatOd and paid
        /// invoices prefer DatLikvSkut, each falling back to Datum. For example, an order with no
        /// DatOd and Datum 1.3. returns 1.3. Other field names return Datum for any source type. An
        /// unknown source type throws only for PriceTotalChanged and PaidChanged.
        /// </summary>
        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            string sourceType = SourceData.GetString("SourceType");
            var datum = SourceData.GetDateTime("Datum");

            switch (fieldName)
            {
                case "PriceTotalChanged":
                    switch (sourceType)
                    {
                        case "Invoice":
                            return datum;
                        case "Order":
                            var datumOd = SourceData.GetDateTime("DatOd");
                            return datumOd ?? datum;
                        case "Proposal":
                        case "SalesVouchers":
                            return datum;
                        default:
                            throw GetUnknownPohodaCartTypeException(sourceType);
                    }
                case "PaidChanged":
                    switch (sourceType)
                    {
                        case "Invoice":
                            var invoicepaidDateTime = SourceData.GetDateTime("DatLikvSkut");
                            return invoicepaidDateTime ?? datum;
                        case "Order":
                            var orderDatLikvSkut = SourceData.GetDateTime("DatOd");
                            return orderDatLikvSkut ?? datum;
                        case "Proposal":
                        case "SalesVouchers":
                            return datum;
                        default:
                            throw GetUnknownPohodaCartTypeException(sourceType);
                    }
                default:
                    return datum;
            }
        }

        /// <summary>
        /// The currency comes from the first project whose HID equals the numeric CisloZAK, e.g.
        /// "42" finds HID 42. A missing or non-numeric CisloZAK, or no matching project, returns
        /// null.
        /// </summary>
        protected override Guid? GetParentCurrency()
        {
            int? hid = GetHidFromCisloZak();
            if (!hid.HasValue)
            {
                return null;
            }

            DbQueryParameter hidParameter = new DbQueryParameter("@HID", hid);
            OutlookItem[] relatedProjects = itemStore.SearchItems("HID = @HID", "Projects", hidParameter.ConvertToArray(), null);

            if (relatedProjects.IsEmpty())
            {
                return null;
            }

            return relatedProjects.First().GetGuid("CurrencyEn");
        }

        /// <summary>
        /// Returns the GUID of the first item related through the given folder and relation type,
        /// or null when there is none.
        /// </summary>
        private Guid? GetRelatedItem(string folderName, string relationType)
        {
            IEnumerable<ItemIdentificator> relatedItemsIdentifiers = GetRelatedItemsIdentificators(folderName, relationType);
            if (relatedItemsIdentifiers.IsEmpty())
            {
                return null;
            }

            return relatedItemsIdentifiers.First().ItemGuid;
        }

        /// <summary>
        /// The ICO is compared with the company's IdentificationNumber after the query strips its
        /// spaces; the Pohoda value itself is used unchanged.
        /// </summary>
        private void CreateCompanyRelationByIdentificationNumber()
        {
            string companyIdentificationNumber = SourceData.GetString("ICO");
            if (string.IsNullOrEmpty(companyIdentificationNumber))
            {
                return;
            }

            DbQueryParameter[] parameters = { new DbQueryParameter("@PohodaICO", companyIdentificationNumber) };
            ItemVersion[] relatedItem = itemStore.SearchItemsIdentifiers("REPLACE(IdentificationNumber, ' ', '') = @PohodaICO", "Companies", parameters, null);
            if (relatedItem.IsEmpty())
            {
                return;
            }

            // An ambiguous ICO creates no relation, so a cart is never tied to one of several
            // companies by guess.
            if (relatedItem.Length > 1)
            {
                Logger.LogWarning($"There are multiple companies with '{companyIdentificationNumber}' identification number in the system.");
                return;
            }

            CreateRelation(relatedItem.First(), "CUSTOMER");
        }

        /// <summary>
        /// The Pohoda e-mail must equal one of a contact's three e-mail addresses exactly; a
        /// missing address or several matching contacts create no relation.
        /// </summary>
        private void CreateContactRelationByEmailAddress()
        {
            string contactEmailAddress = SourceData.GetString("Email");
            if (string.IsNullOrEmpty(contactEmailAddress))
            {
                return;
            }

            string queryCondition = "Email1Address = @PohodaEmail OR Email2Address = @PohodaEmail OR Email3Address = @PohodaEmail";
            DbQueryParameter[] parameters = { new DbQueryParameter("@PohodaEmail", contactEmailAddress) };
            ItemVersion[] relatedItem = itemStore.SearchItemsIdentifiers(queryCondition, "Contacts", parameters, null);
            if (relatedItem.IsEmpty())
            {
                return;
            }

            if (relatedItem.Length > 1)
            {
                Logger.LogWarning($"There are multiple contacts with '{contactEmailAddress}' email address in the system.");
                return;
            }

            CreateRelation(relatedItem.First(), "CONTACTPERSON");
        }

        /// <summary>
        /// When a relation between this cart and the target is already queued for removal, it is
        /// taken off that list and kept instead of creating a new one. The loop returns right after
        /// Remove, so the collection is not enumerated again after being changed.
        /// </summary>
        private void CreateRelation(ItemVersion itemToRelate, string relationType)
        {
            if (!relationsToRemoveRelationDataIdentifiers.IsEmpty())
            {
                foreach (var relationDataGuid in relationsToRemoveRelationDataIdentifiers)
                {
                    bool isThere = relationsManager.GetRelationItemsByRelationDataGuid(relationDataGuid)
                        .Any(x => Equals(x.GetGuid("ItemGUID1"), ItemGuid) && Equals(x.GetGuid("ItemGUID2"), itemToRelate.ItemGuid));
                    if (isThere)
                    {
                        relationsToRemoveRelationDataIdentifiers.Remove(relationDataGuid);
                        return;
                    }
                }
            }

            // Otherwise a new relation is prepared unless this exact relation already exists.
            if (!IsRelationExists(itemToRelate.FolderName, itemToRelate.ItemGuid, relationType))
            {
                PrepareRelationForCreate(itemToRelate.ItemGuid, itemToRelate.FolderName, relationType);
            }
        }

        private bool IsAnyCompanyOrContactRelated()
        {
            return IsRelationExists("Companies", null, "CUSTOMER") || IsRelationExists("Contacts", null, "CONTACTPERSON");
        }

        /// <summary>
        /// Projects and Leads use the CART relation type, the same type the superior item field
        /// creates.
        /// </summary>
        private bool IsAnyProjectOrLeadRelated()
        {
            return IsRelationExists("Projects", null, "CART") || IsRelationExists("Leads", null, "CART");
        }

        /// <summary>
        /// Maps a Pohoda document type code to a CartType enumeration value name, e.g. 104 or 106
        /// give the sales proforma invoice. Codes 102 and 112 map only for SK localization and
        /// otherwise fall through to null, like any unknown code.
        /// </summary>
        private string GetCartTypeFileAs(int pohodaTypeIdentifier)
        {
            switch (pohodaTypeIdentifier)
            {
                case 101:
                    return "CartType - Sales invoice";
                case 111:
                    return "CartType - Purchase invoice";
                case 104:
                case 106:
                    return "CartType - Sales proforma invoice";
                case 114:
                case 116:
                    return "CartType - Purchase proforma invoice";
                case 102:
                    if (pohodaLocalization == PohodaLocalization.SK)
                    {
                        return "CartType - Issued correction invoice";
                    }
                    break;
                case 108:
                    return "CartType - Issued correction invoice";
                case 112:
                    if (pohodaLocalization == PohodaLocalization.SK)
                    {
                        return "CartType - Received correction invoice";
                    }
                    break;
                case 118:
                    return "CartType - Received correction invoice";
                case 201:
                    return "CartType - Purchase order";
                case 202:
                    return "CartType - Sales order";
                case 301:
                    return "CartType - Received proposal";
                case 302:
                    return "CartType - Issued proposal";
                case 401:
                    return "CartType - Sales voucher";
            }
            return null;
        }

        /// <summary>
        /// Returns null when the CartType enumeration has no value with that name.
        /// </summary>
        private Guid? GetCartType(string typeFileAs)
        {
            var enumValueItem = enumerationsManager.GetEnumValueItemByName(typeFileAs, "CartType");
            if (enumValueItem == null)
            {
                return null;
            }
            return enumValueItem.ItemGuid;
        }

        /// <summary>
        /// Derives the state from source columns. For an invoice, RelPk 2 that is not Vyrizeno and
        /// has a nonzero KcLikv is "to be invoiced"; any other zero KcLikv is paid; the rest is
        /// invoiced. For example, RelPk 1 with KcLikv 500 is invoiced. For an order, a cancellation
        /// date wins over Vyrizeno. Sales vouchers are always issued. An unknown source type or an
        /// empty setting value throws.
        /// </summary>
        private string GetWorkflowStateFileAs()
        {
            string stateGlobalSettingsName;
            string sourceType = SourceData.GetString("SourceType");
            switch (sourceType)
            {
                case "Invoice":
                    int relationType = SourceData.GetInteger("RelPk", 0).Value;
                    bool finished = SourceData.GetBoolean("Vyrizeno", false).Value;
                    decimal toBePaid = SourceData.GetDecimal("KcLikv", 0).Value;
                    if (relationType == 2 && !finished && toBePaid != 0)
                    {
                        stateGlobalSettingsName = INVOICE_TO_BE_INVOICED_STATE_GS_NAME;
                    }
                    else if (toBePaid == 0)
                    {
                        stateGlobalSettingsName = INVOICE_PAID_STATE_GS_NAME;
                    }
                    else
                    {
                        stateGlobalSettingsName = INVOICE_INVOICED_STATE_GS_NAME;
                    }
                    break;
                case "Order":
                    DateTime? finishedDate = SourceData.GetDateTime("DatStorn");
                    bool isHandled = SourceData.GetBoolean("Vyrizeno", false).Value;
                    if (finishedDate != null)
                    {
                        stateGlobalSettingsName = ORDER_CANCELED_STATE_GS_NAME;
                    }
                    else if (isHandled)
                    {
                        stateGlobalSettingsName = ORDER_PROCESSED_STATE_GS_NAME;
                    }
                    else
                    {
                        stateGlobalSettingsName = ORDER_IN_PROCESS_STATE_GS_NAME;
                    }
                    break;
                case "Proposal":
                    isHandled = SourceData.GetBoolean("Vyrizeno", false).Value;
                    if (!isHandled)
                    {
                        stateGlobalSettingsName = PROPOSAL_IN_PROCESS_STATE_GS_NAME;
                    }
                    else
                    {
                        stateGlobalSettingsName = PROPOSAL_PROCESSED_STATE_GS_NAME;
                    }
                    break;
                case "SalesVouchers":
                    stateGlobalSettingsName = SALES_VOUCHERS_ISSUED_STATE_GS_NAME;
                    break;
                default:
                    throw new InvalidOperationException($"'{sourceType}' is unknown Pohoda data source");
            }

            string fileAs = GetWorkflowStateFileAs(stateGlobalSettingsName);

            if (string.IsNullOrEmpty(fileAs))
            {
                throw new InvalidOperationException($"Global setting '{stateGlobalSettingsName}' has to have value");
            }

            return fileAs;
        }

        /// <summary>
        /// Used only to compare the derived state with the paid state.
        /// </summary>
        private string GetPaidStateFileAs()
        {
            return GetWorkflowStateFileAs(INVOICE_PAID_STATE_GS_NAME);
        }

        /// <summary>
        /// Used only to compare the derived state with the invoiced state.
        /// </summary>
        private string GetInvoicedStateFileAs()
        {
            return GetWorkflowStateFileAs(INVOICE_INVOICED_STATE_GS_NAME);
        }

        /// <summary>
        /// Reads the global setting as a string; a missing value becomes an empty string, which the
        /// parameterless overload rejects.
        /// </summary>
        private string GetWorkflowStateFileAs(string stateGlobalSettingsName)
        {
            return Convert.ToString(globalSettingsManager.GetSetting(stateGlobalSettingsName, null, false));
        }

        /// <summary>
        /// A null code throws. A code that GetCartTypeFileAs does not map, or a name missing from
        /// the CartType enumeration, leaves TypeEn unchanged, and such an item is later skipped on
        /// save.
        /// </summary>
        private void SetTypeGuid(object itemValue)
        {
            if (itemValue == null)
            {
                throw new InvalidOperationException("Type referenced field cannot be empty");
            }

            // Convert.ToInt32 accepts both numeric values and numeric strings, e.g. "101".
            string typeFileAs = GetCartTypeFileAs(Convert.ToInt32(itemValue));
            if (typeFileAs == null)
            {
                return;
            }

            var typeGuid = GetCartType(typeFileAs);
            if (!typeGuid.HasValue)
            {
                return;
            }

            // Writes through the base class because the overridden SetFieldValue would send TypeEn
            // back here.
            base.SetFieldValue(TYPE_FIELD_NAME, null, typeGuid);
        }

        /// <summary>
        /// Finds the workflow model for the cart type, loads that model and its enumeration type,
        /// and looks up the derived state name within that enumeration. StateEn and PrevStateEn are
        /// set, and statusChanged becomes true, only when the resolved state differs from the
        /// current one.
        /// </summary>
        private void SetStateGuid(out bool statusChanged)
        {
            statusChanged = false;

            string workflowStateFileAs = GetWorkflowStateFileAs();
            // TypeEn has already been checked for null by OnBeforeSaveChangesToItemStore, the only
            // caller.
            Guid cartTypeGuid = this.GetGuid(TYPE_FIELD_NAME).Value;

            bool exist;
            Guid? workflowModelGuid = BasicWorkflowManager.GetWorkflowModelByParentTypeGuid(itemStore, cartTypeGuid, out exist);
            if (!workflowModelGuid.HasValue)
            {
                throw new InvalidOperationException($"Workflow model cannot be found for parent type = '{cartTypeGuid}'");
            }

            OutlookItem modelItem = itemStore.LoadItem(workflowModelGuid.Value, "Models");
            if (modelItem == null)
            {
                throw new InvalidOperationException($"Model item with ItemGuid = '{workflowModelGuid.Value}' cannot be loaded");
            }

            Guid modelEnumTypeGuid = modelItem.GetGuid("EnumTypeGUID").Value;
            OutlookItem modelEnumTypeItem = itemStore.LoadItem(modelEnumTypeGuid, "EnumTypes");
            string modelEnumTypeName = modelEnumTypeItem.GetString("EnumName");
            var workflowStateEnumValueItem = enumerationsManager.GetEnumValueItemByName(workflowStateFileAs, modelEnumTypeName);
            if (workflowStateEnumValueItem == null)
            {
                throw new InvalidOperationException("Workflow state '" + workflowStateFileAs + "' cannot be found");
            }

            Guid stateGuid = workflowStateEnumValueItem.ItemGuid;
            Guid? actualStateGuid = this.GetGuid("StateEn");
            if (Equals(stateGuid, actualStateGuid))
            {
                return;
            }

            // The base setter is used because the overridden SetFieldValue ignores StateEn writes.
            base.SetFieldValue("StateEn", null, stateGuid);
            base.SetFieldValue("PrevStateEn", null, actualStateGuid);
            statusChanged = true;
        }

        /// <summary>
        /// Only new carts get an ID: one more than the highest stored ID, e.g. stored IDs 3 and 7
        /// give 8, and an empty Carts folder gives 1.
        /// </summary>
        private void SetCartId()
        {
            if (!IsNewItem)
            {
                return;
            }

            var items = itemStore.SearchItemsIntoDataSet("ID IS NOT NULL", "Carts", null, null, new[] { "ID" });
            int nextId = 0;
            if (items.DataSetHasData())
            {
                nextId = items.GetDataTable().Rows.Cast<DataRow>().Max(x => x.GetInteger("ID", 0)).Value;
            }

            base.SetFieldValue("ID", typeof(int), ++nextId);
        }

        /// <summary>
        /// Returns CisloZAK as an integer, or null when it is empty or not a valid integer.
        /// </summary>
        private int? GetHidFromCisloZak()
        {
            string cisloZak = SourceData.GetString("CisloZAK");
            if (string.IsNullOrEmpty(cisloZak))
            {
                return null;
            }

            int outVal;
            if (!int.TryParse(cisloZak, out outVal))
            {
                return null;
            }
            return outVal;
        }

        /// <summary>
        /// Superior item relation that can point to either a project or a lead through the CART
        /// relation type; its referenced field name differs per folder.
        /// </summary>
        private class CartsSuperiorItemRelationField : SynchronizationFields.RelationField
        {
            private readonly string relatedTableReferencedFieldName;

            public CartsSuperiorItemRelationField(string relatedTableReferencedFieldName)
                : base("SuperiorItem", new[] { "Projects", "Leads" }, "CART", relatedTableReferencedFieldName, ReferencedValueMissingHandlingType.AssignNullValue, null)
            {
                this.relatedTableReferencedFieldName = relatedTableReferencedFieldName;
            }

            /// <summary>
            /// Callers must use GetReferencedFieldName(folderName), because the stored definition
            /// covers two folders.
            /// </summary>
            public override string ReferencedFieldName
            {
                get
                {
                    throw new InvalidOperationException("Cannot access ReferencedFieldName directly since it can contains defitniion for two fields");
                }
            }

            /// <summary>
            /// Extracts the field name that belongs to the given folder from the combined
            /// definition.
            /// </summary>
            public override string GetReferencedFieldName(string folderName)
            {
                string referencedFieldName;
                SynchronizationHelper.GetFieldIdentificators(relatedTableReferencedFieldName, folderName, out referencedFieldName);
                return referencedFieldName;
            }

            /// <summary>
            /// Starts with every current superior relation marked for removal. If a found item is
            /// already related, RemoveAll unmarks it and reports a nonzero count, so no new
            /// relation is queued. Otherwise one new relation is queued. Whatever is still marked
            /// is passed to the removal callback, so a null value removes all superior relations.
            /// </summary>
            protected internal override void SetFieldValue(object value, IItemStore itemStore,
                SynchronizationOulookItemBase item, List<UniqueRelation> relationsToCreate, Action<SynchronizationFields.RelationField, ItemIdentificator> onRemoveRelationToItem)
            {
                List<ItemIdentificator> itemsMarkedForRemove = GetRelatedItems(item.ItemGuid, new RelationsManager(itemStore)).ToList();

                if (value != null)
                {
                    var superiorItemIdentificators = FindRelatedItemsByValue(itemStore, value).ToArray();
                    if (!superiorItemIdentificators.IsEmpty() && itemsMarkedForRemove.RemoveAll(x => superiorItemIdentificators.Any(y => y.ItemGuid == x.ItemGuid && y.FolderName == x.FolderName)) == 0)
                    {
                        ItemIdentificator targetItem;
                        // FindRelatedItemsByValue yields at most one item per folder, so more than
                        // one result means exactly one project and one lead.
                        if (superiorItemIdentificators.Length == 1)
                        {
                            targetItem = superiorItemIdentificators.First();
                        }
                        else
                        {
                            ItemIdentificator relatedLead = superiorItemIdentificators.FirstOrDefault(x => x.FolderName == "Leads");
                            ItemIdentificator relatedProject = superiorItemIdentificators.FirstOrDefault(x => x.FolderName == "Projects");
                            // The lead is chosen when the cart already has a GENERAL relation to
                            // the matching project; otherwise the project is chosen.
                            targetItem = itemStore.IsRelationPresent(item.ItemGuid, relatedProject.ItemGuid, "GENERAL", false) ? relatedLead : relatedProject;
                        }

                        UniqueRelation relation = new UniqueRelation(item.ItemGuid, targetItem.ItemGuid,
                            item.FolderName, targetItem.FolderName, itemStore.UserGuid, RelationType);
                        relationsToCreate.Add(relation);
                    }
                }

                foreach (ItemIdentificator relationToDelete in itemsMarkedForRemove)
                {
                    onRemoveRelationToItem(this, relationToDelete);
                }
            }

            /// <summary>
            /// Lazily searches each related folder with LIKE, so % or _ in the value act as
            /// wildcards. A folder with no match yields nothing, one with several matches throws,
            /// and the queries run only while the caller enumerates the result.
            /// </summary>
            protected IEnumerable<ItemIdentificator> FindRelatedItemsByValue(IItemStore itemStore, object value)
            {
                foreach (string relatedTable in RelatedTables)
                {
                    string referencedFieldName = GetReferencedFieldName(relatedTable);
                    string referencedFieldParameter = "@" + referencedFieldName;
                    string queryCondition = referencedFieldName + " LIKE " + referencedFieldParameter;
                    var parameters = new[] { new DbQueryParameter(referencedFieldParameter, value) };
                    ItemVersion[] relateditems = itemStore.SearchItemsIdentifiers(queryCondition, relatedTable, parameters, null);
                    if (!relateditems.IsEmpty())
                    {
                        if (relateditems.Length == 1)
                        {
                            yield return relateditems[0];
                        }
                        else
                        {
                            throw new InvalidOperationException($"More than one item found in '{relatedTable}' module with '{value}' value in '{referencedFieldName}' field. This value is used as item identificator and has to be unique.");
                        }
                    }
                }
            }
        }
    }
}
