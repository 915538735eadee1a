/*
 * Shows a groups grid beside a permissions grid that lists, for the focused group, one row per
 * module with its View, Create, Edit and Delete levels. Focusing a group runs LoadModules. It
 * first adds a NONE row for every module flagged IsModule=1, then overwrites those rows with the
 * group's stored permissions. Each cell edit is written straight to the connection, either
 * updating the stored item or saving a new one built by CreateNewPermissionItem. Copy replaces one
 * group's stored permissions with another's, after a target dialog and a Yes/No warning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI.Forms;

namespace ModulesPage {
    public partial class ModulesPage : AdministrationPage.AdministrationPage {

        /// <summary>
        /// Returned by GetToolbar; its ButtonClick is routed to modulesToolbar_ButtonClick by the
        /// constructor.
        /// </summary>
        private ModulesToolbar modulesToolbar = new ModulesToolbar();
        /// <summary>
        /// Six levels offered by repositoryLookupView, which the designer assigns to the View, Edit
        /// and Delete columns.
        /// </summary>
        private List<ModulePermissionItem> listView = new List<ModulePermissionItem>();
        /// <summary>
        /// Only ALL and NONE, offered by repositoryLookupCreate for the Create column.
        /// </summary>
        private List<ModulePermissionItem> listCreate = new List<ModulePermissionItem>();

        public ModulesPage() {
            InitializeComponent();
            // In design mode the lookups stay empty and the toolbar handler is not attached.
            if (this.DesignMode) return;

            this.listView.Add(new ModulePermissionItem("All items", "ALL"));
            this.listView.Add(new ModulePermissionItem("Items related to my projects, companies and contacts", "INHERITED"));
            this.listView.Add(new ModulePermissionItem("Items from the same group as I am", "GROUP"));
            this.listView.Add(new ModulePermissionItem("Items related to me", "RELATED"));
            this.listView.Add(new ModulePermissionItem("Only my items", "OWN"));
            this.listView.Add(new ModulePermissionItem("No items", "NONE"));
            this.repositoryLookupView.DataSource = this.listView;
            this.repositoryLookupView.DisplayMember = "PermissionText";
            this.repositoryLookupView.ValueMember = "PermissionValue";

            this.listCreate.Add(new ModulePermissionItem("All items", "ALL"));
            this.listCreate.Add(new ModulePermissionItem("No items", "NONE"));
            this.repositoryLookupCreate.DataSource = this.listCreate;
            this.repositoryLookupCreate.DisplayMember = "PermissionText";
            this.repositoryLookupCreate.ValueMember = "PermissionValue";

            this.repositoryCreate.Items.AddRange(this.listCreate.ToArray());
            this.repositoryViewEditDelete.Items.AddRange(this.listView.ToArray());
            this.modulesToolbar.ButtonClick += new AdministrationPage.AdministrationToolbar.ButtonClickEvent(modulesToolbar_ButtonClick);
        }

        public override string GroupName {
            get { return "Users and Permissions"; }
        }

        public override AdministrationPage.AdminPageEditVisibilyEnum EditAbility {
            get { return AdministrationPage.AdminPageEditVisibilyEnum.ToolbarButtonsOnly; }
        }

        public override AdministrationPage.AdministrationToolbar GetToolbar() {
            return this.modulesToolbar;
        }

        /// <summary>
        /// Needs a focused group with a non-empty ItemID as the source. The dialog picks the target
        /// from the same dataset, and only a Yes on the warning runs CopyPermissions.
        /// </summary>
        public override void Copy() {
            if (this.gridView1.GetFocusedRowCellValue("ItemID") == null || String.IsNullOrEmpty(this.gridView1.GetFocusedRowCellValue("ItemID").ToString())) {
                MessageBox.Show("Please first select a source group.", AdministrationPage.AdministrationPage.APPLICATION_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            CopyModulePermissions frmCopy = new CopyModulePermissions();
            frmCopy.LoadGroups(this.modulesDataSet);
            if (frmCopy.ShowDialog() == DialogResult.OK) {
                DialogResult qRes = MessageBox.Show(String.Format("You are going to rewrite module permissions of group {0} by module permissions of group {1}. Are you really sure? " +
                    "This operation is not reversible.",
                    frmCopy.TargetGroupName, GetSourceGroup()), AdministrationPage.AdministrationPage.APPLICATION_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (qRes == DialogResult.Yes) {
                    CopyPermissions(this.gridView1.GetFocusedRowCellValue("ItemID").ToString(), frmCopy.TargetGroupID);
                }
            }
        }

        /// <summary>
        /// Focused group's display name, used only in the Copy confirmation text.
        /// </summary>
        private string GetSourceGroup() {
            return this.gridView1.GetFocusedRowCellValue("GroupName").ToString();
        }

        private void ModulesPage_Load(object sender, EventArgs e) {
        }

        public override void LoadPage() {
            LoadGroups();
        }

        /// <summary>
        /// The stored splitter position is cast to int, so the registry value must hold an int.
        /// Both grids are detached from their bindings here.
        /// </summary>
        public override void InitUserInterface() {
            object splitterPos = AdministrationPage.RegistryUtility.ReadRegistryValue("ModulePermissionsSplitterPosition");
            if (splitterPos != null) splitMain.SplitterPosition = (int)splitterPos;
            this.grdPermissions.DataSource = null;
            this.grdGroups.DataSource = null;
        }

        /// <summary>
        /// Reattaches each grid only if it is still detached, so a second call leaves existing
        /// bindings alone.
        /// </summary>
        public override void EndInitUserInterface() {
            if (this.grdGroups.DataSource == null)
                this.grdGroups.DataSource = this.bindingGroups;
            if (this.grdPermissions.DataSource == null)
                this.grdPermissions.DataSource = this.bindingPermissions;
        }

        private void lstModules_DoubleClick(object sender, EventArgs e) {

        }

        /// <summary>
        /// Only "Open" and "New" are handled; any other action is ignored.
        /// </summary>
        private void modulesToolbar_ButtonClick(string Action) {
            switch (Action) {
                case "Open":
                    lstModules_DoubleClick(null, null);
                    break;
                case "New":
                    OnNewModule();
                    break;
            }
        }

        /// <summary>
        /// Any exception from building the dialog is reported through ErrorForm instead of
        /// propagating.
        /// </summary>
        private void OnNewModule() {
            try {
                new NewModuleDialog(this.AdministrationInterface.Connection);
            } catch (Exception ex) {
                ErrorForm.DumpException(null, "Cannot create new module", ex);
            }
        }

        /// <summary>
        /// Rebuilds Groups from scratch, taking FileAs as the display name and ItemID as the key. A
        /// null or empty result leaves the table empty.
        /// </summary>
        private void LoadGroups() {
            this.modulesDataSet.Groups.Clear();
            OutlookItem[] items = this.AdministrationInterface.Connection.GetGroups();
            if (items != null && items.Length > 0) {
                foreach (OutlookItem item in items) {
                    this.modulesDataSet.Groups.AddGroupsRow(item["FileAs"].ToString(), item.ItemID);
                }
            }
        }

        /// <summary>
        /// Builds the group's permission rows in two passes. Example: module type 5 first gets a
        /// row with NONE in all four columns. A stored item for this group with ObjectTypeID 5 and
        /// View=OWN then replaces all four values with the stored ones. Any exception is reported,
        /// leaving whatever rows were added so far.
        /// </summary>
        private void LoadModules(string groupID) {
            try {
                this.modulesDataSet.ModulePermissions.Clear();
                OutlookItem[] items = this.AdministrationInterface.Connection.GetModulePermissions(groupID);
                DataSet dtmodules = this.AdministrationInterface.Connection.GetModules();

                // Without an IsModule column no rows are added, so no stored permission can find a
                // row to update.
                if (dtmodules != null && dtmodules.Tables.Count > 0 && dtmodules.Tables[0].Columns.Contains("IsModule")) {
                    DataRow[] rows = dtmodules.Tables[0].Select("IsModule=1");
                    if (rows != null && rows.Length > 0) {
                        foreach (DataRow module in rows) {
                            // A module without a folder name aborts the whole load through the
                            // catch below.
                            if (module.IsNull("FolderName")) throw new Exception("Invalid module folder name");
                            this.modulesDataSet.ModulePermissions.AddModulePermissionsRow(groupID,
                                Int32.Parse(module["ObjectTypeID"].ToString()),
                                module["FolderName"].ToString(),
                                "NONE", "NONE", "NONE", "NONE");
                        }
                    }
                }

                DataRow[] foundRows;
                // Each stored item is matched by group and object type; apostrophes are doubled so
                // the id cannot break the filter expression. Items whose type is not a listed
                // module are dropped.
                foreach (OutlookItem item in items) {
                    foundRows = this.modulesDataSet.ModulePermissions.Select(String.Format("GroupID='{0}' And ObjectTypeID={1}", Convert.ToString(item["GroupGUID"]).Replace("'", "''"), item["ObjectTypeID"]));
                    if (foundRows != null && foundRows.Length > 0) {
                        // Only the first matching row is updated.
                        foundRows[0]["View"] = item["View"];
                        foundRows[0]["Edit"] = item["Edit"];
                        foundRows[0]["Delete"] = item["Delete"];
                        foundRows[0]["Create"] = item["Create"];
                    }
                }
            } catch (Exception ex) {
                ErrorForm.DumpException(null, "Cannot load modules list from the webservice", ex);
            }
        }

        /// <summary>
        /// Sets Enabled to false on the Open button.
        /// </summary>
        private void EnableToolbarButtons() {
            bool enabled = false;
            foreach (ToolBarButton button in new ToolBarButton[] {
                this.modulesToolbar.tbntOpen
                }) button.Enabled = enabled;
        }

        /// <summary>
        /// With no focused group the permissions table is cleared. Otherwise the rows are reloaded,
        /// the caption names the group, and the permissions grid moves to its first row.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
            if (this.gridView1.GetFocusedRowCellValue("ItemID") == null) { this.modulesDataSet.ModulePermissions.Clear(); return; }
            LoadModules(this.gridView1.GetFocusedRowCellValue("ItemID").ToString());
            this.AdministrationInterface.ApplicationCaption = String.Format("{0} - Module permissions ({1})",
                AdministrationPage.AdministrationPage.APPLICATION_TITLE, this.gridView1.GetFocusedRowCellValue("GroupName"));
            this.gridView2.MoveFirst();
        }

        /// <summary>
        /// Runs while a cell is being edited and saves e.Value under the column's field name right
        /// away. An existing item gets its version bumped (null becomes 1, 3 becomes 4), the
        /// current change time, and FileAs in the form "GroupName: Folder". A missing item is built
        /// with defaults and gets only the edited field and FileAs.
        /// </summary>
        private void gridView2_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e) {
            String groupID = this.gridView2.GetFocusedRowCellValue("GroupID").ToString();
            // The cast requires the ObjectTypeID cell to hold a boxed int.
            int objectTypeID = (int)this.gridView2.GetFocusedRowCellValue("ObjectTypeID");
            OutlookItem item = this.AdministrationInterface.Connection.GetModulePermission(groupID, objectTypeID);
            if (item != null) {
                item[e.Column.FieldName] = e.Value;
                if (item["ItemVersion"] == null) item["ItemVersion"] = 1;
                else item["ItemVersion"] = ((int)item["ItemVersion"] + 1);
                item["ItemChanged"] = DateTime.Now;
                item["FileAs"] = String.Format("{0}: {1}",
                    this.gridView1.GetFocusedRowCellValue("GroupName"),
                    this.gridView2.GetFocusedRowCellValue("Folder"));

                this.AdministrationInterface.Connection.SaveModulePermission(item);
            } else {
                // create new item
                OutlookItem newItem = CreateNewPermissionItem(groupID, objectTypeID);
                if (newItem != null) {
                    newItem[e.Column.FieldName] = e.Value;
                    newItem["FileAs"] = String.Format("{0}: {1}",
                        this.gridView1.GetFocusedRowCellValue("GroupName"),
                        this.gridView2.GetFocusedRowCellValue("Folder"));

                    this.AdministrationInterface.Connection.SaveModulePermission(newItem);
                }
            }
        }

        /// <summary>
        /// Builds an unsaved item at version 1 with all four levels NONE, owned, created and
        /// modified by the connected user. Callers set the fields they need and then save it.
        /// </summary>
        private OutlookItem CreateNewPermissionItem(String groupID, int objectTypeID) {
            String userID = this.AdministrationInterface.Connection.UserItem.ItemID;
            OutlookItem newItem = new OutlookItem();
            newItem.ParentID = "ModulePermissions";
            newItem["ItemVersion"] = 1;
            newItem["OwnerGUID"] = userID;
            newItem["CreatedByGUID"] = userID;
            newItem["ModifiedByGUID"] = userID;
            newItem["ItemCreated"] = DateTime.Now;
            newItem["ItemChanged"] = DateTime.Now;
            newItem["GroupGUID"] = groupID;
            newItem["ObjectTypeID"] = objectTypeID;
            newItem["View"] = "NONE";
            newItem["Edit"] = "NONE";
            newItem["Create"] = "NONE";
            newItem["Delete"] = "NONE";
            return newItem;
        }

        /// <summary>
        /// Stores the position that InitUserInterface reads back.
        /// </summary>
        private void splitMain_SplitterMoved(object sender, EventArgs e) {
            AdministrationPage.RegistryUtility.CreateRegistryValue("ModulePermissionsSplitterPosition", this.splitMain.SplitterPosition);
        }

        /// <summary>
        /// Returns false with a message when either id is empty. Otherwise every stored permission
        /// of the target group is deleted before the source group's permissions are written. An
        /// exception midway is reported and returns false, and the target keeps only the items
        /// saved so far.
        /// </summary>
        private bool CopyPermissions(String sourceGroupID, String targetGroupID) {
            if (String.IsNullOrEmpty(sourceGroupID)) {
                MessageBox.Show("Source group is not selected", AdministrationPage.AdministrationPage.APPLICATION_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (String.IsNullOrEmpty(targetGroupID)) {
                MessageBox.Show("Target group is not selected", AdministrationPage.AdministrationPage.APPLICATION_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            try {
                List<String> IDs = new List<string>();
                OutlookItem[] sourcePermissions = this.AdministrationInterface.Connection.GetModulePermissions(sourceGroupID);
                OutlookItem[] targetPermissions = this.AdministrationInterface.Connection.GetModulePermissions(targetGroupID);
                if (targetPermissions != null && targetPermissions.Length > 0) {
                    foreach (OutlookItem item in targetPermissions) {
                        IDs.Add(item.ItemID);
                    }
                    // Deletion happens before any copy, so the target ends up with exactly the
                    // source's module types.
                    this.AdministrationInterface.Connection.DeleteModulePermissions(IDs.ToArray());
                }
                if (sourcePermissions != null && sourcePermissions.Length > 0) {
                    OutlookItem targetItem;
                    foreach (OutlookItem item in sourcePermissions) {
                        // Looks up the target's item for this module type and builds a new one
                        // when none is returned.
                        targetItem = this.AdministrationInterface.Connection.GetModulePermission(targetGroupID, Int32.Parse(item["ObjectTypeID"].ToString()));
                        if (targetItem == null)
                            targetItem = CreateNewPermissionItem(targetGroupID, Int32.Parse(item["ObjectTypeID"].ToString()));

                        if (targetItem != null) {
                            targetItem["View"] = item["View"];
                            targetItem["Edit"] = item["Edit"];
                            targetItem["Delete"] = item["Delete"];
                            targetItem["Create"] = item["Create"];
                            this.AdministrationInterface.Connection.SaveModulePermission(targetItem);
                        }
                    }
                }

                // Reloads the source group, which is the focused group in the grid.
                this.LoadModules(sourceGroupID);

                return true;
            } catch (Exception e) {
                ErrorForm.DumpException(null, "Cannot copy module permissions", e);
            }

            return false;
        }
    }
}
