using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid;

using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Util;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.DataSearch;
using jalsaRen.Core.DataSearch.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;

using welmeVia;
using welmeVia.Utils;
using welmeVia.GUI;
using welmeVia.Extensions;

using MessageBox = jalsaRen.Core.GUI.MessageBox;


namespace dorveTra.Controls
{
	/// <summary>
	/// Provides Relation Data Grid proxy functionality for GUI controls that support <see cref="welmeVia.Controls.IRelationDataGrid"/> interface.
	/// </summary>
	[ComVisible(false)]
	public class OutlookRelationDataGrid : Base.RelationDataGridBase
	{
		/// <summary>
		/// Holds the item most recently built by CreateNewMenuItem, or null when the relation does
		/// not allow new links, so that itemParentControl_ItemChanged can update its Enabled state
		/// later.
		/// </summary>
		private DevExpress.Utils.Menu.DXMenuItem newMenuItem;
		/// <summary>
		/// Holds the item most recently built by CreateExistingMenuItem, or null when
		/// AddExistRelation is off. It is kept for the same Enabled refresh as newMenuItem.
		/// </summary>
		private DevExpress.Utils.Menu.DXMenuItem existingMenuItem;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Grid control created in InitializeComponent. Its ProvideData event pulls rows from
        /// ProvideData, Load copies its images into the view, and DataUpdated is forwarded to
        /// DataGridUpdated.
        /// </summary>
        private jalsaRenDataGrid _jalsaRenDataGrid;
        /// <summary>
        /// Main view of _jalsaRenDataGrid. Its menu, mouse and key events are wired to the
        /// gridView_* handlers below, and it is used to read selected rows and their ItemID values.
        /// </summary>
        private jalsaRenGridView _gridView;

		/// <summary>
		/// Initializes a new instance of the <see cref="OutlookRelationDataGrid"/> class.
		/// </summary>
        public OutlookRelationDataGrid()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Runs the base initialization first, then binds the grid to the item store. Last, it
		/// subscribes to the parent's ItemChanged so the New and Existing items keep following
		/// CanAddRelation. Each call adds one more subscription.
		/// </summary>
		public override void Initialize(ILocalItemStore itemStore, IItemParentControl jalsaRenInformationProvider, RelationItem relation)
		{
			// The store, parent control and relation are passed on unchanged, and the grid and
			// parent-control calls below come after this call.
			base.Initialize(itemStore, jalsaRenInformationProvider, relation);
            // Binds the grid to the same item store that was passed to the base.
            _jalsaRenDataGrid.InitializeDataGrid(itemStore);

			// A parent change can flip CanAddRelation, so the two relation-adding menu items are
			// re-enabled or disabled from here.
			_itemParentControl.ItemChanged += new EventHandler(itemParentControl_ItemChanged);
		}

		/// <summary>
		/// Both fields can be null, either before the Create methods have run or when the relation
		/// disallows that kind of link, so each is checked separately.
		/// </summary>
		private void itemParentControl_ItemChanged(object sender, EventArgs e)
		{
			// Only Enabled is refreshed here. The Remove item's state is set once in
			// CreateRemoveMenuItem and is not updated by this handler.
			if (newMenuItem != null)
				newMenuItem.Enabled = _itemParentControl.CanAddRelation;
			if (existingMenuItem != null)
				existingMenuItem.Enabled = _itemParentControl.CanAddRelation;
		}

