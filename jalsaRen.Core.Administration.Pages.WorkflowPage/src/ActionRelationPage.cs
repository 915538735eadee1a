/*
 * Edits a relation-check action held in DataStore.Action: a relation type, a related table, an
 * empty message and a list of field/value conditions. Load copies the action into the editors and
 * into a two-column DataTable bound to the grid. Add, Edit (button or row double-click) and Delete
 * change that table through a modal condition page. Save writes the editors back and turns the
 * table into the RelatedConditions string through KeyValueSequenceBuilder. The DataTable is the
 * state that the grid, the dialogs and Save all share.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Administration.AdministrationPage;
using System.Collections.Generic;

using Action = jalsaRen.Core.Xml.Actions.Action;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    public class ActionRelationPage : WizardPage
    {
        /// <summary>
        /// Column names of the conditions table; they must match the FieldName of colField and
        /// colFieldValue in InitializeComponent, or the grid shows empty columns.
        /// </summary>
        private const string Field = "Field";
        private const string FieldValue = "FieldValue";

        /// <summary>
        /// Doubled braces are escapes, so field "Status" and value "Open" format to
        /// "{Status=Open}", a one-pair sequence that LoadConditions can parse.
        /// </summary>
        private const string KeyValueFormat = "{{{0}={1}}}";

        private DevExpress.XtraEditors.TextEdit txtType;
        private DevExpress.XtraEditors.TextEdit txtTable;
        private DevExpress.XtraEditors.MemoEdit txtEmptyMessage;
        private GUI.Common.Lang.LangButton btnDelete;
        private GUI.Common.Lang.LangButton btnEdit;
        private GUI.Common.Lang.LangButton btnAdd;
        private AdministrationPage.Controls.PageGridControl grdConditions;
        private AdministrationPage.Controls.PageGridView grvConditions;
        private DevExpress.XtraGrid.Columns.GridColumn colField;
        private DevExpress.XtraGrid.Columns.GridColumn colFieldValue;
        private DevExpress.XtraLayout.LayoutControl ActionRelationPageConvertedLayout;
        private GUI.Common.Lang.LangLayoutControlItem layoutControlItem7;
        private GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
        private GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
        private GUI.Common.Lang.LangLayoutControlItem licRelationType;
        private GUI.Common.Lang.LangLayoutControlItem licRelatedTableName;
        private GUI.Common.Lang.LangLayoutControlItem licEmptyMessage;
        private GUI.Common.Lang.LangLayoutControlItem licFieldsToBeChecked;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Created once, with its columns added in the constructor; Load only clears its rows, so
        /// the columns are never added twice.
        /// </summary>
        private readonly DataTable tblCoditions = new DataTable();

        public ActionRelationPage()
        {
            InitializeComponent();

            // The columns must exist before LoadConditions adds rows or a condition page receives
            // the table.
            this.InitConditionsTable();
        }

        private void InitConditionsTable()
        {
            this.tblCoditions.Columns.Add(new DataColumn(Field, typeof(string)));
            this.tblCoditions.Columns.Add(new DataColumn(FieldValue, typeof(string)));
        }

        #region implements WizardPage

        public override string HelpUrl => "https://kb.example/documentation/5-administration-application/5-11-workflow-diagrams/5-10-actions/checkpresenceofrelation-2013-action-description";

        public override string PageName => "ActionRelationPage";
        public override string HeaderText => this.GetResourceString("ActionCheckRelationHeaderText");

        public override string WizardTitleText => null;

        /// <summary>
        /// When RelatedField is set, that single pair is loaded and RelatedConditions is ignored.
        /// When Action is null, nothing is loaded and the grid keeps no DataSource.
        /// </summary>
        public override void Load()
        {
            if (this.DataStore.Action != null)
            {
                var action = this.DataStore.Action;

                if (!string.IsNullOrEmpty(action.RelatedField))
                {
                    string conditionsStr = string.Format(KeyValueFormat,
                                                            action.RelatedField,
                                                            action.RelatedFieldValue);
                    this.LoadConditions(conditionsStr);
                }
                else
                {
                    this.LoadConditions(action.RelatedConditions);
                }

                this.txtType.Text = action.RelationType;
                this.txtTable.Text = action.RelatedTable;
                this.txtEmptyMessage.Text = action.EmptyMessage;
            }

            this.txtType.Focus();
        }

        public override bool ValidationHasOwnErrorMessage => true;

        /// <summary>
        /// Only the table name and the empty message are required; the type and the condition list
        /// may be empty. A value of only spaces passes the length check. The warning names the
        /// field by its layout caption with colons removed.
        /// </summary>
        public override bool Validate()
        {
            if (this.txtTable.Text.Length < 1)
            {
                MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnIncorrectDataInField"), this.licRelatedTableName.Text.Replace(":", "")), this);
                this.txtTable.Focus();
                return false;
            }

            if (this.txtEmptyMessage.Text.Length < 1)
            {
                MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnIncorrectDataInField"), this.licEmptyMessage.Text.Replace(":", "")), this);
                this.txtEmptyMessage.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// RelatedField and RelatedFieldValue are cleared so that the next Load takes the
        /// RelatedConditions branch and reads the conditions written below. The type is trimmed,
        /// while the table and message are stored as typed.
        /// </summary>
        public override void Save()
        {
            if (this.DataStore.Action == null)
                return;

            var action = this.DataStore.Action;

            action.RelatedField = string.Empty;
            action.RelatedFieldValue = string.Empty;
            action.RelationType = this.txtType.Text.Trim();
            action.RelatedTable = this.txtTable.Text;
            action.EmptyMessage = this.txtEmptyMessage.Text;

            this.UpdateConditions(action);
        }

        public override string NextPage() => "ActionSummaryPage";
        #endregion

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (var page = new WizardConditionPage(this.tblCoditions))
            {
                // On any result other than OK the table is left unchanged; the using block
                // disposes the page on both paths.
                if (WizardForm.DisplayPageModal(page, this.GetResourceString("PromptEditFieldValueTitle"), this.WizardForm) != DialogResult.OK)
                    return;
                this.AddNewCondition(page.Field, page.FieldValue);
                this.grdConditions.RefreshDataSource();
            }
        }

        /// <summary>
        /// Handles both the Edit button and a grid row double-click. It writes into the selected
        /// row through its DataRowView, and does nothing when no row is selected.
        /// </summary>
        private void OnEditAction(object sender, EventArgs e)
        {
            var row = this.GetSelectedCondition();

            if (row == null)
                return;

            using (var page = new WizardConditionPage(this.tblCoditions))
            {
                page.Field = (string)row[Field];
                page.FieldValue = (string)row[FieldValue];

                if (WizardForm.DisplayPageModal(page, this.GetResourceString("PromptEditFieldValueTitle"), this.WizardForm) != DialogResult.OK)
                    return;

                row[Field] = page.Field;
                row[FieldValue] = page.FieldValue;

                this.grdConditions.RefreshDataSource();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The confirmation comes before the selection check, so the user is asked even when no
            // row is selected.
            if (MessageBoxHelper.Ask(this.GetResourceString("PromptRemoveSelectedConditions"), null, MessageBoxDefaultButton.Button1, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            var row = this.GetSelectedCondition();

            if (row == null)
                return;

            // Rows are added without AcceptChanges, so Delete removes them from Rows at once, and
            // UpdateConditions never meets a row in the deleted state.
            row.Delete();
            this.grdConditions.RefreshDataSource();
        }

        private void AddNewCondition(string field, string value)
        {
            var row = this.tblCoditions.NewRow();
            row[Field] = field;
            row[FieldValue] = value;

            this.tblCoditions.Rows.Add(row);
        }

        /// <summary>
        /// Clears and refills the shared table, then rebinds the grid. A null parse result leaves
        /// the table empty. The grid sorts by Field ascending, so the order of the dictionary does
        /// not change the display.
        /// </summary>
        private void LoadConditions(string conditionsStr)
        {
            this.tblCoditions.Clear();

            var sequenceBuilder = new KeyValueSequenceBuilder();
            IDictionary<string, string> conditions = sequenceBuilder.ParseKeyValueSequence(conditionsStr);

            if (conditions != null)
            {
                foreach (var key in conditions.Keys)
                {
                    this.AddNewCondition(key, conditions[key]);
                }
            }

            this.grdConditions.DataSource = this.tblCoditions;
        }


        /// <summary>
        /// Dictionary.Add throws ArgumentException when two rows share the same Field, so that Save
        /// fails instead of silently dropping one of the rows.
        /// </summary>
        private void UpdateConditions(Action action)
        {
            IDictionary<string, string> conditions = new Dictionary<string, string>();
            foreach (DataRow row in this.tblCoditions.Rows)
            {
                conditions.Add((string)row[Field], (string)row[FieldValue]);
            }

            var sequenceBuilder = new KeyValueSequenceBuilder();
            action.RelatedConditions = sequenceBuilder.ComposeKeyValueSequence(conditions, false);
        }

        /// <summary>
        /// Returns the first selected row, or null when there is no selection.
        /// </summary>
        private DataRowView GetSelectedCondition()
        {
            var indices = this.grvConditions.GetSelectedRows();

            if (indices == null || indices.Length == 0)
                return null;

            // The index comes from the view, so the row found follows the grid's sort order and
            // not the table's row order.
            return (DataRowView)this.grvConditions.GetRow(indices[0]);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both columns are read-only, so conditions change only through the Add and Edit dialogs.
        /// btnEdit.Click and grdConditions.RowDoubleClick share OnEditAction, and the view sorts by
        /// Field.
        /// </summary>
        private void InitializeComponent() {
            this.txtType = new DevExpress.XtraEditors.TextEdit();
            this.ActionRelationPageConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.grdConditions = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl();
            this.grvConditions = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView();
            this.colField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFieldValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtEmptyMessage = new DevExpress.XtraEditors.MemoEdit();
            this.txtTable = new DevExpress.XtraEditors.TextEdit();
            this.btnDelete = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.btnEdit = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.btnAdd = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.licFieldsToBeChecked = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.licEmptyMessage = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.licRelatedTableName = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.licRelationType = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.txtType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActionRelationPageConvertedLayout)).BeginInit();
            this.ActionRelationPageConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmptyMessage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licFieldsToBeChecked)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licEmptyMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licRelatedTableName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licRelationType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            this.SuspendLayout();
            // 
            // txtType
            // 
            this.txtType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtType.EditValue = "";
            this.txtType.Location = new System.Drawing.Point(101, 2);
            this.txtType.Name = "txtType";
            this.txtType.Size = new System.Drawing.Size(297, 20);
            this.txtType.StyleController = this.ActionRelationPageConvertedLayout;
            this.txtType.TabIndex = 0;
            // 
            // ActionRelationPageConvertedLayout
            // 
            this.ActionRelationPageConvertedLayout.Controls.Add(this.grdConditions);
            this.ActionRelationPageConvertedLayout.Controls.Add(this.txtEmptyMessage);
            this.ActionRelationPageConvertedLayout.Controls.Add(this.txtTable);
            this.ActionRelationPageConvertedLayout.Controls.Add(this.txtType);
            this.ActionRelationPageConvertedLayout.Controls.Add(this.btnDelete);
            this.ActionRelationPageConvertedLayout.Controls.Add(this.btnEdit);
            this.ActionRelationPageConvertedLayout.Controls.Add(this.btnAdd);
            this.ActionRelationPageConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ActionRelationPageConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.ActionRelationPageConvertedLayout.Name = "ActionRelationPageConvertedLayout";
            this.ActionRelationPageConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(787, 207, 250, 350);
            this.ActionRelationPageConvertedLayout.OptionsView.UseDefaultDragAndDropRendering = false;
            this.ActionRelationPageConvertedLayout.Root = this.layoutControlGroup1;
            this.ActionRelationPageConvertedLayout.Size = new System.Drawing.Size(484, 307);
            this.ActionRelationPageConvertedLayout.TabIndex = 7;
            // 
            // grdConditions
            // 
            this.grdConditions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdConditions.Location = new System.Drawing.Point(101, 105);
            this.grdConditions.MainView = this.grvConditions;
            this.grdConditions.Name = "grdConditions";
            this.grdConditions.Size = new System.Drawing.Size(297, 200);
            this.grdConditions.TabIndex = 3;
            this.grdConditions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvConditions});
            this.grdConditions.RowDoubleClick += new System.EventHandler(this.OnEditAction);
            // 
            // grvConditions
            // 
            this.grvConditions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colField,
            this.colFieldValue});
            this.grvConditions.GridControl = this.grdConditions;
            this.grvConditions.Name = "grvConditions";
            this.grvConditions.OptionsView.ShowGroupPanel = false;
            this.grvConditions.OptionsView.ShowIndicator = false;
            this.grvConditions.Parent = this;
            this.grvConditions.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colField, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colField
            // 
            this.colField.Caption = "Field";
            this.colField.FieldName = "Field";
            this.colField.Name = "colField";
            this.colField.OptionsColumn.AllowEdit = false;
            this.colField.Visible = true;
            this.colField.VisibleIndex = 0;
            // 
            // colFieldValue
            // 
            this.colFieldValue.Caption = "Value";
            this.colFieldValue.FieldName = "FieldValue";
            this.colFieldValue.Name = "colFieldValue";
            this.colFieldValue.OptionsColumn.AllowEdit = false;
            this.colFieldValue.Visible = true;
            this.colFieldValue.VisibleIndex = 1;
            // 
            // txtEmptyMessage
            // 
            this.txtEmptyMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtEmptyMessage.Location = new System.Drawing.Point(101, 50);
            this.txtEmptyMessage.Name = "txtEmptyMessage";
            this.txtEmptyMessage.Size = new System.Drawing.Size(297, 51);
            this.txtEmptyMessage.StyleController = this.ActionRelationPageConvertedLayout;
            this.txtEmptyMessage.TabIndex = 2;
            // 
            // txtTable
            // 
            this.txtTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtTable.EditValue = "";
            this.txtTable.Location = new System.Drawing.Point(101, 26);
            this.txtTable.Name = "txtTable";
            this.txtTable.Size = new System.Drawing.Size(297, 20);
            this.txtTable.StyleController = this.ActionRelationPageConvertedLayout;
            this.txtTable.TabIndex = 1;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(402, 159);
            this.btnDelete.MinimumSize = new System.Drawing.Size(0, 23);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(80, 23);
            this.btnDelete.StyleController = this.ActionRelationPageConvertedLayout;
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Translate = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Location = new System.Drawing.Point(402, 132);
            this.btnEdit.MinimumSize = new System.Drawing.Size(0, 23);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(80, 23);
            this.btnEdit.StyleController = this.ActionRelationPageConvertedLayout;
            this.btnEdit.TabIndex = 5;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Translate = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.OnEditAction);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(402, 105);
            this.btnAdd.MinimumSize = new System.Drawing.Size(0, 23);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(80, 23);
            this.btnAdd.StyleController = this.ActionRelationPageConvertedLayout;
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "Add";
            this.btnAdd.Translate = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.licFieldsToBeChecked,
            this.licEmptyMessage,
            this.licRelatedTableName,
            this.licRelationType,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.layoutControlItem5,
            this.layoutControlItem7,
            this.layoutControlItem6});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(484, 307);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // licFieldsToBeChecked
            // 
            this.licFieldsToBeChecked.AppearanceItemCaption.Options.UseTextOptions = true;
            this.licFieldsToBeChecked.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.licFieldsToBeChecked.Control = this.grdConditions;
            this.licFieldsToBeChecked.Location = new System.Drawing.Point(0, 103);
            this.licFieldsToBeChecked.Name = "grdConditionsitem";
            this.licFieldsToBeChecked.Size = new System.Drawing.Size(400, 204);
            this.licFieldsToBeChecked.Text = "FieldsToBeChecked";
            this.licFieldsToBeChecked.TextLocation = DevExpress.Utils.Locations.Left;
            this.licFieldsToBeChecked.TextSize = new System.Drawing.Size(96, 13);
            this.licFieldsToBeChecked.Translate = "FieldsToBeChecked";
            // 
            // licEmptyMessage
            // 
            this.licEmptyMessage.AppearanceItemCaption.Options.UseTextOptions = true;
            this.licEmptyMessage.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.licEmptyMessage.Control = this.txtEmptyMessage;
            this.licEmptyMessage.Location = new System.Drawing.Point(0, 48);
            this.licEmptyMessage.Name = "txtEmptyMessageitem";
            this.licEmptyMessage.Size = new System.Drawing.Size(400, 55);
            this.licEmptyMessage.Text = "Empty Message";
            this.licEmptyMessage.TextLocation = DevExpress.Utils.Locations.Left;
            this.licEmptyMessage.TextSize = new System.Drawing.Size(96, 13);
            this.licEmptyMessage.Translate = "EmptyMessageField";
            // 
            // licRelatedTableName
            // 
            this.licRelatedTableName.Control = this.txtTable;
            this.licRelatedTableName.Location = new System.Drawing.Point(0, 24);
            this.licRelatedTableName.Name = "txtTableitem";
            this.licRelatedTableName.Size = new System.Drawing.Size(400, 24);
            this.licRelatedTableName.Text = "Related Table Name";
            this.licRelatedTableName.TextLocation = DevExpress.Utils.Locations.Left;
            this.licRelatedTableName.TextSize = new System.Drawing.Size(96, 13);
            this.licRelatedTableName.Translate = "RelatedTableNameField";
            // 
            // licRelationType
            // 
            this.licRelationType.Control = this.txtType;
            this.licRelationType.Location = new System.Drawing.Point(0, 0);
            this.licRelationType.Name = "txtTypeitem";
            this.licRelationType.Size = new System.Drawing.Size(400, 24);
            this.licRelationType.Text = "Relation Type";
            this.licRelationType.TextLocation = DevExpress.Utils.Locations.Left;
            this.licRelationType.TextSize = new System.Drawing.Size(96, 13);
            this.licRelationType.Translate = "RelationTypeField";
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(400, 184);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(84, 123);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(400, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(84, 103);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnDelete;
            this.layoutControlItem5.Location = new System.Drawing.Point(400, 157);
            this.layoutControlItem5.Name = "btnDeleteitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(84, 27);
            this.layoutControlItem5.Text = "btnDeleteitem";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.btnAdd;
            this.layoutControlItem7.Location = new System.Drawing.Point(400, 103);
            this.layoutControlItem7.Name = "btnAdditem";
            this.layoutControlItem7.Size = new System.Drawing.Size(84, 27);
            this.layoutControlItem7.Text = "btnAdditem";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.btnEdit;
            this.layoutControlItem6.Location = new System.Drawing.Point(400, 130);
            this.layoutControlItem6.Name = "btnEdititem";
            this.layoutControlItem6.Size = new System.Drawing.Size(84, 27);
            this.layoutControlItem6.Text = "btnEdititem";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // ActionRelationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ActionRelationPageConvertedLayout);
            this.Name = "ActionRelationPage";
            this.Size = new System.Drawing.Size(484, 307);
            ((System.ComponentModel.ISupportInitialize)(this.txtType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActionRelationPageConvertedLayout)).EndInit();
            this.ActionRelationPageConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmptyMessage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licFieldsToBeChecked)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licEmptyMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licRelatedTableName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licRelationType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
    }
}
