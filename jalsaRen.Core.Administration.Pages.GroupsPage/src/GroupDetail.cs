/*
 * A modal dialog that edits one group record and which users belong to it. If the caller leaves
 * GroupItem null, the dialog creates a new group. On Load, LoadGroup fills the fields from
 * GroupItem and builds userItems, a checklist of non-system users whose Checked state comes from
 * stored "GROUP" relations; the grid edits that list directly. Closing with OK runs SaveGroup from
 * OnClosing. SaveGroup validates the input, creates GroupItem when needed, writes the fields
 * through itemStore, and then makes the stored relations match the checkboxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using AdminUI = jalsaRen.Core.Administration.AdministrationPage;
using Lang = jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Administration.Pages.GroupsPage
{
	/// <summary>
	/// Detail of group implemented in core.
	/// </summary>
	public class GroupDetail : AdminUI.BaseForm
	{
		/// <summary>
		/// Gets or sets the group item.
		/// </summary>
		/// <value>
		/// The group item.
		/// </value>
		public Data.OutlookItem GroupItem { get; set; }

		/// <summary>
		/// The item relations
		/// </summary>
		private AdminUI.ItemRelations itemRelations;

		/// <summary>
		/// The item store
		/// </summary>
		private readonly AdminUI.jalsaRenWSManagementStore itemStore;

		/// <summary>
		/// The user items
		/// </summary>
		private List<GroupUserItem> userItems = new List<GroupUserItem>();

		private AdminUI.Controls.FieldTextBox txtName;
		private AdminUI.Controls.FieldTextBox txtDescription;
		private AdminUI.Controls.FieldMemoBox txtNote;
		private Lang.LangLabel lblGroupName;
		private Lang.LangLabel lblResponsibilityDescription;
		private Lang.LangLabel lblNote;
		private Lang.LangLabel lblUsers;
		private Lang.LangButton btnOK;
		private Lang.LangButton btnCancel;
		/// <summary>
		/// gcIsInGroup binds to each GroupUserItem's Checked and gcUserGuid to its UserGuid;
		/// gridView_ShowingEditor reads gcUserGuid to find the user on the focused row.
		/// </summary>
		private GridControl grdUsers;
		private GridView gridView;
		private GridColumn gcIsInGroup;
		private GridColumn gcUserName;
		private GridColumn gcUserGuid;
		private PanelControl pnlMain;
		private Lang.LangCheckBox cbIsCategory;
		private Lang.LangCheckBox cbIsRole;
		private Lang.LangCheckBox chkCategorizeInOutlook;
		private Lang.LangLabel lblType;
		private Lang.LangLabel lblCharacteristic;
		private Lang.LangCheckBox chkPM;

		/// <summary>
		/// Initializes a new instance of the <see cref="GroupDetail"/> class.
		/// </summary>
		/// <param name="administrationInterface">The administration interface.</param>
		public GroupDetail(AdminUI.IAdministrationInterface administrationInterface)
		{
			// InitializeComponent creates every control and wires the Load, grid and checkbox
			// handlers, so it has to run before anything touches a control.
			this.InitializeComponent();

			this.Icon = administrationInterface.GetCurrentModuleIcon();
			this.itemStore = administrationInterface.ItemStore;

			// LoadGroup and UpdateGroupRelations both query and change memberships through this
			// one instance, which shares the dialog's store.
			this.itemRelations = new AdminUI.ItemRelations(this.itemStore, "Users", "Groups");
		}

		protected override void SetWindowTitle(string additionalInformation = null)
		{
			// The title shows the group's FileAs, or null for a new group; the
			// additionalInformation argument is not passed on.
			base.SetWindowTitle(this.GroupItem?.FileAs);
		}

		/// <summary>
		/// Loads the group.
		/// </summary>
		private void LoadGroup()
		{
			// For a new group the text fields keep the empty EditValue set by the designer, and
			// every box stays unchecked.
			if (this.GroupItem != null)
			{
				this.txtName.Text = this.GroupItem.FileAs;
				// System groups keep their name read-only, and groups flagged
				// DisallowControlUserAssignment disable the whole user grid.
				this.txtName.ReadOnly = this.GroupItem.GetBoolean("System").Value;
				this.grdUsers.Enabled = !this.GroupItem.GetBoolean("DisallowControlUserAssignment").Value;
				// The Responsibility Description box maps to the ResponsibilityDescription column,
				// while the Note box maps to Description; SaveGroupItems writes them back the same
				// way.
				this.txtDescription.Text = this.GroupItem["ResponsibilityDescription"] as string;
				this.txtNote.Text = this.GroupItem["Description"] as string;

				// A null flag column loads as an unchecked box instead of failing the cast to
				// bool.
				this.cbIsCategory.Checked = GetGroupItemValueOrDefault<bool>("IsCategory");
				this.cbIsRole.Checked = GetGroupItemValueOrDefault<bool>("IsRole");
				// Checking chkPM raises chkPM_CheckStateChanged. Because cbIsRole was already set
				// on the line above, a stored project-manager group ends up with the role box
				// checked and locked.
				this.chkPM.Checked = GetGroupItemValueOrDefault<bool>("IsPM");
				this.chkCategorizeInOutlook.Checked = GetGroupItemValueOrDefault<bool>("IsOutlookCategory");
			}

			// Users are loaded for new groups too; a null or empty array leaves the grid with no
			// rows.
			var users = this.itemStore.GetUsers();

			// Clearing first means a second call rebuilds the list instead of adding duplicate
			// rows.
			this.userItems.Clear();

			if (users != null && users.Length > 0)
			{
				foreach (var user in users)
				{
					// System users are never listed, so their memberships are never shown or
					// changed by this dialog.
					if (user.GetBoolean("IsSystem").Value)
						continue;

					var sItem = new GroupUserItem(user);

					// For a new group no user starts checked.
					if (this.GroupItem != null)
						if (this.itemRelations.IsRelation(sItem.UserGuid, this.GroupItem.ItemGuid, "GROUP"))
							sItem.Checked = true;

					this.userItems.Add(sItem);
				}
			}

			// Edits in the grid's Checked column land on these GroupUserItem objects, and
			// UpdateGroupRelations later reads them from userItems. The view shows the rows sorted
			// by UserName.
			this.grdUsers.DataSource = this.userItems;
		}

		/// <summary>
		/// Gets the value of the boolean where the value can 't be null
		/// </summary>
		private T GetGroupItemValueOrDefault<T>(string columnName)
		{
			// For bool, default is false, so a missing group or a null column reads as unchecked.
			if (this.GroupItem == null)
				return default;

			var value = this.GroupItem[columnName];
			if (value == null)
				return default;

			// A null or missing column gives default(T); a stored value of a different type throws
			// on the cast.
			return (T)value;
		}

		/// <summary>
		/// Saves the group.
		/// </summary>
		private bool SaveGroup()
		{
			// Validation runs before anything is changed, so a rejected save leaves GroupItem as
			// it was, including null for a new group.
			if (!this.ValidateBeforeSave())
				return false;

			if (this.GroupItem == null)
			{
				this.GroupItem = new Data.OutlookItem("Groups");
				// ItemCreated is set only here, on creation; every later save updates ItemChanged
				// only.
				this.GroupItem["ItemCreated"] = DateTimeOffset.Now;
			}

			this.SaveGroupItems();

			// Relations are written after SaveGroupItems so that a newly created group has been
			// stored before memberships point at its guid.
			this.UpdateGroupRelations();

			return true;
		}

		/// <summary>
		/// Validates the before save.
		/// </summary>
		private bool ValidateBeforeSave()
		{
			// Only an empty name is rejected; a name made only of spaces passes this check.
			if (this.txtName.Text.Length == 0)
			{
				AdminUI.MessageBoxHelper.ShowWarning(this.GetResourceString("WarnGroupNameCannotBeEmpty"), this);
				return false;
			}

			// Nacten vsechny skupiny
			var groups = this.itemStore.GetGroups();

			// Kdyz je nacte prazdne, tak skoncim
			if (groups.IsEmpty())
				return true;

			// Validace Project manager skupiny
			if (this.chkPM.Checked)
			{
				// Vyhledam projekt amanazerskou skupinu, podle checkBoxu
				Guid? groupItemGuid = this.GroupItem?.ItemGuid;
				// Array.Find returns the first match or null. A null IsPM counts as false.
				// Example: while editing group B, a stored group A with IsPM true is found, and
				// the warning names A.
				var projectManagerGroup = Array.Find(groups, x => (x["IsPM"] != null && (bool)x["IsPM"]) && x.ItemGuid != groupItemGuid);

				if (projectManagerGroup != null)
				{
					// The resource string is formatted with the conflicting group's FileAs as its
					// first argument.
					AdminUI.MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnProjectManagerGroupAlreadyExists"), projectManagerGroup["FileAs"]), this);
					return false;
				}
			}

			// The name check runs only after the project-manager check passes, so when both would
			// fail, only the project-manager warning appears.
			foreach (var group in groups)
			{
				if (this.GroupItem != null && group.ItemGuid == this.GroupItem.ItemGuid)
					continue;

				// Names are compared case-insensitively, so "Sales" and "sales" count as the same
				// group; the edited group itself is skipped by guid.
				if (String.Compare(group.FileAs, this.txtName.Text, true) == 0)
				{
					AdminUI.MessageBoxHelper.ShowWarning(this.GetResourceString("WarnGroupAlreadyExists"), this);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Saves the group items.
		/// </summary>
		private void SaveGroupItems()
		{
			// FileAs and GroupName always receive the same name.
			this.GroupItem["FileAs"] = this.GroupItem["GroupName"] = this.txtName.Text;
			this.GroupItem["ResponsibilityDescription"] = this.txtDescription.Text;
			this.GroupItem["Description"] = this.txtNote.Text;
			// The flags are stored as plain booleans, which LoadGroup reads back through
			// GetGroupItemValueOrDefault<bool>.
			this.GroupItem["IsCategory"] = this.cbIsCategory.Checked;
			this.GroupItem["IsRole"] = this.cbIsRole.Checked;
			this.GroupItem["IsPM"] = this.chkPM.Checked;
			this.GroupItem["IsOutlookCategory"] = this.chkCategorizeInOutlook.Checked;

			// ItemVersion starts at 1 for a new group and otherwise goes up by one on each save,
			// so version 4 is stored as 5.
			this.GroupItem["ItemVersion"] = this.GroupItem["ItemVersion"] == null ? 1 : this.GroupItem.ItemVersion + 1;
			this.GroupItem["ItemChanged"] = DateTimeOffset.Now;

			// The item is written in a single store call; membership changes follow separately in
			// UpdateGroupRelations.
			this.itemStore.SaveGroup(this.GroupItem);
		}

		/// <summary>
		/// Updates the group relations.
		/// </summary>
		private void UpdateGroupRelations()
		{
			// The guid is read only after the item is saved, so for a new group it is whatever
			// ItemGuid the saved item holds.
			var groupGuid = this.GroupItem.ItemGuid;

			for (int i = 0; i < this.userItems.Count; i++)
			{
				var userGuid = this.userItems[i].UserGuid;
				var userState = this.userItems[i].Checked;

				// Only the difference between the stored relations and the checkboxes is written:
				// relations are created for newly checked users and deleted for unchecked ones,
				// and unchanged rows cause no store call.
				var isRelation = this.itemRelations.IsRelation(groupGuid, userGuid, "GROUP");

				if (userState && !isRelation)
				{
					// The relation is created with kind "GROUP" and the names "Groups" and
					// "Users", listed in the same group-then-user order as the guids.
					this.itemRelations.CreateRelation(groupGuid, userGuid, "GROUP", "Groups", "Users");
				}

				if (!userState && isRelation)
				{
					// Deletion is keyed by the two guids alone, without the "GROUP" kind.
					this.itemRelations.DeleteRelation(groupGuid, userGuid);
				}
			}
		}

		private void GroupDetail_Load(object sender, EventArgs e)
		{
			// The group is loaded once, when the form first loads; focus then goes to the name
			// box.
			this.LoadGroup();

			this.txtName.Select();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The base handler runs first. The save decision below depends only on DialogResult,
			// not on any Cancel the base may have set.
			base.OnClosing(e);

			// DialogResult becomes OK through btnOK, which is also the AcceptButton for Enter.
			// Cancel, Esc or closing the window skip the save.
			if (this.DialogResult == DialogResult.OK)
			{
				// After a successful save the wait cursor is left on, because the form goes on to
				// close.
				this.UseWaitCursor = true;

				// A failed validation keeps the dialog open: DialogResult is reset to None and the
				// close is cancelled, so the entered values survive for correction.
				if (!this.SaveGroup())
				{
					this.DialogResult = DialogResult.None;
					this.UseWaitCursor = false;
					e.Cancel = true;
					return;
				}

			}
		}

		private void gridView1_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				// Space toggles membership for every selected row at once. Grid row handles follow
				// the sorted and filtered view, so each is mapped to its index in userItems before
				// toggling; with the list sorted by name, handle 0 can be userItems[3].
				List<int> focusedRowHandles = new List<int>(this.gridView.GetSelectedRows());
				// The project-manager rule counts every other group whose IsPM is true; the group
				// being edited is excluded by guid, so re-saving the existing project-manager
				// group passes. For a new group the guid is null and no stored group matches it,
				// so any existing project-manager group blocks the save.
				List<int> dataSourceRowIndexes = new List<int>();

				if (focusedRowHandles.Count > 0)
				{
					foreach (int handle in focusedRowHandles)
					{
						dataSourceRowIndexes.Add(this.gridView.GetDataSourceRowIndex(handle));
					}
				}

				// Each matching row is flipped on its own. Example: selected rows holding false
				// and true become true and false; they are not all set to one value.
				if (this.gridView.GetSelectedRows() != null && this.gridView.GetSelectedRows().Length > 0)
				{
					for (int i = 0; i < this.userItems.Count; i++)
					{
						// As in gridView_ShowingEditor, the current user's own row in an admin group
						// is not toggled, so the user cannot remove themselves from the group.
						if (dataSourceRowIndexes.Contains(i) && !(this.GroupItem != null && this.GroupItem.GetBoolean("IsAdmin").Value && this.userItems[i].UserGuid == this.itemStore.UserGuid))
							this.userItems[i].Checked = !this.userItems[i].Checked;
					}
				}

				// The Checked values changed on the objects, not through the grid, so the view has
				// to be refreshed to redraw them.
				this.gridView.RefreshData();
			}
		}

		private void chkPM_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkPM.Checked)
			{
				// A project-manager group is always a role: the role box is forced on and locked
				// while IsPM is checked, and unlocked again without being cleared.
				this.cbIsRole.Enabled = false;
				this.cbIsRole.Checked = true;
			}
			else
			{
				this.cbIsRole.Enabled = true;
			}
		}

		/// <summary>
		/// ShowingEditor fires before a cell editor opens; cancelling it keeps that cell from being
		/// edited.
		/// </summary>
		private void gridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			if (this.gridView.FocusedColumn.FieldName != "Checked")
				return;

			// A new group has no IsAdmin flag to check, so every row's checkbox can be edited.
			if (this.GroupItem == null)
				return;

			// The cast expects the UserGuid cell of the focused row to hold a Guid.
			if (this.GroupItem.GetBoolean("IsAdmin").Value)
			{
				// The cell editor is blocked for the current user's own row in an admin group,
				// which keeps that user from being removed from the group through the checkbox.
				if ((Guid)this.gridView.GetRowCellValue(this.gridView.FocusedRowHandle, this.gcUserGuid) == this.itemStore.UserGuid)
					e.Cancel = true;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtName = new jalsaRen.Core.Administration.AdministrationPage.Controls.FieldTextBox();
			this.txtDescription = new jalsaRen.Core.Administration.AdministrationPage.Controls.FieldTextBox();
			this.txtNote = new jalsaRen.Core.Administration.AdministrationPage.Controls.FieldMemoBox();
			this.lblGroupName = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.lblResponsibilityDescription = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.lblNote = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.lblUsers = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.btnOK = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.btnCancel = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.grdUsers = new DevExpress.XtraGrid.GridControl();
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcIsInGroup = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcUserGuid = new DevExpress.XtraGrid.Columns.GridColumn();
			this.pnlMain = new DevExpress.XtraEditors.PanelControl();
			this.chkCategorizeInOutlook = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
			this.cbIsCategory = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
			this.cbIsRole = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
			this.lblType = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.lblCharacteristic = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.chkPM = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNote.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdUsers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkCategorizeInOutlook.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIsCategory.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIsRole.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkPM.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// txtName
			// 
			this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtName.EditValue = "";
			this.txtName.Field = "Title";
			this.txtName.InvalidCharacters = new char[] {
        ','};
			this.txtName.Location = new System.Drawing.Point(147, 11);
			this.txtName.Name = "txtName";
			this.txtName.Properties.MaxLength = 256;
			this.txtName.Size = new System.Drawing.Size(437, 20);
			this.txtName.TabIndex = 1;
			// 
			// txtDescription
			// 
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescription.EditValue = "";
			this.txtDescription.Field = "ResponsibilityDescription";
			this.txtDescription.Location = new System.Drawing.Point(147, 113);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Properties.MaxLength = 256;
			this.txtDescription.Size = new System.Drawing.Size(437, 20);
			this.txtDescription.TabIndex = 9;
			// 
			// txtNote
			// 
			this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtNote.EditValue = "";
			this.txtNote.Field = "Description";
			this.txtNote.Location = new System.Drawing.Point(147, 139);
			this.txtNote.Name = "txtNote";
			this.txtNote.Size = new System.Drawing.Size(437, 52);
			this.txtNote.TabIndex = 11;
			// 
			// lblGroupName
			// 
			this.lblGroupName.Location = new System.Drawing.Point(11, 14);
			this.lblGroupName.Name = "lblGroupName";
			this.lblGroupName.Size = new System.Drawing.Size(56, 13);
			this.lblGroupName.TabIndex = 0;
			this.lblGroupName.Text = "GroupName";
			this.lblGroupName.Translate = "GroupName";
			// 
			// lblResponsibilityDescription
			// 
			this.lblResponsibilityDescription.Location = new System.Drawing.Point(11, 116);
			this.lblResponsibilityDescription.Name = "lblResponsibilityDescription";
			this.lblResponsibilityDescription.Size = new System.Drawing.Size(118, 13);
			this.lblResponsibilityDescription.TabIndex = 8;
			this.lblResponsibilityDescription.Text = "ResponsibilityDescription";
			this.lblResponsibilityDescription.Translate = "ResponsibilityDescription";
			// 
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(11, 141);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(23, 13);
			this.lblNote.TabIndex = 10;
			this.lblNote.Text = "Note";
			this.lblNote.Translate = "Note";
			// 
			// lblUsers
			// 
			this.lblUsers.Location = new System.Drawing.Point(11, 197);
			this.lblUsers.Name = "lblUsers";
			this.lblUsers.Size = new System.Drawing.Size(27, 13);
			this.lblUsers.TabIndex = 12;
			this.lblUsers.Text = "Users";
			this.lblUsers.Translate = "Users";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(428, 510);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "Ok";
			this.btnOK.Translate = "Ok";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(509, 510);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Translate = "Cancel";
			// 
			// grdUsers
			// 
			this.grdUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdUsers.Location = new System.Drawing.Point(147, 197);
			this.grdUsers.MainView = this.gridView;
			this.grdUsers.Name = "grdUsers";
			this.grdUsers.Size = new System.Drawing.Size(437, 295);
			this.grdUsers.TabIndex = 13;
			this.grdUsers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
			// 
			// gridView
			// 
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcIsInGroup,
            this.gcUserName,
            this.gcUserGuid});
			this.gridView.GridControl = this.grdUsers;
			this.gridView.Name = "gridView";
			this.gridView.OptionsMenu.EnableColumnMenu = false;
			this.gridView.OptionsMenu.EnableFooterMenu = false;
			this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView.OptionsNavigation.UseTabKey = false;
			this.gridView.OptionsSelection.InvertSelection = true;
			this.gridView.OptionsSelection.MultiSelect = true;
			this.gridView.OptionsView.ShowAutoFilterRow = true;
			this.gridView.OptionsView.ShowColumnHeaders = false;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcUserName, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView_ShowingEditor);
			this.gridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyUp);
			// 
			// gcIsInGroup
			// 
			this.gcIsInGroup.Caption = "IsInGroup";
			this.gcIsInGroup.FieldName = "Checked";
			this.gcIsInGroup.Name = "gcIsInGroup";
			this.gcIsInGroup.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
			this.gcIsInGroup.Visible = true;
			this.gcIsInGroup.VisibleIndex = 0;
			this.gcIsInGroup.Width = 20;
			// 
			// gcUserName
			// 
			this.gcUserName.Caption = "UserName";
			this.gcUserName.FieldName = "UserName";
			this.gcUserName.Name = "gcUserName";
			this.gcUserName.OptionsColumn.AllowEdit = false;
			this.gcUserName.OptionsColumn.ReadOnly = true;
			this.gcUserName.Visible = true;
			this.gcUserName.VisibleIndex = 1;
			this.gcUserName.Width = 410;
			// 
			// gcUserGuid
			// 
			this.gcUserGuid.Caption = "gridColumn3";
			this.gcUserGuid.FieldName = "UserGuid";
			this.gcUserGuid.Name = "gcUserGuid";
			// 
			// pnlMain
			// 
			this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlMain.Controls.Add(this.chkCategorizeInOutlook);
			this.pnlMain.Controls.Add(this.cbIsCategory);
			this.pnlMain.Controls.Add(this.cbIsRole);
			this.pnlMain.Controls.Add(this.lblType);
			this.pnlMain.Controls.Add(this.lblCharacteristic);
			this.pnlMain.Controls.Add(this.chkPM);
			this.pnlMain.Controls.Add(this.grdUsers);
			this.pnlMain.Controls.Add(this.lblUsers);
			this.pnlMain.Controls.Add(this.lblNote);
			this.pnlMain.Controls.Add(this.lblResponsibilityDescription);
			this.pnlMain.Controls.Add(this.lblGroupName);
			this.pnlMain.Controls.Add(this.txtNote);
			this.pnlMain.Controls.Add(this.txtDescription);
			this.pnlMain.Controls.Add(this.txtName);
			this.pnlMain.Location = new System.Drawing.Point(0, 1);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(596, 503);
			this.pnlMain.TabIndex = 0;
			// 
			// chkCategorizeInOutlook
			// 
			this.chkCategorizeInOutlook.Location = new System.Drawing.Point(145, 87);
			this.chkCategorizeInOutlook.Name = "chkCategorizeInOutlook";
			this.chkCategorizeInOutlook.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.chkCategorizeInOutlook.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkCategorizeInOutlook.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.chkCategorizeInOutlook.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkCategorizeInOutlook.Properties.Caption = "IsUsedForCategorizationInOutlook";
			this.chkCategorizeInOutlook.Size = new System.Drawing.Size(203, 19);
			this.chkCategorizeInOutlook.TabIndex = 7;
			this.chkCategorizeInOutlook.Translate = "IsUsedForCategorizationInOutlook";
			// 
			// cbIsCategory
			// 
			this.cbIsCategory.Location = new System.Drawing.Point(221, 37);
			this.cbIsCategory.Name = "cbIsCategory";
			this.cbIsCategory.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.cbIsCategory.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.cbIsCategory.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.cbIsCategory.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.cbIsCategory.Properties.Caption = "IsCategory";
			this.cbIsCategory.Size = new System.Drawing.Size(91, 19);
			this.cbIsCategory.TabIndex = 4;
			this.cbIsCategory.Translate = "IsCategory";
			// 
			// cbIsRole
			// 
			this.cbIsRole.Location = new System.Drawing.Point(145, 37);
			this.cbIsRole.Name = "cbIsRole";
			this.cbIsRole.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.cbIsRole.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.cbIsRole.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.cbIsRole.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.cbIsRole.Properties.Caption = "IsRole";
			this.cbIsRole.Size = new System.Drawing.Size(70, 19);
			this.cbIsRole.TabIndex = 3;
			this.cbIsRole.Translate = "IsRole";
			// 
			// lblType
			// 
			this.lblType.Location = new System.Drawing.Point(11, 39);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(24, 13);
			this.lblType.TabIndex = 2;
			this.lblType.Text = "Type";
			this.lblType.Translate = "Type";
			// 
			// lblCharacteristic
			// 
			this.lblCharacteristic.Location = new System.Drawing.Point(11, 64);
			this.lblCharacteristic.Name = "lblCharacteristic";
			this.lblCharacteristic.Size = new System.Drawing.Size(66, 13);
			this.lblCharacteristic.TabIndex = 5;
			this.lblCharacteristic.Text = "Characteristic";
			this.lblCharacteristic.Translate = "Characteristic";
			// 
			// chkPM
			// 
			this.chkPM.Location = new System.Drawing.Point(145, 62);
			this.chkPM.Name = "chkPM";
			this.chkPM.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.chkPM.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkPM.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.chkPM.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkPM.Properties.Caption = "IsProjectManager";
			this.chkPM.Size = new System.Drawing.Size(118, 19);
			this.chkPM.TabIndex = 6;
			this.chkPM.Translate = "IsProjectManager";
			this.chkPM.CheckStateChanged += new System.EventHandler(this.chkPM_CheckStateChanged);
			// 
			// GroupDetail
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(596, 545);
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(350, 355);
			this.Name = "GroupDetail";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "GroupDetailDialogTitle";
			this.Translate = "GroupDetailDialogTitle";
			this.Load += new System.EventHandler(this.GroupDetail_Load);
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNote.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdUsers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkCategorizeInOutlook.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIsCategory.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIsRole.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkPM.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