		/// <summary>
		/// Opens either attached window or jalsaRen dialog for a certain record.
		/// </summary>
		///<param name="itemId">The item identifier.</param>
		///<param name="folder">The folder.</param>
		///<param name="disableOpenAttachment"><c>True</c> if opening attachement should be disabled for this call. Otherwise <c>false</c>.</param>
		protected void OpenRecord(string itemId, string folder, bool disableOpenAttachment)
		{
			// The wait cursor is shown while the window opens. The finally block puts back the
			// default cursor even when OpenWindow throws.
			Cursor = Cursors.WaitCursor;
			try
			{
				// The third argument allows opening an attachment only when the caller has not
				// disabled it and the modifier state is not exactly Alt. An Alt double-click
				// passes false, and the OpenIneWay path always passes false. Alt+Shift does not
				// equal Keys.Alt, so it still allows the attachment.
				WindowManager.OpenWindow(folder, itemId,
					!disableOpenAttachment && !(Control.ModifierKeys == Keys.Alt));
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Print items specified by given identifiers.
		/// </summary>
		/// <param name="printItemsIds">List of items identifiers to print.</param>
        protected void PrintRecords(IList printItemsIds)
        {
            // The agent command receives its arguments as a one-entry Hashtable whose "items" key
            // holds the list built by gridView_PrintMenuItem.
            Hashtable p = new Hashtable(1);
            p.Add("items", printItemsIds);
            jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.ExecutePrinting, p);
        }
        
        /// <summary>
        /// Returns 0 unless the current table view reads from the jalsaRen source. For that source
        /// it picks the count overload that matches whether the relation uses one relation type or
        /// several.
        /// </summary>
        protected override int GetRelatedRecordsCount(DataSourceType dataSourceType)
        {
            int iCount = 0;

            if (_tableView.DataSourceType == DataSourceType.jalsaRen)
            {
                // With MultipleRelationTypes false, the single RelationType is queried. Otherwise
                // the RelationTypes collection is passed to the other overload.
                if (_relation.MultipleRelationTypes == false)
                    iCount = _relationsManager.GetCountRelatedItems(_itemParentControl.ItemId, _relation.TableName, _relation.RelationType, _relation.DifferDirection, _relation.Direction);
                else
                    iCount = _relationsManager.GetCountRelatedItems(_itemParentControl.ItemId, _relation.TableName, _relation.RelationTypes, _relation.DifferDirection, _relation.Direction);
            }

            return iCount;
        }

        /// <summary>
        /// The definition file name is the table name plus ".xml", so "Contacts" loads
        /// "Contacts.xml". It is read through this executing assembly.
        /// </summary>
        protected override TableDefinition GetTableDefinition(string tableName)
        {
            return TableDefinition.LoadTableDefinitionFromSetting(tableName + ".xml", tableName, System.Reflection.Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Called through jalsaRenDataGrid_ProvideData whenever the grid fills. It returns null for
        /// non-jalsaRen sources or when no related set comes back, and otherwise a DataView over
        /// the related rows.
        /// </summary>
        protected override object ProvideData()
        {
            object data = null;

            if (_tableView.DataSourceType == DataSourceType.jalsaRen)
            {
                DataSet iRelationSet = null;
                int iMaxCount = 0;

                // Mirrors GetRelatedRecordsCount by choosing the single-type or multi-type query.
                // Both branches pass 0 as the numeric argument, because iMaxCount is still 0 here.
                if (_relation.MultipleRelationTypes == false)
                    iRelationSet = _relationsManager.GetRelatedItems(_itemParentControl.ItemId, this.Folder, this.RelationType, _relation.DifferDirection, _relation.Direction, 0, _tableView);
                else
                    iRelationSet = _relationsManager.GetRelatedItems(_itemParentControl.ItemId, this.Folder, _relation.RelationTypes, _relation.DifferDirection, _relation.Direction, iMaxCount, _tableView);

                if (iRelationSet != null)
                {
                    // Only the first table of the returned DataSet is shown.
                    DataTable itemTable = iRelationSet.Tables[0];

                    // The view has no row filter and no sort. CurrentRows excludes rows deleted
                    // from the table but includes added and modified ones.
                    data = new DataView(itemTable, null, null, DataViewRowState.CurrentRows);
                }
            }

            return data;
        }

        /// <summary>
        /// The selection is read from the view, which keeps the selected rows' item IDs.
        /// </summary>
        protected override IList<string> GetSelectedItemIDs()
        {
            return _gridView.GetSelectedItemIDs();
        }
        
		#region DataGridBase implementation

		#region Public properties

		/// <summary>
		/// Gets the data source.
		/// </summary>
		/// <value>The data source.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden )]
		public override DataView DataSource 
		{
			// The "as" cast yields null when the grid's source is not a DataView, including before
			// ProvideData has supplied anything.
			get { return _jalsaRenDataGrid.DataSource as DataView; }
		}
		#endregion

		#region Event handling methods

		/// <summary>
		/// Creates specific <see cref="DXMenuItem"/> object for displaying bulk print functionality.
		/// </summary>
        /// <returns>Instance of <see cref="DXMenuItem"/> object.</returns>
		public override DXMenuItem CreateBulkPrintMenuItem()
		{
			// The text and image come from resources tied to the assembly that holds
			// jalsaRenOutlookGrid. This item carries no enabled rule of its own.
			DXMenuItem item = new DXMenuItem(jalsaRenResources.GetAssemblyResourceString(typeof(jalsaRenOutlookGrid).Assembly.FullName, "MENU_ITEM_BULKPRINT"));
			item.Image = (System.Drawing.Image)jalsaRenResources.GetResourceManagerBitmap("BulkPrint");

            return item;
		}
        
		/// <summary>
		/// Creates specific <see cref="DXMenuItem"/> object for display relation addition.
		/// </summary>
		/// <returns>Instance of <see cref="DXMenuItem"/> object.</returns>
		public override DXMenuItem CreateExistingMenuItem()
		{
			// The field is cleared first so that when AddExistRelation is false, no stale item
			// from an earlier call remains for ItemChanged to toggle.
			existingMenuItem = null;

			if (_relation.AddExistRelation)
			{
				existingMenuItem = new DXMenuItem(jalsaRenResources.GetModuleResourceString(
					_relation.TableName, "MENU_ADD_EXISTING_RELATION"));
				// The small icon of the related table's module is used, while the New item uses
				// the Normal icon of this.Folder.
				existingMenuItem.Image = (System.Drawing.Image)jalsaRenResources.GetModuleIcon(
					_relation.TableName, FormIconType.Small).ToBitmap();
				// This sets the initial state only. Later changes come through
				// itemParentControl_ItemChanged.
				existingMenuItem.Enabled = _itemParentControl.CanAddRelation;
			}

            return existingMenuItem;
		}

		/// <summary>
		/// Creates specific <see cref="DXMenuItem"/> object for export.
		/// </summary>
		/// <returns>Collection of menu items.</returns>        
		public override DXSubMenuItem CreateExportMenuItem()
		{
			// Builds an Export submenu with XML and XLS children. No click handlers are attached
			// to these items here.
			DevExpress.Utils.Menu.DXSubMenuItem item = new DXSubMenuItem(jalsaRenResources.GetAssemblyResourceString(
					typeof(jalsaRenOutlookGrid).Assembly.FullName, "MENU_ITEM_EXPORT"));

			DXMenuItem item1 = new DXMenuItem(jalsaRenResources.GetAssemblyResourceString(
				typeof(jalsaRenOutlookGrid).Assembly.FullName, "MENU_ITEM_EXPORT_XML"));
			item1.Image = (System.Drawing.Image)welmeVia.jalsaRenResources.GetResourceManagerBitmap("ExportXml");

			DXMenuItem item2 = new DXMenuItem(jalsaRenResources.GetAssemblyResourceString(
				typeof(jalsaRenOutlookGrid).Assembly.FullName, "MENU_ITEM_EXPORT_XLS"));
			item2.Image = (System.Drawing.Image)welmeVia.jalsaRenResources.GetResourceManagerBitmap("ExportXls");

			item.Items.Add(item1);
			item.Items.Add(item2);

            return item;
		}

        /// <summary>
        /// Creates specific <see cref="DXMenuItem"/> object for displaying save to disc functionality.
        /// </summary>
        /// <returns>Collection of menu items.</returns>
        public override DXMenuItem CreateSaveToDiscMenuItem()
        {
            // Returning null means this grid builds no save-to-disc item.
            return null;
        }

        /// <summary>
        /// Creates specific <see cref="DXMenuItem"/> object for displaying convert to project functionality.
        /// </summary>
        /// <returns>Collection of menu items.</returns>
        public override DXMenuItem CreateConvert2ProjectMenuItem()
        {
            // Returning null means this grid builds no convert-to-project item.
            return null;
        }

		/// <summary>
		/// Creates specific <see cref="DXMenuItem"/> object for displaying new relation addition.
		/// </summary>
		/// <returns>Instance of <see cref="DXMenuItem"/> object.</returns>
		public override DXMenuItem CreateNewMenuItem()
		{
			// The field is reset for the same reason as in CreateExistingMenuItem: a relation
			// without AddNewRelation must leave no earlier item behind.
			newMenuItem = null;

			if (_relation.AddNewRelation)
			{
				newMenuItem = new DXMenuItem(jalsaRenResources.GetModuleResourceString(
					_relation.TableName, "MENU_ADD_NEW_RELATION"));
				// The icon belongs to this grid's Folder, not to the relation's table name.
				newMenuItem.Image = (Image)jalsaRenResources.GetModuleIcon(Folder, FormIconType.Normal).ToBitmap();
				// As with the Existing item, later updates come from
				// itemParentControl_ItemChanged.
				newMenuItem.Enabled = _itemParentControl.CanAddRelation;
			}
            return newMenuItem;
		}

		/// <summary>
		/// Creates specific <see cref="DXMenuItem"/> object for displaying open item.
		/// </summary>
		/// <returns>Instance of <see cref="DXMenuItem"/> object.</returns>
		public override DXMenuItem CreateOpenMenuItem()
		{
            DXMenuItem item = null;

            // The Open item exists only for data served by the core source. Otherwise null is
            // returned.
            if (DataSourceIsByCore) 
            {
                item = new DXMenuItem(jalsaRenResources.GetAssemblyResourceString(
                    typeof(jalsaRenOutlookGrid).Assembly.FullName, "MENU_ITEM_OPEN"));
            }

            return item;
		}

		/// <summary>
		/// Creates specific <see cref="DXMenuItem"/> object for displaying printing functionality.
		/// </summary>
		/// <returns>Collection of menu items.</returns>
		public override DXMenuItem CreatePrintMenuItem()
		{
			DXMenuItem item = new DXMenuItem(jalsaRenResources.GetAssemblyResourceString(
				typeof(jalsaRenOutlookGrid).Assembly.FullName, "MENU_ITEM_PRINT"));
			item.Image = (System.Drawing.Image)welmeVia.jalsaRenResources.GetResourceManagerBitmap("Print");

            return item;
		}

		/// <summary>
		/// Creates specific <see cref="DXMenuItem"/> object for display relation removal.
		/// </summary>
		/// <returns>Instance of <see cref="DXMenuItem"/> object.</returns>
		public override DXMenuItem CreateRemoveMenuItem()
		{
            DXMenuItem item = null;

            // Removal is offered only for core-sourced data, which matches RemoveItem acting only
            // on the jalsaRen source.
            if (DataSourceIsByCore)
            {
                item = new DXMenuItem(jalsaRenResources.GetAssemblyResourceString(
                    typeof(jalsaRenOutlookGrid).Assembly.FullName, "MENU_ITEM_REMOVE"));
                item.Image = (System.Drawing.Image)welmeVia.jalsaRenResources.GetResourceManagerBitmap("Delete");
                // Enabled only once the parent's data item has been created and is editable.
                // Unlike the New and Existing items, this is not refreshed on ItemChanged.
                item.Enabled = _itemParentControl.DataItemCreated && _itemParentControl.ItemEditable;
            }

            return item;
		}

		/// <summary>
		/// Creates specific <see cref="DXMenuItem"/> object for displaying SendByMail functionality.
		/// </summary>
		/// <returns>Collection of menu items.</returns>
		public override DXMenuItem CreateSendByMailMenuItem()
		{
            DXMenuItem item = null;

            // The view's context-menu settings decide whether send-by-mail is offered. A view
            // without context-menu settings gets no item.
            if ((_tableView.ContextMenu != null) && _tableView.ContextMenu.SendableByMail)
            {
                item = new DXMenuItem(jalsaRenResources.GetAssemblyResourceString(
                    typeof(jalsaRenOutlookGrid).Assembly.FullName, "MENU_ITEM_SENDBYMAIL"));
                item.Image = (System.Drawing.Image)welmeVia.jalsaRenResources.GetResourceManagerBitmap("Mail");
            }

            return item;
		}

		/// <summary>
		/// Creates specific <see cref="DXMenuItem"/> object for displaying SendMail functionality.
		/// </summary>
		/// <returns>Instance of <see cref="DXMenuItem"/> object.</returns>
		public override DXMenuItem CreateSendMailManuItem()
		{
            DXMenuItem item = null;

            // SendMail names the item field that gridView_SendMailMenuItem reads addresses from.
            // The item appears only when that name is non-empty.
            if ((_tableView.ContextMenu != null) && (_tableView.ContextMenu.SendMail != null) && (_tableView.ContextMenu.SendMail.Length > 0))
            {
                item = new DXMenuItem(jalsaRenResources.GetAssemblyResourceString(
                    typeof(jalsaRenOutlookGrid).Assembly.FullName, "MENU_ITEM_SENDMAIL"));
            }

            return item;
		}

		/// <summary>
		/// Creates specific <see cref="DXMenuItem"/> object for displaying synchronization with Outlook functionality.
		/// </summary>
		/// <returns>Collection of menu items.</returns>
		public override DXMenuCheckItem CreateSynchronizeWithOutlookMenuItem()
		{
            // Returning null means no Outlook synchronization check item is built.
            return null;
		}

        /// <summary>
        /// Creates specific <see cref="DXMenuItem"/> object for displaying import data from Outlook functionality.
        /// </summary>
        /// <returns>Collection of menu items.</returns>
        public override DXMenuItem CreateImport2OutlookMenuItem()
        {
            // Returning null means no import item is built.
            return null;
        }

        /// <summary>
        /// Returning null means no copy-record item is built.
        /// </summary>
        public override DXMenuItem CreateCopyRecordMenuItem()
        {
            return null;
        }

        /// <summary>
        /// Creates specific <see cref="DXMenuItem"/> object for displaying open item in jalsaRen functionality.
        /// </summary>
        /// <returns>Instance of <see cref="DXMenuItem"/> object.</returns>
        public override DXMenuItem CreateOpenIneWayMenuItem()
        {
            DXMenuItem item = null;

            if (DataSourceIsByCore) 
            {
                // The text is read through LangResource from the jalsaRenOutlookGrid assembly.
                // Like Open, the item exists only for core-sourced data.
                item = new DXMenuItem(LangResource.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(jalsaRenOutlookGrid)), "MENU_ITEM_OPEN_IN_JALSAREN"));
            }

            return item;
        }

		/// <summary>
		/// Deletes one relation between the parent item and itemId. The returned bool decides
		/// whether the grid row is dropped in gridView_RemoveMenuItem.
		/// </summary>
		private bool RemoveItem(string itemId, string relationType)
		{
            // Only relations backed by the jalsaRen data source can be removed; other sources
            // return false, so their rows stay in the grid.
            if (_tableView.DataSourceType == DataSourceType.jalsaRen)
            {
				// The relation runs from the parent item in the parent's folder to itemId in this
				// grid's Folder.
				UniqueRelation iRelation = new UniqueRelation(ItemStore, _itemParentControl.ItemId, itemId, _itemParentControl.FolderName, this.Folder);
                // The relation type is set explicitly because the constructor takes none. Callers
                // pass this.RelationType.
                iRelation.RelationType = relationType;
				return iRelation.RemoveRelation();
			}
			return false;
		}

		/// <summary>
		/// Also reached from gridView_KeyDown on Delete. It confirms with the user, removes the
		/// relations, and then deletes only the grid rows whose relation removal succeeded.
		/// </summary>
		private void gridView_RemoveMenuItem(object sender, EventArgs e)
		{
			GridView view = sender as GridView;
			try
			{
				// An empty selection returns before any prompt is shown.
				int[] rowsHandle = view.GetSelectedRows();
				if (rowsHandle.Length < 1)
					return;

                // With several rows selected, each row whose removal fails is unselected, so
                // DeleteSelectedRows drops only the successful ones. For example, with three rows
                // selected and the second failing, rows one and three leave the grid.
                if (rowsHandle.Length > 1)
                {
                    DialogResult result = MessageBox.ShowUnlocalized(LangResource.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(jalsaRenOutlookGrid)), "MORE_ITEMS_REMOVE"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        foreach (int rowHandle in rowsHandle)
                        {
                            if (view.IsDataRow(rowHandle))
                            {
                                DataRowView iTableRow = _gridView.GetRow(rowHandle) as DataRowView;
                                // The row's ItemID column supplies the related item's ID.
                                if (RemoveItem(iTableRow["ItemID"].ToString(), this.RelationType) == false)
                                    _gridView.UnselectRow(rowHandle);
                            }
                        }
                        // Grid rows are deleted only after every relation call has run.
                        _gridView.DeleteSelectedRows();
                    }
                }
                else
                {
                    DialogResult result = MessageBox.ShowUnlocalized(LangResource.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(jalsaRenOutlookGrid)), "SINGLE_ITEM_REMOVE"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    
                    if (result == DialogResult.Yes)
                    {
                        if (view.IsDataRow(rowsHandle[0]))
                        {
                            DataRowView iTableRow = _gridView.GetRow(rowsHandle[0]) as DataRowView;
                            // For a single row, the grid row is deleted only when RemoveRelation
                            // reports success.
                            if (RemoveItem(iTableRow["ItemID"].ToString(), this.RelationType) == true)
                                _gridView.DeleteSelectedRows();
                        }
                    }
                }

                // After deletion the focused row is selected again, so the next command has a
                // selection to work on.
                if (view.IsValidRowHandle(view.FocusedRowHandle))
                    view.SelectRow(view.FocusedRowHandle);
			}
			catch (Exception ex)
			{
				// Relations already removed before an exception stay removed. The error is shown
				// through ErrorForm.
				ErrorForm.DumpException(null, "Cannot remove the relation.", ex);
			}
		}
        #endregion

