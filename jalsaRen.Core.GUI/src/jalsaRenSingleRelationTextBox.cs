namespace jalsaRen.Core.GUI
{
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Permissions;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Base.Filtering;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.GUI.Data;
    using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
    using jalsaRen.Core.GUI.Data.Permissions;
    using jalsaRen.Core.GUI.EventArgs;
    using jalsaRen.Core.GUI.Extensions;
    using jalsaRen.Core.GUI.Helpers;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.GUI.RepositoryItems;
    using jalsaRen.Core.Helpers;
    using jalsaRen.Core.Interfaces;
    using global::jalsaRen.Core.Xml;
    using jalsaRen.Core.Xml.TableDefinition;

    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using GridLookUpEditBase = jalsaRen.Core.GUI.Base.GridLookUpEditBase;

    /// <summary>
    ///     Universal text box for one-to-one relations.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(jalsaRenSingleRelationTextBox))]
    public class jalsaRenSingleRelationTextBox :
        GridLookUpEditBase,
        IFieldControl,
        IOutlookControl,
        IPermissionEnabledControl,
        IRelationControl
    {
        /// <summary>
        ///     The popup form size helper.
        /// </summary>
        private readonly GridViewPopupFormSizeHelper popupFormSizeHelper;

        /// <summary>
        ///     Value that specifies whether the control was changed since it last saved angainst the original value.
        /// </summary>
        private bool isChanged;

        /// <summary>
        ///     Reference to resource provider.
        /// </summary>
        private IResourcesProvider resourcesProvider;

        /// <summary>
        ///     Reference to item container control.
        /// </summary>
        private IOutlookItemContainer outlookItemContainer;

        /// <summary>
        ///     Field/control mandatory state value.
        /// </summary>
        private ColumnMandatoryType mandatoryType;

        /// <summary>
        ///     Current number of loaded items. This is used for list invalidation when
        ///     server mode is not enabled.
        /// </summary>
        private int lastCount;

        /// <summary>
        ///     Last date and time of loaded items file. This is used for list invalidation when
        ///     server mode is not enabled.
        /// </summary>
        private DateTime lastFill = DateTime.MinValue;

        /// <summary>
        ///     Indicates whether setting the edit value should not be passed to the related edit.
        /// </summary>
        private bool suspendEditValueChanged;

        /// <summary>
        ///     Relation type that should be managed by this control.
        /// </summary>
        private string relationType;

        /// <summary>
        ///     Database table definition that is currently used.
        /// </summary>
        protected jalsaRen.Core.Xml.TableDefinition.TableView currentTableView;

        /// <summary>
        /// Service information.
        /// </summary>
        private bool itemsLoaded;
        private bool doUpdateDetailButtonStateOnClosed;
        protected IDisposable[] disposableObjects;

        /// <summary>
        ///     Field database column name for this control.
        /// </summary>
        private string field;

        public jalsaRenSingleRelationTextBox()
        {
            popupFormSizeHelper = new GridViewPopupFormSizeHelper(Properties.PopupView);

            AutoFillDataWhenNewRelatedItemCreated = true;

            Properties.PopupView.CheckPermissions = true;
            // A height of 0 leaves the popup height free, while the width starts at the helper's
            // default.
            Properties.PopupFormSize = new Size(popupFormSizeHelper.GetDefaultPopupFormWidth(), 0);
            Properties.UpdateDetailButtonState(false);

            PopupFormSizeCalculating += this.OnPopupFormSizeCalculating;
            BeforeShowPopup += this.OnBeforeShowPopup;
            QueryCloseUp += this.OnQueryCloseUp;
            Closed += this.OnClosed;
            ButtonClick += this.OnEditorButtonClick;
            Properties.PopupView.NewColumnAdded += this.OnGridLookUpViewNewColumnAdded;
            Properties.PopupView.RowCountChanged += this.gridLookUpView_RowCountChanged;
            Properties.ReadOnlyChanged += this.OnReadOnlyPropertyChanged;

            // Null input lets users clear the relation, which removes the link when the item is
            // saved.
            Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        }

        /// <summary>
        ///     Indicates whether the editor's value has been changed.
        /// </summary>
        public event EventHandler EditValueChanged;

        /// <summary>
        ///     Occurs on change of mandatory type.
        /// </summary>
        public event EventHandler MandatoryTypeChanged;

        /// <summary>
        ///     Occurs on lock item.
        /// </summary>
        public event EventHandler<bool> ItemLocked;

        /// <summary>
        /// Event for setting initial state.
        /// </summary>
        public event EventHandler SetInitialState;

        /// <summary>
        /// Event called after item is loaded.
        /// </summary>
        public event Action OutlookItemLoaded;

        /// <summary>
        ///     Gets or sets name of the table or view from which data into the LookUp will be loaded.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Name of the table or view from which data into the LookUp will be loaded.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public virtual string LookUpDataSource { get; set; }

        /// <summary>
        ///     Gets or sets the name of default table view for this control.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Gets or sets the name of default table view for this control.")]
        [DefaultValue("SingleRelationTextBox")]
        public string TableViewName { get; set; } = "SingleRelationTextBox";

        /// <summary>
        ///     Allows user to create new items.
        /// </summary>
        [Description("Allows user to create new items.")]
        [DefaultValue(true)]
        public bool AllowCreateNewItems { get; set; } = true;

        /// <summary>
        ///     Gets or sets permission key.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Gets or sets permission key.")]
        [Browsable(true)]
        public virtual string PermissionKey { get; set; }

        /// <summary>
        ///     Gets or sets layout folder name.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Gets or sets layout folder name.")]
        [DefaultValue(null)]
        public virtual string LayoutFolderName { get; set; }

        /// <summary>
        ///     Gets or sets unique layout key name.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Gets or sets unique layout key name.")]
        [DefaultValue(null)]
        public virtual string LayoutKey { get; set; }

        /// <summary>
        ///     User control permission type.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;

        /// <summary>
        ///     Gets or sets control label text.
        /// </summary>
        [DefaultValue(null)]
        public string LabelText { get; set; }

        /// <summary>
        ///     Gets or sets tooltip text.
        /// </summary>
        [DefaultValue(null)]
        public string ToolTipText { get; set; }

        /// <summary>
        ///     Gets or sets data filter (simple SQL WHERE clause).
        /// </summary>
        [Category("jalsaRen")]
        [Description("Filter on displayed list of related items. Syntax is in format of simple sql where clause.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public string DataFilter { get; set; }

        /// <summary>
        ///     Gets or sets tooltip resource string name.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Tooltip resource string name.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("")]
        public string TooTipTranslate { get; set; }

        /// <summary>
        ///     Gets whether control rectangle is visible on screen.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditAreaVisible { get; set; } = true;

        /// <summary>
        ///     Gets or sets the name of the table that is linked to the control.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Name of the table that is linked to the control.")]
        [Browsable(true)]
        public virtual string TableName { get; set; }

        /// <summary>
        ///     Gets or sets relation type.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Type of the relation managed by the control")]
        [Browsable(true)]
        public virtual string RelationType
        {
            get
            {
                return this.relationType;
            }

            set
            {
                // Null is allowed. Non-null values must be uppercase and must not be GENERAL,
                // because GENERAL is the relation this control may create as a fallback in
                // RemoveRelation.
                if (value != null)
                {
                    if (value != value.ToUpperInvariant())
                    {
                        throw new InvalidOperationException("Relation type has to be upper case");
                    }

                    if (value == "GENERAL")
                    {
                        throw new InvalidOperationException("GENERAL relation type cannot be used");
                    }
                }

                this.relationType = value;
            }
        }

        /// <summary>
        ///     Gets value that indicates whether the control has no value and therefore internal name is displayed.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Gets false if LookUp has some value (if text isn't Translate)")]
        [Browsable(true)]
        public bool IsValueEmpty => this.EditValue == null;

        /// <summary>
        ///     Container exposed to the user for plug-in registration.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUserLicenseLocalItemStore ItemStore { get; private set; }

        /// <summary>
        ///     Gets or sets container for items control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IOutlookItemContainer OutlookItemContainer
        {
            get
            {
                return this.outlookItemContainer;
            }

            private set
            {
                if (this.outlookItemContainer == value)
                {
                    return;
                }

                this.outlookItemContainer = value;
                this.OnParentOutlookItemContainerChanged();
            }
        }

        /// <summary>
        ///     Gets or sets reference to resource provider.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IResourcesProvider ResourcesProvider
        {
            get
            {
                return this.resourcesProvider;
            }

            private set
            {
                if (this.resourcesProvider == value)
                {
                    return;
                }

                this.resourcesProvider = value;
                this.OnResourcesProviderChanged();
            }
        }

        /// <summary>
        ///     Permission instance that is in use.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected PermissionsManager PermissionsManager { get; private set; }

        /// <summary>
        ///     Gets or sets control permissions.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected ControlPermissions ControlPermissions { get; private set; }

        /// <summary>
        /// Gets or sets the mandatory state.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ColumnMandatoryType MandatoryType
        {
            get
            {
                return mandatoryType;
            }

            protected set
            {
                if (this.mandatoryType == value)
                {
                    return;
                }

                this.mandatoryType = value;
                MandatoryTypeChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Gets or sets a value specifying whether the editor's value can be changed by end users.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets a value specifying whether the editor's value can be changed by end users.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return Properties.ReadOnly; }
            set { Properties.ReadOnly = value; }
        }

        /// <summary>
        /// Text to display when no value is specified, yet the editor is focused.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string NullText
        {
            get
            {
                return Properties.NullText;
            }
            set
            {
                Properties.NullText = value;
            }
        }

        /// <summary>
        /// Gets or sets value that indicates whether data from control should be automatically pre-filled
        /// when related item is created, e.g. when user clicks to jalsaRenDetailButton.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoFillDataWhenNewRelatedItemCreated { get; set; }

        /// <summary>
        ///     Gets or sets whether the control is changed
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsChanged
        {
            get
            {
                return isChanged;
            }

            protected set
            {
                // Writes are ignored while the container is loading controls or when there is no
                // container. For that reason, a freshly loaded value never counts as a user
                // change.
                if (OutlookItemContainer?.IsLoadingControls ?? true)
                {
                    return;
                }

                isChanged = value;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether control is editable (Enabled and not ReadOnly).
        /// </summary>
        protected bool Editable => !ReadOnly && Enabled;

        /// <summary>
        ///     Text that should be displayed.
        /// </summary>
        protected string DisplayValue => Text;

        /// <summary>
        ///     Gets control's data source.
        /// </summary>
        protected object DataSource => this.Properties.DataSource;

        /// <summary>
        /// Gets or sets inner possibility to load data and show them in control.
        /// This value is automatically set to false if some data are loaded and must be forcibly set to true
        /// if you would like to reload data from database.
        /// </summary>
        protected bool ItemsLoaded
        {
            get
            {
                return itemsLoaded;
            }

            private set
            {
                itemsLoaded = value;
                // Marking items as loaded records the fill time used by the ItemChanged check in
                // LoadItems. The count is reset only when no data source is bound, because
                // otherwise RowCountChanged keeps lastCount up to date.
                if (value)
                {
                    lastFill = DateTime.Now;
                    if (DataSource == null)
                    {
                        SetLastCount(0);
                    }
                }
                else
                {
                    // MinValue makes the next ItemChanged check match every row, and a zero count
                    // guarantees a count mismatch.
                    lastFill = DateTime.MinValue;
                    SetLastCount(0);
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether server mode is supported in this particular implementation.
        /// </summary>
        protected virtual bool IsServerModeSupported => true;

        /// <summary>
        ///     Gets name of a folder in performance data folder, where icon for this item may be cached.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string SelectedItemFolderName => this.TableName;

        /// <summary>
        /// Gets or sets database column name of the field used by control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Field
        {
            get
            {
                if (!string.IsNullOrEmpty(field))
                {
                    return field;
                }

                // A relation type set through the setter can never be GENERAL, so the default
                // field name is TableName_RelationType.
                if (RelationType == "GENERAL")
                {
                    return null;
                }

                return TableName + "_" + RelationType;
            }

            set
            {
                this.field = value;
            }
        }

        /// <summary>
        ///     Checks whether row count WHERE clause is used.
        /// </summary>
        /// <returns>True, if validator is used; false otherwise.</returns>
        private bool IsRowCountRestrictionActive()
        {
            if (!(this.Properties.DataController is RowCountRestrictionInstantFeedbackSourceDataController datalVirtualController))
            {
                return false;
            }

            return datalVirtualController.IsRowCountRestrictionActive;
        }

        /// <summary>
        ///     Handles count of rows changed event of LookUp.
        /// </summary>
        /// <param name="sender"> Sender. </param>
        /// <param name="e"> Parameters. </param>
        private void gridLookUpView_RowCountChanged(object sender, System.EventArgs e)
        {
            this.SetLastCount(this.Properties.PopupView.DataRowCount);
        }

        /// <summary>
        ///     Sets the focus to the current <c>RelationControl</c>.
        /// </summary>
        /// <returns>
        ///     <c>True</c> if <c>RelationControl</c> has received the focus; otherwise, <c>False</c>.
        /// </returns>
        bool IRelationControlBase.Focus()
        {
            return this.Focus();
        }

        /// <summary>
        /// Disposes the component.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This releases the source objects left over from the last server-mode load.
                DisposeDisposableObjects(this.disposableObjects);
            }

            base.Dispose(disposing);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            new FieldHintHelper(OutlookItemContainer, this).ShowHint(e);
        }

        /// <summary>
        ///     Handles the OnParentOutlookItemContainerChanged event of the item container control.
        /// </summary>
        public void OnParentOutlookItemContainerChanged()
        {
            if (OutlookItemContainer != null)
            {
                // The handler is attached on each change of container and is never detached from
                // an earlier one.
                OutlookItemContainer.ParentItemDetailForm.NewRelatedItemCreated +=
                    this.ParentOutlookForm_NewRelatedItemCreated;
            }
        }

        /// <summary>
        ///     Handles the OnOutlookItemResourcesProviderChanged event of the item container control.
        /// </summary>
        public void OnResourcesProviderChanged()
        {
            SetTexts();
        }

        /// <summary>
        /// Sets the dataset's last number.
        /// </summary>
        /// <param name="count">The number.</param>
        protected virtual void SetLastCount(int count)
        {
            lastCount = count;
        }

        /// <summary>
        ///     Handles the ButtonClick event of the control LookUpEditBase.
        /// </summary>
        /// <param name="e"> Description of the parameters. </param>
        protected virtual void OnLookUpEditButtonClick(ButtonPressedEventArgs e)
        {
            switch (e.Button.Kind)
            {
                case ButtonPredefines.Delete:
                    break;
            }
        }

        /// <summary>
        ///     Create new linked form.
        /// </summary>
        protected override void CreateNewRelatedItemForm(string controlValue)
        {
            OutlookFormManagerHelper.CreateNewItemForm(OutlookItemContainer, TableName, controlValue, Field, this.OnNewItemFormSaved);
        }

        /// <summary>
        /// Method for new linked form after saved
        /// </summary>
        protected virtual void OnNewLinkedFormAfterSaved(IDataItemDetailForm parentOutlookForm, OutlookItem newItem)
        {
            // The new related item is selected only when the form actually created the item.
            if (!parentOutlookForm.DataItemCreated)
            {
                return;
            }

            ReloadControlAndSetCurrentValue(newItem.ItemGuid);
        }

        /// <summary>
        ///     Handles the ReadOnlyChanged event of the control properties.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The <see cref="System.EventArgs" /> instance containing the event data. </param>
        private void OnReadOnlyPropertyChanged(object sender, System.EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }

            this.UpdateDetailButtonState();
        }
        
        /// <summary>
        ///     Handles the ButtonClick event of the LookUpEditBase control.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs" /> instance containing the event data. </param>
        private void OnEditorButtonClick(object sender, ButtonPressedEventArgs e)
        {
            this.OnLookUpEditButtonClick(e);
        }

        /// <summary>
        ///     Handles Detail button click event.
        /// </summary>
        protected override void OpenItem()
        {
            if (!SelectedItemGuid.HasValue)
            {
                return;
            }

            GUI.Common.Design.DisplayWaitCursor(
                () =>
                    {
                        var form = OutlookItemContainer.FormManager.OpenRecord(SelectedItemGuid.Value, TableName, true);
                        if (form == null)
                        {
                            return;
                        }

                        form.AfterSaved += (sender, e) =>
                                               {
                                                   // The saved form can outlive this control, so the
                                                   // handler ignores events that arrive after disposal.
                                                   if (IsDisposed || Disposing)
                                                   {
                                                       return;
                                                   }

                                                   RefreshDataSource();
                                                   // The cached caption is cleared so that edits to the
                                                   // opened related item show without reselecting it.
                                                   Properties.ResetDisplayTextCache(true);
                                               };
                    });
        }

        /// <inheritdoc />
        protected override void OnLookUpEditValueChanged(object sender, System.EventArgs e)
        {
            if (!this.suspendEditValueChanged)
            {
                if (this.EditValue == null)
                {
                    // The flag stops this handler from running again when EditValue is set to
                    // null. The popup is closed first so that a pending selection cannot overwrite
                    // the cleared value.
                    this.suspendEditValueChanged = true;
                    try
                    {
                        this.ClosePopup();
                        this.EditValue = null;
                    }
                    finally
                    {
                        this.suspendEditValueChanged = false;
                    }
                }

                this.OnEditValueChanged();
            }

            // The mandatory colouring is refreshed even for suppressed changes, so a programmatic
            // clear still updates the highlight.
            ValidateMandatoryRule();
        }

        /// <summary>
        ///     Raises the <see cref="E:EditValueChanged" /> event.
        /// </summary>
        protected virtual void OnEditValueChanged()
        {
            if (this.Editable)
            {
                this.IsChanged = true;
            }

            this.EditValueChanged?.Invoke(this, System.EventArgs.Empty);

            // While the popup is open, the detail-button update is deferred to OnClosed through
            // doUpdateDetailButtonStateOnClosed.
            if (!this.IsPopupOpen)
            {
                this.UpdateDetailButtonState();
            }
            else
            {
                this.doUpdateDetailButtonStateOnClosed = true;
            }

            // During control loading the parent form is not notified, so loading a record does not
            // mark it as edited.
            if (this.OutlookItemContainer.IsLoadingControls)
            {
                return;
            }

            this.OutlookItemContainer.ParentItemDetailForm.InvokeValueChanged(this);
        }

        /// <summary>
        /// Returns initial dataset that is usually used at first time initialization and when <c>RowCountRestrictionInstantFeedbackSourceDataController</c> is used as it contains no data at all.
        /// </summary>
        /// <param name="relatedItemGuid">Unique global identifier of currently related item returned by <c>GetSingleRelatedItemGuid</c>.</param>
        /// <returns>Initial dataset to load in combobox.</returns>
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "object",
            Justification = "Compatibility.")]
        protected DataSet GetInitialDataSet(Guid? relatedItemGuid = null)
        {
            if (!relatedItemGuid.HasValue)
            {
                return this.CreateEmptyDataSet();
            }

            return GetRelatedItemDataSource(relatedItemGuid.Value);
        }

        /// <summary>
        /// Returns dataset with one row from the actual related table used in control.
        /// </summary>
        /// <param name="itemGuid">Unique global identifier of currently related item.</param>
        /// <returns>Data set with related items from table <c>TableName</c>.</returns>
        protected virtual DataSet GetRelatedItemDataSource(Guid itemGuid)
        {
            var parameters = new[] { new DbQueryParameter("@RelatedItemGUID", itemGuid) };
            var columns = new[]
            {
                "ItemID", "CreatedByGUID", "ModifiedByGUID", "OwnerGUID", "ItemCreated", "ItemChanged",
                DisplayMember
            };

            return ItemStore.SearchItemsIntoDataSet(
                "ItemID = @RelatedItemGUID",
                TableName,
                parameters,
                null,
                columns);
        }

        /// <summary>
        /// Creates empty dataset with one empty row that represents NULL (no) related item.
        /// </summary>
        /// <returns> Empty dataset. </returns>
        protected DataSet CreateEmptyDataSet()
        {
            var ds = new DataSet();
            var dt = ds.Tables.Add();

            dt.Columns.Add("ItemID", typeof(Guid));
            dt.Columns.Add("CreatedByGUID", typeof(Guid));
            dt.Columns.Add("ModifiedByGUID", typeof(Guid));
            dt.Columns.Add("OwnerGUID", typeof(Guid));
            dt.Columns.Add("ItemCreated", typeof(DateTimeOffset));
            dt.Columns.Add("ItemChanged", typeof(DateTimeOffset));
            dt.Columns.Add(DisplayMember);

            return ds;
        }

        /// <summary>
        /// Create LookupView's columns.
        /// </summary>
        /// <param name="createAllColumns">
        /// When false, view's columns are created only when view's columns collection is empty.
        /// Otherwise existing columns are cleared and recreated, unless the view
        /// already contains more than two columns.
        /// </param>
        protected virtual void CreateLookUpColumns(bool createAllColumns = false)
        {
            var popupView = Properties.PopupView;

            // More than two columns means the full layout already exists, so even a forced rebuild
            // is skipped. Without the force flag, only an empty view gets its minimal ItemID and
            // display columns.
            if ((!createAllColumns && popupView.Columns.Count != 0) || popupView.Columns.Count > 2)
            {
                return;
            }

            if (!createAllColumns)
            {
                WithGridLookUpViewBeginDataAndLayoutUpdate(
                    () =>
                        {
                            popupView.CreateColumns(
                                currentTableView,
                                ItemStore,
                                0,
                                new string[] { "ItemID", DisplayMember },
                                false);
                        });
            }
            else
            {
                WithGridLookUpViewBeginDataAndLayoutUpdate(
                    () =>
                        {
                            if (popupView.Columns.Count == 0)
                            {
                                popupView.CreateColumns(
                                    currentTableView,
                                    ItemStore,
                                    0,
                                    null,
                                    IsServerModeSupported);
                            }
                            else
                            {
                                // Existing columns are cleared before recreation so that the
                                // partial two-column set is replaced by the table view's columns.
                                popupView.Columns.Clear();
                                popupView.RecreateColumns(currentTableView, 0, null, IsServerModeSupported);
                            }

                            this.CustomizeLayoutByRegistry();
                        });

                popupView.UpdateVisibleColumnsByGridView(currentTableView);
                // The display field is added to the view's database columns so that the loaded
                // data always contains the text shown in the editor.
                currentTableView.AddDatabaseColumn(DisplayMember);

                var totalColumnWidth = 0;
                foreach (GridColumn column in popupView.VisibleColumns)
                {
                    totalColumnWidth += column.Width;
                }

                // The popup width is the smaller of the default width and the sum of visible
                // column widths, scaled for DPI. For example, with a default of 600 and columns
                // totalling 450, the width is 450 before scaling.
                Properties.PopupFormWidth =
                    DevExpressGuiHelper.GetDpiScaledSize(Math.Min(popupFormSizeHelper.GetDefaultPopupFormWidth(), totalColumnWidth));
            }

            // Display and value members are set on every path, so the editor maps ItemID GUIDs to
            // display text even with minimal columns.
            Properties.DisplayMember = DisplayMember;
            Properties.ValueMember = "ItemID";
        }

        /// <summary>
        ///     Creates current cloned TableView based on control settings.
        /// </summary>
        protected virtual TableView CreateTableView()
        {
            var table = OutlookItemContainer.FormManager.GetTableDefinition(ItemStore, PermissionsManager, ItemStore.UserLicenseHelper, TableName);
            var tableView = table.DefaultView;
            foreach (TableView customTableView in table.TableViews)
            {
                if (customTableView.Name == this.TableViewName)
                {
                    tableView = customTableView;
                    break;
                }
            }

            // A clone is returned so that adding columns to the current view does not modify the
            // shared table definition.
            return tableView.Clone() as TableView;
        }

        /// <summary>
        ///     Handles the NewColumnAdded event of the GridLookUpView control.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The <see cref="ColumnEventArgs" /> instance containing the event data. </param>
        private void OnGridLookUpViewNewColumnAdded(object sender, ColumnEventArgs e)
        {
            if (DataSource == null)
            {
                return;
            }

            // Reloading after a column is added must not close an open popup. The Begin/End pair
            // is balanced by the finally block.
            this.BeginPreventPopupClosedOnPropertiesChanged();

            try
            {
                Properties.PopupView.UpdateVisibleColumnsByGridView(currentTableView);
                // A new column needs data that the current source lacks, so a full reload is
                // forced.
                this.ItemsLoaded = false;
                this.LoadItems();
            }
            finally
            {
                this.EndPreventPopupClosedOnPropertiesChanged();
            }
        }

        /// <summary>
        /// Customizes LookUp's default GridView layout using values specified at design time.
        /// </summary>
        private void CustomizeLayoutByRegistry()
        {
            if (string.IsNullOrEmpty(LayoutFolderName) || string.IsNullOrEmpty(LayoutKey))
            {
                return;
            }

            Properties.PopupView.InitializeLookUpRegistryPath(LayoutFolderName, LayoutKey);
            Properties.PopupView.RestoreLayoutFromRegistry();
        }

        /// <summary>
        /// Loads selected GUID and caption into the control.
        /// </summary>
        /// <param name="itemGuid">Ulique identifier of current relation.</param>
        public void SetCurrentRelationInfo(Guid itemGuid)
        {
            // The initial one-row dataset is loaded when items have not been loaded yet. Because
            // of && precedence, the second test applies only when the data source is a DataTable,
            // and a null value never passes the `is DataTable` check.
            if (!this.ItemsLoaded || this.Properties.DataSource is DataTable &&
                                  this.Properties.DataSource == null)
            {
                this.CreateLookUpColumns();
                this.SetDataSource(this.GetInitialDataSet(itemGuid));
            }
            else if (IsRowCountRestrictionActive())
            {
                this.ItemsLoaded = false;
                this.SetDataSource(GetInitialDataSet(itemGuid));
            }

            // This is set after the data source so that the GUID can resolve against a row that
            // has ItemID as its key.
            this.EditValue = itemGuid;
        }

        /// <summary>
        /// Applies user permissions on the control instance.
        /// </summary>
        /// <param name="diItem">Current item.</param>
        /// <param name="isNew">Value indicating whether item is new.</param>
        public void InitUserPermissions(OutlookItem diItem, bool isNew)
        {
            if (string.IsNullOrEmpty(PermissionKey))
            {
                return;
            }

            this.Permission = this.ControlPermissions.GetControlPermissionType(diItem, PermissionKey, isNew);

            switch (this.Permission)
            {
                case ControlPermissionType.ReadOnly:
                    ReadOnly = true;

                    break;
                case ControlPermissionType.Disabled:
                    Enabled = false;
                    // A control without permission is disabled and shows the placeholder text
                    // instead of the value.
                    Properties.NullText = ControlPermissions.DISABLED_CONTROL_TEXT;

                    break;
                case ControlPermissionType.Enabled:
                    // The mandatory state applies only to editable controls, because read-only or
                    // hidden ones cannot be filled by the user.
                    SetMandatoryState();

                    break;
            }
        }

        /// <summary>
        /// Initializes outlook control.
        /// </summary>
        /// <param name="itemStore">Item store.</param>
        /// <param name="outlookItemContainer">Parent item detail form.</param>
        /// <param name="resourcesProvider">Resources provider.</param>
        public void InitializeOutlookControl(
            IUserLicenseLocalItemStore itemStore,
            IOutlookItemContainer outlookItemContainer,
            IResourcesProvider resourcesProvider)
        {
            this.ItemStore = itemStore;
            this.OutlookItemContainer = outlookItemContainer;
            this.ResourcesProvider = resourcesProvider;

            this.PermissionsManager = PermissionsManager.Create(itemStore);
            this.ControlPermissions = new ControlPermissions(itemStore);

            // The table view is built only once, so a second initialization keeps any columns
            // already added to it.
            if (this.currentTableView == null)
            {
                this.currentTableView = CreateTableView();

                // An explicitly set DisplayMember wins over the table view's display field.
                if (string.IsNullOrEmpty(DisplayMember))
                {
                    DisplayMember = currentTableView.DisplayField;
                }
            }
        }

        /// <summary>
        /// Loads the specified outlook item.
        /// </summary>
        /// <param name="diItem">Outlook item.</param>
        /// <param name="isUpdating">Determines if group of controls is updating</param>
        public virtual void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            var relatedItemGuid = PrepareRelatedItem(diItem);
            // A related item is not shown when permission is None, so a hidden control does not
            // reveal the linked record.
            if (relatedItemGuid.HasValue && this.Permission != ControlPermissionType.Disabled)
            {
                // The return value is ignored. A missing related item still becomes the EditValue,
                // but the control is made read-only and shows the unavailable text.
                this.CheckIfRelatedItemExists(relatedItemGuid.Value);
                this.EditValue = relatedItemGuid.Value;

                // The check runs after the value is assigned, because the assignment can leave
                // EditValue null if it does not resolve.
                if (this.IsValueEmpty)
                {
                    OnSetInitialState();
                }
            }
            else
            {
                // Clearing the value is suppressed so that loading an item without a relation does
                // not raise EditValueChanged or notify the parent form.
                this.suspendEditValueChanged = true;
                try
                {
                    this.EditValue = null;
                }
                finally
                {
                    this.suspendEditValueChanged = false;
                }

                OnSetInitialState();
            }

            // The change flag is reset after all assignments, because the setters above may have
            // raised it.
            this.IsChanged = false;
            this.UpdateDetailButtonState();

            // This runs after the value is loaded, because it checks the selected item. A user who
            // may not remove the relation gets a read-only control.
            this.CheckRelationPermissions();

            OutlookItemLoaded?.Invoke();
        }

        /// <summary>
        ///     Checks if the specified related item exists
        /// </summary>
        /// <param name="relatedItemGuid"> The related item's GUID. </param>
        /// <returns> If the related item exists returns <c>True</c>, otherwise returns <c>False</c> . </returns>
        protected virtual bool CheckIfRelatedItemExists(Guid relatedItemGuid)
        {
            if (this.ItemStore.ItemExists(relatedItemGuid, this.TableName))
            {
                return true;
            }

            ReadOnly = true;
            Properties.ShowItemUnavailableText = true;

            return false;
        }

        /// <summary>
        /// Checks whether user has a necessary permissions to remove relation.
        /// </summary>
        private void CheckRelationPermissions()
        {
            if (!SelectedItemGuid.HasValue)
            {
                return;
            }

            if (jalsaRen.Core.GUI.Data.Permissions.Permissions.CanRemoveRelation(
                    ItemStore,
                    PermissionsManager,
                    OutlookItemContainer,
                    SelectedItemGuid.Value,
                    TableName))
            {
                return;
            }

            ReadOnly = true;
        }

        /// <summary>
        /// Saves the item.
        /// </summary>
        /// <param name="diItem">Item to save.</param>
        /// <returns> True if item saved successfully; otherwise false. </returns>
        public virtual bool SaveIntoItem(OutlookItem diItem)
        {
            return ControlValidationHelper.ValidateRelationControl(ItemStore, this);
        }

        /// <summary>
        /// Raises the <see cref="SetInitialState"/> event.
        /// </summary>
        protected virtual void OnSetInitialState()
        {
            SetInitialState?.Invoke(this, new System.EventArgs());
        }

        /// <summary>
        /// Sets the default (empty) value of the control.
        /// </summary>
        public virtual void SetDefaultValue()
        {
            SetControlValue(null);
        }

        /// <summary>
        ///     Prepares the related item.
        /// </summary>
        /// <param name="diItem"> The item. </param>
        /// <returns> Guid of the related item. </returns>
        protected virtual Guid? PrepareRelatedItem(OutlookItem diItem)
        {
            var relatedItemGuid = GetRelatedItemGuid(diItem.ItemGuid);
            // In server mode, a missing relation skips the initial dataset, because the list is
            // loaded from the server when needed. Without server mode, an empty dataset is still
            // bound.
            if (this.IsServerModeSupported)
            {
                if (!relatedItemGuid.HasValue)
                {
                    return null;
                }
            }

            this.CreateLookUpColumns();
            if (!this.ItemsLoaded)
            {
                this.SetDataSource(this.GetInitialDataSet(relatedItemGuid));
            }

            return relatedItemGuid;
        }

        /// <summary>
        /// Returns GUID of current relationship with the other item.
        /// </summary>
        /// <param name="itemGuid">
        /// GUID of source item.
        /// </param>
        /// <returns>
        /// GUID of item with directional relationship or null, if there is no such a relationship; or general relationship does not exist while using read-only directional control.
        /// </returns>
        protected virtual Guid? GetRelatedItemGuid(Guid itemGuid)
        {
            // A read-only control with no relation type shows nothing instead of querying the
            // store with a null type.
            if (ReadOnly && string.IsNullOrEmpty(RelationType))
            {
                return null;
            }

            var relationsManager = new jalsaRen.Core.Data.RelationsManager(ItemStore);
            return relationsManager.GetSingleRelatedItemGuid(itemGuid, this.RelationType, TableName);
        }

        /// <summary>
        /// Puts dataset into the control.
        /// </summary>
        /// <param name="dataSource">Data source that will be used in LookUp. Can be DataSet or System.Data.DataSet.</param>
        protected void SetDataSource(object dataSource)
        {
            if (dataSource is DataSet dataSet)
            {
                var dataTable = dataSet.GetDataTable();

                // A dataset without a table clears the lookup instead of keeping stale rows.
                if (dataTable == null)
                {
                    this.Properties.DataSource = null;
                    return;
                }

                // ItemID becomes the primary key so that the editor's ValueMember lookup can find
                // rows by GUID.
                dataTable.PrimaryKey = new[] { dataTable.Columns["ItemID"] };

                dataSource = dataTable;
            }

            this.Properties.DataSource = dataSource;
        }
        
        /// <summary>
        ///     Saves additional data, if needed.
        /// </summary>
        /// <param name="diItem"> The current item. </param>
        /// <returns> <c>True</c>, if saving was successful; otherwise <c>False</c>. </returns>
        public virtual bool SaveAdditionalData(OutlookItem diItem)
        {
            // Controls that are hidden or read-only by permission never write relations, so saving
            // cannot alter a relation the user could not see or edit.
            if (this.Permission == ControlPermissionType.Disabled || this.Permission == ControlPermissionType.ReadOnly)
            {
                return true;
            }

            // Existing items with no user change are skipped. New items always write the relation,
            // even when the value came from defaults.
            if (this.OutlookItemContainer.DataItemCreated && !this.IsChanged)
            {
                return true;
            }

            // The old relation is removed before the new one is saved, so the item never holds two
            // relations of this type.
            this.RemoveRelation(diItem);

            if (SelectedItemGuid.HasValue)
            {
                var relatedDataItem = ItemStore.LoadItem(this.SelectedItemGuid.Value, TableName);
                // If the selected item was deleted meanwhile, the old relation stays removed and
                // the save still succeeds with no new link.
                if (relatedDataItem == null)
                {
                    IsChanged = false;
                    return true;
                }

                this.SaveItemRelations(diItem);
            }

            IsChanged = false;
            return true;
        }

        /// <summary>
        ///     Saves relations between the current item and a related one.
        /// </summary>
        /// <param name="diItem"> The current item. </param>
        protected virtual void SaveItemRelations(OutlookItem diItem)
        {
            // The relation is checked before it is created, so saving twice does not duplicate it.
            if (
                !ItemStore.IsRelationPresent(
                    diItem.ItemGuid,
                    SelectedItemGuid.Value,
                    RelationType,
                    true))
            {
                var relation =
                    new UniqueRelation(
                        diItem.ItemGuid,
                        SelectedItemGuid.Value,
                        ((IItemIdentificator)diItem).FolderName,
                        TableName,
                        this.PermissionsManager.UserGuid,
                        RelationType);

                relation.SaveRelation(ItemStore);
            }
        }

        /// <summary>
        /// Remove relations with all existing related items except the selected one.
        /// </summary>
        /// <param name="diItem">The current item.</param>
        protected virtual void RemoveRelation(OutlookItem diItem)
        {
            var relatedItemGuid = GetRelatedItemGuid(diItem.ItemGuid);
            if (!relatedItemGuid.HasValue)
            {
                return;
            }

            // Keeping the same related item leaves its relation untouched.
            if (relatedItemGuid == SelectedItemGuid)
            {
                return;
            }

            var relation = new UniqueRelation(
                diItem.ItemGuid,
                relatedItemGuid.Value,
                diItem.FolderName,
                TableName,
                PermissionsManager.UserGuid,
                RelationType);

            relation.RemoveRelation(ItemStore);

            // When the value was only cleared, no GENERAL relation replaces the removed one. That
            // happens only when another item was selected.
            if (SelectedItemGuid == null)
            {
                return;
            }

            var otherData = new ItemIdentificator(relatedItemGuid.Value, TableName);

            // The GENERAL relation is written only when both this helper and the global setting
            // allow it.
            if (!RelationsHelper.CanKeepGeneralRelationOnDirectionalRelationIsBeingRemovedBetweenItems(this.OutlookItemContainer, otherData))
            {
                return;
            }

            if (!new GlobalSettingsManager(ItemStore, PermissionsManager).CreateGeneralRelationWhenDirectionalRelationIsRemoved)
            {
                return;
            }

            var generalRelation = new Relation(diItem, otherData, PermissionsManager.UserGuid, "GENERAL");

            generalRelation.SaveRelation(ItemStore);
        }

        /// <summary>
        /// Gets control mandatory rule and sets control's border
        /// </summary>
        /// <param name="forcedMandatoryType"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "")]
        public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {
            // A forced type overrides the stored mandatory rule. The colour is then re-evaluated
            // straight away.
            MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(this.ItemStore, this.OutlookItemContainer.FolderName, PermissionKey);
            ValidateMandatoryRule();
        }
        
        /// <summary>
        /// Validates MandatoryRule
        /// </summary>
        protected override void ValidateMandatoryRule()
        {
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        /// <summary>
        /// Handle NewRelatedItemCreated event
        /// </summary>
        private void ParentOutlookForm_NewRelatedItemCreated(object sender, LinkEventArgs args)
        {
            this.OnNewRelatedItemCreated(args);
        }

        /// <summary>
        /// Handle NewRelatedItemCreated event
        /// </summary>
        /// <param name="args">Event's arguments</param>
        protected virtual void OnNewRelatedItemCreated(LinkEventArgs args)
        {
            if (!this.AutoFillDataWhenNewRelatedItemCreated)
            {
                return;
            }

            // Auto-fill happens only when the control is enabled and not read-only.
            if (!this.IsEditable)
            {
                return;
            }
            
            // The control is filled when the new item's parent, or the wrapped parent item,
            // belongs to this control's table. Other cases return early so IsChanged is left as it
            // was.
            if (args.ParentTableName.Equals(this.TableName))
            {
                SetControlValue(args.ParentItemGuid);
            }
            else if (args.ParentItemDataProvider is LinkWithNewDataProviderOutlookItemWrapperWithParentContainer wrapper &&
                     wrapper.ParentItem.FolderName.Equals(this.TableName))
            {
                SetControlValue(wrapper.ParentItem.ItemGuid);
            }
            else
            {
                return;
            }

            // A pre-filled value is not treated as a user change, so it is saved only because the
            // item is new.
            IsChanged = false;
        }

        /// <summary>
        ///     Sets texts to control items.
        /// </summary>
        protected virtual void SetTexts()
        {
            if (this.DesignMode || this.OutlookItemContainer == null)
            {
                return;
            }

            // A translated tooltip takes precedence over the plain ToolTipText.
            if (!string.IsNullOrEmpty(TooTipTranslate))
            {
                ToolTip = ResourcesProvider.GetFormResourceString(this.TooTipTranslate);
            }
            else
            {
                ToolTip = ToolTipText;
            }

            // Only the second button gets a tooltip, and its Tag is used as the resource key.
            if (Properties.Buttons.Count >= 2)
            {
                this.Properties.Buttons[1].ToolTip = Core.Resources.StaticCachedResourceStringManager.GetResourceString(
                    typeof(jalsaRenSingleRelationTextBox).Assembly,
                    (string)Properties.Buttons[1].Tag);
            }
        }

        /// <summary>
        /// Reloads data from database on next request.
        /// </summary>
        protected void ReloadItemsFromDatabaseOnNextRequest()
        {
            ItemsLoaded = false;
        }

        /// <summary>
        /// Load items into a lookup.
        /// </summary>
        protected virtual void LoadItems()
        {
            Properties.BeginUpdate();
            try
            {
                var dataSourceName = string.IsNullOrEmpty(LookUpDataSource) ? TableName : LookUpDataSource;
                string filterExpression = null;

                if (!string.IsNullOrEmpty(currentTableView.DataFilter))
                {
                    // The table view's DataFilter takes precedence, and the control's DataFilter
                    // is used only when the view has none. Each filter is wrapped in parentheses
                    // so that an OR inside it stays grouped when it is later joined with AND.
                    filterExpression = " ( " + currentTableView.DataFilter + " ) ";
                }
                else if (!string.IsNullOrEmpty(DataFilter))
                {
                    filterExpression = " ( " + DataFilter + " ) ";
                }

                bool mustBeLoaded = !ItemsLoaded;
                if (ItemsLoaded && !Properties.PopupView.IsServerMode)
                {
                    // The table view's filter, or DataFilter when the view has none, is joined
                    // with AND so that the change check covers the same rows as the list.
                    var itemChangedFilter = "ItemChanged >= @LastFileDateTime";

                    if (!string.IsNullOrEmpty(filterExpression))
                    {
                        itemChangedFilter += " AND " + filterExpression;
                    }

                    var nrOfItemsWithNewItemChanged = ItemStore.CountItems(
                        itemChangedFilter,
                        dataSourceName,
                        new[] { new DbQueryParameter("@LastFileDateTime", lastFill) });

                    var nrOfItemsTotal = 0;

                    if (nrOfItemsWithNewItemChanged == 0)
                    {
                        // The total is counted only when no changed rows were found, because a
                        // non-zero changed count already forces a reload. This count uses
                        // DataFilter alone and does not use the table view's filter.
                        nrOfItemsTotal = ItemStore.CountItems(this.DataFilter, dataSourceName);
                    }

                    // Without server mode the list is reloaded only when something changed since
                    // the last fill: any row whose ItemChanged is at or after lastFill, or a total
                    // row count that differs from lastCount. For example, a deleted row leaves the
                    // changed count at 0 but drops the total from 42 to 41, which forces a reload.
                    if (nrOfItemsWithNewItemChanged != 0 || nrOfItemsTotal != lastCount)
                    {
                        mustBeLoaded = true;
                    }
                }

                if (mustBeLoaded)
                {
                    using (new LayoutSuspender(this))
                    {
                        CreateLookUpColumns(true);

                        // The previous disposables are captured before GetData runs, because in
                        // server mode GetData overwrites the disposableObjects field through its
                        // out parameter. They are disposed only after the new source has been set,
                        // so the lookup is never bound to a disposed source.
                        var oldDisposableObjects = this.disposableObjects;
                        var data = GetData(dataSourceName, filterExpression);

                        // When GetData returns null, the existing data source is kept and
                        // ItemsLoaded is left unchanged. The next LoadItems call will therefore
                        // try the load again.
                        if (data != null)
                        {
                            this.SetDataSource(data);
                            ItemsLoaded = true;
                        }

                        DisposeDisposableObjects(oldDisposableObjects);
                    }
                }
            }
            finally
            {
                Properties.EndUpdate();
            }
        }

        /// <summary>
        /// Returns data for <c>LookUp</c> control's data source. This can be InstantFeedbackSource or DataSet, depending on whether we are in a server mode.
        /// </summary>
        /// <param name="dataSourceName">Name of TableName or LookUpDataSource to query.</param>
        /// <param name="filterExpression">Filter expression passed from GridViewCollectionDescriptor. Not used in DataSet mode.</param>
        /// <returns>Data object that can be assigned to lookup's view DataSource.</returns>
        protected virtual object GetData(string dataSourceName, string filterExpression)
        {
            var gridDataProvider = CreateGridDataProvider();

            if (!this.IsServerModeSupported)
            {
                // Without server mode, the folder is listed into a DataSet that SetDataSource
                // turns into a keyed DataTable.
                return gridDataProvider.ListFolder(dataSourceName, null, true, filterExpression);
            }

            // The disposables created for the instant-feedback source are stored in
            // disposableObjects. The caller disposes the old set, and Dispose releases the final
            // one.
            return XpoSessionHelper.CreateInstantFeedbackSource(ItemStore, gridDataProvider, out this.disposableObjects, filterExpression);
        }

        /// <summary>
        /// Creates a <c>GridDataProvider</c> instance that can be used for loading items into the lookup.
        /// </summary>
        /// <returns>Data provider instance.</returns>
        protected virtual GridDataProvider CreateGridDataProvider() =>
            new GridDataProvider(ItemStore, currentTableView, this.IsServerModeSupported);

        /// <summary>
        /// Disposes objects from an array, if the array is not null.
        /// </summary>
        /// <param name="disposableObjects">Objects to be disposed.</param>
        private static void DisposeDisposableObjects(IDisposable[] disposableObjects)
        {
            if (disposableObjects == null)
            {
                return;
            }

            disposableObjects.ForEach(x => x.Dispose());

            // This clears only the local parameter. The caller's field keeps its reference to the
            // disposed objects.
            disposableObjects = null;
        }

        /// <summary>
        /// Handles BeforeShowPopup event of LookUp.
        /// </summary>
        private void OnBeforeShowPopup(object sender, System.EventArgs e)
        {
            // In server mode, a loaded instant-feedback source refreshes itself. Other modes check
            // for changes before each popup opens.
            if (this.IsServerModeSupported && this.ItemsLoaded)
            {
                return;
            }

            this.LoadItems();
        }

        /// <summary>
        /// Handles QueryCloseUp event of LookUp.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        protected virtual void OnQueryCloseUp(object sender, CancelEventArgs e)
        {
            this.SavePopupFormSize();
        }

        /// <summary>
        /// Handles the event that the size of the popup will be computed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Argument with the size of the popup.</param>
        private void OnPopupFormSizeCalculating(object sender, SizeEventArgs e)
        {
            this.popupFormSizeHelper.LoadPopupFormSize(e);
        }

        /// <summary>
        /// Saves actual size of the popup form.
        /// </summary>
        private void SavePopupFormSize()
        {
            this.popupFormSizeHelper.SavePopupFormSize(this);
        }

        /// <summary>
        ///     Handles the Popup closed event of LookUp.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> The <see cref="DevExpress.XtraEditors.Controls.ClosedEventArgs" /> instance containing the event data. </param>
        protected virtual void OnClosed(object sender, ClosedEventArgs e)
        {
            this.SavePopupFormSize();
            
            if (this.doUpdateDetailButtonStateOnClosed)
            {
                this.UpdateDetailButtonState();
                this.doUpdateDetailButtonStateOnClosed = false;
            }
        }

        /// <summary>
        /// Determines if any accessible related folder has access to create new items
        /// </summary>
        /// <returns></returns>
        public bool CanCreateItemInAnyRelatedFolder()
        {
            // Creating is not allowed before initialization or without a table name.
            if (TableName == null
                || PermissionsManager == null)
            {
                return false;
            }

            if (!XmlManager.AddinSettings.IsAddNewAllowed(TableName))
            {
                return false;
            }

            return PermissionsManager.CanCreateItemsInModule(TableName);
        }

        /// <summary>
        /// Performs several actions to create new item in the control and select it.
        /// </summary>
        /// <param name="newSelectedItemGuid">Related item GUID that will be assigned to current control.</param>
        private void ReloadControlAndSetCurrentValue(Guid newSelectedItemGuid)
        {
            // The change can be cancelled by EditValueChanging handlers. In that case, neither the
            // list nor the value is touched.
            var changingEventArgs = new ChangingEventArgs(EditValue, newSelectedItemGuid);

            InvokeEditValueChangingByUser(changingEventArgs);

            if (changingEventArgs.Cancel)
            {
                return;
            }

            RefreshDataSource();

            // When the value stays the same, the display text cache is reset so that the edited
            // related item's new caption appears.
            if (object.Equals(newSelectedItemGuid, EditValue))
            {
                Properties.ResetDisplayTextCache(true);
            }

            var oldValue = EditValue;
            // The detail button is enabled directly, because the new item was just saved and
            // therefore exists.
            Properties.UpdateDetailButtonState(true);
            EditValue = newSelectedItemGuid;

            OnEditValueChangedByUser(new ChangedEventArgs(oldValue));
        }

        #region Detail button

        /// <summary>
        /// Refreshes data source after the item opened in item detail form is saved.
        /// </summary>
        protected void RefreshDataSource()
        {
            // This cast assumes that a loaded source in server mode is an XPInstantFeedbackSource
            // produced by GetData.
            if (IsServerModeSupported && itemsLoaded)
            {
                ((DevExpress.Xpo.XPInstantFeedbackSource)this.DataSource).Refresh();
            }
            else
            {
                ItemsLoaded = false;
                LoadItems();
            }
        }

        /// <summary>
        /// Updates the state of the detail button.
        /// It will be enabled only if there is some related item in the control
        /// that can be opened in a detail form.
        /// </summary>
        protected void UpdateDetailButtonState()
        {
            bool editValueItemExists = EditValueItemExist();
            Properties.UpdateDetailButtonState(editValueItemExists);
        }

        /// <summary>
        /// Returns true when the edit value exists in the store.
        /// </summary>
        /// <returns></returns>
        protected bool EditValueItemExist()
        {
            if (EditValue != null && EditValue is Guid relatedItemGuid)
            {
                return ItemStore.ItemExists(relatedItemGuid, TableName);
            }

            return false;
        }

        #endregion Detail button

        #region IRelationControl explicit implementation

        /// <summary>
        /// Sets the current value of control.
        /// </summary>
        /// <param name="value">Related Guid or item Guid that will be set as current.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "")]
        public virtual void SetControlValue(object value)
        {
            // Null clears the control without any existence check.
            if (value == null)
            {
                EditValue = null;
                return;
            }

            Guid relatedItemGuid;
            switch (value)
            {
                case Guid guid:
                    relatedItemGuid = guid;
                    break;
                case ItemIdentificator relatedItemIdentificator:
                    relatedItemGuid = relatedItemIdentificator.ItemGuid;
                    break;
                // Only a Guid or an ItemIdentificator is accepted, and any other type throws.
                default:
                    throw new ArgumentException("Invalid type of the parameter", nameof(value));
            }

            // A GUID that is missing from the store is logged and not assigned.
            // CheckIfRelatedItemExists has already made the control read-only with the unavailable
            // text.
            if (!this.CheckIfRelatedItemExists(relatedItemGuid))
            {
                Logger.LogWarning($"ItemGuid = '{relatedItemGuid}' is not valid value for '{this.field}' relation field.");
                return;
            }

            SetCurrentRelationInfo(relatedItemGuid);
        }

        /// <summary>
        /// Sets the control value from its string representation.
        /// </summary>
        /// <param name="value"> Related Guid that will be set as current. </param>
        public virtual void SetControlValueFromString(string value)
        {
            // The string is converted to a nullable Guid, so a value that converts to null clears
            // the control.
            SetControlValue(value.ToNullableDataType(typeof(Guid)));
        }

        /// <summary>
        ///     Sets background color of control
        /// </summary>
        /// <param name="color"> Color </param>
        public void SetControlBackColor(Color color)
        {
            this.BackColor = color;
        }

        #endregion IRelationControl explicit implementation

        #region IIsChanged

        /// <summary>
        ///     Sets the changed status of the container that contains the control to not changed.
        /// </summary>
        void IIsChanged.MakeNotChanged()
        {
            IsChanged = false;
        }
        
        #region IFieldControl explicit implementation

        /// <summary>
        /// Gets a value indicating whether the control is editable.
        /// </summary>
        bool IFieldControl.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }

        #endregion

        #region IOutlookControl explicit implementation

        /// <summary>
        /// Gets visibility of outlook control.
        /// </summary>
        bool IOutlookControl.Visible => Visible;

        #endregion

        /// <summary>
        /// Handles saving of a newly created related item form.
        /// </summary>
        private void OnNewItemFormSaved(object sender, FormEventArgs e)
        {
            if (IsDisposed || IsDisposing)
            {
                return;
            }

            var parentOutlookForm = sender as IDataItemDetailForm;
            this.OnNewLinkedFormAfterSaved(parentOutlookForm, e.OutlookItem);
        }

        #endregion IIsChanged

        #region IFieldControl

        /// <summary>
        /// Checks control fields like a control is filled when data are saved.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsFilled => EditValue != null;

        /// <summary>
        /// Gets a value indicating whether the control is editable.
        /// </summary>
        public bool IsEditable => Enabled && !Properties.ReadOnly;

        #endregion

        /// <summary>
        /// Indicates that the control is allowed to add nonrelation value.
        /// </summary>
        public virtual bool AllowAddNonRelationValue
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if any module is accessible by a related table.
        /// </summary>
        /// <param name="itemStore">Current item store.</param>
        /// <param name="item">Current item.</param>
        /// <returns></returns>
        public bool IsAnyRelatedFolderAccessible(IUserLicenseLocalItemStore itemStore, OutlookItem item)
        {
            return PermissionsManager.Create(itemStore).IsModuleAccessible(this.TableName, false);
        }

        /// <summary>
        /// Returns <c>True</c>, when the control uses the given relation
        /// </summary>
        /// <param name="relationInfo">The tested <c>CopyItemRelationInfo</c> object.</param>
        /// <returns><c>True</c>, when the control uses the given relation; otherwise <c>False</c>.</returns>
        public bool IsRelationUsedByControl(CopyItemRelationInfo relationInfo)
        {
            if (relationInfo.RelationType != RelationType)
            {
                return false;
            }

            if (relationInfo.FolderName != TableName)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads information about relation to the control.
        /// </summary>
        /// <param name="relationInfo">Actions with relation.</param>
        public void LoadRelationInfo(CopyItemRelationInfo relationInfo)
        {
            SetControlValue(relationInfo.ItemGuid);
        }

        /// <summary>
        /// Locks item (ReadOnly = true) or unlocks (ReadOnly = false).
        /// </summary>
        /// <param name="performLockAction">Indicates whether lock item or unlock item.</param>
        /// <remarks>For tracking if control is locked, use the ItemLocked event.</remarks>
        public void LockItem(bool performLockAction = true)
        {
            ReadOnly = performLockAction;
            ItemLocked?.Invoke(this, performLockAction);
            ValidateMandatoryRule();
        }

        #region Data and layout update optimalization

        /// <summary>
        ///     Begins GridLookUpView's layout update and fills in <c>Columns</c> collection.
        /// </summary>
        /// <param name="action"> Action that should be wrapped by View's <c>BeginUpdate</c> and <c>EndUpdate</c>. </param>
        private void WithGridLookUpViewBeginDataAndLayoutUpdate(Action action)
        {
            // Data and layout updates are batched together, so columns are created and restored
            // without repeated repaints.
            Properties.PopupView.BeginUpdate();
            Properties.PopupView.BeginLayoutRestore();
            try
            {
                action();
            }
            finally
            {
                Properties.PopupView.EndUpdate();
                Properties.PopupView.EndLayoutRestore();
            }
        }
        #endregion
    }
}
