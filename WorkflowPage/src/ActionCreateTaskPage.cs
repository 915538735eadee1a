/*
 * Edits the task-creation settings of an Action held in the wizard's DataStore under the key
 * "Action". Load copies the action's fields into the editors and its relation commands into
 * tabRelations, which backs the relations grid. The Add, Edit and Delete buttons change that table
 * through a modal SQL command page, and Validate checks the text fields. Save writes everything
 * back, joins the relation commands into one sequence and stores the action again. NextPage always
 * leads to "ActionSummaryPage".
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;

using jalsaRen.Core;
using jalsaRen.Core.PluginManager;
using jalsaRen.Core.Xml.Actions;
using Wizard;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace WorkflowPage
{
	public class ActionCreateTaskPage : WizardPage
	{
		#region Specific control events

		/// <summary>
		/// Opens the SQL command page offering the ItemID, FolderName and RelationType column
		/// names, and adds the result as a new row unless an identical command exists. The
		/// comparison ignores case under the current culture, so "select 1" and "SELECT 1" count as
		/// duplicates.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			WizardSQLCommandPage page = new WizardSQLCommandPage();
			page.AddColumnName("ItemID");
			page.AddColumnName("FolderName");
			page.AddColumnName("RelationType");

			DialogResult result = WizardForm.DisplayPageModal(page, "Manage relation with an jalsaRen object", Parent);
			if(result == DialogResult.OK)
			{
				bool _exists = false;
				if (tabRelations.Rows.Count > 0)
				{
					foreach (DataRow row in tabRelations.Rows)
					{
						if (((string)row["Command"]).Equals(page.CommandText, StringComparison.CurrentCultureIgnoreCase))
						{
							_exists = true;
							break;
						}
					}
				}
				if(_exists)
				{
					MessageBox.Show("The command already exists.", "Relations");
				}
				else
				{
					// The ID column auto-increments, so only Command needs a value here.
					DataRow row = tabRelations.NewRow();
					row["Command"] = page.CommandText;
					tabRelations.Rows.Add(row);
					grdRelations.RefreshDataSource();
				}
			}
		}

		/// <summary>
		/// Acts only on the first selected row and overwrites its Command in place. Unlike Add, it
		/// does not check the edited text for duplicates.
		/// </summary>
		private void btnEdit_Click(object sender, EventArgs e)
		{
			int[] selectedRows = grvRelations.GetSelectedRows();
			if(selectedRows == null || selectedRows.Length == 0)
				return;

			DataRowView oldRelation = grvRelations.GetRow(selectedRows[0]) as DataRowView;

			WizardSQLCommandPage page = new WizardSQLCommandPage();
			page.CommandText = oldRelation != null ? (string) oldRelation["Command"] : "";
			page.AddColumnName("ItemID");
			page.AddColumnName("FolderName");
			page.AddColumnName("RelationType");

			DialogResult result = WizardForm.DisplayPageModal(page, "Manage relation with an jalsaRen object", Parent);
			if(result == DialogResult.OK)
			{
				oldRelation["Command"] = page.CommandText;
				grdRelations.RefreshDataSource();
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
            // The confirmation comes before the selection check, so it is shown even when no row
            // is selected.
            if (MessageBox.Show("Delete selected relation script?", "Relations", MessageBoxButtons.YesNo) == DialogResult.No)
				return;

			int[] selectedRows = grvRelations.GetSelectedRows();
			if(selectedRows == null || selectedRows.Length == 0)
				return;

			DataRowView relation = grvRelations.GetRow(selectedRows[0]) as DataRowView;
			relation.Delete();
			grdRelations.RefreshDataSource();
		}

		/// <summary>
		/// Unlike the relation editor, this page offers only ItemID and FolderName. The text box
		/// holds the command without the SQL prefix, and Save adds the prefix back.
		/// </summary>
		private void btnSuperiorItemEdit_Click(object sender, EventArgs e)
		{
			WizardSQLCommandPage page = new WizardSQLCommandPage();
			page.AddColumnName("ItemID");
			page.AddColumnName("FolderName");
			page.CommandText = txtSuperiorItem.Text;

			DialogResult result = WizardForm.DisplayPageModal(page, "Superior item", Parent);
			if(result == DialogResult.OK)
			{
				txtSuperiorItem.Text = page.CommandText;
			}
		}

		#endregion	// Specific control events

		private const string emailMask = "^[\\w_\\-.]*[\\w_\\-]@[\\w_\\-]+[.]+[a-zA-Z]{2,4}$";
		/// <summary>
		/// Accepts years 1000 to 3999, months 1 to 12 and days 1 to 31, each with an optional
		/// leading zero. Days are not checked per month, so "2021-02-31" matches.
		/// </summary>
		private const string dateMask = "^([123][0-9]{3})-(0?[1-9]|1[012])-(0?[1-9]|[12][0-9]|3[01])$";
        /// <summary>
        /// Values starting with this prefix are taken as SQL commands rather than literal values,
        /// so Validate skips the format checks for them.
        /// </summary>
        private readonly string SQL_COMMAND = ActionsInterface.SqlCommandPrefix;

		#region Constructors and destructors

		public ActionCreateTaskPage()
		{
			InitializeComponent();

			cmbPriority.EditValue = "Normal";
			// The columns must exist before Load or the Add button put rows into the table. IDs
			// start at 0 and rise by 1.
			tabRelations.Columns.Add(new DataColumn("ID", Type.GetType("System.Int32")));
			tabRelations.Columns.Add(new DataColumn("Command", Type.GetType("System.String")));
			tabRelations.Columns[0].AutoIncrementSeed = (long) 0;
			tabRelations.Columns[0].AutoIncrementStep = (long) 1;
			tabRelations.Columns[0].AutoIncrement = true;
		}

		#endregion	// Constructors and destructors

		#region Wizard page methods

		public override string PageName
		{
			get { return "ActionCreateTaskPage"; }
		}

		public override string HeaderText
		{
			get { return "Create an Outlook task and assign it to specified user"; }
		}

		public override string WizardTitleText
		{
			get { return null; }
		}

		/// <summary>
		/// Subject and From are required and must not equal the prefix alone. From must match
		/// emailMask unless it starts with the prefix. To and Due Date may be empty, but otherwise
		/// get the same email or date check. The first failing field gets focus and the method
		/// returns false.
		/// </summary>
		public override bool Validate()
		{
			if (txtSubject.Text.Length < 1  ||  txtSubject.Text.Trim().ToUpper() == SQL_COMMAND)
			{
				txtSubject.Focus();
				MessageBox.Show("Incorrect data in Subject field.", "Create task action");
				return false;
			}

			if (txtFrom.Text.Length < 1  ||  txtFrom.Text.Trim().ToUpper() == SQL_COMMAND)
			{
				txtFrom.Focus();
				MessageBox.Show("Incorrect data in From field.", "Create task action");
				return false;
			}

			Regex emailRegex = new Regex(emailMask);
			if (!txtFrom.Text.Trim().ToUpperInvariant().StartsWith(SQL_COMMAND)  &&  !emailRegex.IsMatch(txtFrom.Text.Trim()))
			{
				MessageBox.Show("Incorrect data in From field (valid email address required).", "Create task action");
				txtFrom.Focus();
				return false;
			}

			if (txtTo.Text.Trim().Length > 0  &&  !txtTo.Text.Trim().ToUpperInvariant().StartsWith(SQL_COMMAND)  &&  !emailRegex.IsMatch(txtTo.Text.Trim()))
			{
				txtTo.Focus();
				MessageBox.Show("Incorrect data in To field (valid email address required).", "Create task action");
				return false;
			}

			Regex dateRegex = new Regex(dateMask);
			if (txtDueDate.Text.Trim().Length > 0  &&  !txtDueDate.Text.Trim().ToUpperInvariant().StartsWith(SQL_COMMAND)  &&  !dateRegex.IsMatch(txtDueDate.Text.Trim()))
			{
				txtDueDate.Focus();
				MessageBox.Show("Incorrect data in Due Date field (valid date format string required).", "Create task action");
				return false;
			}

			return true;
		}

		public override void Init()
		{
		}

		/// <summary>
		/// Null fields become empty text, and Priority becomes "Normal". If parsing the relations
		/// returns null, the table keeps its current rows. The grid is bound only when an action is
		/// present.
		/// </summary>
		public override void Load()
		{
			if (DataStore.ContainsKey("Action"))
			{
				Action action = (Action) DataStore["Action"];
				txtSubject.Text = action.TaskSubject ?? "";
				txtFrom.Text = action.TaskFrom ?? "";
				txtTo.Text = action.TaskTo ?? "";
				txtDueDate.Text = action.TaskDueDate ?? "";
				// Replace removes every occurrence of the prefix, not just the leading one.
				txtSuperiorItem.Text = action.TaskSuperiorItem == null ? "" : action.TaskSuperiorItem.Replace(SQL_COMMAND, "");
				cmbPriority.Text = action.TaskPriority ?? "Normal";

				List<string> _commands = ActionsInterface.ParseCommandSequence(action.TaskRelations);
				if(_commands != null)
				{
					tabRelations.Clear();
					foreach(string _command in _commands)
					{
						DataRow _row = tabRelations.NewRow();
						_row["Command"] = _command;
						tabRelations.Rows.Add(_row);
					}
				}
				grdRelations.DataSource = tabRelations;
			}
			txtSubject.Focus();
		}

		/// <summary>
		/// Does nothing if the DataStore has no action.
		/// </summary>
		public override void Save()
		{
			if(!DataStore.ContainsKey("Action"))
				return;

			Action action = (Action) DataStore["Action"];
			action.TaskSubject = txtSubject.Text.Trim();
			action.TaskFrom = txtFrom.Text.Trim();
			// An empty To falls back to the From value.
			action.TaskTo = txtTo.Text.Trim().Length == 0 ? action.TaskFrom : txtTo.Text.Trim();
			action.TaskDueDate = txtDueDate.Text.Trim();
			action.TaskPriority = cmbPriority.Text;
			action.TaskSuperiorItem = txtSuperiorItem.Text.Trim().Length > 0 ? String.Format("{0}{1}", SQL_COMMAND, txtSuperiorItem.Text.Trim()) : "";

			List<string> _commands = new List<string>();
			// Commands are collected in table row order; the ascending sort on the grid affects
			// only the display.
			foreach(DataRow _row in tabRelations.Rows)
			{
				_commands.Add((string) _row["Command"]);
			}
			action.TaskRelations = ActionsInterface.ComposeCommandSequence(_commands);

			// The action is written back under the same key that Load reads.
			AddToStore("Action", action);
		}

		public override string NextPage()
		{
			return "ActionSummaryPage";
		}

		#endregion	// Wizard page methods

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Backing store for the relations grid, holding an ID column and a Command column that the
		/// constructor adds.
		/// </summary>
		private DataTable tabRelations = new DataTable();

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
            this.txtSubject = new DevExpress.XtraEditors.TextEdit();
            this.lblSubject = new DevExpress.XtraEditors.LabelControl();
            this.lblFrom = new DevExpress.XtraEditors.LabelControl();
            this.txtFrom = new DevExpress.XtraEditors.TextEdit();
            this.lblDueDate = new DevExpress.XtraEditors.LabelControl();
            this.lblPriority = new DevExpress.XtraEditors.LabelControl();
            this.lblSuperiorItem = new DevExpress.XtraEditors.LabelControl();
            this.lblRelations = new DevExpress.XtraEditors.LabelControl();
            this.lblTo = new DevExpress.XtraEditors.LabelControl();
            this.txtTo = new DevExpress.XtraEditors.TextEdit();
            this.txtDueDate = new DevExpress.XtraEditors.TextEdit();
            this.cmbPriority = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtSuperiorItem = new DevExpress.XtraEditors.TextEdit();
            this.grdRelations = new DevExpress.XtraGrid.GridControl();
            this.grvRelations = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCommand = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btnSuperiorItemEdit = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDueDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPriority.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSuperiorItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdRelations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvRelations)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(151, 21);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(236, 20);
            this.txtSubject.TabIndex = 1;
            // 
            // lblSubject
            // 
            this.lblSubject.Location = new System.Drawing.Point(23, 24);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(40, 13);
            this.lblSubject.TabIndex = 2;
            this.lblSubject.Text = "Subject:";
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(23, 50);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(28, 13);
            this.lblFrom.TabIndex = 4;
            this.lblFrom.Text = "From:";
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new System.Drawing.Point(152, 47);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(235, 20);
            this.txtFrom.TabIndex = 2;
            // 
            // lblDueDate
            // 
            this.lblDueDate.Location = new System.Drawing.Point(23, 103);
            this.lblDueDate.Name = "lblDueDate";
            this.lblDueDate.Size = new System.Drawing.Size(119, 13);
            this.lblDueDate.TabIndex = 6;
            this.lblDueDate.Text = "Due date (yyyy-mm-dd):";
            // 
            // lblPriority
            // 
            this.lblPriority.Location = new System.Drawing.Point(23, 130);
            this.lblPriority.Name = "lblPriority";
            this.lblPriority.Size = new System.Drawing.Size(38, 13);
            this.lblPriority.TabIndex = 7;
            this.lblPriority.Text = "Priority:";
            // 
            // lblSuperiorItem
            // 
            this.lblSuperiorItem.Location = new System.Drawing.Point(23, 157);
            this.lblSuperiorItem.Name = "lblSuperiorItem";
            this.lblSuperiorItem.Size = new System.Drawing.Size(67, 13);
            this.lblSuperiorItem.TabIndex = 8;
            this.lblSuperiorItem.Text = "Superior item:";
            // 
            // lblRelations
            // 
            this.lblRelations.Location = new System.Drawing.Point(23, 196);
            this.lblRelations.Name = "lblRelations";
            this.lblRelations.Size = new System.Drawing.Size(48, 13);
            this.lblRelations.TabIndex = 9;
            this.lblRelations.Text = "Relations:";
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(23, 77);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(16, 13);
            this.lblTo.TabIndex = 10;
            this.lblTo.Text = "To:";
            // 
            // txtTo
            // 
            this.txtTo.Location = new System.Drawing.Point(152, 73);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(235, 20);
            this.txtTo.TabIndex = 3;
            // 
            // txtDueDate
            // 
            this.txtDueDate.Location = new System.Drawing.Point(151, 99);
            this.txtDueDate.Name = "txtDueDate";
            this.txtDueDate.Size = new System.Drawing.Size(236, 20);
            this.txtDueDate.TabIndex = 4;
            // 
            // cmbPriority
            // 
            this.cmbPriority.EditValue = "Normal";
            this.cmbPriority.Location = new System.Drawing.Point(151, 127);
            this.cmbPriority.Name = "cmbPriority";
            this.cmbPriority.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbPriority.Properties.Items.AddRange(new object[] {
            "High",
            "Normal",
            "Low"});
            this.cmbPriority.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbPriority.Size = new System.Drawing.Size(236, 20);
            this.cmbPriority.TabIndex = 5;
            // 
            // txtSuperiorItem
            // 
            this.txtSuperiorItem.Location = new System.Drawing.Point(151, 154);
            this.txtSuperiorItem.Name = "txtSuperiorItem";
            this.txtSuperiorItem.Properties.ReadOnly = true;
            this.txtSuperiorItem.Size = new System.Drawing.Size(236, 20);
            this.txtSuperiorItem.TabIndex = 14;
            // 
            // grdRelations
            // 
            this.grdRelations.EmbeddedNavigator.Name = "";
            this.grdRelations.Location = new System.Drawing.Point(151, 196);
            this.grdRelations.MainView = this.grvRelations;
            this.grdRelations.Name = "grdRelations";
            this.grdRelations.Size = new System.Drawing.Size(235, 82);
            this.grdRelations.TabIndex = 15;
            this.grdRelations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvRelations});
            // 
            // grvRelations
            // 
            this.grvRelations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID,
            this.colCommand});
            this.grvRelations.GridControl = this.grdRelations;
            this.grvRelations.Name = "grvRelations";
            this.grvRelations.OptionsView.ShowGroupPanel = false;
            this.grvRelations.OptionsView.ShowIndicator = false;
            this.grvRelations.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colCommand, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colID
            // 
            this.colID.Caption = "ID";
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            // 
            // colCommand
            // 
            this.colCommand.Caption = "Command";
            this.colCommand.FieldName = "Command";
            this.colCommand.Name = "colCommand";
            this.colCommand.OptionsColumn.AllowEdit = false;
            this.colCommand.Visible = true;
            this.colCommand.VisibleIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(394, 196);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(73, 23);
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(394, 226);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(72, 23);
            this.btnEdit.TabIndex = 8;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(394, 255);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(72, 23);
            this.btnDelete.TabIndex = 9;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSuperiorItemEdit
            // 
            this.btnSuperiorItemEdit.Location = new System.Drawing.Point(394, 151);
            this.btnSuperiorItemEdit.Name = "btnSuperiorItemEdit";
            this.btnSuperiorItemEdit.Size = new System.Drawing.Size(73, 23);
            this.btnSuperiorItemEdit.TabIndex = 6;
            this.btnSuperiorItemEdit.Text = "Edit";
            this.btnSuperiorItemEdit.Click += new System.EventHandler(this.btnSuperiorItemEdit_Click);
            // 
            // ActionCreateTaskPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSuperiorItemEdit);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.grdRelations);
            this.Controls.Add(this.txtSuperiorItem);
            this.Controls.Add(this.cmbPriority);
            this.Controls.Add(this.txtDueDate);
            this.Controls.Add(this.txtTo);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lblRelations);
            this.Controls.Add(this.lblSuperiorItem);
            this.Controls.Add(this.lblPriority);
            this.Controls.Add(this.lblDueDate);
            this.Controls.Add(this.txtFrom);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.txtSubject);
            this.Controls.Add(this.lblSubject);
            this.Name = "ActionCreateTaskPage";
            this.Size = new System.Drawing.Size(576, 384);
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDueDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPriority.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSuperiorItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdRelations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvRelations)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion Component Designer generated code

        private DevExpress.XtraEditors.TextEdit txtSubject;
        private DevExpress.XtraEditors.LabelControl lblSubject;
        private DevExpress.XtraEditors.LabelControl lblFrom;
        private DevExpress.XtraEditors.TextEdit txtFrom;
        private DevExpress.XtraEditors.LabelControl lblDueDate;
        private DevExpress.XtraEditors.LabelControl lblPriority;
        private DevExpress.XtraEditors.LabelControl lblSuperiorItem;
        private DevExpress.XtraEditors.LabelControl lblRelations;
        private DevExpress.XtraEditors.LabelControl lblTo;
        private DevExpress.XtraEditors.TextEdit txtTo;
        private DevExpress.XtraEditors.TextEdit txtDueDate;
        private DevExpress.XtraEditors.ComboBoxEdit cmbPriority;
        /// <summary>
        /// Set read-only in InitializeComponent, so its text changes only through
        /// btnSuperiorItemEdit.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtSuperiorItem;
        private DevExpress.XtraGrid.GridControl grdRelations;
        private DevExpress.XtraGrid.Views.Grid.GridView grvRelations;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        /// <summary>
        /// Set not editable in InitializeComponent, so commands change only through the Add and
        /// Edit buttons.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colCommand;
        private DevExpress.XtraEditors.SimpleButton btnSuperiorItemEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
	}
}
