/*
 * Abstract base for an item in a client item store that is synchronized with Pohoda data. It loads
 * its field values from the store by GUID and routes field reads and writes through optional
 * handlers (relation, enumeration, foreign key, workflow, VAT rate). It also keeps price columns
 * in step with currency conversion. Relation edits are only queued in relationsToCreate and
 * relationsToRemoveRelationDataIdentifiers, and SaveChangesToItemStore applies them after the
 * field values are saved. The suspendSynchronizationFieldsProcessing and importFromPohoda flags
 * decide when the handlers are bypassed, and derived classes supply the handler map, the price
 * change date and optional post-save work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;

    public abstract class SynchronizationOulookItemBase : OutlookItem
    {
        /// <summary>
        /// Column under which each row read from the Relations folder carries its relation data
        /// identifier; it is requested as a return field and compared against the queued removals.
        /// </summary>
        private const string RELATION_DATA_GUID_FIELD_NAME = "RelationDataGUID";

        protected readonly IClientVersionAwareItemStore itemStore;
        protected readonly RelationsManager relationsManager;
        protected readonly EnumerationsManager enumerationsManager;
        protected readonly GlobalSettingsManager globalSettingsManager;
        protected readonly CurrencyExchangeRateHelper currencyExchangeRateHelper;
        protected readonly PohodaLocalization pohodaLocalization;
        /// <summary>
        /// Row given at construction; when it is null the item is flagged importFromPohoda. Derived
        /// code reads it through SourceData, which throws when it is missing.
        /// </summary>
        private readonly DataRow sourceData;
        /// <summary>
        /// While true, SetFieldValue and GetFieldValue skip every handler and act as plain field
        /// access; it is raised around loading and copying.
        /// </summary>
        protected bool suspendSynchronizationFieldsProcessing;
        /// <summary>
        /// Set only when no source row is passed. SetFieldValue bypasses handlers when it is true,
        /// while GetFieldValue applies handlers only when it is true.
        /// </summary>
        protected readonly bool importFromPohoda;

        /// <summary>
        /// Maps field names to their special handlers; a field not in this map is treated as a
        /// plain column by SetFieldValue and GetFieldValue.
        /// </summary>
        public abstract Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields { get; }

        /// <summary>
        /// Supplies the date used as the exchange-rate date when converting a price; the argument
        /// is the name of the price's date-changed column.
        /// </summary>
        protected abstract DateTime? GetPriceChangedDate(string fieldName);

        /// <summary>
        /// Relations waiting to be saved; relation lookups also read this list, so queued relations
        /// count before they are stored.
        /// </summary>
        protected readonly List<UniqueRelation> relationsToCreate = new List<UniqueRelation>();
        /// <summary>
        /// RelationDataGUID values of stored relations waiting for removal; lookups skip rows
        /// listed here, so a pending removal already looks removed.
        /// </summary>
        protected readonly List<Guid> relationsToRemoveRelationDataIdentifiers = new List<Guid>();

        /// <summary>
        /// Filled by InitializePriceAndIgnoredFields from the currency helper's metadata for this
        /// folder; stays empty when the folder has no price columns.
        /// </summary>
        protected string[] priceFields = new string[] { };
        protected List<string> commonIgnoredFields = new List<string>();

        /// <summary>
        /// Opens an existing item: checks arguments, builds helpers over the same store, reads
        /// price metadata and then loads every field from the store, so an unknown GUID makes
        /// construction throw from LoadFromDatabase.
        /// </summary>
        public SynchronizationOulookItemBase(IClientVersionAwareItemStore itemStore,
                                             EnumerationsManager enumerationsManager, Guid itemGuid,
                                             string folderName, PohodaLocalization pohodaLocalization,
                                             DataRow sourceData = null) : base(itemGuid, folderName)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            if (enumerationsManager == null)
                throw new ArgumentNullException(nameof(enumerationsManager));

            if (String.IsNullOrEmpty(folderName))
                throw new ArgumentNullException(nameof(folderName));

            if (sourceData == null)
                importFromPohoda = true;

            this.itemStore = itemStore;
            this.sourceData = sourceData;

            relationsManager = new RelationsManager(itemStore);
            this.enumerationsManager = enumerationsManager;
            this.pohodaLocalization = pohodaLocalization;
            globalSettingsManager = new GlobalSettingsManager(itemStore);
            currencyExchangeRateHelper = new CurrencyExchangeRateHelper(this.itemStore);

            InitializePriceAndIgnoredFields();
            LoadFromDatabase();
        }

        /// <summary>
        /// Creates a new item: same setup, but nothing is loaded and IsNewItem is set, so IsChanged
        /// reports every field as changed and relation lookups skip the store.
        /// </summary>
        public SynchronizationOulookItemBase(IClientVersionAwareItemStore itemStore,
                                             EnumerationsManager enumerationsManager,
                                             string folderName, PohodaLocalization pohodaLocalization,
                                             DataRow sourceData = null) : base(folderName)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            if (enumerationsManager == null)
                throw new ArgumentNullException(nameof(enumerationsManager));

            if (String.IsNullOrEmpty(folderName))
                throw new ArgumentNullException(nameof(folderName));

            if (sourceData == null)
                importFromPohoda = true;

            this.itemStore = itemStore;
            this.sourceData = sourceData;

            relationsManager = new RelationsManager(itemStore);
            this.enumerationsManager = enumerationsManager;
            this.pohodaLocalization = pohodaLocalization;
            globalSettingsManager = new GlobalSettingsManager(itemStore);
            currencyExchangeRateHelper = new CurrencyExchangeRateHelper(this.itemStore);

            InitializePriceAndIgnoredFields();

            IsNewItem = true;
        }

        /// <summary>
        /// Lighter internal constructor: only the store and currency helper are set, and
        /// relationsManager, enumerationsManager, globalSettingsManager and pohodaLocalization stay
        /// unassigned, so such an instance suits only work that needs none of them.
        /// </summary>
        internal SynchronizationOulookItemBase(IClientVersionAwareItemStore itemStore, string folderName) : base(folderName)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            if (String.IsNullOrEmpty(folderName))
                throw new ArgumentNullException(nameof(folderName));

            this.itemStore = itemStore;
            currencyExchangeRateHelper = new CurrencyExchangeRateHelper(this.itemStore);
            InitializePriceAndIgnoredFields();
        }

        /// <summary>
        /// True only for items built by the new-item constructor; it has no setter, so it cannot
        /// change afterwards.
        /// </summary>
        internal bool IsNewItem { get; }

        protected string[] PriceFields => priceFields;

        public virtual string[] IgnoredFields => commonIgnoredFields.ToArray();

        internal IClientVersionAwareItemStore ItemStore => itemStore;

        /// <summary>
        /// Throws instead of returning null, so derived code that needs the source row fails with a
        /// clear message when none was given.
        /// </summary>
        protected DataRow SourceData
        {
            get
            {
                if (sourceData == null)
                    throw new InvalidOperationException("SynchronizationOutlookItem source data property is not initialized");

                return sourceData;
            }
        }

        public bool CanDeleteItem { get; internal set; }

        /// <summary>
        /// Reads the folder's price column names; if there are any, their companion columns (price
        /// in default currency, price in parent currency, price-changed date) are added to
        /// commonIgnoredFields, which IgnoredFields exposes. These companions are computed in
        /// SetPriceDependentFields.
        /// </summary>
        protected virtual void InitializePriceAndIgnoredFields()
        {
            priceFields = currencyExchangeRateHelper.GetPriceColumnNames(FolderName, Enums.PriceColumnInformationType.PriceColumnName) ?? new string[] { };

            if (priceFields.IsEmpty())
                return;

            var ignoredPriceFieldTypes = new[]
            {
                Enums.PriceColumnInformationType.PriceInDefaultCurrencyColumnName,
                Enums.PriceColumnInformationType.PriceInParentCurrencyColumnName,
                Enums.PriceColumnInformationType.PriceChangedColumnName
            };

            var ignoredPriceFields = currencyExchangeRateHelper.GetPriceColumnNames(FolderName, ignoredPriceFieldTypes);

            if (ignoredPriceFields.IsEmpty())
                return;

            commonIgnoredFields.AddRange(ignoredPriceFields);
        }

        /// <summary>
        /// Copies the current values to a plain OutlookItem with the same GUID and folder. Handlers
        /// are suspended so values are copied raw, and the finally block lowers the flag even if
        /// CopyTo throws.
        /// </summary>
        public OutlookItem GetSimpleOutlookItem()
        {
            suspendSynchronizationFieldsProcessing = true;
            try
            {
                var item = new OutlookItem(ItemGuid, FolderName);
                CopyTo(item);

                return item;
            }
            finally
            {
                suspendSynchronizationFieldsProcessing = false;
            }
        }

        /// <summary>
        /// Loads item values from item store to this item.
        /// </summary>
        public void LoadFromDatabase()
        {
            // Single-row lookup by GUID.
            var whereClause = "ItemGUID = @ItemGUID";
            var parameters = new DbQueryParameter("@ItemGUID", ItemGuid).ConvertToArray();

            var result = itemStore.SearchItemsIntoDataSet(whereClause, FolderName, parameters);

            if (!result.DataSetHasData())
                throw new InvalidOperationException($"Item with GUID '{ItemGuid}' not found");

            // With handlers suspended, stored values go in as they are, without relation,
            // enumeration or price handling.
            suspendSynchronizationFieldsProcessing = true;
            try
            {
                var row = result.GetFirstRow();

                // Copies every column except ItemGUID, which the item already holds, and Server_
                // columns other than Server_PohodaId. Null or DBNull values become typed empty
                // fields via AddEmptyField, so the column still exists with its type.
                foreach (DataColumn column in result.GetDataTable().Columns)
                {
                    if (column.ColumnName.Equals("ItemGUID"))
                        continue;

                    if (column.ColumnName.StartsWith("Server_") &&
                        column.ColumnName != "Server_PohodaId")
                        continue;

                    if (row[column] == null || row[column] == DBNull.Value)
                        AddEmptyField(column.ColumnName, column.DataType);
                    else
                        this[column.ColumnName] = row[column];
                }
            }
            finally
            {
                suspendSynchronizationFieldsProcessing = false;
            }
        }

        /// <summary>
        /// Saves field values only when IsChanged finds a difference in the mapped fields. Queued
        /// relation changes are applied either way, and OnAfterSaveChangesToItemStore runs when
        /// either step had work.
        /// </summary>
        public void SaveChangesToItemStore(MappingItem[] mappingItems)
        {
            // The comparison with the stored copy is made before anything is written.
            var changed = IsChanged(mappingItems);

            suspendSynchronizationFieldsProcessing = true;
            if (changed)
                SaveItem(this);


            ProcessItemRelations(out bool relationsCahnged);

            if (changed || relationsCahnged)
            {
                OnAfterSaveChangesToItemStore();
            }
        }

        /// <summary>
        /// On ItemConflictException it logs, reloads the stored item, copies its ItemVersion into
        /// item and retries through recursion, so local values overwrite the stored ones; each
        /// further conflict triggers another retry.
        /// </summary>
        private void SaveItem(OutlookItem item)
        {
            try
            {
                itemStore.SaveItem(this);
            }
            catch (ItemConflictException)
            {
                Logger.LogWarning($"Item version conflict occured on item with id = '{item.ItemGuid}' on folder '{item.FolderName}'. Changes will be overridden.");
                var fromStore = itemStore.LoadItem(item.ItemGuid, item.FolderName);
                item["ItemVersion"] = fromStore["ItemVersion"];
                SaveItem(item);
            }
        }

        /// <summary>
        /// Removals run before creations. For a directional relation, an existing GENERAL relation
        /// between the same two items is removed first, so the new one replaces it.
        /// relationsCahnged only reports that a queue was non-empty; the queues are not cleared
        /// here.
        /// </summary>
        private void ProcessItemRelations(out bool relationsCahnged)
        {
            foreach (var relationToRemove in relationsToRemoveRelationDataIdentifiers)
            {
                relationsManager.RemoveRelation(relationToRemove);
            }

            foreach (var uR in relationsToCreate)
            {
                if (uR.IsRelationTypeDirectional() == true && itemStore.IsRelationPresent(uR.ItemGuid1, uR.ItemGuid2, "GENERAL"))
                {
                    var relationGuid = relationsManager.GetRelationDataGuid(uR.ItemGuid1, uR.ItemGuid2, "GENERAL");
                    relationsManager.RemoveRelation(relationGuid.Value);
                }

                uR.SaveRelation(itemStore);
            }

            relationsCahnged = relationsToCreate.IsEmpty() == false || relationsToRemoveRelationDataIdentifiers.IsEmpty() == false;
        }

        /// <summary>
        /// For each price field whose value differs from the stored item, recomputes the derived
        /// currency columns and change date; the base always returns true, and overrides may return
        /// false.
        /// </summary>
        internal virtual bool OnBeforeSaveChangesToItemStore()
        {
            if (PriceFields.IsEmpty())
                return true;

            foreach (var priceField in PriceFields)
            {
                if (IsChanged(priceField))
                    SetPriceDependentFields(priceField);
            }

            return true;
        }

        protected virtual void OnAfterSaveChangesToItemStore()
        {
        }

        /// <summary>
        /// Returns true when there is no stored item, or when the stored
        /// Server_PohodaAccountingUnit is null or differs from this item's. It also returns true
        /// when any mapped field of this folder differs. Relation fields are skipped because the
        /// relation queues track them, and mapping entries for other folders are ignored.
        /// </summary>
        protected virtual bool IsChanged(MappingItem[] mappingItems)
        {
            var storedItem = itemStore.LoadItem(ItemGuid, FolderName);

            if (storedItem == null)
                return true;

            var pohodaAccountingUnitFieldName = "Server_PohodaAccountingUnit";
            if (storedItem.GetString(pohodaAccountingUnitFieldName) == null || storedItem.GetString(pohodaAccountingUnitFieldName) != this.GetString(pohodaAccountingUnitFieldName))
            {
                return true;
            }

            // SynchronizationHelper splits each mapping entry into a folder name and a field name.
            var fieldNamesToProcess = mappingItems.Select(x => x.Field).ToArray();
            foreach (var fieldNameToProcess in fieldNamesToProcess)
            {
                SynchronizationHelper.GetFieldIdentificators(fieldNameToProcess, this, out string folderName, out string fieldName);

                if (IsRelationField(fieldName))
                    continue;

                if (FolderName != folderName)
                    continue;

                if (IsChanged(fieldName, storedItem)) //porovnani hodnot
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the handler map has the field and its handler is a RelationField.
        /// </summary>
        public bool IsRelationField(string fieldName)
        {
            if (AdditionalSynchronizationFields.IsEmpty())
                return false;

            return AdditionalSynchronizationFields.ContainsKey(fieldName)
                && AdditionalSynchronizationFields[fieldName] is RelationField;
        }

        /// <summary>
        /// New items and items with no stored copy always count as changed, and a field this item
        /// lacks counts as unchanged. Nulls compare as empty strings, so null equals "", but
        /// object.Equals treats boxed values of different types, such as int 1 and long 1, as
        /// different.
        /// </summary>
        public bool IsChanged(string fieldName, OutlookItem storedItem = null) //porovnani hodnot
        {
            if (IsNewItem)
                return true;

            storedItem = storedItem ?? itemStore.LoadItem(ItemGuid, FolderName);

            if (storedItem == null)
                return true;

            if (ContainsField(fieldName) == false)
            {
                return false;
            }

            return !Equals(this[fieldName] ?? String.Empty, storedItem[fieldName] ?? String.Empty);
        }

        /// <summary>
        /// Hook for derived classes to check Pohoda rows for duplicates; the base accepts all of
        /// them.
        /// </summary>
        internal virtual bool CheckForDuplicity(DataRow[] pohodaData)
        {
            return true;
        }

        /// <summary>
        /// Always throws PohodaDuplicityException with the folder, field and value, so a derived
        /// duplicate check ends there.
        /// </summary>
        protected void OnDuplicityFound(string message, string fieldName, string value)
        {
            throw new PohodaDuplicityException(message, FolderName, fieldName, value);
        }

        /// <summary>
        /// Lazy iterator: it first yields queued relations matching the folder and type, then, for
        /// existing items, stored relations whose RelationDataGUID is not queued for removal.
        /// Nothing runs until enumeration, so queue changes made before then are reflected.
        /// </summary>
        protected IEnumerable<ItemIdentificator> GetRelatedItemsIdentificators(string relatedFolderName, string relationType = "GENERAL")
        {
            #region All new/changed relations

            var newRelations = relationsToCreate.Where(x => IsRelationMatch(x, relatedFolderName, relationType: relationType));
            if (newRelations.IsEmpty() == false)
            {
                foreach (var relation in newRelations)
                {
                    yield return GetItemRelatedItemIdentificator(relation);
                }
            }

            #endregion

            if (IsNewItem)
                yield break;

            #region Old not rewrited relations

            // Stored rows are found only where this item is ItemGUID1.
            var relationItems = GetRelationItems(relatedFolderName, relationType);
            if (relationItems.IsEmpty())
                yield break;

            var oldNotChangedRelations = relationItems.Where(x => !relationsToRemoveRelationDataIdentifiers.Contains(x.GetGuid(RELATION_DATA_GUID_FIELD_NAME).Value));
            foreach (var relation in oldNotChangedRelations)
            {
                yield return GetItemRelatedItemIdentificator(relation);
            }

            #endregion
        }

        /// <summary>
        /// Uses the same sources as GetRelatedItemsIdentificators but only answers whether a match
        /// exists. itemGuid narrows the queued relations to one related item; the stored rows are
        /// checked by folder and type only.
        /// </summary>
        internal bool IsRelationExists(string relatedFolderName, Guid? itemGuid = null, string relationType = "GENERAL")
        {
            if (relationsToCreate.Any(x => IsRelationMatch(x, relatedFolderName, itemGuid, relationType: relationType)))
                return true;

            if (IsNewItem)
                return false;

            var relationItems = GetRelationItems(relatedFolderName, relationType);
            if (relationItems.IsEmpty())
                return false;

            return relationItems.Any(x => !relationsToRemoveRelationDataIdentifiers.Contains(x.GetGuid(RELATION_DATA_GUID_FIELD_NAME).Value));
        }

        /// <summary>
        /// Queries the Relations folder for rows of the given type where this item is ItemGUID1 and
        /// the other side has the related folder's object type. It returns null, not an empty
        /// array, when nothing matches.
        /// </summary>
        private DataRow[] GetRelationItems(string relatedFolderName, string relationType)
        {
            var whereClause = "RelationTypeID = @RelationTypeID AND ItemGUID1 = @ItemGuid AND ObjectTypeID2 = @RelatedObjectTypeId";
            var parameters = new[]
            {
                new DbQueryParameter("@RelationTypeID", jalsaRen.Core.Constants.RelationTypes.GetRelationTypeId(relationType)),
                new DbQueryParameter("@ItemGuid", ItemGuid),
                new DbQueryParameter("@RelatedObjectTypeId", ObjectTypeItem.ObjectTypeId(itemStore, relatedFolderName))
            };

            var returnFields = new[]
            {
                "ItemGUID1",
                "ItemGUID2",
                "ObjectTypeID1",
                "ObjectTypeID2",
                RELATION_DATA_GUID_FIELD_NAME
            };

            var result = itemStore.SearchItemsIntoDataSet(whereClause, "Relations", parameters, null, returnFields);

            if (!result.DataSetHasData())
                return null;

            var rows = from DataRow row in result.GetDataTable().Rows select row;

            return rows.ToArray();
        }

        /// <summary>
        /// Matches when either side is in folderName and, if itemGuid is given, that same side has
        /// that GUID. When itemGuid is null, GetValueOrDefault yields the side's own GUID, so the
        /// GUID test passes. The relation type must match as well.
        /// </summary>
        private bool IsRelationMatch(Relation relation, string folderName, Guid? itemGuid = null, string relationType = "GENERAL")
        {
            if ((relation.FolderName1 == folderName && relation.ItemGuid1 == itemGuid.GetValueOrDefault(relation.ItemGuid1)) ||
                 (relation.FolderName2 == folderName && relation.ItemGuid2 == itemGuid.GetValueOrDefault(relation.ItemGuid2)))
                return relation.RelationType == relationType;

            return false;
        }

        /// <summary>
        /// Returns whichever side is not this item.
        /// </summary>
        private ItemIdentificator GetItemRelatedItemIdentificator(Relation relation)
        {
            if (relation.ItemGuid1 == ItemGuid)
                return new ItemIdentificator(relation.ItemGuid2, relation.FolderName2);

            return new ItemIdentificator(relation.ItemGuid1, relation.FolderName1);
        }

        /// <summary>
        /// Stored rows have this item as ItemGUID1 (see GetRelationItems), so side 2 is the related
        /// item; its folder name comes from the stored object type id.
        /// </summary>
        private ItemIdentificator GetItemRelatedItemIdentificator(DataRow relation)
        {
            var relationItemGuid1 = relation.GetGuid("ItemGuid1");
            if (relationItemGuid1.HasValue == false)
                throw new InvalidOperationException("DataRow relation does not contain 'ItemGUID1' column");

            var relatedItemGuid = relation.GetGuid("ItemGuid2").Value;
            var relationObjectType = relation.GetByte("ObjectTypeID2").Value;
            string folderName = ObjectTypeItem.ObjectTypeName(itemStore, relationObjectType);

            return new ItemIdentificator(relatedItemGuid, folderName);
        }

        /// <summary>
        /// Routing order: when suspended or importing, the base setter is used directly. Relation
        /// fields go to their RelationField with the create queue and OnRemoveRelationToItem as
        /// removal callback. A null for a column the item lacks is dropped. Phone columns also
        /// write a normalized companion column. Price fields are rounded. Enumeration, foreign key
        /// and VAT rate handlers store values themselves. Workflow fields fall through only for
        /// null or GUID values, and any other handler type throws.
        /// </summary>
        public override void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
        {
            if (suspendSynchronizationFieldsProcessing || importFromPohoda)
            {
                base.SetFieldValue(fieldName, itemType, itemValue);
                return;
            }

            if (IsRelationField(fieldName))
            {
                var relationItem = (RelationField)AdditionalSynchronizationFields[fieldName];
                relationItem.SetFieldValue(itemValue, itemStore, this, relationsToCreate, OnRemoveRelationToItem);
                return;
            }

            if (ColumnNames.Contains(fieldName) == false && itemValue == null)
                return;

            if (PhoneNumberHelper.IsColumnPhoneNumberColumn(fieldName))
            {
                // No return here, so the base call at the end still stores the raw phone value.
                SetNormalizedPhoneNumber(fieldName, itemValue);
            }
            else if (priceFields.Contains(fieldName))
            {
                SetPriceField(fieldName, itemType, itemValue);
                return;
            }
            else if (AdditionalSynchronizationFields?.ContainsKey(fieldName) ?? false)
            {
                var synchronizationField = AdditionalSynchronizationFields[fieldName];
                if (synchronizationField is EnumerationField)
                {
                    ((EnumerationField)synchronizationField).SetFieldValue(Convert.ToString(itemValue).Trim(), enumerationsManager, itemStore, this);
                    return;
                }

                if (synchronizationField is ForeignKeyField)
                {
                    ((ForeignKeyField)synchronizationField).SetFieldValue(itemValue, itemStore, this);
                    return;
                }

                if (synchronizationField is WorkflowField)
                {
                    if (itemValue != null && !Utility.IsGuid(itemValue))
                    {
                        throw new InvalidOperationException("Workflow fields should be handled in derived classes");
                    }
                }
                else if (synchronizationField is VatRateSynchronizationField)
                {
                    ((VatRateSynchronizationField)synchronizationField).SetFieldValue((int)(itemValue ?? 0), globalSettingsManager, this);
                    return;
                }
                else
                {
                    throw new InvalidOperationException($"{AdditionalSynchronizationFields[fieldName].GetType().Name} is unknown ISynchronizationField type");
                }
            }

            base.SetFieldValue(fieldName, itemType, itemValue);
        }

        /// <summary>
        /// Writes straight to the base item, skipping every handler whatever the flags are.
        /// </summary>
        protected internal void SetFieldValueWithoutProcessing(string fieldName, Type itemType = null, object itemValue = null)
        {
            base.SetFieldValue(fieldName, itemType, itemValue);
        }

        /// <summary>
        /// Sets an existing field to null and keeps its declared type; a field the item lacks is
        /// left alone.
        /// </summary>
        protected internal void SetFieldWithNullValue(string fieldName)
        {
            if (!ContainsField(fieldName))
                return;

            SetFieldValueWithoutProcessing(fieldName, GetField(fieldName).Type, null);
        }

        /// <summary>
        /// Converts the value to the target column's numeric type: integer targets keep their
        /// width, and Single, Double and Decimal targets all get a decimal. Nulls, handler fields
        /// and non-IConvertible values are returned unchanged. Example: 5 for an Int16 column
        /// returns (short)5.
        /// </summary>
        internal object GetFieldValue(string fieldName, DataColumn targetField)
        {
            var value = GetFieldValue(fieldName);

            if (!IsFieldConvertible(fieldName, value))
                return value;

            switch (targetField.DataType.ToString())
            {
                case "System.Byte":
                    return Convert.ToByte(value);
                case "System.Int16":
                    return Convert.ToInt16(value);
                case "System.Int32":
                    return Convert.ToInt32(value);
                case "System.Int64":
                    return Convert.ToInt64(value);
                case "System.Single":
                case "System.Double":
                case "System.Decimal":
                    return Convert.ToDecimal(value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Handlers apply only when not suspended and importFromPohoda is true; they turn stored
        /// forms such as GUIDs, keys or decimal rates into the value each handler defines. Workflow
        /// fields return the raw value, and an unknown handler type throws.
        /// </summary>
        protected override object GetFieldValue(string fieldName)
        {
            if (suspendSynchronizationFieldsProcessing || importFromPohoda == false)
                return base.GetFieldValue(fieldName);

            if (AdditionalSynchronizationFields?.ContainsKey(fieldName) ?? false)
            {
                var synchronizationField = AdditionalSynchronizationFields[fieldName];

                if (synchronizationField is RelationField)
                {
                    return ((RelationField)synchronizationField).GetFieldValue(itemStore, this);
                }

                if (synchronizationField is EnumerationField)
                {
                    return ((EnumerationField)synchronizationField).GetFieldValue(enumerationsManager, (Guid?)base.GetFieldValue(fieldName));
                }

                if (synchronizationField is ForeignKeyField)
                {
                    return ((ForeignKeyField)synchronizationField).GetFieldValue(itemStore, base.GetFieldValue(fieldName));
                }

                if (synchronizationField is WorkflowField)
                {
                    return base.GetFieldValue(fieldName);
                }

                if (synchronizationField is VatRateSynchronizationField)
                {
                    return ((VatRateSynchronizationField)synchronizationField).GetFieldValue(globalSettingsManager, (decimal)base.GetFieldValue(fieldName));
                }

                throw new InvalidOperationException($"{AdditionalSynchronizationFields[fieldName].GetType().Name} is unknown ISynchronizationField type");
            }

            return base.GetFieldValue(fieldName);
        }

        /// <summary>
        /// Double and float values become decimal, and any decimal is rounded to the global
        /// NumberOfDecimalPlaces. With 2 places, 12.3456 gives 12.35, and because Math.Round rounds
        /// half to even, 12.345 gives 12.34.
        /// </summary>
        private void SetPriceField(string fieldName, Type itemType, object itemValue)
        {
            if (itemValue is double || itemValue is float || itemValue is float)
                itemValue = Convert.ToDecimal(itemValue);

            if (itemValue is decimal)
                itemValue = Math.Round((decimal)itemValue, globalSettingsManager.NumberOfDecimalPlaces);

            base.SetFieldValue(fieldName, itemType, itemValue);
        }

        /// <summary>
        /// Writes only the normalized form, into the companion column that PhoneNumberHelper names;
        /// the original column is not touched here.
        /// </summary>
        protected void SetNormalizedPhoneNumber(string fieldName, object itemValue = null)
        {
            var raw = Convert.ToString(itemValue);
            var normalizedColumnName = PhoneNumberHelper.GetNormalizedPhoneNumberColumnName(fieldName);
            var normalizedValue = PhoneNumberHelper.GetNormalizedPhoneNumber(raw);
            base.SetFieldValue(normalizedColumnName, itemValue: normalizedValue);
        }

        /// <summary>
        /// Removal callback for RelationField: it finds the stored relation's data GUID, taking
        /// direction into account for directional types, and queues it. It throws when no stored
        /// relation is found.
        /// </summary>
        protected virtual void OnRemoveRelationToItem(RelationField relationField, ItemIdentificator relatedItemIdentificator)
        {
            Guid? relationDataGuid = relationsManager.GetRelationDataGuid(ItemGuid, relatedItemIdentificator.ItemGuid, relationField.RelationType, Relation.IsRelationTypeDirectional(relationField.RelationType));

            if (relationDataGuid.HasValue == false)
                throw new InvalidOperationException("Relation item cannot be found");

            PrepareRelationForRemove(relationDataGuid.Value);
        }

        /// <summary>
        /// Looks up the default and parent currency columns and returns if the price has neither.
        /// It writes the change date, then needs a currency id on this item; for a new item a null
        /// price stops here. Without a change date it logs and stops, because a rate date is
        /// needed. Otherwise it converts to the default currency and, if a parent currency is
        /// known, to that currency.
        /// </summary>
        protected void SetPriceDependentFields(string fieldName)
        {
            string priceDefaultCurrencyColumnName = currencyExchangeRateHelper.GetPriceDefaultCurrencyColumnName(fieldName, FolderName);
            string priceParentCurrencyColumnName = currencyExchangeRateHelper.GetPriceParentCurrencyColumnName(fieldName, FolderName);

            if (priceParentCurrencyColumnName == null && priceDefaultCurrencyColumnName == null)
                return;

            var currencyIdColumnName = currencyExchangeRateHelper.GetCurrencyColumnName(fieldName, FolderName);
            var priceChangedDateColumnName = currencyExchangeRateHelper.GetDateChangedColumnName(fieldName, FolderName);

            DateTime? priceChangedDateTime = GetPriceChangedDate(priceChangedDateColumnName);

            // New items get the date only when it has a value; existing items always get it, so a
            // null clears the stored date.
            if (priceChangedDateTime.HasValue || IsNewItem == false)
                SetFieldValue(priceChangedDateColumnName, itemValue: priceChangedDateTime);

            Guid? currencyId = this.GetGuid(currencyIdColumnName);
            if (currencyId.HasValue == false)
                return;

            decimal? priceValue = this.GetDecimal(fieldName);

            if (IsNewItem && priceValue.HasValue == false)
                return;

            if (priceChangedDateTime.HasValue == false)
            {
                Logger.LogWarning($"Price field '{fieldName}' changed on item with PohodaID = '{sourceData.GetString("ID")}', but date of change field '{priceChangedDateColumnName}' is not set");
                return;
            }

            if (priceDefaultCurrencyColumnName != null)
            {
                var priceDefaultCurrencyValue = currencyExchangeRateHelper.ConvertToDefaultCurrency(priceValue, currencyId.Value, priceChangedDateTime.Value);
                SetFieldValue(priceDefaultCurrencyColumnName, itemValue: priceDefaultCurrencyValue);
            }

            if (priceParentCurrencyColumnName != null)
            {
                Guid? parentCurrencyId = GetParentCurrency();
                if (parentCurrencyId.HasValue == false)
                    return;

                var priceParentCurrencyValue = currencyExchangeRateHelper.ConvertToCurrency(priceValue, currencyId.Value, parentCurrencyId.Value, priceChangedDateTime.Value);
                SetFieldValue(priceParentCurrencyColumnName, itemValue: priceParentCurrencyValue);
            }
        }

        /// <summary>
        /// The base has no parent currency and throws, so a folder with a parent-currency price
        /// column needs this overridden.
        /// </summary>
        protected virtual Guid? GetParentCurrency()
        {
            throw new InvalidOperationException("Parent currency getter is not defined");
        }

        /// <summary>
        /// Queues a relation from this item to the related item, stamped with the store's user
        /// GUID; nothing reaches the store until SaveChangesToItemStore.
        /// </summary>
        internal void PrepareRelationForCreate(Guid relatedItemGuid, string relatedFolderName, string relationType = "GENERAL")
        {
            var relation = new UniqueRelation(ItemGuid, relatedItemGuid, FolderName, relatedFolderName, itemStore.UserGuid, relationType);
            relationsToCreate.Add(relation);
        }

        protected void PrepareRelationForRemove(Guid relationDataGuid)
        {
            // Duplicates are skipped, so each relation is queued for removal once.
            if (relationsToRemoveRelationDataIdentifiers.Contains(relationDataGuid) == false)
                relationsToRemoveRelationDataIdentifiers.Add(relationDataGuid);
        }

        /// <summary>
        /// A value qualifies for numeric conversion only when it is not null, its field has no
        /// handler and it implements IConvertible.
        /// </summary>
        private bool IsFieldConvertible(string fieldName, object value)
        {
            if (value == null)
                return false;

            if (AdditionalSynchronizationFields?.ContainsKey(fieldName) ?? false)
                return false;

            if (value is IConvertible == false)
                return false;

            return true;
        }

        /// <summary>
        /// Only builds the exception; the caller decides when to throw it.
        /// </summary>
        protected Exception GetUnknownPohodaCartTypeException(string sourceType)
        {
            return new InvalidOperationException($"{sourceType} is unknown Pohoda data source");
        }

        protected string GetResourceString(string translateKey)
        {
            // Translated text comes from the shared cached resource manager.
            return CachedResourceManager.Instance.GetResourceString(translateKey);
        }
    }
}
