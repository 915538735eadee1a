#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Enums;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Helpers;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Models;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Resources;

#endregion

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    /// <summary>
    /// Control with settings for given <see cref="synchronizationObject"/>
    /// </summary>
    internal partial class SynchronizationObjectSettings : DevExpress.XtraEditors.XtraUserControl
    {
        #region Private constants

        /// <summary>
        /// These names must match the FieldName of the two lookup grid columns set in
        /// InitializeComponent and the column names of the mappings table, because the same strings
        /// are used to read grid rows, dataset rows and saved items.
        /// </summary>
        private const string FIELD_COLUMN_NAME = "Field";
        private const string MAPPED_FIELD_COLUMN_NAME = "MappedField";

        #endregion

        #region Private readonly variables

        /// <summary>
        /// Supplies IsSynchronizationActive for the manual-run checks and ResetLastSynchronized,
        /// which SaveMappingsItem calls on every saved mapping.
        /// </summary>
        private readonly AdministrationInterfacePohodaSettingsProvider settingsProvider;
        /// <summary>
        /// Used only by the import-to-POHODA handler, which checks the database status before it
        /// starts.
        /// </summary>
        private readonly AdministrationInterfacePohodaDataProvider dataProvider;
        /// <summary>
        /// The object whose settings are shown; its Name is the key that scopes the mapping rows
        /// both on load and on save.
        /// </summary>
        private readonly SynchronizationObjectBase synchronizationObject;
        /// <summary>
        /// Item store used to search, load, save and delete mapping items, to check the license and
        /// the logged user, and to build permission managers; its LicenseChanged event is
        /// subscribed in the constructor.
        /// </summary>
        private readonly jalsaRenWSManagementStore itemStore;
        /// <summary>
        /// Builds the CRM-side field list for the Field lookup from the synchronization object.
        /// </summary>
        private readonly SynchronizationObjectsHelper synchronizationFieldsHelper;
        /// <summary>
        /// Tab that hosts this control; it is enabled once initialization finishes or fails, and
        /// its icon shows the activation state or the error.
        /// </summary>
        private readonly DevExpress.XtraTab.XtraTabPage tabPage;

        #endregion

        #region Private variables

        /// <summary>
        /// Replaced on every LoadMappings call; the validation, duplicate check, used-field filter
        /// and permission checks all read its first table, so LoadMappings must have run before any
        /// of them.
        /// </summary>
        private DataSet mappingsDataSet;
        /// <summary>
        /// Instance whose activation status this one mirrors; set through ParentControl so the
        /// event subscription stays in step.
        /// </summary>
        private SynchronizationObjectSettings parentControl;
        /// <summary>
        /// Back link set by the child's ParentControl setter; the from-POHODA handler uses it to
        /// remind the user that the child object is synchronized separately.
        /// </summary>
        private SynchronizationObjectSettings childControl;

        #endregion

        #region Public events

        /// <summary>
        /// Synchronization status of <see cref="SynchronizationObjectSettings"/> has been changed
        /// </summary>
        public event EventHandler SynchronizationStatusChanged;

        /// <summary>
        /// Synchronization status of <see cref="SynchronizationObjectSettings"/> has been initialized
        /// </summary>
        public event EventHandler Initialized;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Creates new instance of <see cref="SynchronizationObjectSettings"/>
        /// </summary>
        /// <param name="settingsProvider"></param>
        /// <param name="dataProvider"></param>
        /// <param name="synchronizationObject">Synchronization object</param>
        /// <param name="itemStore">Instance of web service for data management</param>
        /// <param name="tabPage"></param>
        public SynchronizationObjectSettings(
            AdministrationInterfacePohodaSettingsProvider settingsProvider,
            AdministrationInterfacePohodaDataProvider dataProvider,
            SynchronizationObjectBase synchronizationObject,
            jalsaRenWSManagementStore itemStore,
            PohodaSetitngsTabPage tabPage)
        {
            // Every dependency is checked before InitializeComponent runs, so a bad argument
            // throws before any control is created.
            if (settingsProvider == null)
            {
                throw new ArgumentNullException(nameof(settingsProvider));
            }

            if (dataProvider == null)
            {
                throw new ArgumentNullException(nameof(dataProvider));
            }

            if (synchronizationObject == null)
            {
                throw new ArgumentNullException(nameof(synchronizationObject));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (tabPage == null)
            {
                throw new ArgumentException(nameof(tabPage));
            }

            // Designer controls must exist before anything else here, since the license
            // subscription below can call UpdateLicenseRestrictions, which touches grid columns.
            this.InitializeComponent();

            this.settingsProvider = settingsProvider;
            this.dataProvider = dataProvider;
            this.itemStore = itemStore;
            this.synchronizationObject = synchronizationObject;
            // The helper shares the same item store, so CRM field lists are built against the same
            // connection as the mappings.
            this.synchronizationFieldsHelper = new SynchronizationObjectsHelper(itemStore);
            this.tabPage = tabPage;

            // A license change can lock or unlock mapping editing while the page is open;
            // OnLicenseChanged re-evaluates the restriction and repaints the grid.
            this.itemStore.LicenseChanged += this.OnLicenseChanged;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// <c>true</c> if synchronization object allows to customize mapping of fields, otherwise <c>false</c>
        /// </summary>
        public bool IsMappingCustomizable => this.synchronizationObject.IsMappingCustomizable;

        /// <summary>
        /// <c>true</c> if customization of mapping of fields is restricted by the loaded license, otherwise <c>false</c>
        /// </summary>
        public bool IsMappingCustomizationRestrictedByLicense => this.IsMappingCustomizationRestrictedByLoadedLicense(out var _);

        /// <summary>
        /// Indicates edition required for usage of a synchronization object with non-standard mapping of fields
        /// </summary>
        public Functionality RestrictingFunctionality => Functionality.PohodaIntegration;

        #endregion

        #region Internal properties

        /// <summary>
        /// Name of synchronization object
        /// </summary>
        internal string SynchronizationObjectName => this.synchronizationObject.Name;

        /// <summary>
        /// Parent control of <see cref="SynchronizationObjectSettings"/>
        /// </summary>
        internal SynchronizationObjectSettings ParentControl
        {
            // Returns the linked parent, or null when this control is top level.
            get
            {
                return this.parentControl;
            }

            set
            {
                // Detaches from the old parent before switching; without this the old parent would
                // keep pushing its activation status into this control.
                if (value != this.parentControl && this.parentControl != null)
                {
                    this.parentControl.SynchronizationStatusChanged -= this.parentControl_SynchronizationStatusChanged;
                }

                // The new value is stored before the null check, so assigning null clears the
                // link; only the event is detached then, and the filter controls keep their
                // ParentSettings.
                this.parentControl = value;

                if (value == null)
                {
                    return;
                }

                // From here on, every activation change in the parent is copied into this
                // control's two filter rows by parentControl_SynchronizationStatusChanged.
                this.parentControl.SynchronizationStatusChanged += this.parentControl_SynchronizationStatusChanged;
                // Links the matching filter rows pairwise, from-POHODA to from-POHODA and
                // to-POHODA to to-POHODA.
                this.ctrlFromPohodaSettings.ParentSettings = value.ctrlFromPohodaSettings;
                this.ctrlToPohodaSettings.ParentSettings = value.ctrlToPohodaSettings;
                // Sets the back link so the parent knows its child; this is the only place in this
                // class that assigns ChildControl, always with a non-null value.
                value.ChildControl = this;
            }
        }

        /// <summary>
        /// Child control of <see cref="SynchronizationObjectSettings"/>
        /// </summary>
        internal SynchronizationObjectSettings ChildControl
        {
            // Returns the linked child, or null when no control has named this one as its parent.
            get
            {
                return this.childControl;
            }

            // The value is dereferenced at once, so it must not be null; the ParentControl setter
            // only reaches this after its own null check.
            set
            {
                this.childControl = value;
                this.ctrlFromPohodaSettings.ChildSettings = value.ctrlFromPohodaSettings;
                this.ctrlToPohodaSettings.ChildSettings = value.ctrlToPohodaSettings;
            }
        }

        /// <summary>
        /// <c>true</c> is session from sychronization objects is active, otherwise <c>false</c>
        /// </summary>
        internal bool IsSynchronizationFromPohodaActive => this.ctrlFromPohodaSettings.ActivationStatus;

        /// <summary>
        /// <c>true</c> is session to sychronization objects is active, otherwise <c>false</c>
        /// </summary>
        internal bool IsSynchronizationToPohodaActive => this.ctrlToPohodaSettings.ActivationStatus;

        #endregion

        #region Internal methods

        /// <summary>
        /// Determines whether mapping customization is locked by current license
        /// </summary>
        /// <param name="restriction">Restriction details</param>
        /// <returns><c>True</c> if mapping customization is locked by license</returns>
        internal bool IsMappingCustomizationRestrictedByLoadedLicense(out LicenseRestriction restriction)
        {
            // Checks whether the POHODA integration functionality is restricted across the whole
            // license; the restriction details come back through the out parameter for the lock
            // panel text.
            return this.itemStore.LicenseKeyManager.IsFunctionalityGloballyRestrictedByLicense(this.RestrictingFunctionality, out restriction);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// This <see cref="DeleteCurrentlySelectedMapping"/> method deletes currently selected mapping from grid view if such an object is selected.
        /// </summary>
        public void DeleteCurrentlySelectedMapping()
        {
            // With a license lock, deleting is allowed only when the user may bypass it and
            // confirms; anyone else gets no message at all, because the overlay already shows the
            // lock.
            if (this.IsMappingCustomizationRestrictedByLicense && !this.CanSurpassMappingRestriction())
            {
                return;
            }

            // Checks the focused row with no column, so only the System flag and, for contracts,
            // the Cislo rule apply; system rows show a warning instead.
            if (!this.IsCellEditable())
            {
                MessageBoxHelper.Show(this.GetResourceString("WarnSystemMappingCannotBeRemoved"));
                return;
            }

            // The new-item row at the bottom of the grid needs special handling, since it has no
            // saved item behind it yet.
            var rowHandle = this.grdvMappings.FocusedRowHandle;
            // A DataRowView in the new-item row means the user has started typing a new mapping;
            // cancelling it discards the pending row without touching the store.
            if (this.grdvMappings.IsNewItemRow(rowHandle) && this.grdvMappings.GetRow(rowHandle) is DataRowView)
            {
                this.grdvMappings.CancelUpdateCurrentRow();
                return;
            }

            // The auto-filter row holds filter criteria, not data, so there is nothing to delete.
            if (this.grdvMappings.IsFilterRow(rowHandle)) return;

            var rowValue = this.grdvMappings.GetRow(rowHandle) as DataRowView;
            if (rowValue == null) return;

            // A row with no ItemGUID was never saved, so there is no stored item to remove and the
            // method stops here.
            var itemGuid = rowValue["ItemGUID"] as Guid?;
            if (!itemGuid.HasValue) return;

            // The store delete runs first, and the row is only marked deleted after it returns; if
            // the store call throws, the grid keeps the row.
            this.itemStore.DeleteItem(itemGuid.Value, ItemIdentificator.ItemCode.Mappings, null);
            // Row.Delete only marks the row as deleted in the table; later checks skip it through
            // IsRowAccessible.
            rowValue.Row.Delete();
        }

        /// <summary>
        /// This <see cref="RefreshMappings"/> method clears and loads mappings data from the proper tables.
        /// </summary>
        public void RefreshMappings()
        {
            // Both the control and the view stop repainting while the data source is swapped, and
            // the finally block resumes them even when LoadMappings throws.
            this.grdMappings.BeginUpdate();
            this.grdvMappings.BeginUpdate();
            try
            {
                this.LoadMappings();
            }
            finally
            {
                this.grdMappings.EndUpdate();
                this.grdvMappings.EndUpdate();
            }
        }

        /// <summary>
        /// Lock queue for initialization (to prevent WS calls from multiple threads at once)
        /// </summary>
        private static readonly object _loadQueue = new object();

        /// <summary>
        /// Initializes synchronization object for mapping customization
        /// </summary>
        public void InitializeSynchronizationObjectAsynchronously()
        {
            // These locals are written in DoWork and read in RunWorkerCompleted after the work
            // ends, so the two handlers share state only through them.
            bool result = default(bool);
            string initializationErrorMessage = default(string);
            var initializeThread = new PlainBackgroundWorker();

            initializeThread.DoWork += (doWorkSender, doWorkArgs) =>
            {
                lock (_loadQueue)
                {
                    // Short-circuit evaluation calls TryInitialize only for an object that is not
                    // initialized yet; an object that already is gives true with no error message.
                    result =
                        this.synchronizationObject.IsInitialized ||
                        this.synchronizationObject.TryInitialize(out initializationErrorMessage);
                }
            };

            initializeThread.RunWorkerCompleted += (runWorkerCompletedSender, runWorkerCompletedArgs) =>
            {
                // On failure the error panel takes over the page, Initialized is not raised, and
                // the tab is enabled by the error handler.
                if (!result)
                {
                    this.OnSynchronizationObjectInitializationError(initializationErrorMessage);
                    return;
                }

                try
                {
                    // Both filter rows must be initialized before UpdateTabPageIcon, since the
                    // icon is chosen from their ActivationStatus values.
                    this.ctrlFromPohodaSettings.Initialize(this.settingsProvider, this.synchronizationObject, this.itemStore);
                    this.ctrlToPohodaSettings.Initialize(this.settingsProvider, this.synchronizationObject, this.itemStore);

                    this.UpdateTabPageIcon();
                    // Subscribed only after Initialize, so status values set during Initialize do
                    // not raise SynchronizationStatusChanged; the icon call above covers the
                    // initial state.
                    this.ctrlFromPohodaSettings.ActivationStatusChanged += this.OnActivationStatusChanged;
                    this.ctrlToPohodaSettings.ActivationStatusChanged += this.OnActivationStatusChanged;

                    // Starts a second background load for the lookup sources and mapping rows;
                    // this method returns before that load finishes.
                    this.InitializeRepositoryItems();
                }
                finally
                {
                    // Runs even when setup throws, so the tab always becomes usable and listeners
                    // always hear Initialized on this path.
                    this.tabPage.PageEnabled = true;
                    this.Initialized?.Invoke(this, EventArgs.Empty);
                }
            };

            initializeThread.RunWorkerAsync();
        }

        private void OnSynchronizationObjectInitializationError(string initializationErrorMessage)
        {
            // The summary comes from resources while the detailed text is whatever TryInitialize
            // reported.
            this.errorInformationProvider.Text = this.GetResourceString("SynchronizationObjectLoadingFailed");
            this.errorInformationProvider.ErrorMessage = initializationErrorMessage;

            // Hides every layout item except the error provider, so neither the filter rows nor
            // the grid can be used with an object that failed to load.
            foreach (var item in this.layoutControlGroup1.Items.OfType<DevExpress.XtraLayout.LayoutControlItem>())
            {
                item.Visibility = item == this.licErrorInformationProvider ?
                    DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                    DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            
            this.tabPage.PageEnabled = true;
            // The tab shows a colorized error icon rendered at a DPI-scaled 16 by 16 in place of
            // the activation icon.
            var svgImage = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap("Error").SvgImage.GetColorizedImage("#a80000");
            this.tabPage.ImageOptions.Image = svgImage.Render(DevExpressGuiHelper.GetDpiScaledSize(16, 16));
        }

        private void InitializeRepositoryItems()
        {

            // The grid item is hidden in the designer and only shown here for objects with
            // customizable mapping; otherwise mappings are still loaded for the permission checks,
            // but no grid is shown.
            if (this.IsMappingCustomizable)
            {
                this.licMappingGrid.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                // The delete column's only button gets an SVG glyph drawn at 16 by 16.
                this.repositoryItemButtonDelete.Buttons[0].ImageOptions.SvgImage = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap("Delete").SvgImage;
                this.repositoryItemButtonDelete.Buttons[0].ImageOptions.SvgImageSize = new Size(16, 16);

                // The lookup binds to SynchronizationField objects: the cell stores the FieldName
                // property and displays the Caption property.
                const string captionFieldName = "FieldName";
                const string captionName = "Caption";

                // The popup grid gets one visible column bound to the Caption property of each
                // field.
                var caption1 = this.repositoryLookupMappedField.View.Columns.Add();
                caption1.Caption = captionFieldName;
                caption1.FieldName = captionName;
                caption1.Visible = true;
                this.repositoryLookupMappedField.DisplayMember = captionName;
                // With FieldName as the value member, the Field and MappedField cells hold field
                // names, which is what LoadMappings reads, SaveMappingsItem writes and
                // SetEditorFilter compares.
                this.repositoryLookupMappedField.ValueMember = captionFieldName;
                // The dropdown button stays hidden until the popup is requested;
                // OnRepositoryLookupQueryPopUp makes it visible then.
                this.repositoryLookupMappedField.Buttons[0].Visible = false;

                var caption2 = this.repositoryLookupField.View.Columns.Add();
                caption2.Caption = captionFieldName;
                caption2.FieldName = captionName;
                caption2.Visible = true;
                this.repositoryLookupField.DisplayMember = captionName;
                this.repositoryLookupField.ValueMember = captionFieldName;
                this.repositoryLookupField.Buttons[0].Visible = false;

                // The lock is applied before the data arrives, so a restricted grid is never
                // editable, even briefly.
                this.UpdateLicenseRestrictions();
            }

            var loadThread = new PlainBackgroundWorker();
            SynchronizationField[] pohodaSynchronizationFieldsDataSource = default(SynchronizationField[]);
            SynchronizationField[] synchronizationFieldsDataSource = default(SynchronizationField[]);

            // Building both field lists can be slow, so it runs in the background; for objects
            // without customizable mapping both stay null.
            loadThread.DoWork += (doWorkSender, doWorkArgs) =>
            {
                if (this.synchronizationObject.IsMappingCustomizable)
                {
                    pohodaSynchronizationFieldsDataSource = this.GetPohodaSynchronizationFieldsDataSource();
                    synchronizationFieldsDataSource = this.GetSynchronizationFieldsDataSource();
                }
            };

            // The lookup sources are assigned before LoadMappings binds the rows, so the first
            // paint can already show captions in place of raw field names.
            loadThread.RunWorkerCompleted += (s, e) =>
            {
                try
                {
                    if (this.IsMappingCustomizable)
                    {
                        this.repositoryLookupMappedField.DataSource = pohodaSynchronizationFieldsDataSource;
                        this.repositoryLookupField.DataSource = synchronizationFieldsDataSource;
                    }

                    this.LoadMappings();
                }
                finally
                {
                    // The loading panel shown below is hidden even if LoadMappings throws on a
                    // missing table.
                    this.grdvMappings.HideLoadingPanel();
                }
            };

            this.grdvMappings.ShowLoadingPanel();
            loadThread.RunWorkerAsync();
        }
        private void LoadMappings()
        {
            // Mapping rows are scoped by SynchronizationType 0 and the object name;
            // SaveMappingsItem writes the same two values, so saved rows appear on the next load.
            const string whereClause =
                nameof(MappingItem.SynchronizationType) + " = @" + nameof(MappingItem.SynchronizationType) +
                " AND SynchronizationObjectName = @SynchronizationObjectName";

            var searchParameters = new[]
            {
                new DbQueryParameter("@" + nameof(MappingItem.SynchronizationType), 0),
                new DbQueryParameter("@SynchronizationObjectName", synchronizationObject.Name),
            };

            // Rows are sorted by MappedField ascending; because the grid disallows sorting, this
            // is the order the user sees.
            this.mappingsDataSet = this.itemStore.SearchItemsIntoDataSet(whereClause, ItemIdentificator.ItemCode.Mappings, searchParameters, MAPPED_FIELD_COLUMN_NAME + " ASC");

            if (!this.mappingsDataSet.DataSetHasTables())
            {
                // A result with no tables stops initialization here; the exception goes to the
                // caller, such as RefreshMappings or the load completion handler.
                throw new InvalidOperationException("Could not load data from mapping table");
            }

            // For non-customizable objects the dataset is still loaded, because the manual-run
            // permission checks read its rows, but it is not bound to the grid.
            if (!this.IsMappingCustomizable)
            {
                return;
            }

            // A DataView over the first table with add, edit and delete allowed lets the grid's
            // new-item row and delete button change the table directly.
            var dataView = new DataView(this.mappingsDataSet.Tables[0])
            {
                AllowNew = true,
                AllowDelete = true,
                AllowEdit = true
            };
            
            try
            {
                this.grdMappings.BeginUpdate();
                this.mappingsBinding.DataSource = dataView;
            }
            finally
            {
                this.grdMappings.EndUpdate();
            }
        }

        private void SaveMappingsItem(DataRow row)
        {
            // A new grid row has no ItemGUID yet; an existing row carries the GUID of its stored
            // item.
            var itemGuid = row.GetGuid(nameof(DataItemCommon.ItemGUID));

            OutlookItem item;
            if (itemGuid.HasValue)
            {
                // If the stored item can no longer be loaded, a fresh item is built in its place
                // and the saved values are written into it.
                item = this.itemStore.LoadItem(itemGuid.Value, ItemIdentificator.ItemCode.Mappings) ??
                       new OutlookItem(ItemIdentificator.ItemCode.Mappings);
            }
            else
            {
                // Only brand-new items get the created-by fields set for the current user.
                item = new OutlookItem(ItemIdentificator.ItemCode.Mappings);
                item.SetCreatedItemCompulsoryFields(this.itemStore.UserGuid);
                // Writing the new GUID back into the row means later edits of the same row update
                // this item instead of creating another, and ValidateRow's duplicate check can
                // skip the row itself.
                row[nameof(DataItemCommon.ItemGUID)] = item.ItemGuid;
            }

            // The same fixed SynchronizationType and object name that LoadMappings filters on.
            item[nameof(MappingItem.SynchronizationType)] = 0;
            item["SynchronizationObjectName"] = this.synchronizationObject.Name;
            item[FIELD_COLUMN_NAME] = row.GetString(FIELD_COLUMN_NAME);
            item[MAPPED_FIELD_COLUMN_NAME] = row.GetString(MAPPED_FIELD_COLUMN_NAME);

            //Restart synchronization - import to Pohoda restarted if change was made
            this.settingsProvider.ResetLastSynchronized(this.synchronizationObject.Name);

            // The reset happens before the save, so a failed save still leaves the
            // last-synchronized mark cleared.
            this.itemStore.SaveItem(item);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Converts <see cref="SynchronizationObject"/> description of fields into array of type <see cref="SynchronizationField"/>
        /// </summary>
        /// <param name="fieldsToExclude">Collection of Fieldnames to exclude, returning array of all field in <paramref name="synchronizationObject"/>.<see cref="SynchronizationObject.SynchronizationFields"/> if null</param>
        /// <param name="mappedField">Already mapped field in corresponding field. Mapping of <see cref="SynchronizationObject"/> will be filtered by data type of theesMapped field if provided</param>
        /// <returns><see cref="SynchronizationField"/>[] filled with <see cref="SynchronizationField"/>s of <paramref name="synchronizationObject"/>. Any unfilled or invalid items are removed from returning array</returns>
        private SynchronizationField[] GetPohodaSynchronizationFieldsDataSource(string[] fieldsToExclude = null, SynchronizationField mappedField = null)
        {
            // Columns whose name ends in .id are never offered for mapping; each remaining column
            // is wrapped with the object's folder name as prefix.
            var synchronizationFields = this.synchronizationObject.PohodaSynchronizationFields
                .Where(x => !x.ColumnName.EndsWith(".id"))
                .Select(x => new SynchronizationField(x, this.synchronizationObject.SynchronizationFolderName));

            return this.GetFilteredSynchronizationFields(synchronizationFields, fieldsToExclude, mappedField);
        }

        private SynchronizationField[] GetSynchronizationFieldsDataSource(string[] fieldsToExclude = null, SynchronizationField mappedField = null)
        {
            // The CRM-side list comes from the helper and then goes through the same filtering as
            // the POHODA side.
            var synchronizationFields = this.synchronizationFieldsHelper.GetSynchronizationFields(this.synchronizationObject);

            return this.GetFilteredSynchronizationFields(synchronizationFields, fieldsToExclude, mappedField);
        }

        private SynchronizationField[] GetFilteredSynchronizationFields(
            IEnumerable<SynchronizationField> synchronizationFields,
            string[] fieldsToExclude,
            SynchronizationField mappedField = null)
        {
            // Exclusion runs only when the list has entries; both lookups call this with no list
            // while building their full data sources.
            if (!fieldsToExclude.IsEmpty())
            {
                synchronizationFields = synchronizationFields.Where(x => !this.IsSynchronizationFieldExcluded(x, fieldsToExclude));
            }

            // A type filter runs only when a counterpart field is given and its DataType is not
            // Any; with no counterpart, every field of every type stays.
            if ((mappedField?.DataType ?? SynchronizationFieldDataType.Any) != SynchronizationFieldDataType.Any)
            {
                synchronizationFields = synchronizationFields.Where(x => this.DoesSynchronizationFieldCompensateForFieldDataType(x, mappedField));
            }

            // Mapping of Common folder must not include duplicated key 'Common.SuperiorItem' for Cislo
            if (this.synchronizationObject.SynchronizationFolderName == "Common")
            {
                // When the counterpart is Cislo in the Common folder, only fields with the Common
                // prefix remain, and Common.SuperiorItem is removed from them.
                if (mappedField?.FieldName == "Cislo")
                {
                    var superiorItemFieldName = "Common.SuperiorItem";
                    synchronizationFields = synchronizationFields.Where(x => x.Prefix.Equals("Common") && x.FieldName != superiorItemFieldName);
                }
            }

            // Results are sorted by CaptionWithPrefix so the popup lists fields alphabetically by
            // their prefixed caption.
            return synchronizationFields.ToSortedList((x, y) => x.CaptionWithPrefix.CompareTo(y.CaptionWithPrefix)).ToArray();
        }

        private bool IsSynchronizationFieldExcluded(SynchronizationField synchronizationField, string[] fieldsToExclude)
        {
            // A field whose name is already used in another row is always excluded.
            if (fieldsToExclude.Contains(synchronizationField.FieldName))
            {
                return true;
            }

            // Outside contracts only exact name matches exclude a field.
            if (this.synchronizationObject.SynchronizationObjectType != SynchronizationObject.Contract)
            {
                return false;
            }

            // For contracts an additional field with a composite name is excluded if any part is
            // in use; for example, A/B is excluded when B is already mapped.
            return
                synchronizationField.IsAdditionalField &&
                synchronizationField.FieldName.Contains('/') &&
                synchronizationField.FieldName.Split('/').Any(x => fieldsToExclude.Contains(x));
        }

        private bool DoesSynchronizationFieldCompensateForFieldDataType(SynchronizationField synchronizationField, SynchronizationField mappedField)
        {
            // HasFlag lets a mapped field whose DataType combines several flags accept any field
            // whose flags it contains; fields of type Any always pass, and Cislo and Common.HID
            // are accepted as a pair in either direction whatever their types.
            return mappedField.DataType.HasFlag(synchronizationField.DataType) ||
                   synchronizationField.DataType == SynchronizationFieldDataType.Any ||
                   mappedField.FieldName == "Cislo" && synchronizationField.FieldName == "Common.HID" ||
                   mappedField.FieldName == "Common.HID" && synchronizationField.FieldName == "Cislo";
        }

        /// <summary>
        /// Returns the requested value of the focused row.
        /// </summary>
        /// <param name="columnName">Name of column in the selected row to return</param>
        /// <returns>Value of the corresponding cell from the selected row, <c>null</c> if the provided row is the filter row.</returns>
        private object GetFocusedRowValue(string columnName)
        {
            // The filter row holds filter text, not mapping data, so no value is returned for it.
            if (this.grdvMappings.IsFilterRow(this.grdvMappings.FocusedRowHandle))
            {
                return null;
            }

            var selectedRowValue = this.grdvMappings.GetRow(this.grdvMappings.FocusedRowHandle) as DataRowView;
            // Returns null when the focused handle has no DataRowView, such as an untouched
            // new-item row.
            return selectedRowValue?.Row.GetColumnValueNormalized(columnName);
        }

        /// <summary>
        /// Returns the requested value of the selected row.
        /// </summary>
        /// <param name="rowHandle">Handle of the requested node, null if the provided node is the filter row.</param>
        /// <param name="columnName">Name of column in the selected row to return</param>
        /// <returns>Value of the corresponding cell from the selected row, <c>null</c> if the provided row is the filter row.</returns>
        private object GetRowValue(int rowHandle, string columnName)
        {
            // Same lookup as GetFocusedRowValue but for any row handle, used while drawing and
            // when checking editability.
            if (this.grdvMappings.IsFilterRow(rowHandle))
            {
                return null;
            }

            var selectedRowValue = this.grdvMappings.GetRow(rowHandle) as DataRowView;
            return selectedRowValue?.Row.GetColumnValueNormalized(columnName);
        }

        /// <summary>
        /// Sets filter of lookup values based on values in grid loaded from the DB,
        /// eliminating unproper values.
        /// </summary>
        /// <param name="repositoryItem">Reference of repository item from which this method was called.</param>
        /// <param name="pairedFieldName">Name of paired field.</param>
        private void SetEditorFilter(object repositoryItem, string pairedFieldName)
        {
            // Only lookup editors are filtered; any other active editor, such as the delete
            // button, leaves the method at once.
            if (!(this.grdvMappings.ActiveEditor is DevExpress.XtraEditors.GridLookUpEdit editor))
            {
                return;
            }

            // Collects field names from the focused column used by other rows; the focused row's
            // own value is left out so it stays selectable.
            var usedSynchronizationFieldsNames = this.GetUsedSynchronizationFieldsNames(this.grdvMappings.FocusedColumn.FieldName);

            // Retrieve the currently selected value from this.grdvMappings.
            SynchronizationField mappedSynchronizationField = null;
            // The paired cell in the same row decides the type filter; an empty pair means no type
            // filter.
            var selectedValue = this.GetFocusedRowValue(pairedFieldName);
            if (selectedValue is string counterPartFieldName && !string.IsNullOrEmpty(counterPartFieldName))
            {
                // The counterpart definition is looked up in the other side's full list; for
                // example, when editing MappedField the paired Field value is searched in the CRM
                // fields to get its DataType.
                var counterPartSynchronizationFieldsDataSource = pairedFieldName == FIELD_COLUMN_NAME ?
                    this.GetSynchronizationFieldsDataSource() :
                    this.GetPohodaSynchronizationFieldsDataSource();
                mappedSynchronizationField = counterPartSynchronizationFieldsDataSource.FirstOrDefault(x => x.FieldName == counterPartFieldName);
            }

            // The open editor gets a fresh source each time, so the list always reflects the
            // current rows without changing the column's shared default source.
            editor.Properties.DataSource = (this.grdvMappings.FocusedColumn.FieldName == FIELD_COLUMN_NAME)
                ? this.GetSynchronizationFieldsDataSource(usedSynchronizationFieldsNames, mappedSynchronizationField)
                : this.GetPohodaSynchronizationFieldsDataSource(usedSynchronizationFieldsNames, mappedSynchronizationField);
        }

        /// <summary>
        /// Retrieves currently mapped fields with specific suffix that's part of a composite key.
        /// </summary>
        /// <param name="fieldName">Name of in-focus column.</param>
        /// <returns>List of distinct fields.</returns>
        private string[] GetUsedSynchronizationFieldsNames(string fieldName)
        {
            // Returns null with no data rows, which turns the exclusion step off.
            if (!this.mappingsDataSet.DataSetHasData())
            {
                return null;
            }

            // The focused row's current value in the focused column is kept out of the exclusion
            // list.
            var selectedValue = (string)this.GetFocusedRowValue(this.grdvMappings.FocusedColumn.FieldName);

            // Every other accessible row contributes its value split on slashes; rows Common.A and
            // X/Y give Common.A, X and Y.
            return this.mappingsDataSet.GetDataTable().AsEnumerable()
                .Where(x => x.IsRowAccessible() && x.GetString(fieldName) != selectedValue)
                .SelectMany(x => x.GetString(fieldName).Split('/'))
                .ToArray();
        }

        /// <summary>
        /// Creates or clears the restrictions specified by the loaded license.
        /// </summary>
        private void UpdateLicenseRestrictions()
        {
            var isRestricted = false;

            // Users for whom IsLoggedUserJalsarenAdmin is true never see the lock here; the delete
            // path and editor validation ask them instead.
            if (!this.itemStore.IsLoggedUserJalsarenAdmin &&
                this.IsMappingCustomizationRestrictedByLoadedLicense(out var restriction))
            {
                this.ShowFeatureLockedPanelOnMappingGrid(restriction);
                isRestricted = true;
            }
            else
            {
                this.mappingRestrictionPanel.Visible = false;
            }

            // Both lookup columns become read-only and the delete column is hidden while the lock
            // applies, and all three are restored when it lifts.
            this.gridColumnMappedField.OptionsColumn.AllowEdit = !isRestricted;
            this.gridColumnField.OptionsColumn.AllowEdit = !isRestricted;
            this.colRemoveMapping.Visible = !isRestricted;
        }

        /// <summary>
        /// Updates currency settings tab icon based on current status of synchronization objects mappings and synchronization from/to Pohoda
        /// </summary>
        private void UpdateTabPageIcon()
        {
            // The icon is chosen from the current activation states of both filter rows.
            var image = this.GetTabPageImage();

            if (DevExpressGuiHelper.IsHigherDpiScaledUsed())
            {
                // The icon is resized only under higher DPI scaling, to a DPI-scaled 16 pixels
                // square.
                var size = DevExpressGuiHelper.GetDpiScaledSize(16);
                image = jalsaRen.Resources.ResourceManager.Instance.ResizeImage(image, size, size);
            }

            this.tabPage.ImageOptions.Image = image;
        }

        /// <summary>
        /// Returns image for tabpage, based on status of synchronization objects mappings and synchronization from/to Pohoda 
        /// </summary>
        /// <returns>Bitmap of icon based on status</returns>
        private Bitmap GetTabPageImage()
        {
            // To and from both active gives Full, only to gives Export, only from gives Import,
            // and neither gives Inactive.
            if (this.ctrlToPohodaSettings.ActivationStatus)
            {
                return new Icon(this.GetType(), this.ctrlFromPohodaSettings.ActivationStatus ? "Resources.Full.ico" : "Resources.Export.ico").ToBitmap();
            }

            return new Icon(this.GetType(), this.ctrlFromPohodaSettings.ActivationStatus ? "Resources.Import.ico" : "Resources.Inactive.ico").ToBitmap();
        }

        
        /// <summary>
        /// Shows warning if synchronization is not active
        /// </summary>
        /// <returns>Returns true if synchronization is active, otherwise false</returns>
        private bool CheckPohodaActivation()
        {
            // A manual run needs the POHODA synchronization as a whole to be active; otherwise the
            // user is warned and nothing runs.
            if (!this.settingsProvider.IsSynchronizationActive)
            {
                MessageBoxHelper.ShowWarning(this.GetResourceString("WarnPohodaSynchronizationMustBeActivated"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether user has enough permissions to import data from Pohoda
        /// </summary>
        /// <param name="message">Error message if corresponding permissions are insufficient</param>
        /// <returns>True if user has sufficient permissions</returns>
        private bool CheckImportFromPohodaPermissions(out string message)
        {
            // The resource string is a format template; on failure it is filled with a specific
            // reason naming the module or column, and on success it is left unformatted and
            // unused.
            message = this.GetResourceString("WarnPohodaSynchronizationInsufficientPermissions");
            var pm = PermissionsManager.CreateNonCachedInstanceForItemStoreUserGuid(this.itemStore);

            foreach (var folderName in this.GetSynchronizationFolders())
            {
                // Importing from POHODA needs full module access to each synchronized folder and
                // the right to create items there.
                if (ModulePermissionRule.AllowAll !=
                    pm.RequestModulePermissionRule(ModulePermission.ModuleAccess, folderName))
                {
                    message = string.Format(message,
                        string.Format(this.GetResourceString("InsufficientViewPermissions"),
                            ModuleManager.GetModuleFriendlyName(folderName)));
                    return false;
                }

                if (!pm.CanCreateItemsInModule(folderName))
                {
                    message = string.Format(message,
                        string.Format(this.GetResourceString("InsufficientWritePermissions"),
                            ModuleManager.GetModuleFriendlyName(folderName)));
                    return false;
                }
            }

            // Each live mapping row's CRM column must also be writable; anything less than Update
            // fails the check on the first such column.
            foreach (var mappingRow in mappingsDataSet.GetDataTable().Rows.Cast<DataRow>())
            {
                if (!mappingRow.IsRowAccessible())
                {
                    continue;
                }

                // Contract fields in Common expand to every contract folder, so the column must be
                // writable in each.
                this.GetFieldIdentificators(mappingRow, out var folderNames, out var columnName);
                foreach (var folderName in folderNames)
                {
                    var permission = pm.RequestColumnPermission(folderName, columnName);
                    if (permission != ColumnPermissionType.Update)
                    {
                        message = string.Format(message,
                            string.Format(this.GetResourceString("InsufficientWritePermissionsOnColumn"),
                                ModuleManager.GetColumnFriendlyName(
                                    this.itemStore,
                                    pm,
                                    this.itemStore.UserLicenseHelper,
                                    folderName,
                                    columnName) ?? columnName));
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks whether user has enough permissions to import data in Pohoda
        /// </summary>
        /// <param name="message">Error message if corresponding permissions are insufficient</param>
        /// <returns>True if user has sufficient permissions</returns>
        private bool CheckImportToPohodaPermissions(out string message)
        {
            // Same template as the import-from check, but exporting only needs to read.
            message = this.GetResourceString("WarnPohodaSynchronizationInsufficientPermissions");
            var pm = PermissionsManager.CreateNonCachedInstanceForItemStoreUserGuid(this.itemStore);

            // Export needs full module access but no create right, since items are only read.
            foreach (var folderName in this.GetSynchronizationFolders())
            {
                if (ModulePermissionRule.AllowAll !=
                    pm.RequestModulePermissionRule(ModulePermission.ModuleAccess, folderName))
                {
                    message = string.Format(message,
                        string.Format(this.GetResourceString("InsufficientViewPermissions"),
                            ModuleManager.GetModuleFriendlyName(folderName)));
                    return false;
                }
            }

            foreach (var mappingRow in this.mappingsDataSet.GetDataTable().Rows.Cast<DataRow>())
            {
                if (!mappingRow.IsRowAccessible())
                {
                    continue;
                }

                this.GetFieldIdentificators(mappingRow, out var folderNames, out var columnName);
                foreach (var folderName in folderNames)
                {
                    // Read or Update both allow exporting a column; any other permission fails at
                    // once.
                    switch (pm.RequestColumnPermission(folderName, columnName))
                    {
                        case ColumnPermissionType.Update:
                        case ColumnPermissionType.Read:
                            break;
                        default:
                            message = string.Format(message,
                                string.Format(this.GetResourceString("InsufficientReadPermissionsOnColumn"),
                                    ModuleManager.GetColumnFriendlyName(this.itemStore, pm, this.itemStore.UserLicenseHelper, folderName, columnName) ?? columnName));
                            return false;
                    }
                }
            }

            return true;
        }

        private string[] GetSynchronizationFolders()
        {
            // Contract objects span several folders; every other object uses only its own
            // synchronization folder.
            return this.synchronizationObject is ContractSynchronizationObject ?
                ContractSynchronizationObject.SynchronizedFolderNames :
                new[] { this.synchronizationObject.SynchronizationFolderName };
        }

        private void GetFieldIdentificators(DataRow mappingRow, out string[] folderNames, out string columnName)
        {
            // Expects a value of the form Folder.Column; Contacts.Name gives folder Contacts and
            // column Name, and only the first dot splits, so deeper parts stay in the column name.
            var folderAndColumnName = (string)mappingRow[FIELD_COLUMN_NAME];

            columnName = folderAndColumnName.Substring(folderAndColumnName.IndexOf('.') + 1);
            var folderName = folderAndColumnName.Substring(0, folderAndColumnName.IndexOf('.'));

            // A contract field in Common applies to all contract folders, so permissions are
            // checked in each of them.
            folderNames =
                this.synchronizationObject is ContractSynchronizationObject && folderName == "Common"
                ? ContractSynchronizationObject.SynchronizedFolderNames
                : new[] { folderName };

        }

        /// <summary>
        /// Checks if the logged user has permission to surpass the mapping restriction.
        /// </summary>
        /// <returns>True if the logged user is administrator and said yes, false otherwise.</returns>
        private bool CanSurpassMappingRestriction()
        {
            // Only users for whom IsLoggedUserJalsarenAdmin is true can bypass, and each bypass
            // asks again.
            if (!this.itemStore.IsLoggedUserJalsarenAdmin)
            {
                return false;
            }

            var result = MessageBoxHelper.Ask(this.GetResourceString("AskSurpassMappingRestriction"));
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Creates the visual effects for feature lock in control.
        /// </summary>
        /// <param name="restriction">Restrictions information including required edition and features.</param>
        private void ShowFeatureLockedPanelOnMappingGrid(LicenseRestriction restriction)
        {
            this.mappingRestrictionPanel.Visible = true;
            // The panel is centered over the grid at once; grdMappings_SizeChanged keeps it
            // centered afterwards.
            this.UpdateMappingRestrictionPosition();

            var iconBitmap = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap("FeatureLock");
            this.mappingRestrictionIconBox.Image = iconBitmap.Render(DevExpressGuiHelper.GetDpiScaledSize(32, 32));
            // The tip text is formatted with the name of the edition the restriction requires.
            this.mappingRestrictionTextBox.Text = this.GetResourceString("MappingRestrictionTip").Format(restriction.GetRequiredEditionLocalizedString());

            // The label text contains a hyperlink; clicking it opens the license upgrade prompt
            // for the restricted functionality.
            this.mappingRestrictionTextBox.HyperlinkClick += (sender, e) => this.itemStore.ShowUpgradeLicenceWhenFunctionalityIsRestricted(this.RestrictingFunctionality);

            // The overlay is painted only while the panel is visible, so when the lock lifts the
            // same handler stops drawing without being removed.
            this.grdMappings.PaintEx += (sender, e) =>
            {
                if (!this.mappingRestrictionPanel.Visible)
                {
                    return;
                }

                // A translucent white wash at alpha 150 followed by a faint black tint at alpha 10
                // fades the grid behind the lock panel.
                e.Cache.FillRectangle(new SolidBrush(Color.FromArgb(150, Color.White)), e.ClipRectangle);
                e.Cache.FillRectangle(new SolidBrush(Color.FromArgb(10, Color.Black)), e.ClipRectangle);
            };
        }

        private void UpdateMappingRestrictionPosition()
        {
            //Update position to update it dynamically
            this.mappingRestrictionPanel.Left = this.grdMappings.Left + this.grdMappings.Width / 2 - this.mappingRestrictionPanel.Width / 2;
            // Centers the panel over the grid without letting it rise above the grid's top edge;
            // with the designer sizes, left is 2 + 507/2 - 333/2 = 89 and top is 177 + 169/2 -
            // 55/2 = 234.
            this.mappingRestrictionPanel.Top = Math.Max(this.grdMappings.Top, this.grdMappings.Top + this.grdMappings.Height / 2 - this.mappingRestrictionPanel.Height / 2);
        }

        private void GrdvMappings_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            //User clicked on cell when mapping grid was restricted
            if (!this.IsMappingCustomizationRestrictedByLicense || this.CanSurpassMappingRestriction())
            {
                return;
            }

            //Prevent any modification of the cell when function is blocked by licence 
            this.grdvMappings.HideEditor();
        }

        private void grdvMappings_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            try
            {
                // Any exception in the checks, such as a focused row without a DataRowView, lands
                // in the catch block and marks the row invalid.
                var currentlySelectedObject = (DataRowView)this.grdvMappings.GetFocusedRow();
                var fieldValue = currentlySelectedObject[FIELD_COLUMN_NAME] as string;
                var mappedFieldValue = currentlySelectedObject[MAPPED_FIELD_COLUMN_NAME] as string;
                // Both sides of a mapping are required; a half-filled row stays in edit mode with
                // an error naming a column.
                if (string.IsNullOrEmpty(fieldValue) || string.IsNullOrEmpty(mappedFieldValue))
                {
                    e.ErrorText = this.GetResourceString("WarnSynchronizationFieldMustBeFilled").Format(string.IsNullOrEmpty(fieldValue)
                        ? this.gridColumnMappedField.Caption
                        : this.gridColumnField.Caption);
                    e.Valid = false;
                    return;
                }

                //Check for duplicates
                if (!this.mappingsDataSet.DataSetHasData())
                {
                    return;
                }

                var itemGuid = currentlySelectedObject.Row.GetGuid(nameof(DataItemCommon.ItemGUID));
                // A duplicate is another live row with a different ItemGUID and the same Field and
                // MappedField pair; rows marked deleted are skipped.
                if (this.mappingsDataSet.GetDataTable().AsEnumerable()
                    .Where(x => x.IsRowAccessible())
                    .Any(x => x.GetGuid(nameof(DataItemCommon.ItemGUID)) != itemGuid && x.GetString(FIELD_COLUMN_NAME) == fieldValue && x.GetString(MAPPED_FIELD_COLUMN_NAME) == mappedFieldValue))
                {
                    e.ErrorText = this.GetResourceString("WarnDuplicateMapping");
                    e.Valid = false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions do not escape; their message becomes the row error text and the row
                // stays invalid.
                e.ErrorText = ex.Message;
                e.Valid = false;
            }
        }

        private void grdvMappings_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            if (!(e.Row is DataRowView rowView))
            {
                return;
            }
            var row = rowView.Row;
            // The store is written only after a row passes ValidateRow and the grid commits it,
            // one item per row.
            this.SaveMappingsItem(row);
        }

        private void ctrlFromPohodaSettings_RunManuallyRequest(object sender, EventArgs e)
        {
            if (!this.CheckPohodaActivation())
            {
                return;
            }

            if (!this.CheckImportFromPohodaPermissions(out var message))
            {
                MessageBoxHelper.ShowWarning(message);
                return;
            }

            // Set from the worker and read after Run returns, so an aborted import skips the
            // reminder about the child object.
            var aborted = false;
            new ProgressDialog(this.ParentForm, reporter =>
            {
                try
                {
                    // Import exceptions of the POHODA synchronization type are shown to the user;
                    // any other exception is logged and rethrown to the progress dialog.
                    this.synchronizationObject.ImportFromPohoda(reporter);
                }
                catch (ThreadAbortException)
                {
                    Logger.LogDebug("Manual import of " + this.synchronizationObject.Name + " from Pohoda was aborted");
                    aborted = true;
                }
                catch (Api.Pohoda.Exceptions.PohodaSynchronizationException ex)
                {
                    Logger.LogError(ex.Message, ex);
                    // The message box is marshaled onto this control's thread with Invoke, since
                    // the import runs on the dialog's worker.
                    this.Invoke((MethodInvoker)(() => MessageBoxHelper.ShowError(ex.Message)));
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex.Message, ex);
                    throw;
                }
                
            })
            {
                Text = this.GetResourceString("ProgressTitleDataImport"),
                Caption = this.GetResourceString("ProgressCaptionDataImport"),
                SupportsCancellation = true
            }.Run();

            // A child object is not imported along with its parent, so after a completed import
            // the user is told to run the child separately.
            if (this.childControl == null || aborted)
            {
                return;
            }

            // The child's display name comes from a resource keyed by the object name with the
            // SynchronizationObject prefix.
            var childObjectFriendlyName = this.GetResourceString("SynchronizationObject" + this.childControl.synchronizationObject.Name);
            MessageBoxHelper.Show(this.GetResourceString("InformChildSynchronizationObjectMustBeSynchronizedSeparatelly").Format(childObjectFriendlyName));
        }

        private void ctrlToPohodaSettings_RunManuallyRequest(object sender, EventArgs e)
        {
            if (!this.CheckPohodaActivation())
            {
                return;
            }

            if (!this.CheckImportToPohodaPermissions(out var message))
            {
                MessageBoxHelper.ShowWarning(message);
                return;
            }

            // Only exporting checks the database status; an outdated database is reported through
            // the page and nothing runs.
            if (!this.dataProvider.CheckDatabaseStatus())
            {
                SynchronizationPohodaPage.OnOutdatedDatabaseException();
                return;
            }

            new ProgressDialog(this.ParentForm, reporter =>
            {
                try
                {
                    // The first argument is null; progress is reported through the dialog's
                    // reporter.
                    this.synchronizationObject.ImportToPohoda(null, reporter);
                }
                catch (ThreadAbortException)
                {
                    // An abort is logged at debug level and swallowed; other exceptions are logged
                    // and rethrown to the progress dialog.
                    Logger.LogDebug("Manual import of " + this.synchronizationObject.Name + " to Pohoda was aborted");
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex.Message, ex);
                    throw;
                }
            })
            {
                Text = this.GetResourceString("ProgressTitleDataImport"),
                Caption = this.GetResourceString("ProgressCaptionDataImportToPohoda"),
                SupportsCancellation = true,
            }.Run();
        }

        private void OnActivationStatusChanged(object sender, EventArgs e)
        {
            // The icon is updated first, then listeners such as child controls copy the new
            // status; the event is raised with null arguments.
            this.UpdateTabPageIcon();
            this.SynchronizationStatusChanged?.Invoke(this, null);
        }

        private void parentControl_SynchronizationStatusChanged(object sender, EventArgs e)
        {
            // Copies the parent's current statuses into this control's filter rows; if that
            // changes them, their own ActivationStatusChanged can pass the change on down a chain
            // of children.
            this.ctrlFromPohodaSettings.ActivationStatus = this.parentControl.IsSynchronizationFromPohodaActive;
            this.ctrlToPohodaSettings.ActivationStatus = this.parentControl.IsSynchronizationToPohodaActive;
        }

        /// <summary>
        /// <see cref="grdvMappings_ShowingEditor(object, CancelEventArgs)"/> method that is invoked when an inplace editor should be shown.
        /// </summary>
        /// <param name="sender">Row specific type.</param>
        /// <param name="e">Event's handling type for the event of the <see cref="grdvMappings.ShowingEditor"/> event that may be canceled.</param>
        private void grdvMappings_ShowingEditor(object sender, CancelEventArgs e)
        {
            var currentColumn = this.grdvMappings.FocusedColumn;
            // The focused column is passed so the contract Cislo rule can lock only the
            // MappedField and delete cells.
            if (!this.IsCellEditable(column: currentColumn))
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// <see cref="DevExpress.XtraEditors.GridLookUpEdit"/>'s event when settings is invoked
        /// </summary>
        /// <param name="sender">Row specific type.</param>
        /// <param name="e">Event's handling type for the event of the <see cref="DevExpress.XtraEditors.GridLookUpEdit.QueryPopUp"/> event that may be canceled.</param>
        private void OnRepositoryLookupQueryPopUp(object sender, CancelEventArgs e)
        {
            // The sender is the in-place editor, so the change affects only the open instance.
            var lookup = (DevExpress.XtraEditors.GridLookUpEdit)sender;
            var properties = lookup.Properties;

            // The dropdown button hidden in InitializeRepositoryItems appears once the popup is
            // requested.
            properties.Buttons[0].Visible = true;
            // The popup is made as wide as the editor minus two pixels and keeps its current
            // height.
            properties.PopupFormSize = new Size(lookup.Width - 2, properties.PopupFormSize.Height);
        }

        private void grdvMappings_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Skips handles outside the grid's data, such as an invalid handle.
            if (!this.grdvMappings.IsValidRowHandle(e.RowHandle))
            {
                return;
            }

            if (!(e.Cell is DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo info))
            {
                return;
            }

            // The delete cell draws its button state by hand: Disabled on locked rows, Hot while
            // hovered and Normal otherwise.
            if (info.Editor == this.repositoryItemButtonDelete)
            {
                var editor = (DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo)info.ViewInfo;

                // On the new-item row the button is enabled only once a pending row exists,
                // matching what DeleteCurrentlySelectedMapping can cancel.
                var canBeEdited = this.grdvMappings.IsNewItemRow(e.RowHandle)
                    ? this.grdvMappings.GetRow(e.RowHandle) is DataRowView
                    : this.IsCellEditable(e.RowHandle, this.colRemoveMapping);

                var hover = false;
                if (canBeEdited)
                {
                    // The hover state is found by hit-testing the current mouse position against
                    // this cell's row and column.
                    var mousePosition = this.grdMappings.PointToClient(Control.MousePosition);
                    var hitInfo = this.grdvMappings.CalcHitInfo(mousePosition);
                    hover = hitInfo.InRowCell && hitInfo.Column == this.colRemoveMapping && e.RowHandle == hitInfo.RowHandle;
                }

                editor.RightButtons[0].State = canBeEdited ? (hover ? DevExpress.Utils.Drawing.ObjectState.Hot : DevExpress.Utils.Drawing.ObjectState.Normal) : DevExpress.Utils.Drawing.ObjectState.Disabled;
                return;
            }

            if (!this.IsCellEditable(e.RowHandle, e.Column))
            {
                // Locked cells are drawn in dark gray so system rows and the contract Cislo cells
                // look read-only.
                info.Appearance.ForeColor = Color.DarkGray;
            }
            else
            {
                info.Appearance.Options.UseBackColor = false;
            }
        }

        private void grdMappings_SizeChanged(object sender, EventArgs e)
        {
            // Repositioning runs only while the lock panel is shown, so an unrestricted grid pays
            // nothing on resize.
            if (!this.mappingRestrictionPanel.Visible)
            {
                return;
            }

            this.UpdateMappingRestrictionPosition();
        }

        /// <summary>
        /// Determines whether a cell in a row is editable.
        /// </summary>
        /// <param name="rowHandle">Handle of the row for search if its not the row handle in focus, <c>null</c> for the row handle in focus.</param>
        /// <param name="column">Column to check if its editable the column in focus if <c>null</c>.</param>
        /// <returns><c>True</c> if the cell is editable, otherwise <c>false</c>.</returns>
        /// <remarks><param name="rowHandle" /> is never <c>null</c>, because in the body we set a value.</remarks>
        private bool IsCellEditable(int? rowHandle = null, GridColumn column = null)
        {
            // With no handle given, the focused row is checked.
            rowHandle = rowHandle ?? this.grdvMappings.FocusedRowHandle;

            // The delete column is never editable on rows that are not data rows, such as the
            // new-item or filter row.
            if (column == this.colRemoveMapping && !this.grdvMappings.IsDataRow(rowHandle.Value))
            {
                return false;
            }

            if (this.synchronizationObject.SynchronizationObjectType == SynchronizationObject.Contract)
            {
                // In contracts, a row whose MappedField is Cislo cannot have its POHODA side
                // changed or be deleted, though its Field cell stays editable.
                var toMapped = column == this.colRemoveMapping || column?.FieldName == MAPPED_FIELD_COLUMN_NAME;
                if (toMapped && Equals(
                    this.GetRowValue(rowHandle.Value, MAPPED_FIELD_COLUMN_NAME),
                    "Cislo"))
                {
                    return false;
                }
            }

            // Rows flagged System are locked; a missing or null System value counts as not system.
            return !(bool)(this.GetRowValue(rowHandle.Value, "System") ?? false);
        }

        /// <summary>
        /// This event handler controls the behaviour of the editor when it is shown.
        /// The lookup for the mapped field will show only fields of the same data type.
        /// </summary>
        private void grdvMappings_ShownEditor(object sender, EventArgs e)
        {
            // The paired column is the one not being edited, so the lookup is filtered by the
            // other side of the same row.
            this.SetEditorFilter(sender, this.grdvMappings.FocusedColumn.FieldName == MAPPED_FIELD_COLUMN_NAME ? FIELD_COLUMN_NAME : MAPPED_FIELD_COLUMN_NAME);
        }

        private void repositoryItemButtonDelete_Click(object sender, EventArgs e)
        {
            // The button runs the same path as deleting the focused mapping, with all its license
            // and system-row checks.
            this.DeleteCurrentlySelectedMapping();
        }

        /// <summary>
        /// Handles <see cref="ErrorInformationProvider.RefreshRequired"/> and allows to try load synchronization object again.
        /// </summary>
        private void OnErrorInformationProviderRefreshRequired(object sender, EventArgs e)
        {
            // Undoes the error layout by showing every item except the error provider, then runs
            // initialization again.
            foreach (var item in this.layoutControlGroup1.Items.OfType<DevExpress.XtraLayout.LayoutControlItem>())
            {
                item.Visibility = item != this.licErrorInformationProvider ?
                    DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                    DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }

            this.InitializeSynchronizationObjectAsynchronously();
        }

        /// <summary>
        /// Handles license change and de-/locks mapping controls
        /// </summary>
        private void OnLicenseChanged(object sender, EventArgs e)
        {
            this.UpdateLicenseRestrictions();
            // Forces a repaint so the lock overlay appears or vanishes at once after
            // UpdateLicenseRestrictions changes the panel.
            this.grdMappings.Invalidate();
        }

        #endregion
    }
}
