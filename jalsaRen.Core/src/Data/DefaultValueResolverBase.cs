namespace jalsaRen.Core.Data
{
    using ActionEventType = jalsaRen.Core.Enums.ActionEventType;
    using System.Data;
    using System.Globalization;
    using System.Linq;

    using jalsaRen.Core.Enums;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Workflow;
    using jalsaRen.Core.Xml.Actions;

    /// <summary>
    /// The resolver base.
    /// </summary>
    public abstract class DefaultValueResolverBase
    {
        /// <summary>
        /// The row item.
        /// </summary>
        private readonly RowItem rowItem;

        /// <summary>
        /// The item store.
        /// </summary>
        private readonly IItemStore itemStore;
        #region Methods
        private Action[] OnValueChangedActions;
        /// <summary>
        /// Gets the default value columns.
        /// </summary>
        /// <param name="rowItem">The row item.</param>
        /// <returns>Default value columns.</returns>
        protected abstract DataColumn[] GetDefaultValueColumns(RowItem rowItem);

        /// <summary>
        /// The resolve.
        /// </summary>
        /// <param name="rowItem">The row item.</param>
        /// <param name="column">The column.</param>
        protected abstract void Resolve(RowItem rowItem, string column);

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultValueResolverBase"/> class.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="item">The item.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <c>itemStore</c> is null.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// <c>item</c> is null.
        /// </exception>
        public DefaultValueResolverBase(IItemStore itemStore, RowItem item)
        {
            if (itemStore == null)
            {
                throw new System.ArgumentNullException("itemStore");
            }

            if (item == null)
            {
                throw new System.ArgumentNullException("item");
            }

            this.itemStore = itemStore;
            this.rowItem = item;
        }

        /// <summary>
        /// The resolve.
        /// </summary>
        public void Resolve()
        {
            // Enum defaults go in first, so fields they fill are no longer null in the check
            // below.
            this.ResolveDefaultEnumValues();
            DataColumn[] columns = GetDefaultValueColumns(this.rowItem);
            if (columns.IsEmpty())
            {
                return;
            }

            foreach (var column in columns)
            {
                // The column is added before the IsNull test; only columns still null go to the
                // derived Resolve, so existing values are kept.
                this.rowItem.AddColumn(column.ColumnName, column.DataType);
                if (this.rowItem.IsNull(column.ColumnName))
                {
                    Resolve(this.rowItem, column.ColumnName);
                }
            }
        }

        /// <summary>
        /// The resolve default enum values.
        /// </summary>
        public void ResolveDefaultEnumValues()
        {
            // Defaults apply only when ItemVersion is exactly 1; a missing value also returns
            // here.
            if (!(this.rowItem.GetInteger("ItemVersion", null) == 1))
            {
                return;
            }

            System.Collections.Generic.Dictionary<string, string> columnNameToEnumName;
            // Folders without a column-to-enum mapping receive no enum defaults.
            if (!EnumerationsManager.TryGetColumnNameToEnumNameMapping(this.rowItem.FolderName, out columnNameToEnumName))
            {
                return;
            }
            
            var enumManager = new EnumerationsManager(this.itemStore, true, null);
            foreach (var pair in columnNameToEnumName)
            {
                var defaultEnumValueItem = enumManager.GetDefaultEnumValueItem(pair.Value);
                // Skips enums without a default item and fields already on the row, so present
                // values are never overwritten.
                if (defaultEnumValueItem == null || this.rowItem.ContainsField(pair.Key))
                {
                    continue;
                }

                // special treatment for VAT
                if (pair.Key == "VATRate")
                {
                    // The VAT column holds the numeric rate parsed from the item's text, not the
                    // item's Guid.
                    this.rowItem.AddColumn(pair.Key, typeof(decimal));
                    this.rowItem.SetDecimal(pair.Key, this.GeVatRate(defaultEnumValueItem));
                }
                else
                {
                    this.rowItem.AddColumn(pair.Key, typeof(System.Guid));
                    // Other enum columns hold the Guid of the default enum item.
                    this.rowItem.SetGuid(pair.Key, defaultEnumValueItem.ItemGuid);    
                }

                this.InvokeValueChangedActions(pair.Key);
            }
        }

        private decimal GeVatRate(EnumValueItem enumValueItem)
        {
            decimal vatRate;
            // Text like "19.5" or "19,5" is read the same under every locale; text that does not
            // parse throws.
            if (!decimal.TryParse((enumValueItem.Text ?? string.Empty).Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out vatRate))
            {
                throw new System.InvalidOperationException("Default VAT rate could not be set. Value '" + enumValueItem.Text + "' could not be converted to decimal value.");
            }

            return vatRate;
        }

        /// <summary>
        /// Invokes the value changed actions. This was any column value was set afer the initial RowItem laod.
        /// Common use is Vat Rate value (which is default column, but it is not set in the cache).
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        private void InvokeValueChangedActions(string fieldName)
        {
            // Actions are loaded on first use and then kept for the life of this resolver.
            if (OnValueChangedActions == null)
            {
                byte objectTypeId = ObjectTypeItem.ObjectTypeId(this.itemStore, this.rowItem.FolderName);
                OnValueChangedActions = ActionHandler.GetActions(this.itemStore, objectTypeId, ActionEventType.OnValueChanged, false);
            }

            if (OnValueChangedActions == null)
            {
                return;
            }

            OnValueChangedActions
                .Where(action => action.TriggeredDatabaseField == fieldName)
                .IsEmpty();
        }
        #endregion
    }
}
