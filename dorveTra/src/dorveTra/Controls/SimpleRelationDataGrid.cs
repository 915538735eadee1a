/*
 * A grid page used in relation popups. It hosts a jalsaRenDataGrid with a simple read-only,
 * multi-select view and loads its table definition from an XML setting named after the table.
 * DisplayRelations sets the relation, the layout key and the table view, builds the columns and
 * fills the grid. The grid then asks for rows through its ProvideData event, and rows are returned
 * only for Ewayview data sources, through the relations manager. Clicks, double clicks and key
 * presses in the view are passed on as item-selected events, leaving the choice of which ones
 * count to listeners such as SingleRelationPopupEdit. Every context-menu factory here returns
 * null, so no menu items are offered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Filter;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Export;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Grid.Base;
using jalsaRen.Core.GUI.Grid.Columns;
using jalsaRen.Core.Import;
using jalsaRen.Core.OutlookMessage;
using jalsaRen.Core.ProxyInterface;
using jalsaRen.Core.Remoting;
using dorveTra.Controls.Base;
using dorveTra.jalsaRenImplementation;
using dorveTra.Properties;
using dorveTra.Utils;
using DevExpress.Utils.Design;

namespace dorveTra.Controls
{
  [ComVisible(false)]
  public class SimpleRelationDataGrid : RelationDataGridBase
  {
    private DevExpress.Utils.Menu.DXMenuItem newMenuItem;
    private DevExpress.Utils.Menu.DXMenuItem existingMenuItem;
    private System.ComponentModel.IContainer components;
    private jalsaRenDataGrid _jalsaRenDataGrid;
    private jalsaRenGridViewSimple _gridView;

    public SimpleRelationDataGrid()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Runs the base initialization first, then gives the data grid the item store. It also
    /// subscribes to FolderNameRequired so the view gets its folder name from this control.
    /// </summary>
    public override void Initialize(ILocalItemStore itemStore, IItemParentControl itemParentControl, RelationItem relation)
    {
      base.Initialize(itemStore, itemParentControl, relation);
      
      this._jalsaRenDataGrid.InitializeDataGrid(itemStore);

      this._gridView.FolderNameRequired +=new EventHandler<FolderEventArgs>(gridView_FolderNameRequired);
    }

    #region public properties

    public override DataView DataSource
    {
      // Uses an as-cast, so it returns null while the grid holds no DataView, for example before
      // the first fill or for non-Ewayview sources.
      get { return this._jalsaRenDataGrid.DataSource as DataView; }
    }

    #endregion public properties

    #region Public metody
    /// <summary>
    /// Always loads asynchronously and never sets the loading texts that the overload below may
    /// set.
    /// </summary>
    public override void FillGrid()
    {
      this._jalsaRenDataGrid.FillGrid(true);
    }

    public void FillGrid(Boolean fillDataAsync)
    {
      // The loading title and info text are set only when FirstLoad is false. gridView_EndGrouping
      // sets it to false before reloading, so regrouping shows the message.
      if (!this._jalsaRenDataGrid.FirstLoad)
      {
        this.TitleText = LangResource.GetResourceString(Assembly.GetAssembly(typeof(jalsaRenDataGrid)), "MESSAGE_LOADING_FOLDER");
        this.InfoText = LangResource.GetResourceString(Assembly.GetAssembly(typeof(jalsaRenDataGrid)), "MESSAGE_LOADING_FOLDER_INFO");
      }
      
      this._jalsaRenDataGrid.FillGrid(fillDataAsync);
    }

    public override void DisplayRelations(RelationItem relation)
    {
      this._relation = relation;
      // The view layout is stored per table. For example, the table "Contacts" uses the subkey
      // Outlook\Tasks\ParentItem\Contacts.
      this._gridView.LayoutRegistrySubkey = "Outlook\\Tasks\\ParentItem\\" + this._relation.TableName;

      TableDefinition tableDefinition = this.GetTableDefinition(relation.TableName);
      if (tableDefinition == null)
      {
        // _relation and the layout key have already been changed when this is thrown, while the
        // columns and data stay as they were.
        throw new InvalidOperationException(String.Format("Cannot find view for table name {0}.", this._relation.TableName));
      }

      // The view is chosen by TableViewName, and columns must exist before FillGrid loads rows
      // into them.
      this._tableView = tableDefinition[relation.TableViewName];
      this._jalsaRenDataGrid.CreateColumns(this._tableView, this._gridView);

      this.FillGrid();
    }

    public override void SetRowCountChangedHandler(EventHandler handler)
    {
      // Attached to both events, so the handler runs on the first load and on each later change in
      // the row count.
      this._jalsaRenDataGrid.Load += handler;
      this._jalsaRenDataGrid.DefaultView.RowCountChanged += handler;
    }

    #endregion Public metody

    #region Protected metody

    /// <summary>
    /// Gets the number of records condencing to the relation.
    /// </summary>
    /// <param name="dataSourceType"></param>
    protected override int GetRelatedRecordsCount(DataSourceType dataSourceType)
    {
      // The dataSourceType argument is not read; the current table view's type decides. Ewayview
      // returns CountItems over the whole table. AccessOutlook and any other type return 0.
      int count = 0;

      if (this._tableView.DataSourceType == DataSourceType.AccessOutlook)
      {
        // Related Outlook items are not counted here.
      }
      else if (this._tableView.DataSourceType == DataSourceType.Ewayview)
      {
        count = this._itemStore.CountItems(null, this._relation.TableName);
      }

      return count;
    }

    protected override TableDefinition GetTableDefinition(string tableName)
    {
      // For example, the table "Contacts" gives the file name "Contacts.xml" and the settings key
      // "Contacts", loaded through the executing assembly.
      string assemblyName = tableName + ".xml";
      string configKey = tableName;

      TableDefinition definition = TableDefinition.LoadTableDefinitionFromSetting(
        assemblyName, configKey, Assembly.GetExecutingAssembly());

      return definition;
    }

    protected override Object ProvideData()
    {
      Object dataSource = null;

      // Returns null for every type except Ewayview. For Ewayview it wraps the first table of the
      // listed folder in an unfiltered, unsorted DataView of the current rows, and returns null if
      // no data set comes back.
      if (this._tableView.DataSourceType == DataSourceType.AccessOutlook)
      {
        // Outlook data are not provided by this control.
      }
      else if (this._tableView.DataSourceType == DataSourceType.Ewayview)
      {
        var dataSet = this._relationsManager.ListFolder(Folder, this._tableView, -1, true, null);

        if (dataSet != null)
        {
          var table = dataSet.Tables[0];
          dataSource = new DataView(table, null, null, DataViewRowState.CurrentRows);
        }
      }
      return dataSource;
    }
    #endregion Protected metody

    #region Event handlery

    private void jalsaRenDataGrid_DataUpdated(object sender, EventArgs e)
    {
      // Passes the grid's update on to the base class through DataGridUpdated.
      this.DataGridUpdated();
    }

    private void gridView_FolderNameRequired(object sender, FolderEventArgs e)
    {
      // Answers the view with the folder held by the base class.
      e.FolderName = base.Folder;
    }

    private void gridView_KeyPress(object sender, KeyPressEventArgs e)
    {
      // The typed character is sent along so listeners can tell Enter ('\r') from other keys.
      // Mouse events send '\0'.
      this.FireJalsarenItemSelectedEvent(UserInputType.KeyPress, e.KeyChar);
    }

    private void gridView_Click(object sender, EventArgs e)
    {
      this.FireJalsarenItemSelectedEvent(UserInputType.MouseClick, '\0');
    }

    private void gridView_DoubleClick(object sender, EventArgs e)
    {
      this.FireJalsarenItemSelectedEvent(UserInputType.MouseDoubleClick, '\0');
    }

    private void jalsaRenDataGrid_ProvideData(object sender, DataLoadEventArgs e)
    {
      e.DataSource = this.ProvideData();
    }

    private void jalsaRenDataGrid_Load(object sender, EventArgs e)
    {
      this._gridView.Images = _jalsaRenDataGrid.Images;
    }

    /// <summary>
    /// Event handler for finishing grouping.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void gridView_EndGrouping(object sender, EventArgs e)
    {
      // Reloads only when GroupingChanged reports a real change, so closing the grouping UI
      // without changes does not fetch data again.
      if (this._gridView.GroupingChanged(this._tableDefinition, this._tableView))
      {
        this._jalsaRenDataGrid.FirstLoad = false;
        this.FillGrid(true);
      }
    }

    protected override IList<string> GetSelectedItemIDs()
    {
      // The view allows multi-select, so this list can hold more than one ID.
      return this._gridView.GetSelectedItemIDs();
    }

    #endregion

    #region JALSAREN Export

    /// <summary>
    /// Returns null, as do all the menu factory methods below, so this grid adds no context-menu
    /// items.
    /// </summary>
    public override DXMenuItem CreateBulkPrintMenuItem()
    {
      return null;
    }

    public override DXMenuItem CreateSaveToDiscMenuItem()
    {
      return null;
    }

    public override DXMenuItem CreateExistingMenuItem()
    {
      return null;
    }

    public override DXSubMenuItem CreateExportMenuItem()
    {
      return null;
    }

    public override DXMenuItem CreateNewMenuItem()
    {
      return null;
    }

    public override DXMenuItem CreateOpenMenuItem()
    {
      return null;
    }

    public override DXMenuItem CreatePrintMenuItem()
    {
      return null;
    }

    public override DXMenuItem CreateRemoveMenuItem()
    {
      return null;
    }

    public override DXMenuItem CreateSendByMailMenuItem()
    {
      return null;
    }

    public override DXMenuItem CreateSendMailManuItem()
    {
      return null;
    }

    public override DXMenuCheckItem CreateSynchronizeWithOutlookMenuItem()
    {
      return null;
    }

    public override DXMenuItem CreateImport2OutlookMenuItem()
    {
      return null;
    }


    /// <summary>
    /// GridControl contextMenu CloneRecord menu item; none is offered here.
    /// </summary>
    /// <returns></returns>
    public override DXMenuItem CreateCopyRecordMenuItem()
    {
      return null;
    }
    #endregion

    /// <summary>
    /// GridControl contextMenu "opening of an item in jalsaRen" menu item; none is offered here.
    /// </summary>
    public override DXMenuItem CreateOpenIneWayMenuItem()
    {
      return null;
    }

    #region Component Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container when one is present, then lets the base class release the
      // rest.
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._jalsaRenDataGrid = new jalsaRenDataGrid();
      this._gridView = new jalsaRenGridViewSimple();
      ((System.ComponentModel.ISupportInitialize)(this._jalsaRenDataGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
      this.SuspendLayout();
      // 
      // jalsaRenDataGrid
      //
      this._jalsaRenDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      // 
      // jalsaRenDataGrid.EmbeddedNavigator - Nutný prázdný název. Jinak nefunguje přesouvání po grid pomocí TAB a Shift+TAB.
      // 
      this._jalsaRenDataGrid.EmbeddedNavigator.Name = "";
      this._jalsaRenDataGrid.Location = new System.Drawing.Point(0, 0);
      this._jalsaRenDataGrid.MainView = this._gridView;
      this._jalsaRenDataGrid.Name = "jalsaRenDataGrid";
      this._jalsaRenDataGrid.Size = new System.Drawing.Size(400, 200);
      this._jalsaRenDataGrid.TabIndex = 0;
      this._jalsaRenDataGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridView});
      this._jalsaRenDataGrid.Load += new System.EventHandler(this.jalsaRenDataGrid_Load);
      this._jalsaRenDataGrid.DataUpdated += new System.EventHandler(this.jalsaRenDataGrid_DataUpdated);
      this._jalsaRenDataGrid.ProvideData += new System.EventHandler<jalsaRen.Core.GUI.Grid.DataLoadEventArgs>(this.jalsaRenDataGrid_ProvideData);
      // 
      // gridView
      // 
      this._gridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this._gridView.GridControl = this._jalsaRenDataGrid;
      this._gridView.Name = "gridView";
      this._gridView.OptionsBehavior.Editable = false;
      this._gridView.OptionsSelection.MultiSelect = true;
      this._gridView.OptionsView.ColumnAutoWidth = false;
      this._gridView.OptionsView.ShowGroupPanel = false;
      this._gridView.OptionsView.ShowIndicator = false;
      this._gridView.DoubleClick += new EventHandler(gridView_DoubleClick);
      this._gridView.Click += new EventHandler(gridView_Click);
      this._gridView.KeyPress += new KeyPressEventHandler(gridView_KeyPress);

      this._gridView.EndGrouping += new EventHandler(gridView_EndGrouping);
      // 
      // SimpleRelationDataGrid
      // 
      this.Controls.Add(this._jalsaRenDataGrid);
      ((System.ComponentModel.ISupportInitialize)(this._jalsaRenDataGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
      this.ResumeLayout();

    }

    #endregion
  }
}