		/// <summary>
		/// The handler is attached to both the grid's Load and the default view's RowCountChanged,
		/// so it fires on first load and on later row-count changes.
		/// </summary>
		public override void SetRowCountChangedHandler(EventHandler handler)
		{
			_jalsaRenDataGrid.Load += handler;
			_jalsaRenDataGrid.DefaultView.RowCountChanged += handler;
		}
		#endregion

        /// <summary>
        /// Order matters here. The relation is set, the table definition and view are loaded, and
        /// the columns are built before FillGrid, because ProvideData reads _relation and
        /// _tableView.
        /// </summary>
        public override void DisplayRelations(RelationItem relation)
        {
            _relation = relation;

			// A relation with TableName "Contacts" stores its layout under
			// "Outlook\Tasks\Contacts".
			_gridView.LayoutRegistrySubkey = "Outlook" + "\\" + "Tasks" + "\\" + _relation.TableName;

			// Load the table definition
			TableDefinition iTableDefinition = GetTableDefinition(relation.TableName);
			// A missing definition throws instead of leaving _tableView unset for ProvideData.
			if (iTableDefinition == null)
                throw new InvalidOperationException(String.Format("Cannot find view for table name {0}.", _relation.TableName));

			// Locate the view to use
			_tableView = iTableDefinition[relation.TableViewName];

			// Describe the columns and other styles to apply
			_jalsaRenDataGrid.CreateColumns(_tableView, _gridView);

			// Goes through the parameterless override, which always loads asynchronously.
			FillGrid();
        }

