/*
 * Wizard page that edits the create-task settings of the workflow action held in DataStore.Action.
 * OnLoad and Initialize fill the priority and type combo boxes from item-store enumerations. Load
 * copies the action's task fields into the controls, Validate checks them, and Save writes them
 * back, putting the SQL command prefix back on the superior-item, company and contact queries.
 * Relation commands are kept in the private tabRelations table: Load fills it, the Add, Edit and
 * Delete buttons change it through a modal WizardSQLCommandPage, and Save joins it into one
 * command sequence.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Controls;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Controls;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;

#endregion

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
	public class ActionCreateTaskPage : WizardPage
	{
		private const string emailMask = @"^[\w_\-.]*[\w_\-]@[\w_\-]+[.]+[a-zA-Z]{2,5}$";
		/// <summary>
		/// Checks only the shape year-month-day. The year runs 1000 to 3999, the month 1 to 12 with
		/// an optional leading zero, and the day is 1 to 31 in one or two digits. No check ties the
		/// day to the month, so "2021-2-31" passes.
		/// </summary>
		private const string dateMask = @"^([123][0-9]{3})-(0?[1-9]|1[012])-([012]?[1-9]|[123]0|31)$";


		#region ActionTaskProperty Private Fields

		/// <summary>
		/// Holds the relation commands. "Command" keeps the raw text that Save reads back, and
		/// "FormatedCommand" keeps the one-line form that the grid column is bound to.
		/// </summary>
		private readonly DataTable tabRelations = new DataTable();
		/// <summary>
		/// Priority item chosen in OnLoad. Load falls back to it when the stored priority name
		/// matches no item.
		/// </summary>
		private EnumValueItem defaultImportance;

		#endregion

		#region Components

		private IContainer components;
		private QueryEditorControl txtSubject;
		private QueryEditorControl txtFrom;
		private QueryEditorControl txtTo;
		private QueryEditorControl txtDueDate;
		private ComboBoxEdit cmbPriority;
		private QueryTextEdit txtSuperiorItemQuery;
		private DevExpress.XtraGrid.GridControl grdRelations;
		private PageGridView grvRelations;
		private LangButton btnAdd;
		private LangButton btnEdit;
		private LangButton btnDelete;
		private DevExpress.XtraGrid.Columns.GridColumn colCommand;
		private LangButton btnSuperiorItemEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colID;
		private LangCheckBox chkOpenWindowWhenPossible;
		private EmptySpaceItem emptySpaceItem1;
		private LangLayoutControlItem layoutControlItem9;
		private LangLayoutControlItem layoutControlItem12;
		private LangLayoutControlItem layoutControlItem11;
		private LangLayoutControlItem layoutControlItem10;
		private LangLayoutControlItem lciSubject;
		private LangLayoutControlItem lciFrom;
		private LangLayoutControlItem lciTo;
		private LangLayoutControlItem lciDueDate;
		private LangLayoutControlItem lciPriority;
		private LangLayoutControlItem lciSuperiorItem;
		private LangLayoutControlItem lciRelations;
		private LangLayoutControlItem lciOpenTaskWindowWhenPossible;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControl LayoutControl;
		private EmptySpaceItem emptySpaceItem3;
		private QueryTextEdit txtCompanyQuery;
		private LangLayoutControlItem lciCompany;
		private LangButton btnCompanyEdit;
		private LayoutControlItem btnCompanyEdititem;
		private LangButton btnContactEdit;
		private QueryTextEdit txtContactQuery;
		private LangLayoutControlItem lciContact;
		private LayoutControlItem btnContactEdititem;
		private QueryEditorControl txtReminderDate;
		private LangLayoutControlItem lciReminder;
		private ComboBoxEdit cmbType;
		private LangLayoutControlItem lciType;

		#endregion

		#region Constructor

		public ActionCreateTaskPage()
		{
			InitializeComponent();

			// Create relations dataTable
			this.tabRelations.Columns.Add(new DataColumn("ID", Type.GetType("System.Int32")));
			this.tabRelations.Columns.Add(new DataColumn("Command", Type.GetType("System.String")));
			this.tabRelations.Columns.Add(new DataColumn("FormatedCommand", Type.GetType("System.String")));

			// ID is an auto-increment column starting at 0 and stepping by 1, so rows created with
			// NewRow get unique IDs without the code setting them.
			this.tabRelations.Columns[0].AutoIncrementSeed = 0;
			this.tabRelations.Columns[0].AutoIncrementStep = 1;
			this.tabRelations.Columns[0].AutoIncrement = true;
		}

		#endregion

		#region Properties

		/// <summary>
		///     Override this property so that the correct url is opened when the user presses F1
		/// </summary>
		public override string HelpUrl => "https://kb.example/documentation/5-administration-application/5-11-workflow-diagrams/5-10-actions/createtask-2013-action-description";

		/// <summary>
		///     PageName.
		/// </summary>
		public override string PageName => "ActionCreateTaskPage";

		/// <summary>
		///     Text shown as header.
		/// </summary>
		public override string HeaderText => this.GetResourceString("ActionCreateTaskHeaderText");

		public override string WizardTitleText => this.CurrentAction?.Name;

		/// <summary>
		/// Validate shows its own warning box for every failed check, so it tells the wizard not to
		/// add a generic message.
		/// </summary>
		public override bool ValidationHasOwnErrorMessage => true;

		#endregion

		#region Public Methods


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// When the TaskImportance enumeration is empty, the method returns at once, leaving
			// the priority list empty and defaultImportance null.
			EnumValueItem[] priorityList = new EnumerationsManager(
				this.AdministrationInterface.ItemStore,
				true).LoadEnumeration("TaskImportance");

			if (priorityList.IsEmpty())
			{
				return;
			}

			this.cmbPriority.Properties.Items.AddRange(priorityList);
			// Prefers the item flagged as default. Otherwise it takes the lowest rank: with ranks
			// 3, 1 and 2 and no default, the rank-1 item is chosen.
			this.defaultImportance = priorityList.FirstOrDefault(x => x.IsDefaultValue) ?? priorityList.OrderBy(x => x.Rank).First();
			this.cmbPriority.SelectedItem = this.defaultImportance;
		}

		/// <summary>
		///     Validates data in WizardPage. If returns false, do not allow to move next.
		/// </summary>
		public override bool Validate()
		{
			// The checks run in a fixed order, and the first failure shows a warning and returns
			// false. A subject that is only the SQL command prefix, after trimming and
			// upper-casing, counts as empty.
			if (this.txtSubject.Text.Length < 1 || this.txtSubject.Text.Trim().ToUpperInvariant() == ActionHandler.SqlCommandPrefix)
			{
				this.txtSubject.Focus();
				MessageBoxHelper.ShowWarning(
					string.Format(
						this.GetResourceString("WarnIncorrectDataInField"),
						this.lciSubject.Text.Replace(":", "")),
					this);
				return false;
			}

			if (this.txtFrom.Text.Length < 1 || this.txtFrom.Text.Trim().ToUpperInvariant() == ActionHandler.SqlCommandPrefix)
			{
				this.txtFrom.Focus();
				MessageBoxHelper.ShowWarning(
					string.Format(
						this.GetResourceString("WarnIncorrectDataInField"),
						this.lciFrom.Text.Replace(":", "")),
					this);
				return false;
			}

			Regex emailRegex = new(emailMask);
			// A From value that starts with the SQL command prefix is taken as a query and skips
			// the e-mail format check. Any other value must match emailMask.
			if (!this.txtFrom.Text.Trim().ToUpperInvariant().StartsWith(ActionHandler.SqlCommandPrefix) && !emailRegex.IsMatch(this.txtFrom.Text.Trim()))
			{
				string message = string.Format(this.GetResourceString("WarnIncorrectDataInField"), this.lciFrom.Text.Replace(":", ""))
					+ " " + this.GetResourceString("WarnValidEmailAddressRequired");

				MessageBoxHelper.ShowWarning(message, this);
				this.txtFrom.Focus();
				return false;
			}

			// To is optional. An empty value passes here, and Save then copies From into it.
			if (this.txtTo.Text.Trim().Length > 0 &&
				!this.txtTo.Text.Trim().ToUpperInvariant().StartsWith(ActionHandler.SqlCommandPrefix) && !emailRegex.IsMatch(this.txtTo.Text.Trim()))
			{
				string message = string.Format(this.GetResourceString("WarnIncorrectDataInField"), this.lciTo.Text.Replace(":", ""))
					+ " " + this.GetResourceString("WarnValidEmailAddressRequired");

				MessageBoxHelper.ShowWarning(message, this);
				this.txtTo.Focus();
				return false;
			}

			// The field name in the message is the label text cut at " (".
			if (this.txtDueDate.Text.Length == 0)
			{
				MessageBoxHelper.ShowWarning(
					string.Format(
						this.GetResourceString("WarnFieldValueRequired"),
						this.lciDueDate.Text.Substring(0, this.lciDueDate.Text.IndexOf(" ("))),
					this);
				return false;
			}

			Regex dateRegex = new(dateMask);
			// As with the e-mail fields, a due date starting with the SQL command prefix is not
			// checked against dateMask. The reminder date is not validated at all.
			if (this.txtDueDate.Text.Trim().Length > 0 && !this.txtDueDate.Text.Trim().ToUpperInvariant().StartsWith(ActionHandler.SqlCommandPrefix) && !dateRegex.IsMatch(this.txtDueDate.Text.Trim()))
			{
				string message = string.Format(
					   this.GetResourceString("WarnIncorrectDataInField"),
					   this.lciDueDate.Text.Substring(0, this.lciDueDate.Text.IndexOf(" ("))) + " " +
				   this.GetResourceString("WarnValidDateFormatRequired");

				MessageBoxHelper.ShowWarning(message, this);
				this.txtDueDate.Focus();
				return false;
			}

			// Only the superior-item query is required. The company and contact queries may stay
			// empty.
			if (string.IsNullOrEmpty(this.txtSuperiorItemQuery.Text))
			{
				MessageBoxHelper.ShowWarning(
					string.Format(
						this.GetResourceString("WarnFieldValueRequired"),
						this.lciSuperiorItem.Text.Replace(":", "")),
					this);
				this.btnSuperiorItemEdit.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		///     Initializes WizardPage.
		/// </summary>
		public override void Initialize()
		{
			// The TaskType enumeration is sorted by rank before it is added. If it is empty, the
			// method returns before base.Initialize, so the base initialization is skipped as
			// well.
			EnumValueItem[] taskTypeList = new EnumerationsManager(
				this.AdministrationInterface.ItemStore,
				true).LoadEnumeration("TaskType");

			if (taskTypeList.IsEmpty())
			{
				return;
			}

			this.cmbType.Properties.Items.AddRange(taskTypeList.OrderBy(x => x.Rank).ToArray());
			base.Initialize();
		}

		/// <summary>
		///     Load UserInterface.
		/// </summary>
		public override void Load()
		{
			if (this.DataStore.Action != null)
			{
				Action action = this.DataStore.Action;
				// An empty stored type selects the default task type. Otherwise the item is
				// matched by ItemGuid, and an unmatched GUID leaves the selection null.
				this.cmbType.SelectedItem = string.IsNullOrEmpty(action.TaskType)
					? this.GetDefaultTaskType()
					: this.cmbType.Properties.Items.OfType<EnumValueItem>().FirstOrDefault(x => x.ItemGuid == action.TaskType.ToNullableGuid());

				this.txtSubject.Text = action.TaskSubject ?? string.Empty;
				this.txtFrom.Text = action.TaskFrom ?? string.Empty;
				this.txtTo.Text = action.TaskTo ?? string.Empty;
				this.txtDueDate.Text = action.TaskDueDate ?? string.Empty;
				this.txtReminderDate.Text = action.TaskReminderDate ?? string.Empty;
				// The SQL command prefix is stripped from these three queries so the box shows
				// only the query body. Save adds the prefix back in front of QueryText.
				this.txtSuperiorItemQuery.Text = action.TaskSuperiorItem == null ? string.Empty : action.TaskSuperiorItem.Replace(ActionHandler.SqlCommandPrefix, string.Empty);
				this.txtCompanyQuery.Text = action.TaskCompany == null ? string.Empty : action.TaskCompany.Replace(ActionHandler.SqlCommandPrefix, string.Empty);
				this.txtContactQuery.Text = action.TaskContact == null ? string.Empty : action.TaskContact.Replace(ActionHandler.SqlCommandPrefix, string.Empty);
				// Priority is matched by item Name, not by GUID as the type is.
				this.cmbPriority.SelectedItem = (this.cmbPriority.Properties.Items.Cast<EnumValueItem>().FirstOrDefault(x => x.Name == action.TaskPriority) ??
					this.defaultImportance);

				this.chkOpenWindowWhenPossible.Checked = action.TaskWindowOpenWhenPossible;

				// When parsing returns null, the table is not cleared and keeps whatever rows it
				// already had.
				List<string> list = ActionHandler.ParseCommandSequence(action.TaskRelations);
				if (list != null)
				{
					// Cleared first so that calling Load again does not duplicate the rows.
					this.tabRelations.Clear();
					foreach (string cmd in list)
					{
						DataRow row = this.tabRelations.NewRow();
						row["Command"] = cmd;
						row["FormatedCommand"] = ActionHandler.ConvertQueryIntoOneLine(cmd);
						this.tabRelations.Rows.Add(row);
					}
				}

				this.grdRelations.DataSource = this.tabRelations;
			}

			this.txtSubject.Focus();
		}

		/// <summary>
		///     Save UserInterface.
		/// </summary>
		public override void Save()
		{
			if (this.DataStore.Action == null)
			{
				return;
			}

			Action action = this.DataStore.Action;

			// The type is stored as the GUID string of the selected item, or null when nothing is
			// selected.
			action.TaskType = this.cmbType.SelectedItem != null ? ((EnumValueItem)this.cmbType.SelectedItem).ItemGuid.ToString() : null;

			action.TaskSubject = this.txtSubject.Text.Trim();
			action.TaskFrom = this.txtFrom.Text.Trim();
			// An empty To takes the From value. This matches
			// UpdateOpenWindowWhenPossibleCheckBoxState, which treats To equal to From as no
			// separate recipient.
			action.TaskTo = this.txtTo.Text.Trim().Length == 0 ? action.TaskFrom : this.txtTo.Text.Trim();
			action.TaskDueDate = this.txtDueDate.Text.Trim();
			action.TaskReminderDate = this.txtReminderDate.Text.Trim();
			action.TaskPriority = ((EnumValueItem)this.cmbPriority.SelectedItem).Name;

			// Non-empty queries are stored with the SQL command prefix in front. Empty ones become
			// an empty string, not null.
			action.TaskSuperiorItem =
				this.txtSuperiorItemQuery.Text.Trim().Length > 0 ? ActionHandler.SqlCommandPrefix + this.txtSuperiorItemQuery.QueryText.Trim() : string.Empty;

			action.TaskCompany =
				this.txtCompanyQuery.Text.Trim().Length > 0 ? ActionHandler.SqlCommandPrefix + this.txtCompanyQuery.QueryText.Trim() : string.Empty;

			action.TaskContact =
				this.txtContactQuery.Text.Trim().Length > 0 ? ActionHandler.SqlCommandPrefix + this.txtContactQuery.QueryText.Trim() : string.Empty;

			action.TaskWindowOpenWhenPossible = this.chkOpenWindowWhenPossible.Checked;

			List<string> list = new();
			// Rows are read in table order, not in the grid's sorted order. The raw Command text
			// is saved, never the formatted one.
			foreach (DataRow row in this.tabRelations.Rows)
			{
				list.Add((string)row["Command"]);
			}

			action.TaskRelations = ActionHandler.ComposeCommandSequence(list);
		}

		/// <summary>
		///     Returns name of next page (target).
		/// </summary>
		public override string NextPage()
		{
			return "ActionSummaryPage";
		}

		#endregion

		#region Private Methods

		private void UpdateOpenWindowWhenPossibleCheckBoxState()
		{
			bool isConfirmationMail = !string.IsNullOrEmpty(this.txtTo.Text) && this.txtTo.Text != this.txtFrom.Text;
			this.chkOpenWindowWhenPossible.Enabled = !isConfirmationMail;

			if (isConfirmationMail)
			{
				this.chkOpenWindowWhenPossible.Checked = false;
			}
		}

		private EnumValueItem GetDefaultTaskType()
		{
			// Falls back to the first item in the list, which Initialize has sorted by rank.
			return this.cmbType.Properties.Items.OfType<EnumValueItem>().FirstOrDefault(x => x.IsDefaultValue) ?? (EnumValueItem)this.cmbType.Properties.Items[0];
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			using (WizardSQLCommandPage page = new(this.AdministrationInterface, false))
			{
				page.AddColumnName("ItemID");
				page.AddColumnName("FolderName");
				page.AddColumnName("RelationType");

				DialogResult result = WizardForm.DisplayPageModal(page, this.GetResourceString("PromptManageRelation"), this.WizardForm);

				if (result == DialogResult.OK)
				{
					// Duplicates are found by comparing the raw command with a current-culture,
					// case-insensitive match. A duplicate is reported and not added.
					bool alreadyExists = false;
					if (this.tabRelations.Rows.Count > 0)
					{
						foreach (DataRow row in this.tabRelations.Rows)
						{
							string rowCommand = (string)row["Command"];
							if (rowCommand.Equals(page.CommandText, StringComparison.CurrentCultureIgnoreCase))
							{
								alreadyExists = true;
								break;
							}
						}
					}

					if (alreadyExists)
					{
						MessageBoxHelper.Show(this.GetResourceString("WarnCommandAlreadyExists"), this);
					}
					else
					{
						DataRow row = this.tabRelations.NewRow();
						row["Command"] = page.CommandText;
						row["FormatedCommand"] = ActionHandler.ConvertQueryIntoOneLine(page.CommandText);

						this.tabRelations.Rows.Add(row);
						// The grid is refreshed by hand after the table changes.
						this.grdRelations.RefreshDataSource();
					}
				}
			}
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			// Only the first selected row is edited. GetRow maps the view's handle to its
			// DataRowView, so the grid's sort by command does not change which table row is hit.
			int[] rows = this.grvRelations.GetSelectedRows();
			if (rows.IsEmpty())
			{
				return;
			}

			DataRowView row = this.grvRelations.GetRow(rows[0]) as DataRowView;

			using (WizardSQLCommandPage page = new(this.AdministrationInterface, false))
			{
				page.CommandText = row != null ? (string)row["Command"] : string.Empty;
				page.AddColumnName("ItemID");
				page.AddColumnName("FolderName");
				page.AddColumnName("RelationType");

				DialogResult result = WizardForm.DisplayPageModal(page, this.GetResourceString("PromptManageRelation"), this.WizardForm);

				if (result == DialogResult.OK)
				{
					row["Command"] = page.CommandText;
					row["FormatedCommand"] = ActionHandler.ConvertQueryIntoOneLine(page.CommandText);

					this.grdRelations.RefreshDataSource();
				}
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			// The user confirms before the selection is checked, so the question appears even when
			// no row is selected.
			if (MessageBoxHelper.Ask(
				this.GetResourceString("PromptDeleteSelectedRelationScript"),
				this,
				MessageBoxDefaultButton.Button1,
				MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			int[] rows = this.grvRelations.GetSelectedRows();
			if (rows.IsEmpty())
			{
				return;
			}

			DataRowView row = this.grvRelations.GetRow(rows[0]) as DataRowView;
			// Rows in this table are only ever added and never accepted, so Delete removes the row
			// at once. Save's loop therefore sees only live rows.
			row.Delete();

			this.grdRelations.RefreshDataSource();
		}

		private void OnQueryTextEditClick(object sender, EventArgs e)
		{
			using (WizardSQLCommandPage page = new(this.AdministrationInterface, true))
			{
				page.AddColumnName("ItemID");

				QueryTextEdit queryTextEdit;
				// Chooses the target query box by the clicked button's Name. Only the
				// superior-item query also offers the FolderName column, and any other button
				// throws.
				switch (((Control)sender).Name)
				{
					case "btnSuperiorItemEdit":
						page.AddColumnName("FolderName");
						queryTextEdit = this.txtSuperiorItemQuery;
						break;
					case "btnCompanyEdit":
						queryTextEdit = this.txtCompanyQuery;
						break;
					case "btnContactEdit":
						queryTextEdit = this.txtContactQuery;
						break;
					default:
						throw new InvalidOperationException($"{((Control)sender).Name} is unknown button");
				}

				page.CommandText = queryTextEdit.QueryText;
				// The dialog caption is the resource string named by the Translate key of the
				// layout item that holds the query box.
				string caption = this.GetResourceString(((LangLayoutControlItem)this.LayoutControl.GetItemByControl(queryTextEdit)).Translate);
				DialogResult result = WizardForm.DisplayPageModal(page, caption, this.WizardForm);

				if (result == DialogResult.OK)
				{
					string sqlCommand = page.CommandText;
					queryTextEdit.Text = sqlCommand;
				}
			}
		}

		#endregion

		#region ActionTaskProperty Event Methods

		/// <summary>
		/// Both address editors refresh the check box on every change, so its state always follows
		/// the current To and From texts.
		/// </summary>
		private void txtTo_EditValueChanged(object sender, EventArgs e)
		{
			this.UpdateOpenWindowWhenPossibleCheckBoxState();
		}

		private void txtFrom_EditValueChanged(object sender, EventArgs e)
		{
			this.UpdateOpenWindowWhenPossibleCheckBoxState();
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit dispose, not from a
			// finalizer.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtSubject = new QueryEditorControl();
			this.txtFrom = new QueryEditorControl();
			this.txtTo = new QueryEditorControl();
			this.txtDueDate = new QueryEditorControl();
			this.cmbPriority = new ComboBoxEdit();
			this.LayoutControl = new LayoutControl();
			this.chkOpenWindowWhenPossible = new LangCheckBox();
			this.grdRelations = new DevExpress.XtraGrid.GridControl();
			this.grvRelations = new PageGridView();
			this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCommand = new DevExpress.XtraGrid.Columns.GridColumn();
			this.txtSuperiorItemQuery = new QueryTextEdit();
			this.btnSuperiorItemEdit = new LangButton();
			this.btnDelete = new LangButton();
			this.btnEdit = new LangButton();
			this.btnAdd = new LangButton();
			this.txtCompanyQuery = new QueryTextEdit();
			this.btnCompanyEdit = new LangButton();
			this.btnContactEdit = new LangButton();
			this.txtContactQuery = new QueryTextEdit();
			this.txtReminderDate = new QueryEditorControl();
			this.cmbType = new ComboBoxEdit();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.lciOpenTaskWindowWhenPossible = new LangLayoutControlItem();
			this.lciRelations = new LangLayoutControlItem();
			this.lciSuperiorItem = new LangLayoutControlItem();
			this.lciPriority = new LangLayoutControlItem();
			this.lciDueDate = new LangLayoutControlItem();
			this.lciTo = new LangLayoutControlItem();
			this.lciFrom = new LangLayoutControlItem();
			this.lciSubject = new LangLayoutControlItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			this.layoutControlItem11 = new LangLayoutControlItem();
			this.layoutControlItem10 = new LangLayoutControlItem();
			this.emptySpaceItem3 = new EmptySpaceItem();
			this.layoutControlItem9 = new LangLayoutControlItem();
			this.lciCompany = new LangLayoutControlItem();
			this.btnCompanyEdititem = new LayoutControlItem();
			this.layoutControlItem12 = new LangLayoutControlItem();
			this.lciContact = new LangLayoutControlItem();
			this.btnContactEdititem = new LayoutControlItem();
			this.lciReminder = new LangLayoutControlItem();
			this.lciType = new LangLayoutControlItem();
			((ISupportInitialize)this.cmbPriority.Properties).BeginInit();
			((ISupportInitialize)this.LayoutControl).BeginInit();
			this.LayoutControl.SuspendLayout();
			((ISupportInitialize)this.chkOpenWindowWhenPossible.Properties).BeginInit();
			((ISupportInitialize)this.grdRelations).BeginInit();
			((ISupportInitialize)this.grvRelations).BeginInit();
			((ISupportInitialize)this.txtSuperiorItemQuery.Properties).BeginInit();
			((ISupportInitialize)this.txtCompanyQuery.Properties).BeginInit();
			((ISupportInitialize)this.txtContactQuery.Properties).BeginInit();
			((ISupportInitialize)this.cmbType.Properties).BeginInit();
			((ISupportInitialize)this.layoutControlGroup1).BeginInit();
			((ISupportInitialize)this.lciOpenTaskWindowWhenPossible).BeginInit();
			((ISupportInitialize)this.lciRelations).BeginInit();
			((ISupportInitialize)this.lciSuperiorItem).BeginInit();
			((ISupportInitialize)this.lciPriority).BeginInit();
			((ISupportInitialize)this.lciDueDate).BeginInit();
			((ISupportInitialize)this.lciTo).BeginInit();
			((ISupportInitialize)this.lciFrom).BeginInit();
			((ISupportInitialize)this.lciSubject).BeginInit();
			((ISupportInitialize)this.emptySpaceItem1).BeginInit();
			((ISupportInitialize)this.layoutControlItem11).BeginInit();
			((ISupportInitialize)this.layoutControlItem10).BeginInit();
			((ISupportInitialize)this.emptySpaceItem3).BeginInit();
			((ISupportInitialize)this.layoutControlItem9).BeginInit();
			((ISupportInitialize)this.lciCompany).BeginInit();
			((ISupportInitialize)this.btnCompanyEdititem).BeginInit();
			((ISupportInitialize)this.layoutControlItem12).BeginInit();
			((ISupportInitialize)this.lciContact).BeginInit();
			((ISupportInitialize)this.btnContactEdititem).BeginInit();
			((ISupportInitialize)this.lciReminder).BeginInit();
			((ISupportInitialize)this.lciType).BeginInit();
			this.SuspendLayout();
			// 
			// txtSubject
			// 
			this.txtSubject.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.txtSubject.Location = new System.Drawing.Point(179, 26);
			this.txtSubject.Margin = new Padding(0);
			this.txtSubject.Name = "txtSubject";
			this.txtSubject.ReadOnly = false;
			this.txtSubject.Size = new System.Drawing.Size(205, 20);
			this.txtSubject.TabIndex = 0;
			// 
			// txtFrom
			// 
			this.txtFrom.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.txtFrom.Location = new System.Drawing.Point(179, 50);
			this.txtFrom.Margin = new Padding(0);
			this.txtFrom.Name = "txtFrom";
			this.txtFrom.ReadOnly = false;
			this.txtFrom.Size = new System.Drawing.Size(205, 20);
			this.txtFrom.TabIndex = 1;
			this.txtFrom.EditValueChanged += new EventHandler(this.txtFrom_EditValueChanged);
			// 
			// txtTo
			// 
			this.txtTo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.txtTo.Location = new System.Drawing.Point(179, 74);
			this.txtTo.Margin = new Padding(0);
			this.txtTo.Name = "txtTo";
			this.txtTo.ReadOnly = false;
			this.txtTo.Size = new System.Drawing.Size(205, 20);
			this.txtTo.TabIndex = 2;
			this.txtTo.EditValueChanged += new EventHandler(this.txtTo_EditValueChanged);
			// 
			// txtDueDate
			// 
			this.txtDueDate.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.txtDueDate.Location = new System.Drawing.Point(179, 98);
			this.txtDueDate.Margin = new Padding(0);
			this.txtDueDate.Name = "txtDueDate";
			this.txtDueDate.ReadOnly = false;
			this.txtDueDate.Size = new System.Drawing.Size(205, 20);
			this.txtDueDate.TabIndex = 3;
			// 
			// cmbPriority
			// 
			this.cmbPriority.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.cmbPriority.EditValue = "Normal";
			this.cmbPriority.Location = new System.Drawing.Point(179, 146);
			this.cmbPriority.Name = "cmbPriority";
			this.cmbPriority.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbPriority.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbPriority.Size = new System.Drawing.Size(205, 20);
			this.cmbPriority.StyleController = this.LayoutControl;
			this.cmbPriority.TabIndex = 4;
			// 
			// LayoutControl
			// 
			this.LayoutControl.AllowCustomization = false;
			this.LayoutControl.Controls.Add(this.chkOpenWindowWhenPossible);
			this.LayoutControl.Controls.Add(this.grdRelations);
			this.LayoutControl.Controls.Add(this.txtSuperiorItemQuery);
			this.LayoutControl.Controls.Add(this.cmbPriority);
			this.LayoutControl.Controls.Add(this.txtDueDate);
			this.LayoutControl.Controls.Add(this.txtTo);
			this.LayoutControl.Controls.Add(this.txtFrom);
			this.LayoutControl.Controls.Add(this.txtSubject);
			this.LayoutControl.Controls.Add(this.btnSuperiorItemEdit);
			this.LayoutControl.Controls.Add(this.btnDelete);
			this.LayoutControl.Controls.Add(this.btnEdit);
			this.LayoutControl.Controls.Add(this.btnAdd);
			this.LayoutControl.Controls.Add(this.txtCompanyQuery);
			this.LayoutControl.Controls.Add(this.btnCompanyEdit);
			this.LayoutControl.Controls.Add(this.btnContactEdit);
			this.LayoutControl.Controls.Add(this.txtContactQuery);
			this.LayoutControl.Controls.Add(this.txtReminderDate);
			this.LayoutControl.Controls.Add(this.cmbType);
			this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LayoutControl.Location = new System.Drawing.Point(0, 0);
			this.LayoutControl.Name = "LayoutControl";
			this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1469, 330, 250, 350);
			this.LayoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
			this.LayoutControl.Root = this.layoutControlGroup1;
			this.LayoutControl.Size = new System.Drawing.Size(484, 307);
			this.LayoutControl.TabIndex = 12;
			// 
			// chkOpenWindowWhenPossible
			// 
			this.chkOpenWindowWhenPossible.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.chkOpenWindowWhenPossible.Location = new System.Drawing.Point(179, 324);
			this.chkOpenWindowWhenPossible.Name = "chkOpenWindowWhenPossible";
			this.chkOpenWindowWhenPossible.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkOpenWindowWhenPossible.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkOpenWindowWhenPossible.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkOpenWindowWhenPossible.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkOpenWindowWhenPossible.Properties.Caption = "";
			this.chkOpenWindowWhenPossible.Size = new System.Drawing.Size(286, 19);
			this.chkOpenWindowWhenPossible.StyleController = this.LayoutControl;
			this.chkOpenWindowWhenPossible.TabIndex = 10;
			this.chkOpenWindowWhenPossible.Translate = "";
			// 
			// grdRelations
			// 
			this.grdRelations.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.grdRelations.Location = new System.Drawing.Point(179, 242);
			this.grdRelations.MainView = this.grvRelations;
			this.grdRelations.Name = "grdRelations";
			this.grdRelations.Size = new System.Drawing.Size(205, 78);
			this.grdRelations.TabIndex = 6;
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
			this.grvRelations.Parent = this;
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
			this.colCommand.FieldName = "FormatedCommand";
			this.colCommand.Name = "colCommand";
			this.colCommand.OptionsColumn.AllowEdit = false;
			this.colCommand.Visible = true;
			this.colCommand.VisibleIndex = 0;
			// 
			// txtSuperiorItemQuery
			// 
			this.txtSuperiorItemQuery.Location = new System.Drawing.Point(179, 170);
			this.txtSuperiorItemQuery.Name = "txtSuperiorItemQuery";
			this.txtSuperiorItemQuery.Properties.ReadOnly = true;
			this.txtSuperiorItemQuery.Size = new System.Drawing.Size(205, 20);
			this.txtSuperiorItemQuery.StyleController = this.LayoutControl;
			this.txtSuperiorItemQuery.TabIndex = 5;
			// 
			// btnSuperiorItemEdit
			// 
			this.btnSuperiorItemEdit.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnSuperiorItemEdit.Location = new System.Drawing.Point(388, 170);
			this.btnSuperiorItemEdit.MinimumSize = new System.Drawing.Size(0, 20);
			this.btnSuperiorItemEdit.Name = "btnSuperiorItemEdit";
			this.btnSuperiorItemEdit.Size = new System.Drawing.Size(77, 20);
			this.btnSuperiorItemEdit.StyleController = this.LayoutControl;
			this.btnSuperiorItemEdit.TabIndex = 6;
			this.btnSuperiorItemEdit.Text = "Edit";
			this.btnSuperiorItemEdit.Translate = "Edit";
			this.btnSuperiorItemEdit.Click += new EventHandler(this.OnQueryTextEditClick);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnDelete.Location = new System.Drawing.Point(388, 290);
			this.btnDelete.MinimumSize = new System.Drawing.Size(0, 20);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(77, 20);
			this.btnDelete.StyleController = this.LayoutControl;
			this.btnDelete.TabIndex = 9;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Translate = "Delete";
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnEdit.Location = new System.Drawing.Point(388, 266);
			this.btnEdit.MinimumSize = new System.Drawing.Size(0, 20);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(77, 20);
			this.btnEdit.StyleController = this.LayoutControl;
			this.btnEdit.TabIndex = 8;
			this.btnEdit.Text = "Edit";
			this.btnEdit.Translate = "Edit";
			this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnAdd.Location = new System.Drawing.Point(388, 242);
			this.btnAdd.MinimumSize = new System.Drawing.Size(0, 20);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(77, 20);
			this.btnAdd.StyleController = this.LayoutControl;
			this.btnAdd.TabIndex = 7;
			this.btnAdd.Text = "Add";
			this.btnAdd.Translate = "Add";
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			// 
			// txtCompanyQuery
			// 
			this.txtCompanyQuery.Location = new System.Drawing.Point(179, 194);
			this.txtCompanyQuery.Name = "txtCompanyQuery";
			this.txtCompanyQuery.Properties.ReadOnly = true;
			this.txtCompanyQuery.Size = new System.Drawing.Size(205, 20);
			this.txtCompanyQuery.StyleController = this.LayoutControl;
			this.txtCompanyQuery.TabIndex = 11;
			// 
			// btnCompanyEdit
			// 
			this.btnCompanyEdit.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnCompanyEdit.Location = new System.Drawing.Point(388, 194);
			this.btnCompanyEdit.MinimumSize = new System.Drawing.Size(0, 20);
			this.btnCompanyEdit.Name = "btnCompanyEdit";
			this.btnCompanyEdit.Size = new System.Drawing.Size(77, 20);
			this.btnCompanyEdit.StyleController = this.LayoutControl;
			this.btnCompanyEdit.TabIndex = 6;
			this.btnCompanyEdit.Text = "Edit";
			this.btnCompanyEdit.Translate = "Edit";
			this.btnCompanyEdit.Click += new EventHandler(this.OnQueryTextEditClick);
			// 
			// btnContactEdit
			// 
			this.btnContactEdit.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnContactEdit.Location = new System.Drawing.Point(388, 218);
			this.btnContactEdit.MinimumSize = new System.Drawing.Size(0, 20);
			this.btnContactEdit.Name = "btnContactEdit";
			this.btnContactEdit.Size = new System.Drawing.Size(77, 20);
			this.btnContactEdit.StyleController = this.LayoutControl;
			this.btnContactEdit.TabIndex = 6;
			this.btnContactEdit.Text = "Edit";
			this.btnContactEdit.Translate = "Edit";
			this.btnContactEdit.Click += new EventHandler(this.OnQueryTextEditClick);
			// 
			// txtContactQuery
			// 
			this.txtContactQuery.Location = new System.Drawing.Point(179, 218);
			this.txtContactQuery.Name = "txtContactQuery";
			this.txtContactQuery.Properties.ReadOnly = true;
			this.txtContactQuery.Size = new System.Drawing.Size(205, 20);
			this.txtContactQuery.StyleController = this.LayoutControl;
			this.txtContactQuery.TabIndex = 12;
			// 
			// txtReminderDate
			// 
			this.txtReminderDate.Location = new System.Drawing.Point(179, 122);
			this.txtReminderDate.Margin = new Padding(0);
			this.txtReminderDate.Name = "txtReminderDate";
			this.txtReminderDate.ReadOnly = false;
			this.txtReminderDate.Size = new System.Drawing.Size(205, 20);
			this.txtReminderDate.TabIndex = 13;
			// 
			// cmbType
			// 
			this.cmbType.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.cmbType.Location = new System.Drawing.Point(179, 2);
			this.cmbType.Name = "cmbType";
			this.cmbType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbType.Size = new System.Drawing.Size(205, 20);
			this.cmbType.StyleController = this.LayoutControl;
			this.cmbType.TabIndex = 1;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.lciOpenTaskWindowWhenPossible,
            this.lciRelations,
            this.lciSuperiorItem,
            this.lciPriority,
            this.lciDueDate,
            this.lciTo,
            this.lciFrom,
            this.lciSubject,
            this.emptySpaceItem1,
            this.layoutControlItem11,
            this.layoutControlItem10,
            this.emptySpaceItem3,
            this.layoutControlItem9,
            this.lciCompany,
            this.btnCompanyEdititem,
            this.layoutControlItem12,
            this.lciContact,
            this.btnContactEdititem,
            this.lciReminder,
            this.lciType});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(467, 345);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// lciOpenTaskWindowWhenPossible
			// 
			this.lciOpenTaskWindowWhenPossible.Control = this.chkOpenWindowWhenPossible;
			this.lciOpenTaskWindowWhenPossible.Location = new System.Drawing.Point(0, 322);
			this.lciOpenTaskWindowWhenPossible.Name = "lciOpenTaskWindowWhenPossible";
			this.lciOpenTaskWindowWhenPossible.Size = new System.Drawing.Size(467, 23);
			this.lciOpenTaskWindowWhenPossible.Text = "OpenTaskWindowWhenPossibleField";
			this.lciOpenTaskWindowWhenPossible.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciOpenTaskWindowWhenPossible.TextSize = new System.Drawing.Size(174, 13);
			this.lciOpenTaskWindowWhenPossible.Translate = "OpenTaskWindowWhenPossibleField";
			// 
			// lciRelations
			// 
			this.lciRelations.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lciRelations.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lciRelations.Control = this.grdRelations;
			this.lciRelations.Location = new System.Drawing.Point(0, 240);
			this.lciRelations.MinSize = new System.Drawing.Size(282, 24);
			this.lciRelations.Name = "lciRelations";
			this.lciRelations.Size = new System.Drawing.Size(386, 82);
			this.lciRelations.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciRelations.Text = "RelationsField";
			this.lciRelations.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciRelations.TextSize = new System.Drawing.Size(174, 13);
			this.lciRelations.Translate = "RelationsField";
			// 
			// lciSuperiorItem
			// 
			this.lciSuperiorItem.Control = this.txtSuperiorItemQuery;
			this.lciSuperiorItem.Location = new System.Drawing.Point(0, 168);
			this.lciSuperiorItem.Name = "lciSuperiorItem";
			this.lciSuperiorItem.Size = new System.Drawing.Size(386, 24);
			this.lciSuperiorItem.Text = "SuperiorItemField";
			this.lciSuperiorItem.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciSuperiorItem.TextSize = new System.Drawing.Size(174, 13);
			this.lciSuperiorItem.Translate = "SuperiorItemField";
			// 
			// lciPriority
			// 
			this.lciPriority.Control = this.cmbPriority;
			this.lciPriority.Location = new System.Drawing.Point(0, 144);
			this.lciPriority.Name = "lciPriority";
			this.lciPriority.Size = new System.Drawing.Size(386, 24);
			this.lciPriority.Text = "PriorityField";
			this.lciPriority.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciPriority.TextSize = new System.Drawing.Size(174, 13);
			this.lciPriority.Translate = "PriorityField";
			// 
			// lciDueDate
			// 
			this.lciDueDate.Control = this.txtDueDate;
			this.lciDueDate.Location = new System.Drawing.Point(0, 96);
			this.lciDueDate.Name = "lciDueDate";
			this.lciDueDate.Size = new System.Drawing.Size(386, 24);
			this.lciDueDate.Text = "DueDateField";
			this.lciDueDate.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciDueDate.TextSize = new System.Drawing.Size(174, 13);
			this.lciDueDate.Translate = "DueDateField";
			// 
			// lciTo
			// 
			this.lciTo.Control = this.txtTo;
			this.lciTo.Location = new System.Drawing.Point(0, 72);
			this.lciTo.Name = "lciTo";
			this.lciTo.Size = new System.Drawing.Size(386, 24);
			this.lciTo.Text = "ToField";
			this.lciTo.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciTo.TextSize = new System.Drawing.Size(174, 13);
			this.lciTo.Translate = "ToField";
			// 
			// lciFrom
			// 
			this.lciFrom.Control = this.txtFrom;
			this.lciFrom.Location = new System.Drawing.Point(0, 48);
			this.lciFrom.Name = "lciFrom";
			this.lciFrom.Size = new System.Drawing.Size(386, 24);
			this.lciFrom.Text = "FromField";
			this.lciFrom.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciFrom.TextSize = new System.Drawing.Size(174, 13);
			this.lciFrom.Translate = "FromField";
			// 
			// lciSubject
			// 
			this.lciSubject.Control = this.txtSubject;
			this.lciSubject.Location = new System.Drawing.Point(0, 24);
			this.lciSubject.Name = "lciSubject";
			this.lciSubject.Size = new System.Drawing.Size(386, 24);
			this.lciSubject.Text = "SubjectField";
			this.lciSubject.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciSubject.TextSize = new System.Drawing.Size(174, 13);
			this.lciSubject.Translate = "SubjectField";
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(386, 0);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(81, 168);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem11
			// 
			this.layoutControlItem11.Control = this.btnEdit;
			this.layoutControlItem11.Location = new System.Drawing.Point(386, 264);
			this.layoutControlItem11.Name = "btnEdititem";
			this.layoutControlItem11.Size = new System.Drawing.Size(81, 24);
			this.layoutControlItem11.Text = "btnEdititem";
			this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			// 
			// layoutControlItem10
			// 
			this.layoutControlItem10.Control = this.btnDelete;
			this.layoutControlItem10.Location = new System.Drawing.Point(386, 288);
			this.layoutControlItem10.Name = "btnDeleteitem";
			this.layoutControlItem10.Size = new System.Drawing.Size(81, 24);
			this.layoutControlItem10.Text = "btnDeleteitem";
			this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem10.TextVisible = false;
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(386, 312);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(81, 10);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.btnSuperiorItemEdit;
			this.layoutControlItem9.Location = new System.Drawing.Point(386, 168);
			this.layoutControlItem9.Name = "btnSuperiorItemEdititem";
			this.layoutControlItem9.Size = new System.Drawing.Size(81, 24);
			this.layoutControlItem9.Text = "btnSuperiorItemEdititem";
			this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			// 
			// lciCompany
			// 
			this.lciCompany.Control = this.txtCompanyQuery;
			this.lciCompany.Location = new System.Drawing.Point(0, 192);
			this.lciCompany.Name = "lciCompany";
			this.lciCompany.Size = new System.Drawing.Size(386, 24);
			this.lciCompany.Text = "lciCompany";
			this.lciCompany.TextSize = new System.Drawing.Size(174, 13);
			this.lciCompany.Translate = "CompanyField";
			// 
			// btnCompanyEdititem
			// 
			this.btnCompanyEdititem.Control = this.btnCompanyEdit;
			this.btnCompanyEdititem.CustomizationFormText = "btnSuperiorItemEdititem";
			this.btnCompanyEdititem.Location = new System.Drawing.Point(386, 192);
			this.btnCompanyEdititem.Name = "btnCompanyEdititem";
			this.btnCompanyEdititem.Size = new System.Drawing.Size(81, 24);
			this.btnCompanyEdititem.Text = "btnSuperiorItemEdititem";
			this.btnCompanyEdititem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCompanyEdititem.TextVisible = false;
			// 
			// layoutControlItem12
			// 
			this.layoutControlItem12.Control = this.btnAdd;
			this.layoutControlItem12.Location = new System.Drawing.Point(386, 240);
			this.layoutControlItem12.Name = "btnAdditem";
			this.layoutControlItem12.Size = new System.Drawing.Size(81, 24);
			this.layoutControlItem12.Text = "btnAdditem";
			this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem12.TextVisible = false;
			// 
			// lciContact
			// 
			this.lciContact.Control = this.txtContactQuery;
			this.lciContact.Location = new System.Drawing.Point(0, 216);
			this.lciContact.Name = "lciContact";
			this.lciContact.Size = new System.Drawing.Size(386, 24);
			this.lciContact.Text = "lciContact";
			this.lciContact.TextSize = new System.Drawing.Size(174, 13);
			this.lciContact.Translate = "ContactField";
			// 
			// btnContactEdititem
			// 
			this.btnContactEdititem.Control = this.btnContactEdit;
			this.btnContactEdititem.CustomizationFormText = "btnSuperiorItemEdititem";
			this.btnContactEdititem.Location = new System.Drawing.Point(386, 216);
			this.btnContactEdititem.Name = "btnContactEdititem";
			this.btnContactEdititem.Size = new System.Drawing.Size(81, 24);
			this.btnContactEdititem.Text = "btnSuperiorItemEdititem";
			this.btnContactEdititem.TextSize = new System.Drawing.Size(0, 0);
			this.btnContactEdititem.TextVisible = false;
			// 
			// lciReminder
			// 
			this.lciReminder.Control = this.txtReminderDate;
			this.lciReminder.Location = new System.Drawing.Point(0, 120);
			this.lciReminder.Name = "lciReminder";
			this.lciReminder.Size = new System.Drawing.Size(386, 24);
			this.lciReminder.Text = "lciReminder";
			this.lciReminder.TextSize = new System.Drawing.Size(174, 13);
			this.lciReminder.Translate = "ReminderField";
			// 
			// lciType
			// 
			this.lciType.Control = this.cmbType;
			this.lciType.Location = new System.Drawing.Point(0, 0);
			this.lciType.Name = "lciType";
			this.lciType.Size = new System.Drawing.Size(386, 24);
			this.lciType.Text = "TypeField";
			this.lciType.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciType.TextSize = new System.Drawing.Size(174, 13);
			this.lciType.Translate = "TypeField";
			// 
			// ActionCreateTaskPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.LayoutControl);
			this.Name = "ActionCreateTaskPage";
			this.Size = new System.Drawing.Size(484, 307);
			((ISupportInitialize)this.cmbPriority.Properties).EndInit();
			((ISupportInitialize)this.LayoutControl).EndInit();
			this.LayoutControl.ResumeLayout(false);
			((ISupportInitialize)this.chkOpenWindowWhenPossible.Properties).EndInit();
			((ISupportInitialize)this.grdRelations).EndInit();
			((ISupportInitialize)this.grvRelations).EndInit();
			((ISupportInitialize)this.txtSuperiorItemQuery.Properties).EndInit();
			((ISupportInitialize)this.txtCompanyQuery.Properties).EndInit();
			((ISupportInitialize)this.txtContactQuery.Properties).EndInit();
			((ISupportInitialize)this.cmbType.Properties).EndInit();
			((ISupportInitialize)this.layoutControlGroup1).EndInit();
			((ISupportInitialize)this.lciOpenTaskWindowWhenPossible).EndInit();
			((ISupportInitialize)this.lciRelations).EndInit();
			((ISupportInitialize)this.lciSuperiorItem).EndInit();
			((ISupportInitialize)this.lciPriority).EndInit();
			((ISupportInitialize)this.lciDueDate).EndInit();
			((ISupportInitialize)this.lciTo).EndInit();
			((ISupportInitialize)this.lciFrom).EndInit();
			((ISupportInitialize)this.lciSubject).EndInit();
			((ISupportInitialize)this.emptySpaceItem1).EndInit();
			((ISupportInitialize)this.layoutControlItem11).EndInit();
			((ISupportInitialize)this.layoutControlItem10).EndInit();
			((ISupportInitialize)this.emptySpaceItem3).EndInit();
			((ISupportInitialize)this.layoutControlItem9).EndInit();
			((ISupportInitialize)this.lciCompany).EndInit();
			((ISupportInitialize)this.btnCompanyEdititem).EndInit();
			((ISupportInitialize)this.layoutControlItem12).EndInit();
			((ISupportInitialize)this.lciContact).EndInit();
			((ISupportInitialize)this.btnContactEdititem).EndInit();
			((ISupportInitialize)this.lciReminder).EndInit();
			((ISupportInitialize)this.lciType).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
