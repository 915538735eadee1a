/*
 * Shows the records of one table from an item store in a grid and lets the user pick one or more
 * of them. The constructor stores the table name, store, multiselect flag and double-click mode.
 * The Load handler then hands the store and table to the grid, applies the flag and loads the
 * data. OK closes with an OK result only when something is selected; otherwise a notice appears
 * and the dialog stays open. A double-click either opens the first selected record or takes the OK
 * path, and callers read SelectedItemIdentifiers once the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;

using DevExpress.XtraLayout;

namespace jalsaRen.Core.GUI.Dialogs
{
	/// <summary>
	/// Kept out of the designer Toolbox, since the dialog needs a table name and a store at
	/// construction.
	/// </summary>
	[ToolboxItem(false)]
	public class jalsaRenBrowseDialog : jalsaRenDialog
	{
		#region Private
		/// <summary>
		/// Nothing in this class fills the container, so Dispose skips it while it is null and the
		/// style controller is created with a null container.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.StyleController styleController;
		private LinkWithExistingGrid dataGrid;
		private PrintableLangButton btnOK;
		private PrintableLangButton btnCancel;
		private LayoutControl LayoutControl;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem btnOKitem;
		private LayoutControlItem btnCancelItem;
		private LayoutControlItem jalsaRenOutlookGriditem;
		private EmptySpaceItem emptySpaceItem1;
		private EmptySpaceItem emptySpaceItem2;
		private EmptySpaceItem emptySpaceItem4;

		private readonly string tableName;
		private readonly IUserLicenseLocalItemStore itemStore;
		private readonly bool allowMultiselect;
		/// <summary>
		/// Chooses what a double-click on a selected row does; any value other than the two handled
		/// cases throws in the double-click handler.
		/// </summary>
		private readonly BrowseDialogDoubleClickBehavior doubleClickBehavior;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows controls

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGrid = new jalsaRen.Core.GUI.Grid.LinkWithExistingGrid();
			this.btnCancel = new PrintableLangButton();
			this.LayoutControl = new LayoutControl();
			this.btnOK = new PrintableLangButton();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.btnOKitem = new LayoutControlItem();
			this.btnCancelItem = new LayoutControlItem();
			this.jalsaRenOutlookGriditem = new LayoutControlItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			this.emptySpaceItem2 = new EmptySpaceItem();
			this.emptySpaceItem4 = new EmptySpaceItem();
			this.styleController = new DevExpress.XtraEditors.StyleController(this.components);
			((ISupportInitialize)(this.styleController)).BeginInit();
			((ISupportInitialize)(this.LayoutControl)).BeginInit();
			this.LayoutControl.SuspendLayout();
			((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((ISupportInitialize)(this.btnOKitem)).BeginInit();
			((ISupportInitialize)(this.btnCancelItem)).BeginInit();
			((ISupportInitialize)(this.jalsaRenOutlookGriditem)).BeginInit();
			((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid
			// 
			this.dataGrid.AllowDrop = true;
			this.dataGrid.AllowMultiSelect = true;
			this.dataGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.dataGrid.Location = new System.Drawing.Point(2, 2);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.ShowNavigator = true;
			this.dataGrid.ShowNewItemRow = true;
			this.dataGrid.ShowNoItemsPage = true;
			this.dataGrid.Size = new System.Drawing.Size(928, 527);
			this.dataGrid.TabIndex = 0;
			this.dataGrid.GridViewDoubleClick += this.dataGrid_DoubleClick;
			// 
			// btnCancel
			//             
			this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(845, 533);
			this.btnCancel.MinimumSize = new System.Drawing.Size(75, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(76, 23);
			this.btnCancel.StyleController = this.LayoutControl;
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Translate = "Cancel";
			// 
			// LayoutControl
			// 
			this.LayoutControl.Controls.Add(this.btnOK);
			this.LayoutControl.Controls.Add(this.btnCancel);
			this.LayoutControl.Controls.Add(this.dataGrid);
			this.LayoutControl.Dock = DockStyle.Fill;
			this.LayoutControl.Location = new System.Drawing.Point(0, 0);
			this.LayoutControl.Name = "LayoutControl";
			this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(980, 346, 650, 400);
			this.LayoutControl.Root = this.layoutControlGroup1;
			this.LayoutControl.Size = new System.Drawing.Size(932, 566);
			this.LayoutControl.TabIndex = 6;
			// 
			// btnOK
			//             
			this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(761, 533);
			this.btnOK.MinimumSize = new System.Drawing.Size(75, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(76, 23);
			this.btnOK.StyleController = this.LayoutControl;
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Translate = "OK";
			this.btnOK.Click += this.btnOK_Click;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.btnOKitem,
            this.btnCancelItem,
            this.jalsaRenOutlookGriditem,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem4});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 8);
			this.layoutControlGroup1.Size = new System.Drawing.Size(932, 566);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// btnOKitem
			// 
			this.btnOKitem.Control = this.btnOK;
			this.btnOKitem.Location = new System.Drawing.Point(759, 531);
			this.btnOKitem.Name = "btnOKitem";
			this.btnOKitem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.btnOKitem.Size = new System.Drawing.Size(80, 27);
			this.btnOKitem.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.btnOKitem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOKitem.TextVisible = false;
			// 
			// btnCancelItem
			// 
			this.btnCancelItem.Control = this.btnCancel;
			this.btnCancelItem.Location = new System.Drawing.Point(843, 531);
			this.btnCancelItem.Name = "btnCancelItem";
			this.btnCancelItem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.btnCancelItem.Size = new System.Drawing.Size(80, 27);
			this.btnCancelItem.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.btnCancelItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelItem.TextVisible = false;
			// 
			// jalsaRenOutlookGriditem
			// 
			this.jalsaRenOutlookGriditem.Control = this.dataGrid;
			this.jalsaRenOutlookGriditem.Location = new System.Drawing.Point(0, 0);
			this.jalsaRenOutlookGriditem.Name = "jalsaRenOutlookGriditem";
			this.jalsaRenOutlookGriditem.Size = new System.Drawing.Size(932, 531);
			this.jalsaRenOutlookGriditem.TextSize = new System.Drawing.Size(0, 0);
			this.jalsaRenOutlookGriditem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(839, 531);
			this.emptySpaceItem1.MaxSize = new System.Drawing.Size(4, 0);
			this.emptySpaceItem1.MinSize = new System.Drawing.Size(4, 10);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(4, 27);
			this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 531);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(759, 27);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(923, 531);
			this.emptySpaceItem4.MaxSize = new System.Drawing.Size(9, 0);
			this.emptySpaceItem4.MinSize = new System.Drawing.Size(9, 10);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(9, 27);
			this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// jalsaRenBrowseDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(932, 566);
			this.Controls.Add(this.LayoutControl);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(550, 400);
			this.Name = "jalsaRenBrowseDialog";
			this.Load += this.jalsaRenBrowseDialog_Load;
			((ISupportInitialize)(this.styleController)).EndInit();
			((ISupportInitialize)(this.LayoutControl)).EndInit();
			this.LayoutControl.ResumeLayout(false);
			((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((ISupportInitialize)(this.btnOKitem)).EndInit();
			((ISupportInitialize)(this.btnCancelItem)).EndInit();
			((ISupportInitialize)(this.jalsaRenOutlookGriditem)).EndInit();
			((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#endregion


		/// <summary>
		/// Not written by the designer, because it forwards to the grid and is not stored on the
		/// dialog.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Filter
		{
			get { return dataGrid.Filter; }
			set { dataGrid.Filter = value; }
		}

		/// <summary>
		/// Reads the grid's current selection each time it is called, so callers should read it
		/// after the dialog closes with OK.
		/// </summary>
		public Guid[] SelectedItemIdentifiers
		{
			get
			{
				return dataGrid.GetSelectedItemIdentifiers();
			}
		}

		public jalsaRenBrowseDialog(string tableName, IUserLicenseLocalItemStore itemStore, bool allowMultiselect = false, BrowseDialogDoubleClickBehavior doubleClickBehavior = BrowseDialogDoubleClickBehavior.OpenItem)
			: base(true)
		{
			// An empty table name is rejected as well as null, both with ArgumentNullException.
			if (string.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException("tableName");
			}
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			this.tableName = tableName;
			this.itemStore = itemStore;
			this.allowMultiselect = allowMultiselect;
			this.doubleClickBehavior = doubleClickBehavior;
			// The fields are assigned first because the Load handler reads them.
			InitializeComponent();
		}
		/// <summary>
		/// Fetches the table's module caption and puts it into the system format string, so the
		/// title names the kind of record being linked.
		/// </summary>
		public override string GetWindowTitle()
		{
			string titlePart = ModuleManager.GetModuleResourceString(tableName, "ITEM_OUTLOOK_CAPTION");
			return String.Format(GetSystemResourceString("LINK_WITH_EXISTING_ITEMS"), titlePart);
		}

		#region Event handlers
		private void jalsaRenBrowseDialog_Load(object sender, System.EventArgs e)
		{
			dataGrid.Focus();
			dataGrid.InitializeDataGrid(itemStore, tableName);
			// Set after InitializeDataGrid so the constructor's choice replaces the designer's
			// true. By default only one record can be picked.
			dataGrid.AllowMultiSelect = allowMultiselect;
			dataGrid.LoadData();
		}

		private void dataGrid_DoubleClick(object sender, HandledEventArgs e)
		{
			// With nothing selected the double-click is ignored and Handled stays false, so the
			// grid's own handling still runs.
			if (dataGrid.GetSelectedItemIdentificators().IsEmpty())
			{
				return;
			}
			switch (doubleClickBehavior)
			{
				case BrowseDialogDoubleClickBehavior.OpenItem:
					OpenSelectedItem();
					break;

				case BrowseDialogDoubleClickBehavior.SelectAndClose:
					// Goes through the OK path so the empty-selection check and closing behave the
					// same as pressing OK.
					btnOK_Click(this, System.EventArgs.Empty);
					break;

				default:
					// Thrown only for a behavior value outside the two handled cases, after a
					// selection has been confirmed.
					throw new ArgumentOutOfRangeException();
			}
			// Marking the event handled keeps the grid from running its own double-click action
			// after this dialog has acted.
			e.Handled = true;
		}

		private void OpenSelectedItem()
		{
			// The wait cursor stays up while the window for the record opens.
			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				// Only the first selected record is opened, even when several are selected.
				WindowManager.OpenWindow(dataGrid.GetSelectedItemIdentificators()[0], null);
			});
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (dataGrid.GetSelectedItemIdentificators().IsEmpty())
			{
				MessageBoxHelper.Inform(this, ResourceManager.GetResourceString("MESSAGE_MUST_SELECT_ITEM"), MessageBoxButtons.OK);
				// Clicking the OK button already sets DialogResult to OK, so it is reset to None
				// here to keep the dialog open after the notice.
				DialogResult = DialogResult.None;
				return;
			}
			// Both the result and Close are set here because a double-click reaches this method
			// without any button press setting the result.
			DialogResult = DialogResult.OK;
			Close();
		}
		#endregion
	}
}