        /// <summary>
        /// Fill the grid.
        /// </summary>
        public override void FillGrid()
        {
            // Always asks for an asynchronous load. FillGrid(bool) lets the caller choose and also
            // sets the loading texts.
            _jalsaRenDataGrid.FillGrid(true);
        }

        /// <summary>
        /// Forwards grid data updates to the base class's DataGridUpdated.
        /// </summary>
        private void jalsaRenDataGrid_DataUpdated(object sender, EventArgs e)
        {
            DataGridUpdated();
        }

        /// <summary>
        /// The layout event is detached while Images is assigned and attached again afterward, so
        /// the image assignment does not trigger it.
        /// </summary>
        private void jalsaRenDataGrid_Load(object sender, EventArgs e)
        {
            _gridView.RemoveLayoutEvent();
            _gridView.Images = _jalsaRenDataGrid.Images;
            _gridView.AddLayoutEvent();
        }

        /// <summary>
        /// The grid obtains its data source from ProvideData, which can be null for non-jalsaRen
        /// sources.
        /// </summary>
        private void jalsaRenDataGrid_ProvideData(object sender, DataLoadEventArgs e)
        {
            e.DataSource = this.ProvideData(); ;
        }

        /// <summary>
        /// Fills the grid.
        /// </summary>
        /// <param name="fillDataAsync">if set to <c>true</c> loads data asynchronously.</param>
        public void FillGrid(bool fillDataAsync)
        {
            // Loading texts are set only when FirstLoad is false. gridView_EndGrouping clears
            // FirstLoad before refilling, so a regrouping reload shows them.
            if (!_jalsaRenDataGrid.FirstLoad)
            {
                TitleText = LangResource.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(jalsaRenDataGrid)), "MESSAGE_LOADING_FOLDER");
                InfoText = LangResource.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(jalsaRenDataGrid)), "MESSAGE_LOADING_FOLDER_INFO");
            }
            _jalsaRenDataGrid.FillGrid(fillDataAsync);
        }

        /// <summary>
        /// Views ask for the folder name, and this grid answers with its related Folder.
        /// </summary>
        private void gridView_FolderNameRequired(object sender, FolderEventArgs e)
        {
            e.FolderName = this.Folder; 
        }

        /// <summary>
        /// A reload happens only when GroupingChanged reports a difference from the table
        /// definition and view. Otherwise ending a grouping drag does nothing.
        /// </summary>
        private void gridView_EndGrouping(object sender, System.EventArgs e)
        {
            if (_gridView.GroupingChanged(_tableDefinition, _tableView))
            {
                _jalsaRenDataGrid.FirstLoad = false;
                FillGrid(true);
            }
        }

        private void gridView_CopyRecordMenuItem(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Opens every selected row with attachments disabled. A negative focused handle or a
        /// sender that is not a GridView stops early.
        /// </summary>
        private void gridView_OpenIneWayMenuItem(object sender, EventArgs e)
        {
            GridView view = sender as GridView;

            try
            {
                if ((this._gridView.FocusedRowHandle < 0) || (view == null))
                    return;

                int[] rowsHandle = view.GetSelectedRows();

                if (rowsHandle.Length > 0)
                {
                    // More than four rows prompts with the count. Five selected rows asks first,
                    // while four open without asking.
                    if (rowsHandle.Length > 4)
                    {
                        DialogResult result = MessageBox.ShowUnlocalized(String.Format(LangResource.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(jalsaRenOutlookGrid)), "MORE_ITEMS_OPEN"), rowsHandle.Length),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (result != DialogResult.Yes)
                            return;
                    }

                    for (int i = 0; i < rowsHandle.Length; i++)
                    {
                        // True disables attachment opening for each row, so the Alt key has no
                        // effect on this path.
                        OpenRecord(rowsHandle[i], true);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null, "Cannot open the item.", ex);
            }
        }

        /// <summary>
        /// Same flow as gridView_OpenIneWayMenuItem, but it passes false, so attachments open
        /// unless Alt is held.
        /// </summary>
        private void gridView_OpenMenuItem(object sender, EventArgs e)
        {
            GridView view = sender as GridView;

            try
            {
                if (this._gridView.FocusedRowHandle < 0)
                    return;

                int[] rowsHandle = view.GetSelectedRows();

                if (rowsHandle.Length > 0)
                {
                    if (rowsHandle.Length > 4)
                    {
                        DialogResult result = MessageBox.ShowUnlocalized(String.Format(LangResource.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(jalsaRenOutlookGrid)), "MORE_ITEMS_OPEN"), rowsHandle.Length),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (result != DialogResult.Yes)
                            return;
                    }

                    for (int i = 0; i < rowsHandle.Length; i++)
                    {
                        OpenRecord(rowsHandle[i], false);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null, "Cannot open the item.", ex);
            }
        }

        /// <summary>
        /// Non-data handles such as group rows, or invalid handles, give no DataRowView, so nothing
        /// opens. The row's ItemID is opened in this grid's Folder.
        /// </summary>
        protected virtual void OpenRecord(int rowHandle, bool disableOpenAttachment)
        {
            DataRowView iTableRow = _gridView.GetRow(rowHandle) as DataRowView;

            if (iTableRow != null)
            {
                OpenRecord(iTableRow["ItemID"].ToString(), this.Folder, disableOpenAttachment);
            }
        }

        private void gridView_DoubleClick(object sender, EventArgs e)
        {
            GridView view = sender as GridView;
            // The cursor position is converted to client coordinates before the clicked row is
            // resolved. A click off any data row is ignored by OpenRecord's null check.
            int RowHandle = this._jalsaRenDataGrid.GetClickedRow(view, this.PointToClient(Cursor.Position));

            OpenRecord(RowHandle, false);
        }

        private void gridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Return opens without attachment suppression unless Alt is held.
            if (e.KeyCode == Keys.Return)
            {
                // Return opens the focused row, not the row under the mouse pointer.
                OpenRecord(this._gridView.FocusedRowHandle, false);
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete reuses the Remove menu handler, including its confirmation prompt and its
                // per-row success check.
                gridView_RemoveMenuItem(sender, e);
            }
        }

        private void gridView_SendByMailtMenuItem(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Prints the selected item IDs. It needs a focused row and at least one ID, and asks for
        /// confirmation above four items, so five items asks and four does not.
        /// </summary>
        private void gridView_PrintMenuItem(string type, jalsaRenGridView view)
        {
            if (this._gridView.FocusedRowHandle < 0)
                return;

            IList<string> printItemsIds = view.GetSelectedItemIDs();

            if ((printItemsIds == null) || (printItemsIds.Count < 1))
                return;

            if (printItemsIds.Count > 4)
            {
                DialogResult result = MessageBox.ShowUnlocalized(String.Format(LangResource.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(jalsaRenOutlookGrid)), "MORE_ITEMS_PRINT"), printItemsIds.Count),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result != DialogResult.Yes)
                    return;
            }

            // The folder stays null unless the data comes from the core source. Each print item
            // then carries a null folder.
            string iServerFolder = null;

            if (DataSourceIsByCore)
            {
                iServerFolder = this.Folder;
            }

            // Each ID is wrapped in a jalsaRenItem together with the folder before it is handed to
            // PrintRecords.
            IList iPrintItems = new ArrayList(printItemsIds.Count);

            for (int i = 0; i < printItemsIds.Count; i++)
            {
                iPrintItems.Add(new jalsaRenItem(iServerFolder, printItemsIds[i]));
            }

            PrintRecords(iPrintItems);        
        }

        /// <summary>
        /// Builds a string by appending the field value named by ContextMenu.SendMail, then a
        /// semicolon, for each loaded item. Returns null when nothing was appended.
        /// </summary>
        private string gridView_SendMailMenuItem(IList<string> itemIds)
        {
            StringBuilder result = new StringBuilder();

            if (itemIds != null && itemIds.Count > 0)
            {
                string serverFolder = this.Folder;

                string[] ids = new string[itemIds.Count];
                // The IDs are copied into an array because LoadItems takes a string array.
                itemIds.CopyTo(ids, 0);

                OutlookItem[] iItems =  ItemStore.LoadItems(ids, serverFolder);

                if (iItems != null && iItems.Length > 0)
                {
                    string mailAddress = null;
                    foreach (OutlookItem iItem in iItems)
                    {
                        mailAddress = null;
                        try
                        {
                            if ((_tableView.ContextMenu != null) && (_tableView.ContextMenu.SendMail != null)
                                && (_tableView.ContextMenu.SendMail.Length > 0))
                            {
                                // An empty value appends nothing but still adds ";". Values "A"
                                // and "" therefore yield "A;;". An exception while reading is
                                // logged, and the loop continues with the next item.
                                mailAddress = (iItem[_tableView.ContextMenu.SendMail].ToString().Length > 0) ?
                                    iItem[_tableView.ContextMenu.SendMail].ToString() : null;
                                result.Append(mailAddress);
                                result.Append(";");
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.LogEntry(e.Message, LogEntryType.Error);
                        }
                    }
                }
            }
            
            // Null is returned instead of an empty string when no item contributed anything.
            if (result.Length <= 0)
                return null;

            return result.ToString();
        }

        /// <summary>
        /// For core-sourced data, asks the parent to link with a new item. It passes the parent's
        /// folder and ID, this Folder and the relation type.
        /// </summary>
        private void gridView_NewMenuItem(object sender, EventArgs e)
        {
            if (DataSourceIsByCore) 
            {
                LinkEventArgs newArgs = new LinkEventArgs(_itemParentControl.FolderName,
                    _itemParentControl.ItemId, this.Folder, this.RelationType);

                _itemParentControl.OnLinkWithNew(sender, newArgs);
            }
        }

        /// <summary>
        /// Same argument shape as gridView_NewMenuItem, but it routes to OnLinkWithExisting.
        /// </summary>
        private void gridView_ExistingMenuItem(object sender, EventArgs e)
        {
            if (DataSourceIsByCore)
            {
                LinkEventArgs existingArgs = new LinkEventArgs(_itemParentControl.FolderName,
                    _itemParentControl.ItemId, Folder, this.RelationType);

                _itemParentControl.OnLinkWithExisting(sender, existingArgs);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. base.Dispose runs in both the
			// disposing and the finalizing case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this._jalsaRenDataGrid = new jalsaRen.Core.GUI.Grid.jalsaRenDataGrid();
            this._gridView = new jalsaRen.Core.GUI.Grid.jalsaRenGridView();
            ((System.ComponentModel.ISupportInitialize)(this._jalsaRenDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // jalsaRenDataGrid
            // 
            this._jalsaRenDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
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
            this._gridView.PrintMenuItem += new jalsaRen.Core.GUI.Grid.jalsaRenGridView.PrintMenuItemEventHandler(this.gridView_PrintMenuItem);
            this._gridView.CopyRecordMenuItem += new System.EventHandler(this.gridView_CopyRecordMenuItem);
            this._gridView.DoubleClick += new System.EventHandler(this.gridView_DoubleClick);
            this._gridView.OpenIneWayMenuItem += new System.EventHandler(this.gridView_OpenIneWayMenuItem);
            this._gridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyDown);
            this._gridView.ExistingMenuItem += new System.EventHandler(this.gridView_ExistingMenuItem);
            this._gridView.SendByMailtMenuItem += new System.EventHandler(this.gridView_SendByMailtMenuItem);
            this._gridView.RemoveMenuItem += new System.EventHandler(this.gridView_RemoveMenuItem);
            this._gridView.SendMailMenuItem += new jalsaRen.Core.GUI.Grid.jalsaRenGridView.SendMailMenuItemDelegate(this.gridView_SendMailMenuItem);
            this._gridView.NewMenuItem += new System.EventHandler(this.gridView_NewMenuItem);
            this._gridView.OpenMenuItem += new System.EventHandler(this.gridView_OpenMenuItem);
            this._gridView.EndGrouping += new System.EventHandler(this.gridView_EndGrouping);
            this._gridView.FolderNameRequired += new System.EventHandler<jalsaRen.Core.GUI.Grid.FolderEventArgs>(this.gridView_FolderNameRequired);
            // 
            // OutlookRelationDataGrid
            // 
            this.Controls.Add(this._jalsaRenDataGrid);
            ((System.ComponentModel.ISupportInitialize)(this._jalsaRenDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
