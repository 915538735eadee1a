/*
 * Lets an administrator upload a new report or edit an existing one. The constructor takes the
 * item store and an optional existing report; the Load handler fills categories, modules and the
 * group checklist; OK or Enter runs SaveChanges, which calls SaveReport. SaveReport checks the
 * fields, tests the name against existing Reports items, reads and parses the chosen definition
 * file, writes the item, and then syncs Groups relations to the checked rows. The reportItem field
 * is shared state: null means create mode, a value means edit mode, which changes validation, the
 * fields written and how the file picker behaves.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Administration.AdministrationPage;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Administration.Pages.ReportsPage.Controls;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.ReportsPage
{
    /// <summary>
    /// Summary description for NewReportDialog.
    /// </summary>
    public class NewReportDialog : BaseForm
    {
        /// <summary>
        /// Item store from the administration interface, used for all lookups, searches and saves.
        /// </summary>
        private readonly jalsaRenWSManagementStore connection;
        /// <summary>
        /// Links Reports items to Groups items; LoadGroups reads it and SaveReport creates and
        /// deletes relations through it.
        /// </summary>
        private readonly ItemRelations itemRelations;
        /// <summary>
        /// Report being edited, or null when a new report is being created.
        /// </summary>
        private OutlookItem reportItem;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabControlMain;
        private jalsaRen.Core.GUI.Common.Lang.LangTabPage pageGeneral;
        private jalsaRen.Core.GUI.Common.Lang.LangTabPage pagePreview;
        private jalsaRen.Core.GUI.Common.Lang.LangButton btnOK;
        private jalsaRen.Core.GUI.Common.Lang.LangButton btnCancel;
        private DevExpress.XtraEditors.ButtonEdit txtFilePath;
        private DevExpress.XtraEditors.TextEdit txtDescription;
        private DevExpress.XtraEditors.TextEdit txtName;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblFilePath;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblDescription;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblName;
        private DevExpress.XtraGrid.GridControl grdGroups;
        private DevExpress.XtraGrid.Columns.GridColumn colChecked;
        private DevExpress.XtraGrid.Columns.GridColumn colItemID;
        private jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView gridView1;
        private System.Windows.Forms.BindingSource bindingGroups;
        private DevExpress.XtraGrid.Columns.GridColumn colGroupName;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblCategory;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblSelectGroup;
        private DevExpress.XtraEditors.ComboBoxEdit cmbCategories;
        private ReportsDataset reportsDataset1;
        private jalsaRen.Core.Administration.Pages.ReportsPage.Controls.FolderNamesCheckedComboBox cmbFolderNames;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblFolderName;

        /// <summary>
        /// Builds the controls; the public constructor chains here so every control exists before
        /// the fields are assigned.
        /// </summary>
        private NewReportDialog()
        {
            InitializeComponent();
        }

        public NewReportDialog(IAdministrationInterface administrationInterface, OutlookItem reportItem = null)
            : this()
        {
            if (administrationInterface == null) { throw new ArgumentNullException("administrationInterface"); }
            // Precondition: an existing item must belong to the Reports folder, otherwise an
            // InvalidOperationException is thrown before any state is set.
            if (reportItem != null && reportItem.FolderName != "Reports" ) { throw new InvalidOperationException("FolderName value of reportItem has to be 'Users'"); }

            Icon = administrationInterface.GetCurrentModuleIcon();

            connection = administrationInterface.ItemStore;
            itemRelations = new ItemRelations(connection, "Reports", "Groups");
            this.reportItem = reportItem;
        }


        /// <summary>
        /// Opens a file picker from a click on the path box, which is the only way to fill the path
        /// because the box's text editor is hidden.
        /// </summary>
        private void buttonEdit1_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = this.GetResourceString("ReportsFilter");

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // In edit mode the chosen file name, without extension and ignoring case, must
                    // equal the stored Name. For example, stored "Sales" accepts "SALES.xml" but
                    // rejects "Sales2.xml". This matters because SaveReport never rewrites Name
                    // for an existing item.
                    if (reportItem != null && reportItem["Name"] != null && string.Compare(Path.GetFileNameWithoutExtension(ofd.FileName), reportItem["Name"].ToString(), ignoreCase: true) != 0)
                    {
                        MessageBoxHelper.Show(this.GetResourceString("WarnReportsDoesNotMatch"), this);
                        return;
                    }

                    this.txtFilePath.Text = ofd.FileName;

                    // The display name is prefilled from the file name only in create mode; in
                    // edit mode it keeps the loaded value.
                    if (reportItem == null)
                    {
                        this.txtName.Text = Path.GetFileNameWithoutExtension(ofd.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one Groups row for each permission group, checked when the report being edited
        /// already has a relation to that group; in create mode every row starts unchecked.
        /// </summary>
        private void LoadGroups()
        {
            var groupItems = connection.GetModulePermissionsGroups();
            if (groupItems != null && groupItems.Length > 0)
            {
                foreach (var item in groupItems)
                {
                    bool isSelected = false;
                    if (reportItem != null)
                    {
                        // vyberieme len povolene relacie, kontroluj ked je to tam
                        isSelected = this.itemRelations.IsRelation(item.ItemGuid, reportItem.ItemGuid);
                    }

                    reportsDataset1.Groups.AddGroupsRow(item.ItemGuid, item.GetString("FileAs"), isSelected);
                }

                // Focuses the first visible row, which the grid sorts by group name.
                gridView1.MoveFirst();
            }
        }

        private void NewReportDialog_Load(object sender, EventArgs e)
        {
            // The module list must be initialised from the store before LoadFromData can mark an
            // item's modules.
            cmbFolderNames.Initialize(connection);

            jalsaRen.Core.Data.EnumerationsManager enumMgr = new jalsaRen.Core.Data.EnumerationsManager(this.connection, true, null);
            var categories = enumMgr.LoadEnumeration("ReportCategory", false, null, true);
            cmbCategories.Properties.Items.AddRange(categories);

            if (reportItem != null)
            {
                this.txtDescription.Text = reportItem["Description"] as string;
                this.txtName.Text = reportItem["FileAs"] as string;
                cmbFolderNames.LoadFromData(this.reportItem);

                // Selects the category whose enumeration GUID matches the stored Category; if none
                // matches, nothing is selected and SaveReport will ask for a category.
                if (this.cmbCategories.Properties.Items.Count > 0)
                {
                    foreach (EnumValueItem item in this.cmbCategories.Properties.Items)
                    {
                        var itemGuid = item.ItemGuid;
                        var rpCategory = this.reportItem.GetGuid("Category");
                        if (itemGuid == rpCategory)
                        {
                            this.cmbCategories.SelectedItem = item;
                            break;
                        }
                    }
                }
            }

            this.LoadGroups();
        }

        /// <summary>
        /// Space toggles Checked on every selected row; each row flips on its own, so a mixed
        /// selection stays mixed.
        /// </summary>
        private void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                List<int> selectedRows = new List<int>(this.gridView1.GetSelectedRows());
                List<int> rows = new List<int>();
                if (selectedRows.Count > 0)
                {
                    foreach (int rowIndex in selectedRows)
                    {
                        // The view is sorted and can be filtered, so view row handles differ from
                        // dataset positions. For example, groups added as B then A show A at
                        // handle 0 but at data source index 1, so handles are mapped first.
                        rows.Add(this.gridView1.GetDataSourceRowIndex(rowIndex));
                    }
                }
                if (this.gridView1.GetSelectedRows() != null && this.gridView1.GetSelectedRows().Length > 0)
                {
                    for (int i = 0; i < this.reportsDataset1.Groups.Rows.Count; i++)
                    {
                        if (rows.Contains(i))
                        {
                            this.reportsDataset1.Groups[i].Checked = !this.reportsDataset1.Groups[i].Checked;
                        }
                    }
                }
                // Refreshes the view so the changed Checked values show.
                this.gridView1.RefreshData();
            }
        }


        /// <summary>
        /// Returns true only when the item was saved. Each failed check shows a message and returns
        /// false, which leaves the dialog open.
        /// </summary>
        private bool SaveReport()
        {
            // validate
            if (this.txtName.Text.Length == 0)
            {
                MessageBoxHelper.Show(string.Format(this.GetResourceString("WarnFieldValueCannotBeEmpty"), this.lblName.Text), this);
                return false;
            }

            if (this.cmbCategories.SelectedItem == null)
            {
                MessageBoxHelper.Show(string.Format(this.GetResourceString("WarnFieldValueCannotBeEmpty"), this.lblCategory.Text), this);
                return false;
            }

            // A file is required only in create mode; an edit may keep its stored definition.
            if (this.txtFilePath.Text.Length == 0 && this.reportItem == null)
            {
                MessageBoxHelper.Show(string.Format(this.GetResourceString("WarnFieldValueCannotBeEmpty"), this.lblFilePath.Text), this);
                return false;
            }

            var reportFileName = GetReportFileName();
            // Looks up existing Reports items whose Name equals the chosen file name without its
            // extension.
            var reports = connection.SearchItems("Name = @Name", "Reports", new DbQueryParameter[] { new DbQueryParameter("@Name", reportFileName) }, null);

            if (this.reportItem == null)
            {
                // In create mode any existing report with this file name blocks the upload.
                if (reports != null && reports.Length > 0)
                {
                    MessageBoxHelper.Show(this.GetResourceString("WarnReportWasAlreadyUploaded"), this);
                    return false;
                }
            }
            else
            {
                if (reports != null && reports.Length > 0)
                {
                    foreach (var report in reports)
                    {
                        // In edit mode a save is blocked only by another item that has the same
                        // Name and also the same display name, compared case-sensitively.
                        if (report.ItemGuid != this.reportItem.ItemGuid &&
                            string.Compare(report["FileAs"] as string, this.txtName.Text) == 0)
                        {
                            MessageBoxHelper.Show(this.GetResourceString("WarnReportNameHasToBeUnique"), this);
                            return false;
                        }
                    }
                }
            }

            string reportDefinition = null;
            // The file is read only when a path was chosen; an edit without a new file skips this
            // and keeps its definition.
            if (!string.IsNullOrEmpty(this.txtFilePath.Text) && !TryGetReportDefinition(this.txtFilePath.Text, out reportDefinition))
            {
                MessageBoxHelper.Show(string.Format(this.GetResourceString("WarnReportDefinitionMissingInSelectedFile"), string.Join(", ", jalsaRen.Core.Xml.Reports.ReportData.SupportedVersions.Select(x => x.ToString()))), this);
                return false;
            }

            var userGuid = connection.UserItem.ItemGuid;
            OutlookItem item;

            if (this.reportItem == null)
            {
                item = new OutlookItem("Reports");
                ItemManager.SetCreatedItemCompulsoryFields(item, userGuid);

                item.SetString("Name", reportFileName);
                item.SetString("Definition", reportDefinition);
            }
            else
            {
                // For an existing item, Name is never rewritten, and Definition is replaced only
                // when a new file was read.
                item = this.reportItem;

                if (!string.IsNullOrEmpty(reportDefinition))
                {
                    item.SetString("Definition", reportDefinition);
                }
            }

            ItemManager.SetChangedItemCompulsoryFields(item, userGuid);

            item.SetString("FileAs", this.txtName.Text);
            item.SetGuid("Category", ((EnumValueItem)this.cmbCategories.SelectedItem).ItemGuid);
            // Data may be set to null when GetDataFromValues finds no module list.
            item.SetString("Data", this.GetDataFromValues());
            item.SetString("Description", this.txtDescription.Text);

            this.connection.SaveItem(item);

            // Runs after SaveItem, so relations are written only when the save did not throw. It
            // adds relations for checked rows that lack one and deletes them for unchecked rows
            // that have one; unchanged rows are left alone.
            for (int i = 0; i < this.reportsDataset1.Groups.Rows.Count; i++)
            {
                bool isRelation = this.itemRelations.IsRelation(this.reportsDataset1.Groups[i].ItemID, item.ItemGuid);
                if (this.reportsDataset1.Groups[i].Checked && !isRelation)
                {
                    this.itemRelations.CreateRelation(this.reportsDataset1.Groups[i].ItemID, item.ItemGuid, "GROUP", "Groups", "Reports");
                }
                if (!this.reportsDataset1.Groups[i].Checked && isRelation)
                {
                    this.itemRelations.DeleteRelation(this.reportsDataset1.Groups[i].ItemID, item.ItemGuid);
                }
            }

            return true;
        }

        /// <summary>
        /// Stores the checked modules under the key "Modules" as a key/value sequence, or returns
        /// null when the control gives no list.
        /// </summary>
        private string GetDataFromValues()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            var ms = cmbFolderNames.GetCheckedFolderNames();
            if (ms == null)
            {
                return null;
            }

            dict.Add("Modules", ms);

            KeyValueSequenceBuilder builder = new KeyValueSequenceBuilder();

            return builder.ComposeKeyValueSequence(dict, false);
        }

        /// <summary>
        /// Gives the file name without folder and extension, for example "C:\r\Sales.xml" becomes
        /// "Sales"; an empty path gives null.
        /// </summary>
        private string GetReportFileName()
        {
            var fileName = this.txtFilePath.Text;
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            return Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// Skusi nahrat report definition zo suboru na disku
        /// </summary>
        private bool TryGetReportDefinition(string fileName, out string reportDefinition)
        {
            // Returns false when the file does not exist, when ReportData.Load returns null, or
            // when reading throws. On a parse failure reportDefinition still holds the raw text,
            // but callers act only on a true result.
            reportDefinition = null;
            try
            {
                if (File.Exists(fileName))
                {
                    using (TextReader tr = new StreamReader(fileName))
                    {
                        reportDefinition = tr.ReadToEnd();
                        if (jalsaRen.Core.Xml.Reports.ReportData.Load(reportDefinition) == null)
                        {
                            return false;
                        }
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings and reported as false, so SaveReport shows its
                // supported-versions message instead of an exception.
                Logger.LogWarning($"Unable to load report definition from file '{fileName}'", ex);
                return false;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.SaveChanges();
        }

        /// <summary>
        /// Shows a wait cursor while saving and restores it in finally even if SaveReport throws.
        /// DialogResult is set to OK only on success, which closes a modal dialog.
        /// </summary>
        private void SaveChanges()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                if (SaveReport())
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Escape cancels the dialog, and Return runs the same save path as the OK button.
        /// </summary>
        private void NewReportDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (e.KeyCode == Keys.Return)
            {
                SaveChanges();
            }
        }

        /// <summary>
        /// Disposes the designer component container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod vytvoreny pomocou Win Forms Designera

        /// <summary>
        /// Designer layout. The grid reads the dataset's Groups table through bindingGroups, sorted
        /// by group name; the Preview page is hidden; and the Cancel button closes the dialog
        /// through its DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlMain = new DevExpress.XtraTab.XtraTabControl();
            this.pageGeneral = new jalsaRen.Core.GUI.Common.Lang.LangTabPage();
            this.lblFolderName = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.cmbFolderNames = new jalsaRen.Core.Administration.Pages.ReportsPage.Controls.FolderNamesCheckedComboBox();
            this.lblSelectGroup = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblCategory = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.cmbCategories = new DevExpress.XtraEditors.ComboBoxEdit();
            this.grdGroups = new DevExpress.XtraGrid.GridControl();
            this.bindingGroups = new System.Windows.Forms.BindingSource();
            this.reportsDataset1 = new ReportsDataset();
            this.gridView1 = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView();
            this.colChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGroupName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtFilePath = new DevExpress.XtraEditors.ButtonEdit();
            this.txtDescription = new DevExpress.XtraEditors.TextEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lblFilePath = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblDescription = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblName = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.pagePreview = new jalsaRen.Core.GUI.Common.Lang.LangTabPage();
            this.btnOK = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.btnCancel = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlMain)).BeginInit();
            this.tabControlMain.SuspendLayout();
            this.pageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFolderNames.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategories.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsDataset1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControlMain.Location = new System.Drawing.Point(0, 0);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedTabPage = this.pageGeneral;
            this.tabControlMain.Size = new System.Drawing.Size(557, 426);
            this.tabControlMain.TabIndex = 0;
            this.tabControlMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageGeneral,
            this.pagePreview});
            // 
            // pageGeneral
            // 
            this.pageGeneral.Controls.Add(this.lblFolderName);
            this.pageGeneral.Controls.Add(this.cmbFolderNames);
            this.pageGeneral.Controls.Add(this.lblSelectGroup);
            this.pageGeneral.Controls.Add(this.lblCategory);
            this.pageGeneral.Controls.Add(this.cmbCategories);
            this.pageGeneral.Controls.Add(this.grdGroups);
            this.pageGeneral.Controls.Add(this.txtFilePath);
            this.pageGeneral.Controls.Add(this.txtDescription);
            this.pageGeneral.Controls.Add(this.txtName);
            this.pageGeneral.Controls.Add(this.lblFilePath);
            this.pageGeneral.Controls.Add(this.lblDescription);
            this.pageGeneral.Controls.Add(this.lblName);
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.Size = new System.Drawing.Size(551, 398);
            this.pageGeneral.Text = "General";
            this.pageGeneral.Translate = "General";
            // 
            // lblFolderName
            // 
            this.lblFolderName.Location = new System.Drawing.Point(10, 93);
            this.lblFolderName.Name = "lblFolderName";
            this.lblFolderName.Size = new System.Drawing.Size(39, 13);
            this.lblFolderName.TabIndex = 13;
            this.lblFolderName.Text = "Modules";
            this.lblFolderName.ToolTip = "Modules";
            this.lblFolderName.Translate = "Modules";
            // 
            // cmbFolderNames
            // 
            this.cmbFolderNames.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cmbFolderNames.Location = new System.Drawing.Point(100, 90);
            this.cmbFolderNames.Name = "cmbFolderNames";
            this.cmbFolderNames.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbFolderNames.Properties.DisplayMember = "DisplayName";
            this.cmbFolderNames.Properties.ValueMember = "FolderName";
            this.cmbFolderNames.Size = new System.Drawing.Size(440, 20);
            this.cmbFolderNames.TabIndex = 12;
            // 
            // lblSelectGroup
            // 
            this.lblSelectGroup.Location = new System.Drawing.Point(10, 152);
            this.lblSelectGroup.Name = "lblSelectGroup";
            this.lblSelectGroup.Size = new System.Drawing.Size(128, 13);
            this.lblSelectGroup.TabIndex = 11;
            this.lblSelectGroup.Text = "PleaseSelectGroupsPrompt";
            this.lblSelectGroup.ToolTip = "PleaseSelectGroupsPrompt";
            this.lblSelectGroup.Translate = "PleaseSelectGroupsPrompt";
            // 
            // lblCategory
            // 
            this.lblCategory.Location = new System.Drawing.Point(10, 67);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(45, 13);
            this.lblCategory.TabIndex = 10;
            this.lblCategory.Text = "Category";
            this.lblCategory.ToolTip = "Category";
            this.lblCategory.Translate = "Category";
            // 
            // cmbCategories
            // 
            this.cmbCategories.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cmbCategories.Location = new System.Drawing.Point(100, 64);
            this.cmbCategories.Name = "cmbCategories";
            this.cmbCategories.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbCategories.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.cmbCategories.Size = new System.Drawing.Size(440, 20);
            this.cmbCategories.TabIndex = 2;
            // 
            // grdGroups
            // 
            this.grdGroups.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.grdGroups.DataSource = this.bindingGroups;
            this.grdGroups.Location = new System.Drawing.Point(10, 171);
            this.grdGroups.MainView = this.gridView1;
            this.grdGroups.Name = "grdGroups";
            this.grdGroups.Size = new System.Drawing.Size(531, 217);
            this.grdGroups.TabIndex = 4;
            this.grdGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // bindingGroups
            // 
            this.bindingGroups.DataMember = "Groups";
            this.bindingGroups.DataSource = this.reportsDataset1;
            // 
            // reportsDataset1
            // 
            this.reportsDataset1.DataSetName = "ReportsDataset";
            this.reportsDataset1.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colChecked,
            this.colGroupName,
            this.colItemID});
            this.gridView1.GridControl = this.grdGroups;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsNavigation.UseTabKey = false;
            this.gridView1.OptionsSelection.InvertSelection = true;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowColumnHeaders = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            this.gridView1.Parent = this;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colGroupName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.KeyUp += new KeyEventHandler(this.gridView1_KeyUp);
            // 
            // colChecked
            // 
            this.colChecked.FieldName = "Checked";
            this.colChecked.Name = "colChecked";
            this.colChecked.Visible = true;
            this.colChecked.VisibleIndex = 0;
            this.colChecked.Width = 20;
            // 
            // colGroupName
            // 
            this.colGroupName.Caption = "GroupName";
            this.colGroupName.FieldName = "GroupName";
            this.colGroupName.Name = "colGroupName";
            this.colGroupName.OptionsColumn.AllowEdit = false;
            this.colGroupName.OptionsColumn.ReadOnly = true;
            this.colGroupName.Visible = true;
            this.colGroupName.VisibleIndex = 1;
            this.colGroupName.Width = 497;
            // 
            // colItemID
            // 
            this.colItemID.Caption = "ItemID";
            this.colItemID.FieldName = "ItemID";
            this.colItemID.Name = "colItemID";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtFilePath.Location = new System.Drawing.Point(100, 12);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtFilePath.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.txtFilePath.Size = new System.Drawing.Size(440, 20);
            this.txtFilePath.TabIndex = 0;
            this.txtFilePath.Click += new System.EventHandler(this.buttonEdit1_Click);
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(100, 116);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(440, 20);
            this.txtDescription.TabIndex = 3;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(100, 38);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(440, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblFilePath
            // 
            this.lblFilePath.Location = new System.Drawing.Point(10, 15);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(38, 13);
            this.lblFilePath.TabIndex = 8;
            this.lblFilePath.Text = "FilePath";
            this.lblFilePath.ToolTip = "FilePath";
            this.lblFilePath.Translate = "FilePath";
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(10, 119);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(53, 13);
            this.lblDescription.TabIndex = 7;
            this.lblDescription.Text = "Description";
            this.lblDescription.ToolTip = "Description";
            this.lblDescription.Translate = "Description";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(10, 41);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(60, 13);
            this.lblName.TabIndex = 6;
            this.lblName.Text = "ReportName";
            this.lblName.ToolTip = "ReportName";
            this.lblName.Translate = "ReportName";
            // 
            // pagePreview
            // 
            this.pagePreview.Name = "pagePreview";
            this.pagePreview.PageVisible = false;
            this.pagePreview.Size = new System.Drawing.Size(551, 398);
            this.pagePreview.Text = "Preview";
            this.pagePreview.Translate = "Preview";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnOK.Location = new System.Drawing.Point(387, 432);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Translate = "Ok";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(468, 432);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translate = "Cancel";
            // 
            // NewReportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 467);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControlMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewReportDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ReportDetailDialogTitle";
            this.Translate = "ReportDetailDialogTitle";
            this.Load += new System.EventHandler(this.NewReportDialog_Load);
            this.KeyDown += new KeyEventHandler(this.NewReportDialog_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlMain)).EndInit();
            this.tabControlMain.ResumeLayout(false);
            this.pageGeneral.ResumeLayout(false);
            this.pageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFolderNames.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategories.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsDataset1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
