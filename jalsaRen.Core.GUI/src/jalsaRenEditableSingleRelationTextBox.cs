namespace jalsaRen.Core.GUI
{
    using DevExpress.Xpo;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Permissions;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Data;
    using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.Interfaces;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;

    public class jalsaRenEditableSingleRelationTextBox : jalsaRenSingleRelationTextBox, IFieldControl, ISimpleFieldControl, IIsChanged, IOutlookControl, IPermissionEnabledControl, IPermissionEnabledControlBase
    {
        #region Fields

        /// <summary>
        /// Set by SaveIntoItem when custom text is saved and read once in SaveAdditionalData, which
        /// always resets it.
        /// </summary>
        private bool removePreviousRelations;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Parent OutlookItem this control is attached to
        /// </summary>
        protected OutlookItem ParentItem { get; set; }

        /// <summary>
        /// Name of field, which will be saved in the OutlookItem with custom text.
        /// </summary>
        [Category("jalsaRen"), Description("Column name for custom value."), Browsable(true), DefaultValue(null)]
        public string CustomTextColumn { get; set; }

        /// <summary>
        /// Sets whether value in the CustomTextColumn should be saved into the OutlookItem each time or only when custom text is inserted.
        /// </summary>
        [Category("jalsaRen"), Description("Indicates whether value in the CustomTextColumn should be saved into the OutlookItem each time or only when custom text is inserted."), Browsable(true), DefaultValue(false)]
        public bool AlwaysSaveCustomText { get; set; }

        /// <summary>
        /// Indicates whether unbound control item is selected.
        /// </summary>
        public bool IsUnboundItemSelected
        {
            // Compares with this control's own UnboundItem guid, not the application-wide
            // constant.
            get { return SelectedItemGuid.HasValue && SelectedItemGuid.Value == UnboundItem.ItemGuid; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text { get { return base.Text; } set { base.Text = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string NullText { get { return base.NullText; } set { base.NullText = value; } }

        /// <summary>
        /// Maximum length of the displayed text
        /// </summary>
        [Category("jalsaRen"), Description("Maximum length of displayed text"), Browsable(true), DefaultValue(256)]
        public int MaxLength { get { return Properties.MaxLength; } set { Properties.MaxLength = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Field { get { return CustomTextColumn; } set { CustomTextColumn = value; } }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsFilled
        {
            get
            {
                // For the unbound item, filled means its display text is not empty or whitespace;
                // "  " counts as unfilled.
                if (!String.IsNullOrEmpty(this.DisplayMember) && object.Equals(this.EditValue, UnboundItem.ItemGuid))
                {
                    var fillingText = UnboundItem.GetString(this.DisplayMember);
                    return !String.IsNullOrEmpty(fillingText == null ? string.Empty : fillingText.Trim());
                }
                else
                {
                    return base.IsFilled;
                }
            }
        }

        protected DataTable DataTable
        {
            get { return DataSource as DataTable; }
        }

        public override bool AllowAddNonRelationValue
        {
            get { return true; }
        }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public jalsaRenEditableSingleRelationTextBox()
        {
            this.UnboundItem = new UnboundOutlookItem();
            // Matches the DefaultValue(256) on MaxLength so the designer does not serialize the
            // default.
            this.MaxLength = 256;
            this.Properties.ShowAddAsText = true;
        }

        #endregion // Constructor

        protected override void UpdateUnboundItemDisplayText(string displayText)
        {
            // Typed custom text is a user edit, so the change flag is raised before the base
            // updates the display.
            IsChanged = true;
            base.UpdateUnboundItemDisplayText(displayText);
        }

        #region save/load overrides

        protected bool SaveUnboundValue(OutlookItem diItem)
        {
            // check if empty, we ignore it
            if (String.IsNullOrEmpty(this.DisplayValue) || this.DisplayValue == NullText)
            {
                return true;
            }

            // now save value into diItem
            string writeValue = this.DisplayValue;
            if (!String.IsNullOrEmpty(CustomTextColumn))
            {
                diItem[CustomTextColumn] = writeValue;
            }

            return true;
        }

        protected bool UnboundValueExist(OutlookItem diItem)
        {
            if (!String.IsNullOrEmpty(CustomTextColumn) && diItem[CustomTextColumn] != null
                                                && !String.IsNullOrEmpty(diItem[CustomTextColumn].ToString())
                                                && diItem[CustomTextColumn].ToString() != NullText
                    )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion // save/load overrides

        protected override void SetLastCount(int count)
        {
            // One less than the base count, floored at 0, so the added unbound row is left out of
            // the count; 5 becomes 4.
            base.SetLastCount(count == 0 ? 0 : count - 1);
        }

        protected override void SetTexts()
        {
            base.SetTexts();
            // NullText is cleared after base texts are set, so an empty control shows nothing
            // rather than a placeholder.
            this.NullText = null;
        }

        /// <summary>
        /// Save control data into a OutlookItem
        /// </summary>
        /// <param name="diItem"></param>
        /// <returns></returns>
        public sealed override bool SaveIntoItem(OutlookItem diItem)
        {
            // Hides the unbound entry and blanks the custom field, so stale text does not stay
            // after a real relation or no selection is chosen.
            void RemoveUnboundItem(OutlookItem item)
            {
                UnboundItem.Visible = false;
                if (!String.IsNullOrEmpty(CustomTextColumn))
                {
                    item[CustomTextColumn] = string.Empty;
                }
            }

            // save custom text only if custom relation item is selected or if we always save custom text
            if (SelectedItemGuid != null)
            {
                bool isUnboundItemSelected = IsUnboundItemSelected;
                // With AlwaysSaveCustomText the displayed text is written even for a real
                // relation; otherwise only for the unbound item.
                if (AlwaysSaveCustomText || isUnboundItemSelected)
                {
                    SaveUnboundValue(diItem);
                    if (isUnboundItemSelected)
                    {
                        // IsChanged is cleared here, so SaveAdditionalData takes its unchanged
                        // branch and uses this flag to remove the old relations.
                        removePreviousRelations = true;
                        IsChanged = false;
                    }
                }
                else // remove the custom text from the diItem and restore unbound item
                {
                    RemoveUnboundItem(diItem);
                }
            }
            else // remove the custom text from the diItem and restore unbound item
            {
                RemoveUnboundItem(diItem);
            }
            return true;
        }

        /// <summary>
        /// Save data that can not be saved in the 'SaveIntoItem' method. 
        /// For example: if target item is a virtual item, it can not be saved immediately when we set a value from the data source
        /// </summary>
        /// <param name="diItem">Parent outlook item</param>
        public override bool SaveAdditionalData(OutlookItem diItem)
        {
            // Disabled and ReadOnly both return here before any relation is touched.
            if (Permission == ControlPermissionType.Disabled || Permission == ControlPermissionType.ReadOnly)
            {
                return true;
            }

            // Unchanged but pointing at a real item on a container whose data item was not freshly
            // created: the relation is still written.
            var setNonNullValue = !this.IsChanged && !((IDataItemContainer)this.OutlookItemContainer).DataItemCreated && SelectedItemGuid != null && !IsUnboundItemSelected;
            // Nothing changed: at most, remove relations flagged by SaveIntoItem; the finally
            // resets the flag even if removal throws.
            if (!this.IsChanged && !setNonNullValue)       // do nothing, unless the value had actually changed
            {
                try
                {
                    if (removePreviousRelations)
                    {
                        RemoveRelation(diItem);
                    }
                }
                finally
                {
                    removePreviousRelations = false;
                }
                return true;
            }

            // remove relations
            RemoveRelation(diItem);

            // add new relation
            if (SelectedItemGuid != null)
            {
                SaveItemRelations(diItem);
            }
            IsChanged = false;
            return true;
        }

        public override void LoadItem(OutlookItem item, bool isUpdating)
        {
            base.LoadItem(item, isUpdating);

            // A visible unbound item must be added as a row, or the chosen custom text has no row
            // to display.
            if (UnboundItem.Visible)
            {
                var dataTable = DataSource as DataTable;
                if (dataTable != null)
                {
                    AddUnboundItemToDataTable(dataTable);
                }
            }

            UpdateDetailButtonState();
        }

        public override void SetControlValue(object value)
        {
            // value can be unbound item guid
            if (object.Equals(value, UnboundItem.ItemGuid))
            {
                // The unbound guid is not in the related data, so the relation info is set
                // directly instead of going through the base.
                UnboundItem.Visible = true;
                SetCurrentRelationInfo(UnboundItem.ItemGuid);
            }
            else
            {
                UnboundItem.Visible = false;
                base.SetControlValue(value);
            }
        }

        public override void SetControlValueFromString(string value)
        {
            // value can be guid, then it is relation target item guid, else it is custom text
            if (jalsaRen.Core.Utility.IsGuid(value))
            {
                base.SetControlValueFromString(value);
            }
            else
            {
                UpdateUnboundItemDisplayText(value);

                // A plain source takes the relation info directly; an instant feedback source
                // already has the unbound row, so assigning EditValue is enough.
                if (!(DataSource is XPInstantFeedbackSource))
                {
                    SetCurrentRelationInfo(UnboundItem.ItemGuid);
                }
                else
                {
                    this.EditValue = UnboundItem.ItemGuid;
                }
            }
        }

        /// <summary>
        /// Prepares data source and returns the target item guid, which - if contains a value - is set in SetRelation method
        /// </summary>
        protected override Guid? PrepareRelatedItem(OutlookItem diItem)
        {
            ParentItem = diItem;
            // Stored custom text is used only when no related item guid exists; a real relation
            // still goes to the standard load.
            if (UnboundValueExist(diItem))
            {
                // if target guid exists, use standard load
                Guid? targetItemGuid = GetRelatedItemGuid(diItem.ItemGuid);
                if (targetItemGuid != null)
                {
                    return base.PrepareRelatedItem(diItem);
                }

                // target guid does not exist => unbound item must be loaded

                // - create columns
                CreateLookUpColumns(false);

                // - set some dataset to initialize combobox behavior of loading texts
                if (!ItemsLoaded)
                {
                    // An empty data set is set first, so the lookup can resolve display text
                    // before real items are loaded.
                    SetDataSource(CreateEmptyDataSet());
                }

                // - load unbound item from unbound item guid, load only if there is a column for custom text specified in descriptor
                if (!String.IsNullOrEmpty(CustomTextColumn))
                {
                    // Without CustomTextColumn there is nowhere to read text from, so null is
                    // returned and nothing is selected.
                    UpdateUnboundItem(diItem);
                    return UnboundItem.ItemGuid;
                }

                return null;
            }
            return base.PrepareRelatedItem(diItem);
        }

        protected override object GetData(string dataSourceName, string filterExpression)
        {
            return XpoSessionHelper.CreateInstantFeedbackSourceWithUnboundItem(ItemStore, CreateGridDataProvider(), UnboundItem, out disposableObjects, filterExpression);
        }

        protected void AddUnboundItemToDataTable(DataTable dataTable)
        {
            // if custom field specified in entry, use it
            if (String.IsNullOrEmpty(CustomTextColumn))
            {
                return;
            }

            UpdateUnboundItem(ParentItem);
            // The row is added only once; repeat loads find the existing ItemID and skip it.
            if (dataTable.Select(String.Format("ItemID = '{0}'", UnboundItem.ItemGuid)).Length == 0)
            {
                // If EditValue holds raw text instead of a guid, that text becomes the unbound
                // item's display value.
                UnboundItem[DisplayMember] = (this.EditValue is Guid ? UnboundItem[DisplayMember] as string : this.EditValue as string);
                InitializeUnboundItemDataRow(dataTable, UnboundItem);
                if (!(this.EditValue is Guid) && this.EditValue != null)
                {
                    // EditValue is switched from text to the unbound guid, which makes the display
                    // text be worked out again from the new row.
                    this.EditValue = UnboundItem.ItemGuid;  // reassigned custom text to guid of unbound item that was assigned into instant source, reassignment actually recalculates display text
                }
            }
        }

        protected override DataSet GetRelatedItemDataSource(Guid itemGuid)
        {
            var dataSet = base.GetRelatedItemDataSource(itemGuid);
            if (UnboundItem.Visible)
            {
                InitializeUnboundItemDataRow(dataSet.Tables[0], UnboundItem);
            }
            return dataSet;
        }

        protected void UpdateUnboundItem(OutlookItem diItem)
        {
            UnboundItem.InvokeBulkDataChange(() =>
            {
                // The cast needs the field to hold a string or null; any other type throws.
                UnboundItem.SetString(DisplayMember, (string)diItem[CustomTextColumn]);
                UnboundItem.SetGuid("OwnerGUID", PermissionsManager.UserGuid);
                UnboundItem.Visible = true;
            });
        }
        
        protected override bool CheckIfRelatedItemExists(Guid relatedItemGuid)
        {
            // The unbound guid has no stored record, so it always counts as existing.
            if (relatedItemGuid.Equals(ApplicationSettings.UNBOUND_ITEM_GUID))
            {
                return true;
            }
            return base.CheckIfRelatedItemExists(relatedItemGuid);
        }

        protected internal override void OnEditValueChangedByUser(GUI.EventArgs.ChangedEventArgs e)
        {
            base.OnEditValueChangedByUser(e);
            // Choosing any other value hides the unbound entry; keeping it selected leaves it
            // visible.
            if (IsUnboundItemSelected)
            {
                return;
            }
            UnboundItem.Visible = false;
        }

        private void InitializeUnboundItemDataRow(DataTable dataTable, OutlookItem unboundItem)
        {
            var row = dataTable.NewRow();
            row["ItemID"] = unboundItem.ItemGuid;
            row[this.DisplayMember] = unboundItem[this.DisplayMember];
            // When the item has no owner, the store's current user is put in its place.
            row["OwnerGUID"] = unboundItem["OwnerGUID"] ?? ItemStore.UserGuid;

            dataTable.Rows.Add(row);
        }

        void IIsChanged.MakeNotChanged()
        {
            this.IsChanged = false;
        }

        bool IFieldControl.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                this.Enabled = value;
            }
        }

        bool IOutlookControl.Visible
        {
            get
            {
                return this.Visible;
            }
        }
    }
}
