/*
 * Lets the user pick one related database object, by GUID, from a grid popup fed by an XPO data
 * source. A subclass calls InitializeControl first to supply the item store, descriptor type,
 * columns and table view. No data loads until SetValue or the first popup opening calls
 * SetDataSource, which creates the data layer and session. When a value is missing from the normal
 * source but its folder is known, the source is rebuilt with that item added as an unbound row.
 * Value changes from code or from the user pass through one hook that updates the detail button
 * and marks the control changed.
 */
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.Xpo;
using DevExpress.Xpo.Helpers;
using DevExpress.Xpo.Metadata;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Repository = DevExpress.XtraEditors.Repository;

namespace jalsaRen.Core.GUI.Base
{
  public abstract class MultiObjectLookupBase : 
    GridLookUpEditBase,
    IRelationControlBase,
    IPermissionEnabledControlBase,
    IWin32Window,
    IIsChanged
  {
    private bool allowCreateNewItems = true;
    /// <summary>
    /// Set once a data source is assigned and cleared by ClearDataSource. While false, EditValue
    /// refuses non-null values; while true, SetDataSource keeps the existing source for values it
    /// can resolve.
    /// </summary>
    private bool isDataSourceInitialized;
    private readonly GridViewPopupFormSizeHelper popupFormSizeHelper;
    private System.Type databaseObjectDescriptor;
    private string displayColumn;
    private string orderByColumn;
    private string valueColumn;
    protected PermissionsManager permissionsManager;
    protected ThreadSafeDataLayer dataLayer;
    /// <summary>
    /// Filled through the out parameter of the data-source factory calls, so each rebuild replaces
    /// the previous array.
    /// </summary>
    protected IDisposable[] disposableItems;
    /// <summary>
    /// Non-null only after a source with a missing item was built. GetDatabaseObjectDescriptor then
    /// resolves keys through this class info instead of the descriptor type.
    /// </summary>
    private XPDataObjectClassInfo unboundItemClassInfo;
    private GridViewBase view;

    public event EventHandler EditValueChanged;

    public event EventHandler MandatoryTypeChanged
    {
      add
      {
      }
      remove
      {
      }
    }

    public event EventHandler<bool> ItemLocked
    {
      add
      {
      }
      remove
      {
      }
    }

    [Category("jalsaRen")]
    [DefaultValue(null)]
    public string LayoutFolderName { get; set; }

    [Category("jalsaRen")]
    [DefaultValue(null)]
    public string LayoutKey { get; set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsChanged { get; protected set; }

    void IIsChanged.MakeNotChanged() => this.IsChanged = false;

    protected Session Session { get; private set; }

    public abstract string PermissionKey { get; set; }

    protected IUserLicenseLocalItemStore ItemStore { get; private set; }

    private bool IsPopupViewColumnsCreated => ((Repository.RepositoryItemGridLookUpEditBase) this.Properties).View.Columns.Count > 0;

    /// <summary>
    /// The default popup width comes from the size helper. Handlers reload the popup size when it
    /// is calculated and save it when the popup closes.
    /// </summary>
    public MultiObjectLookupBase()
    {
      this.popupFormSizeHelper = new GridViewPopupFormSizeHelper(this.Properties.PopupView);
      ((Repository.RepositoryItemPopupBase) this.Properties).PopupFormSize = new Size(this.popupFormSizeHelper.GetDefaultPopupFormWidth(), 0);
      this.MinimumSize = new Size(160, 20);
      this.BeforeShowPopup += new EventHandler(this.OnBeforeShowPopup);
      this.PopupFormSizeCalculating += new EventHandler<SizeEventArgs>(this.lukSuperiorItem_PopupFormSizeCalculating);
      this.QueryCloseUp += new CancelEventHandler(this.lukSuperiorItem_QueryCloseUp);
      this.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.lukSuperiorItem_CloseUp);
      base.EditValueChanged += new EventHandler(this.OnLookUpEditValueChanged);
      ((GridView) this.Properties.PopupView).PopupMenuShowing += new PopupMenuShowingEventHandler(this.OnShowGridMenu);
      this.Properties.ReadOnlyChanged += new EventHandler(this.OnReadOnlyPropertyChanged);
    }

    [Description("Allows user to create new items.")]
    [DefaultValue(true)]
    public bool AllowCreateNewItems
    {
      get => this.allowCreateNewItems;
      set
      {
        this.allowCreateNewItems = value;
        // Disabling only touches the detail button when button 1 is the create button (Glyph);
        // enabling never restores it here.
        if (value || ((Repository.RepositoryItemButtonEdit) this.Properties).Buttons[1].Kind != DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
          return;
        this.Properties.UpdateDetailButtonState(false);
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string DataSourceName { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string NullText
    {
      get => ((Repository.RepositoryItem) this.Properties).NullText;
      set => ((Repository.RepositoryItem) this.Properties).NullText = value;
    }

    [DefaultValue(null)]
    public override object EditValue
    {
      get => base.EditValue;
      set
      {
        // Design-time assignments are dropped. A null value is always accepted, but any other
        // value needs SetDataSource to have run first, which is why SetValue builds the data
        // source before assigning.
        if (this.DesignMode)
          return;
        if (value != null)
        {
          if (!this.isDataSourceInitialized)
            throw new InvalidOperationException(string.Format("Value '{0}' cannot be set when data source is not initialized", value));
        }
        base.EditValue = value;
      }
    }

    [DefaultValue(true)]
    public bool Enabled
    {
      get => ((Control) this).Enabled;
      // Besides the control itself, this toggles the button at index 2 and AllowCreateNewItems.
      // Disabling therefore also turns off the detail button when button 1 is the create glyph.
      set
      {
        ((Control) this).Enabled = value;
        if (this.DesignMode)
          return;
        ((Repository.RepositoryItemButtonEdit) this.Properties).Buttons[2].Enabled = value;
        this.AllowCreateNewItems = value;
      }
    }

    [DefaultValue(false)]
    public virtual bool ReadOnly
    {
      get => ((Repository.RepositoryItem) this.Properties).ReadOnly;
      set => ((Repository.RepositoryItem) this.Properties).ReadOnly = value;
    }

    public IDatabaseObjectDescriptor SelectedRow
    {
      // The edit value is read as a nullable GUID and resolved to the full descriptor, either from
      // the loaded rows or from the session.
      get
      {
        Guid? editValue = (Guid?) ((BaseEdit) this).EditValue;
        return editValue.HasValue ? this.GetDatabaseObjectDescriptor(editValue.Value) : (IDatabaseObjectDescriptor) null;
      }
    }

    public override string SelectedItemFolderName => this.SelectedRow?.ObjectType;

    public override Guid? SelectedItemGuid => this.SelectedRow?.ItemID;

    /// <summary>
    /// Display text comes from the repository item for the selected GUID; it is null when nothing
    /// is selected.
    /// </summary>
    protected string SelectedText => !this.SelectedItemGuid.HasValue ? (string) null : ((Repository.RepositoryItem) this.Properties).GetDisplayText((object) this.SelectedItemGuid);

    protected TableView TableView { get; private set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public XPInstantFeedbackSource DataSource => ((Repository.RepositoryItemLookUpEditBase) this.Properties).DataSource as XPInstantFeedbackSource;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual ColumnMandatoryType MandatoryType { get; protected set; }

    public void SetValue(Guid itemGuid) => this.SetValue(new Guid?(itemGuid), null);

    /// <summary>
    /// Looks first in the rows the lookup has already loaded, then queries the session by key.
    /// After a missing-item rebuild, the query uses the unbound class info so the injected item is
    /// found; otherwise it uses the descriptor type. The result is null when the object is absent
    /// or is not a descriptor.
    /// </summary>
    protected IDatabaseObjectDescriptor GetDatabaseObjectDescriptor(Guid guid)
    {
      IDatabaseObjectDescriptor databaseObjectDescriptor1 = ((Repository.RepositoryItemGridLookUpEditBase) this.Properties).GetRowByKeyValue((object) guid) as IDatabaseObjectDescriptor;
      if (databaseObjectDescriptor1 != null)
        return databaseObjectDescriptor1;
      if (this.Session == null)
        throw new InvalidOperationException("Session is not initialized");
      return this.unboundItemClassInfo == null ? this.Session.GetObjectByKey(this.databaseObjectDescriptor, (object) guid) as IDatabaseObjectDescriptor : this.Session.GetObjectByKey((XPClassInfo) this.unboundItemClassInfo, (object) guid) as IDatabaseObjectDescriptor;
    }

    /// <summary>
    /// A null identifier clears the value with no folder, so SetValue skips its item-existence
    /// check.
    /// </summary>
    public void SetValue(IItemIdentificator itemIdentificator) => this.SetValue(itemIdentificator != null ? new Guid?(itemIdentificator.ItemGuid) : new Guid?(), itemIdentificator?.FolderName);

    /// <summary>
    /// The data source must be ready before EditValue is set. The store is checked only when both a
    /// GUID and a folder are given. For example, SetValue(g, "Tasks") for an item no longer in the
    /// store makes the control read-only, shows the unavailable text and disables the detail
    /// button. Without a folder the detail button is disabled too, because itemIsAvailable stays
    /// false. IsChanged is set even when the value did not change.
    /// </summary>
    public void SetValue(Guid? itemGuid, string folderName = null)
    {
      this.SetDataSource(itemGuid, folderName);
      bool itemIsAvailable = false;
      if (itemGuid.HasValue && !string.IsNullOrEmpty(folderName))
      {
        itemIsAvailable = ((IItemStore) this.ItemStore).ItemExists(itemGuid.Value, folderName, null);
        if (!itemIsAvailable)
        {
          // Setting ReadOnly raises ReadOnlyChanged, whose handler also turns AllowCreateNewItems
          // off.
          this.ReadOnly = true;
          this.Properties.ShowItemUnavailableText = true;
        }
      }
      this.Properties.UpdateDetailButtonState(itemIsAvailable);
      this.EditValue = itemGuid;
      this.IsChanged = true;
    }

    protected virtual Dictionary<string, LicenseRestriction> GetRestrictedFolderNames() => (Dictionary<string, LicenseRestriction>) null;

    /// <summary>
    /// Relies on permissionsManager, which exists only after InitializeControl. Returns true if the
    /// user may create items in at least one supported folder.
    /// </summary>
    public bool CanCreateItemInAnyRelatedFolder() => this.GetAllSupportedFolderNames().Any<string>(x => this.permissionsManager.CanCreateItemsInModule(x));

    protected abstract IEnumerable<string> GetAllSupportedFolderNames();

    /// <summary>
    /// Shows N/A with no value. Disabling goes through this class's Enabled property, so the
    /// buttons and item creation are switched off before mandatory validation runs again.
    /// </summary>
    public void SetItemNotAvailableState()
    {
      this.NullText = "N/A";
      this.EditValue = null;
      this.Enabled = false;
      this.ValidateMandatoryRule();
    }

    /// <summary>
    /// Only stores configuration and binds the value and display members; it loads no data.
    /// DataSourceName comes from the descriptor type's Persistent MapTo attribute, and the
    /// permissions manager is built from the same store.
    /// </summary>
    protected virtual void InitializeControl(
      IUserLicenseLocalItemStore localItemStore,
      System.Type databaseObjectDescriptor,
      string valueColumn,
      string displayColumn,
      TableView tableView,
      string orderByColumn)
    {
      if (localItemStore == null)
        throw new ArgumentNullException(nameof (localItemStore));
      if (string.IsNullOrEmpty(valueColumn))
        throw new ArgumentNullException(nameof (valueColumn));
      if (string.IsNullOrEmpty(displayColumn))
        throw new ArgumentNullException(nameof (displayColumn));
      if (!databaseObjectDescriptor.Implements(typeof (IDatabaseObjectDescriptor)))
        throw new ArgumentException("The type has to implement from IDatabaseObjectDescriptor", nameof (databaseObjectDescriptor));
      this.DataSourceName = databaseObjectDescriptor.GetAttributeValue<PersistentAttribute, string>(x => x.MapTo);
      this.databaseObjectDescriptor = databaseObjectDescriptor;
      this.ItemStore = localItemStore;
      this.permissionsManager = PermissionsManager.Create(localItemStore);
      this.valueColumn = valueColumn;
      this.displayColumn = displayColumn;
      this.orderByColumn = orderByColumn;
      this.TableView = tableView;
      ((Repository.RepositoryItemLookUpEditBase) this.Properties).ValueMember = valueColumn;
      ((Repository.RepositoryItemLookUpEditBase) this.Properties).DisplayMember = displayColumn;
    }

    /// <summary>
    /// Applies a saved popup layout only when both LayoutFolderName and LayoutKey are set. It is
    /// called after the columns are created, so the restored layout has columns to match.
    /// </summary>
    private void CustomizeLayoutByRegistry()
    {
      if (string.IsNullOrEmpty(this.LayoutFolderName) || string.IsNullOrEmpty(this.LayoutKey))
        return;
      this.view = (GridViewBase) ((Repository.RepositoryItemGridLookUpEditBase) this.Properties).View;
      this.view.InitializeLookUpRegistryPath(this.LayoutFolderName, this.LayoutKey);
      this.view.RestoreLayoutFromRegistry();
    }

    protected IDataItemDetailForm CreateNewRelatedItemForm(
      IDataItemContainer parentDialog,
      IEnumerable<string> modules,
      string controlValue)
    {
      return this.CreateNewRelatedItemForm((IOutlookDialog) parentDialog, (IIndexableDataItem) parentDialog, modules, controlValue);
    }

    /// <summary>
    /// Only modules the user can create items in are offered. None yields null, exactly one is used
    /// directly, and more than one opens a chooser whose cancellation yields null. For example,
    /// modules A, B and C with create rights on A and C show a chooser listing A and C. The form's
    /// save handler reselects the new item in this control.
    /// </summary>
    protected IDataItemDetailForm CreateNewRelatedItemForm(
      IOutlookDialog parentDialog,
      IIndexableDataItem parentDataItem,
      IEnumerable<string> modules,
      string controlValue)
    {
      IEnumerable<string> source = modules.Where<string>(x => this.permissionsManager.CanCreateItemsInModule(x));
      if (!source.Any<string>())
        return null;
      string selectedModule = source.First<string>();
      if (source.Count<string>() > 1)
      {
        using (jalsaRenChooseModuleDialog chooseModuleDialog = new jalsaRenChooseModuleDialog(this.ItemStore, source, this.GetRestrictedFolderNames()))
        {
          if (chooseModuleDialog.ShowDialog((IWin32Window) this) != DialogResult.OK)
            return null;
          selectedModule = chooseModuleDialog.SelectedModule;
        }
      }
      return OutlookFormManagerHelper.CreateNewItemForm(parentDialog, parentDataItem, selectedModule, controlValue, this.PermissionKey, new SaveItemEventHandler(this.NewLinkedForm_AfterSaved));
    }

    /// <summary>
    /// The form can outlive this control, so a save after disposal is ignored. Otherwise the source
    /// is refreshed so the new row is present, the saved item is selected together with its folder,
    /// and the change is reported as a user edit.
    /// </summary>
    private void NewLinkedForm_AfterSaved(object sender, FormEventArgs e)
    {
      if (this.IsDisposed || this.IsDisposing)
        return;
      this.ReloadData();
      this.SetValue((IItemIdentificator) e.OutlookItem);
      this.InvokeEditValueChangedByUser(null);
    }

    /// <summary>
    /// Throws if no data source exists yet, and returns false when the GUID resolves to no
    /// descriptor.
    /// </summary>
    protected virtual bool TryGetFolderName(Guid itemGuid, out string folderName)
    {
      folderName = null;
      if (!this.isDataSourceInitialized)
        throw new InvalidOperationException("Data source is not initialized");
      IDatabaseObjectDescriptor objectDescriptor = this.GetDatabaseObjectDescriptor(itemGuid);
      if (objectDescriptor == null)
        return false;
      folderName = objectDescriptor.ObjectType;
      return true;
    }

    /// <summary>
    /// The update and layout-restore brackets are closed in finally, so a failure while creating
    /// columns or restoring the registry layout does not leave the view locked.
    /// </summary>
    private void CreateColumns()
    {
      ((BaseView) this.Properties.PopupView).BeginUpdate();
      this.Properties.PopupView.BeginLayoutRestore();
      try
      {
        this.Properties.PopupView.CreateColumns(this.TableView, this.ItemStore, 0, null, true);
        this.CustomizeLayoutByRegistry();
      }
      finally
      {
        ((BaseView) this.Properties.PopupView).EndUpdate();
        this.Properties.PopupView.EndLayoutRestore();
      }
    }

    /// <summary>
    /// Creates the data layer and session on first use. If a GUID is given but not found, a folder
    /// name lets it rebuild the source with that item. Without a folder, or when the item can't be
    /// loaded, it logs and falls back to a normal source. A GUID that is found, or no GUID, keeps
    /// an existing source and builds one only when none exists.
    /// </summary>
    private void SetDataSource(Guid? itemGuid = null, string folderName = null)
    {
      if (!this.isDataSourceInitialized)
      {
        this.dataLayer = XpoSessionHelper.GetDescriptorsDataLayer(this.ItemStore);
        this.Session = XpoSessionHelper.GetNewSession((IDataLayer) this.dataLayer);
      }
      if (itemGuid.HasValue && this.GetDatabaseObjectDescriptor(itemGuid.Value) == null)
      {
        if (!string.IsNullOrEmpty(folderName))
        {
          object dataSourceWithMissingItem = this.CreateDataSourceWithMissingItem(new ItemIdentificator(itemGuid.Value, folderName));
          if (dataSourceWithMissingItem != null)
          {
            this.SetDataSource(dataSourceWithMissingItem);
            return;
          }
        }
        else
          Logger.LogWarning(string.Format("Could not set value = '{0}' to control with PermissionKey = '{1}'. Value is missing in data source.", itemGuid.Value, this.PermissionKey));
      }
      else if (this.isDataSourceInitialized)
        return;
      this.SetDataSource(this.CreateDataSource());
    }

    /// <summary>
    /// Detaches the source and disposes the session and data layer, so the next SetValue or popup
    /// opening creates fresh ones.
    /// </summary>
    protected void ClearDataSource()
    {
      ((Repository.RepositoryItemLookUpEditBase) this.Properties).DataSource = null;
      this.isDataSourceInitialized = false;
      if (this.Session != null)
        ((Component) this.Session).Dispose();
      if (this.dataLayer != null)
        ((BaseDataLayer) this.dataLayer).Dispose();
      this.unboundItemClassInfo = null;
    }

    /// <summary>
    /// Marks the control initialized, which EditValue and SetDataSource depend on.
    /// </summary>
    protected virtual void SetDataSource(object dataSource)
    {
      ((Repository.RepositoryItemLookUpEditBase) this.Properties).DataSource = dataSource;
      this.isDataSourceInitialized = true;
    }

    protected virtual object CreateDataSource() => XpoSessionHelper.CreateInstantFeedbackSource((ILocalItemStore) this.ItemStore, this.databaseObjectDescriptor, out this.disposableItems, null);

    /// <summary>
    /// If the store can't load the item, it logs and returns null so SetDataSource falls back to
    /// the normal source. Otherwise the current data layer and session are disposed and replaced by
    /// ones built on a dictionary that carries an unbound class, with the session seeded with the
    /// item. The returned source includes that item as a row.
    /// </summary>
    protected virtual object CreateDataSourceWithMissingItem(ItemIdentificator missingItemIdentifier)
    {
      OutlookItem outlookItem = ((IItemStore) this.ItemStore).LoadItem((IItemIdentificator) missingItemIdentifier);
      if (outlookItem == null)
      {
        Logger.LogWarning(string.Format("Unable to create data source for missing item '{0}' from folder '{1}'", missingItemIdentifier.ItemGuid, missingItemIdentifier.FolderName));
        return null;
      }
      ((BaseDataLayer) this.dataLayer).Dispose();
      ((Component) this.Session).Dispose();
      ReflectionDictionary dictionaryExt = XpoSessionHelper.CreateMultiObjectDictionary(this.databaseObjectDescriptor, out this.unboundItemClassInfo);
      this.dataLayer = XpoSessionHelper.CreateDataLayer(this.ItemStore, dictionaryExt);
      this.Session = XpoSessionHelper.GetNewSession((IDataLayer) this.dataLayer, this.databaseObjectDescriptor, (ILocalItemStore) this.ItemStore, outlookItem);
      return XpoSessionHelper.CreateMultiObjectInstantFeedbackSourceWithUnboundItem(this.databaseObjectDescriptor, this.ItemStore, outlookItem, out this.disposableItems);
    }

    /// <summary>
    /// Refresh happens only when the source is an XPInstantFeedbackSource; any other source makes
    /// DataSource null and this a no-op.
    /// </summary>
    protected virtual void ReloadData()
    {
      if (this.DataSource == null)
        return;
      this.DataSource.Refresh();
    }

    /// <summary>
    /// Columns and data are built lazily, on the first popup opening that needs them.
    /// </summary>
    private void OnBeforeShowPopup(object sender, System.EventArgs e)
    {
      if (!this.IsPopupViewColumnsCreated)
        this.CreateColumns();
      if (this.isDataSourceInitialized)
        return;
      this.SetDataSource();
    }

    /// <summary>
    /// Raises this class's own EditValueChanged, which hides the base event, then runs the shared
    /// hook.
    /// </summary>
    protected override void OnLookUpEditValueChanged(object sender, System.EventArgs e)
    {
      EventHandler editValueChanged = this.EditValueChanged;
      if (editValueChanged != null)
        editValueChanged(this, System.EventArgs.Empty);
      this.OnLookUpEditValueChanged(e);
    }

    /// <summary>
    /// User edits reach the same hook as programmatic changes.
    /// </summary>
    protected internal override void OnEditValueChangedByUser(ChangedEventArgs e)
    {
      base.OnEditValueChangedByUser(e);
      this.OnLookUpEditValueChanged((System.EventArgs) e);
    }

    /// <summary>
    /// The detail button is refreshed only while the popup is closed, but IsChanged is set for
    /// every change.
    /// </summary>
    protected virtual void OnLookUpEditValueChanged(System.EventArgs e)
    {
      if (!this.IsPopupOpen)
        this.Properties.UpdateDetailButtonState(this.IsItemSelected());
      this.IsChanged = true;
    }

    private void OnReadOnlyPropertyChanged(object sender, System.EventArgs e) => this.AllowCreateNewItems = !this.ReadOnly;

    bool IRelationControlBase.Focus() => ((Control) this).Focus();

    /// <summary>
    /// Both a GUID and a folder are needed, so a row whose descriptor has no object type counts as
    /// not selected.
    /// </summary>
    public bool IsItemSelected() => this.SelectedItemGuid.HasValue && !string.IsNullOrEmpty(this.SelectedItemFolderName);

    protected override void OpenItem()
    {
      if (!this.IsItemSelected())
        return;
      // The window is opened under a wait cursor.
      GUI.Common.Design.DisplayWaitCursor(() => WindowManager.OpenWindow(this.SelectedItemFolderName, this.SelectedItemGuid.Value, (Hashtable) null));
    }

    /// <summary>
    /// Acts only on the column menu of a grouped column (GroupIndex other than -1). There it hides
    /// the items tagged with those two GridStringId values and leaves all others.
    /// </summary>
    protected virtual void OnShowGridMenu(object sender, PopupMenuShowingEventArgs e)
    {
      if (e.MenuType != GridMenuType.Column)
        return;
      GridViewColumnMenu menu = (GridViewColumnMenu) e.Menu;
      if (menu.Column == null || menu.Column.GroupIndex == -1)
        return;
      foreach (DXMenuItem dxMenuItem in (CollectionBase) menu.Items)
      {
        DevExpress.XtraGrid.Localization.GridStringId tag = (DevExpress.XtraGrid.Localization.GridStringId) dxMenuItem.Tag;
        if (tag == (DevExpress.XtraGrid.Localization.GridStringId) 41 || tag == (DevExpress.XtraGrid.Localization.GridStringId) 45)
          dxMenuItem.Visible = false;
      }
    }

    private void lukSuperiorItem_PopupFormSizeCalculating(object sender, SizeEventArgs e) => this.popupFormSizeHelper.LoadPopupFormSize(e);

    /// <summary>
    /// The popup size is saved both when closing is queried and again after the popup has closed.
    /// </summary>
    private void lukSuperiorItem_QueryCloseUp(object sender, CancelEventArgs e) => this.SavePopupFormSize();

    private void SavePopupFormSize() => this.popupFormSizeHelper.SavePopupFormSize(this);

    private void lukSuperiorItem_CloseUp(
      object sender,
      DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
    {
      this.SavePopupFormSize();
    }
  }
}
