/*
 * Hosts a DevExpress grid for editing the values of one enumeration type: rank, visibility,
 * default flag, an optional last-activity flag, a FileAs name and one text per language. LoadEnum
 * fetches the EnumValues rows for EnumTypeGuid from ItemStore into a DataSet, binds a DataView
 * over its table to the grid and renumbers ranks. Edits then stay in that table, driven by grid
 * events and the up/down buttons, which swap ranks. Deleting is the exception: it removes values
 * from the store at once, after checking that nothing references them. SaveItems validates, keeps
 * only added and modified rows and sends them to the store; callers set ItemStore, EnumTypeGuid
 * and the flags, then call LoadEnum before SaveItems or IsChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Administration.AdministrationPage.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Lang;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DataRow = System.Data.DataRow;
using DataRowState = System.Data.DataRowState;
using DataTable = System.Data.DataTable;
using Nullable = System.Nullable;

namespace jalsaRen.Core.Administration.AdministrationPage
{
	public class EditEnumTypeUserControl : jalsaRen.Core.GUI.Common.Editors.UserControl
	{
		/// <summary>
		/// Filled by LoadEnum and read by SaveItems and the default-flag handler; the grid's
		/// DataView is built over the table that GetDataTable returns from it, so grid edits land
		/// in this set.
		/// </summary>
		private DataSet dataSet;

		/// <summary>
		/// Backs IsWorkflowEnum; when true, deletes go through the workflow checks and SaveItems
		/// skips the separate save of the default row.
		/// </summary>
		private bool isWorkflowEnum;

		private IContainer components;

		private LangButton btnDelete;

		private LangButton btnDown;

		private LangButton btnUp;

		private GridControl grdEnums;

		private PageGridView gridView;

		private BindingSource bindingEnums;

		private GridColumn gcRank;

		private GridColumn gcFileAs;

		private RepositoryItemTextEdit txtFileAs;

		private GridColumn gcEn;

		private RepositoryItemTextEdit txtEn;

		private GridColumn gcCs;

		private RepositoryItemTextEdit txtCs;

		private GridColumn gcDe;

		private RepositoryItemTextEdit txtDe;

		private GridColumn gcRu;

		private RepositoryItemTextEdit txtRu;

		private GridColumn gcSk;

		private RepositoryItemTextEdit txtSk;

		private GridColumn gcVisible;

		private RepositoryItemCheckEdit chkVisible;

		private GridColumn gcNo;

		private RepositoryItemTextEdit txtNo;

		private GridColumn gcIncludeInLastActivityCalculation;

		private RepositoryItemCheckEdit chkIncludeInLastActivityCalculation;

		private GridColumn gcDefault;

		private RepositoryItemCheckEdit chkDefault;

		public bool AllowEditEnum { get; set; } = true;

		public jalsaRenWSManagementStore ItemStore { get; set; }

		public Guid? EnumTypeGuid { get; set; }

		public string EnumName { get; set; }

		public bool AllowEditLastActivity { get; set; }

		public bool RequireDefaultValue { get; set; }

		[DefaultValue(false)]
		public bool IsWorkflowEnum
		{
			get
			{
				return isWorkflowEnum;
			}
			set
			{
				// Only the true case touches the grid, hiding the Default column; assigning false
				// does not show it again.
				isWorkflowEnum = value;
				if (value)
				{
					gcDefault.Visible = false;
				}
			}
		}

		public EditEnumTypeUserControl()
		{
			InitializeComponent();
			// Hooked on the repository check editors, so these handlers run while the checkbox
			// value is still changing and can cancel or replace it before it reaches the row.
			chkVisible.EditValueChanging += OnGridViewVisibleCellValueChanging;
			chkDefault.EditValueChanging += OnGridViewDefaultCellValueChanging;
		}

		protected override DevExpress.Utils.Controls.IXtraResizableControl GetInnerIXtraResizableControl()
		{
			return null;
		}

		public void LoadEnum()
		{
			// Must be set before LoadEnum runs; with AllowEditLastActivity set, the caption lookup
			// throws for any EnumName other than TaskType, DocumentType or JournalType.
			gcIncludeInLastActivityCalculation.Visible = AllowEditLastActivity;
			if (AllowEditLastActivity)
			{
				gcIncludeInLastActivityCalculation.Caption = GetLastActivityOrNextStepResourceKey(EnumName);
			}
			// Loads only the values whose EnumType matches EnumTypeGuid, ordered by Rank.
			dataSet = ItemStore.SearchItemsIntoDataSet("EnumType = @EnumType", "EnumValues", new[] { new DbQueryParameter("@EnumType", EnumTypeGuid) }, "Rank ASC", null);
			if (dataSet == null)
			{
				throw new InvalidOperationException("DataSet should not be null");
			}
			DataTable dataTable = dataSet.GetDataTable();
			// AllowNew follows AllowEditEnum, so a read-only control cannot add rows through the
			// view either.
			DataView dataView = new DataView(dataTable)
			{
				AllowNew = AllowEditEnum
			};
			bindingEnums.DataSource = dataView;
			bindingEnums.Sort = "Rank ASC";
			// Renumbering right after loading can mark rows as Modified, so IsChanged may be true
			// before the user touches anything.
			FixRanks();
			if (!AllowEditEnum)
			{
				btnDelete.Enabled = false;
				gcFileAs.OptionsColumn.ReadOnly = true;
				Languages.LANGUAGES.ForEach(delegate(string x)
				{
					// The language codes double as field names of the grid columns, so each code
					// locates its column.
					gridView.Columns[x].OptionsColumn.ReadOnly = true;
				});
				gridView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
			}
		}

		public bool SaveItems()
		{
			// BeginDataUpdate pairs with EndDataUpdate in the finally block, so every return path,
			// including the validation failures, releases the grid.
			gridView.BeginDataUpdate();
			try
			{
				if (dataSet == null)
				{
					return true;
				}
				DataTable dataTable = dataSet.GetDataTable();
				// Lazy query, re-evaluated by each later loop; deleted rows are excluded because
				// their values cannot be read.
				IEnumerable<DataRow> enumerable = from x in dataTable.Rows.OfType<DataRow>()
					where x.RowState != DataRowState.Deleted
					select x;
				// Only added or modified rows must have every visible column filled; unchanged
				// rows are not checked for empty values.
				foreach (DataRow item in from x in enumerable
					where x.RowState != DataRowState.Unchanged
					select x)
				{
					foreach (DataColumn column in item.Table.Columns)
					{
						// A hidden last-activity column is skipped so its empty values never block
						// saving.
						if (column.ColumnName == gcIncludeInLastActivityCalculation.FieldName && !gcIncludeInLastActivityCalculation.Visible)
						{
							continue;
						}
						GridColumn gridColumn = gridView.Columns[column.ColumnName];
						if (!(gridColumn is null) && gridColumn.Visible && (item.IsNull(column) || string.IsNullOrEmpty(Convert.ToString(item[column]))))
						{
							MessageBoxHelper.ShowWarning(this.GetResourceString("WarnMissingValue"), this);
							return false;
						}
					}
				}
				// Uniqueness covers all non-deleted rows, including unchanged ones, for Rank,
				// FileAs and each language column; the first column with a repeated value stops
				// the save with a warning naming that value.
				List<string> columnNamesToCheck = new List<string> { "Rank", "FileAs" };
				Languages.LANGUAGES.ForEach(delegate(string x)
				{
					columnNamesToCheck.Add(x);
				});
				foreach (string columnName in columnNamesToCheck)
				{
					IGrouping<object, DataRow> grouping = enumerable.GroupBy((DataRow x) => x.GetColumnValueNormalized(columnName)).FirstOrDefault((IGrouping<object, DataRow> x) => x.Count() > 1);
					if (grouping != null)
					{
						object columnValueNormalized = grouping.Last().GetColumnValueNormalized(columnName);
						if (columnName == "Rank")
						{
							MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnDuplicatedRank"), columnValueNormalized));
						}
						else
						{
							MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnDuplicatedValue"), columnValueNormalized, columnName));
						}
						return false;
					}
				}
				// Unchanged and deleted rows are marked deleted so AcceptChanges below drops them;
				// only added and modified rows remain in the set that is sent.
				foreach (DataRow row in dataSet.Tables[0].Rows)
				{
					if (row.RowState == DataRowState.Unchanged || row.RowState == DataRowState.Deleted)
					{
						row.Delete();
						continue;
					}
					if (row.RowState == DataRowState.Modified)
					{
						// Bumps the version of edited rows: a null version becomes 1, and 3
						// becomes 4.
						row["ItemVersion"] = ((row["ItemVersion"] == DBNull.Value) ? 1 : (((int)row["ItemVersion"]) + 1));
						row["ItemChanged"] = DateTimeOffset.Now;
					}
				}
				// After this every remaining row is Unchanged and the dropped rows are gone from
				// the table.
				dataSet.AcceptChanges();
				if (dataSet.DataSetHasData())
				{
					if (!isWorkflowEnum)
					{
						// For non-workflow enums the first row flagged Default is looked for; when
						// one exists the rows are split into two saves.
						DataRow dataRow = dataSet.Tables[0].Rows.OfType<DataRow>().FirstOrDefault((DataRow x) => x.GetBoolean("Default", false).Value);
						if (dataRow != null)
						{
							// The clone receives every other row (imported, then removed from the
							// field's table) and is saved first; the field's set, now holding only
							// the default row, is saved by the call after this block.
							DataSet dataSet = this.dataSet.Clone();
							for (int i = this.dataSet.Tables[0].Rows.Count - 1; i >= 0; i--)
							{
								DataRow dataRow2 = this.dataSet.Tables[0].Rows[i];
								if (dataRow2 != dataRow)
								{
									dataSet.Tables[0].ImportRow(dataRow2);
									this.dataSet.Tables[0].Rows.Remove(dataRow2);
								}
							}
							ItemStore.SaveDataSet("EnumValues", dataSet);
						}
					}
					// Outside the inner block this name refers to the field, so this sends all
					// rows when there is no default row or the enum is a workflow enum.
					ItemStore.SaveDataSet("EnumValues", dataSet);
				}
				Cursor = Cursors.Default;
				return true;
			}
			finally
			{
				Cursor = Cursors.Default;
				gridView.EndDataUpdate();
			}
		}

		/// <summary>
		/// Requires LoadEnum to have run, since it casts the binding source's DataSource to a
		/// DataView and reads its table; true when any row is added, modified or deleted.
		/// </summary>
		public bool IsChanged()
		{
			DataTable table = ((DataView)bindingEnums.DataSource).Table;
			return table.Select().Any((DataRow x) => x.RowState != DataRowState.Unchanged);
		}

		/// <summary>
		/// Moves a row by swapping Rank values with its neighbour; the grid sorts by Rank, so the
		/// row changes place. Example: focused rank 3 moving up past rank 2 becomes 2 and the
		/// neighbour becomes 3.
		/// </summary>
		private void MoveFocusedGridViewRow(bool moveUp)
		{
			int focusedRowHandle = gridView.FocusedRowHandle;
			if (!CanMoveGridViewRow(focusedRowHandle, moveUp))
			{
				return;
			}
			DataRowView focusedRowView = (DataRowView)gridView.GetRow(focusedRowHandle);
			DataRowView neighbourRowView = (DataRowView)gridView.GetRow(focusedRowHandle + (moveUp ? (-1) : 1));
			int focusedRank = Convert.ToInt32(focusedRowView["Rank"]);
			int neighbourRank = Convert.ToInt32(neighbourRowView["Rank"]);
			// Equal ranks would make the swap a no-op; FixRanks keeps ranks distinct.
			if (focusedRank == neighbourRank)
			{
				throw new InvalidOperationException("rankToChange equals to rankToChangeWith");
			}
			focusedRowView.BeginEdit();
			neighbourRowView.BeginEdit();
			focusedRowView["Rank"] = neighbourRank;
			neighbourRowView["Rank"] = focusedRank;
			focusedRowView.EndEdit();
			neighbourRowView.EndEdit();
			grdEnums.Refresh();
			gridView.RefreshData();
		}

		/// <summary>
		/// Decides whether the focused handle is already at the edge, accounting for the new-item
		/// row. Example: with the new-item row at the bottom and RowCount 5, moving down is refused
		/// at handle 3.
		/// </summary>
		private bool CanMoveGridViewRow(int focusedRow, bool moveUp)
		{
			if (gridView.RowCount < 2)
			{
				return false;
			}
			if (moveUp)
			{
				int firstDataRowHandle = ((gridView.OptionsView.NewItemRowPosition == NewItemRowPosition.Top) ? 1 : 0);
				if (focusedRow == firstDataRowHandle)
				{
					return false;
				}
			}
			else
			{
				int lastDataRowOffset = ((gridView.OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom) ? 2 : 1);
				if (focusedRow == gridView.RowCount - lastDataRowOffset)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Renumbers accessible rows to 1..n in their current Rank order, writing only ranks that
		/// differ. Example: ranks 2, 5, 7 become 1, 2, 3; a null rank counts as 0 and sorts first.
		/// </summary>
		private void FixRanks()
		{
			if (bindingEnums.DataSource == null)
			{
				return;
			}
			DataRow[] rows = (from x in ((DataView)bindingEnums.DataSource).Table.Rows.OfType<DataRow>()
				where x.IsRowAccessible()
				orderby x.GetInteger("Rank", 0).Value
				select x).ToArray();
			if (rows.Length == 0)
			{
				return;
			}
			int rank = 0;
			foreach (DataRow dataRow in rows)
			{
				int value = dataRow.GetInteger("Rank", 0).Value;
				rank++;
				if (value != rank)
				{
					dataRow["Rank"] = rank;
				}
			}
		}

		/// <summary>
		/// Deletes the selected values from the store one by one, and from the view only when the
		/// store delete succeeded.
		/// </summary>
		private void DeleteEnum()
		{
			gridView.BeginDataUpdate();
			try
			{
				DataView dataView = (DataView)bindingEnums.DataSource;
				DataTable table = dataView.Table;
				int[] selectedRows = gridView.GetSelectedRows();
				if (selectedRows.Length == 0)
				{
					return;
				}
				if (MessageBoxHelper.Ask((selectedRows.Length > 1) ? this.GetResourceString("PromptDeleteValues") : this.GetResourceString("PromptDeleteValue"), this, MessageBoxDefaultButton.Button1, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}
				int deletedCount = 0;
				foreach (int rowHandle in selectedRows)
				{
					// Negative handles are not data rows and are skipped.
					if (rowHandle < 0)
					{
						continue;
					}
					// Each earlier deletion shifts later rows up one place in the view, so the
					// index is corrected by deletedCount. Example: selected handles 1 and 3; after
					// handle 1 is deleted, handle 3's row sits at index 2.
					DataRow row = dataView[rowHandle - deletedCount].Row;
					if (row.RowState == DataRowState.Deleted)
					{
						continue;
					}
					bool deleted = false;
					Guid guid = (Guid)row["ItemGUID"];
					try
					{
						deleted = DeleteEnumValue(guid);
					}
					catch (Exception exception)
					{
						Logger.LogError($"Unable to delete enum value '{guid}'", exception);
						MessageBoxHelper.Show(this.GetResourceString("WarnUnableToRemoveValue"), this);
						// A store failure ends the whole loop; values already deleted stay deleted
						// and ranks are not renumbered on this path.
						return;
					}
					if (deleted)
					{
						dataView.Delete(rowHandle - deletedCount);
						deletedCount++;
					}
				}
				if (deletedCount > 0)
				{
					// Closes the gaps the deletions left in the rank sequence.
					FixRanks();
				}
			}
			finally
			{
				gridView.EndDataUpdate();
			}
		}

		/// <summary>
		/// Refuses to delete a value that a Models item uses as ParentType; otherwise workflow
		/// values go through the state checks and other values are deleted from the store
		/// immediately, not on SaveItems.
		/// </summary>
		private bool DeleteEnumValue(Guid enumValueGuid)
		{
			string query = $"ParentType = '{enumValueGuid}'";
			OutlookItem[] models = ItemStore.SearchItems(query, "Models");
			if (!models.IsEmpty())
			{
				MessageBoxHelper.Show(this.GetResourceString("WarnStatusIsBoundAndCannotBeRemoved"), this);
				return false;
			}
			if (IsWorkflowEnum)
			{
				return DeleteStateFromWorkflow(enumValueGuid);
			}
			ItemStore.DeleteItem(enumValueGuid, "EnumValues");
			return true;
		}

		private bool DeleteStateFromWorkflow(Guid stateGuid)
		{
			// A state referenced by any flow as parent or child cannot be removed.
			string query = $"ParentStatusGUID='{stateGuid}' or ChildStatusGUID='{stateGuid}'";
			OutlookItem[] flows = ItemStore.SearchItems(query, "Flows");
			if (flows != null && flows.Length != 0)
			{
				MessageBoxHelper.Show(this.GetResourceString("WarnStatusExistsInFlowDefinition"), this);
				return false;
			}
			string[] objectTypesSupportingWorkflow = ObjectTypeItem.GetObjectTypesSupportingWorkflow(ItemStore);
			bool success = true;
			// Every module is checked even after a hit, so the user sees one warning per module
			// that still uses the state.
			objectTypesSupportingWorkflow.ForEach(delegate(string module)
			{
				if (ExistsStateInModule(module, stateGuid, out var usedItems))
				{
					MessageBoxHelper.Show(string.Format(this.GetResourceString("WarnStatusIsBoundToItems"), usedItems, module), this);
					success = false;
				}
			});
			if (!success)
			{
				return false;
			}
			// The store removes the state itself; success or failure is reported to the user
			// either way.
			GeneralResponse generalResponse = ItemStore.RemoveWorkflowState(stateGuid);
			if (generalResponse.ReturnCode == enReturnCode.rcSuccess)
			{
				MessageBoxHelper.Show(this.GetResourceString("StatusWasDeletedSuccessfully"), this);
				return true;
			}
			MessageBoxHelper.Show(this.GetResourceString("StatusCouldNotBeDeleted"), this);
			return false;
		}

		/// <summary>
		/// Returns true when items of the module are in the state, and lists their FileAs values
		/// comma-separated. Example: items A and B give "A,B" once the trailing comma is removed.
		/// </summary>
		private bool ExistsStateInModule(string module, Guid stateGuid, out string usedItems)
		{
			usedItems = string.Empty;
			string query = $"StateEn = '{stateGuid}'";
			OutlookItem[] items = ItemStore.SearchItems(query, module);
			if (items != null && items.Length != 0)
			{
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				foreach (OutlookItem outlookItem in items)
				{
					stringBuilder.Append($"{outlookItem["FileAs"]},");
				}
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Remove(stringBuilder.Length - 1, 1);
				}
				usedItems = stringBuilder.ToString();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the text used as the caption of the last-activity column; TaskType gets the
		/// next-step text.
		/// </summary>
		private string GetLastActivityOrNextStepResourceKey(string enumName)
		{
			return enumName switch
			{
				"TaskType" => "IncludeInNextStepCalculation", 
				"DocumentType" => "IncludeInLastActivityCalculation", 
				"JournalType" => "IncludeInLastActivityCalculation", 
				_ => throw new InvalidOperationException("'" + enumName + "' is unknown enumeration name"), 
			};
		}

		/// <summary>
		/// Gives a new row the next rank after the highest one in the view plus fresh identity,
		/// timestamps and defaults. Example: ranks 1, 2, 3 give the new row rank 4.
		/// </summary>
		private void gridView_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
			DataView dataView = (DataView)bindingEnums.DataSource;
			int maxRank = 0;
			for (int i = 0; i < dataView.Count; i++)
			{
				// The new row's own null rank converts to 0, so it does not affect the maximum.
				int rank = Convert.ToInt32(dataView[i].Row.GetColumnValueNormalized("Rank"));
				if (rank > maxRank)
				{
					maxRank = rank;
				}
			}
			// The row being initialised is taken to be the last one in the view.
			DataRowView dataRowView = dataView[dataView.Count - 1];
			dataRowView["Rank"] = maxRank + 1;
			dataRowView["ItemGUID"] = Guid.NewGuid();
			dataRowView["ItemCreated"] = (dataRowView["ItemChanged"] = DateTimeOffset.Now);
			dataRowView["EnumType"] = EnumTypeGuid;
			dataRowView["ItemVersion"] = 1;
			dataRowView["Default"] = false;
			dataRowView["Visible"] = true;
			if (gcIncludeInLastActivityCalculation.Visible)
			{
				dataRowView[gcIncludeInLastActivityCalculation.FieldName] = true;
			}
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			MoveFocusedGridViewRow(moveUp: true);
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			MoveFocusedGridViewRow(moveUp: false);
		}

		private void gridView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && btnDelete.Enabled)
			{
				DeleteEnum();
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			DeleteEnum();
		}

		private void gridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			// Text and rank cells of IsSystem rows cannot be edited, while the Visible,
			// last-activity and Default checkboxes stay editable on every row.
			if (gridView.FocusedRowHandle >= 0 && !(gridView.FocusedColumn.FieldName == "Visible") && !(gridView.FocusedColumn.FieldName == "IncludeInLastActivityCalculation") && !(gridView.FocusedColumn.FieldName == "Default"))
			{
				DataRow dataRow = gridView.GetDataRow(gridView.FocusedRowHandle);
				e.Cancel = Convert.ToBoolean(dataRow.GetColumnValueNormalized("IsSystem"));
			}
		}

		private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// In read-only mode the delete button stays disabled whatever row is focused.
			if (!AllowEditEnum || e.FocusedRowHandle < 0)
			{
				return;
			}
			DataRow dataRow = gridView.GetDataRow(e.FocusedRowHandle);
			if (dataRow != null)
			{
				// System rows cannot be deleted, so focusing one disables the button and the
				// Delete key.
				btnDelete.Enabled = !Convert.ToBoolean(dataRow.GetColumnValueNormalized("IsSystem"));
			}
		}

		private void OnGridViewDefaultCellValueChanging(object sender, ChangingEventArgs e)
		{
			// Unchecking a default: when a default is required, the old value is put back instead
			// of cancelling, so the checkbox stays checked.
			if (!(bool)e.NewValue)
			{
				if (RequireDefaultValue)
				{
					MessageBoxHelper.ShowWarning(this.GetResourceString("WarnDefaultValueRequired"));
					e.NewValue = e.OldValue;
					e.Cancel = false;
				}
				return;
			}
			DataRow changingRow = ((DataRowView)gridView.GetFocusedRow())?.Row;
			bool? @boolean = changingRow?.GetBoolean("Visible", false);
			// A focused row that is not visible cannot become the default; with no focused row the
			// check passes.
			if (!(@boolean ?? true))
			{
				MessageBoxHelper.ShowWarning(this.GetResourceString("WarnInvisibleValueCannotBeMarkedAsDefault"));
				e.Cancel = true;
				return;
			}
			// Other rows already flagged Default, matched by a different ItemGUID; with no focused
			// row Guid.Empty is the comparison value.
			IEnumerable<DataRow> enumerable = from x in dataSet.GetDataTable().Select()
				where x.GetBoolean("Default", null) == true && x.GetGuid("ItemGUID", null) != (changingRow?.GetGuid("ItemGUID", null) ?? Guid.Empty)
				select x;
			if (enumerable.IsEmpty())
			{
				return;
			}
			if (MessageBoxHelper.Ask(this.GetResourceString("PromptToUnmarkDefaultValueAndProceed"), null, MessageBoxDefaultButton.Button1, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				e.Cancel = true;
				return;
			}
			// After confirmation the other defaults are cleared, leaving at most one default row.
			foreach (DataRow item in enumerable)
			{
				item.BeginEdit();
				item["Default"] = false;
				item.EndEdit();
			}
		}

		private void OnGridViewVisibleCellValueChanging(object sender, ChangingEventArgs e)
		{
			DataRow row = ((DataRowView)gridView.GetFocusedRow())?.Row;
			// Any change of Visible on the default row is refused, so the default value always
			// stays visible.
			if (row != null && ((DataRowView)gridView.GetFocusedRow()).Row.GetBoolean("Default", false).Value)
			{
				MessageBoxHelper.ShowWarning(this.GetResourceString("WarnInvisibleValueCannotBeMarkedAsDefault"));
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Trims text edits in place; when FileAs is entered on a row whose language columns are
		/// all null, the trimmed FileAs fills every language column.
		/// </summary>
		private void OnGridViewCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			if (e.Value is string)
			{
				string text = ((string)e.Value).Trim();
				if ((string)e.Value != ((string)e.Value).Trim())
				{
					gridView.GetDataRow(e.RowHandle)[e.Column.FieldName] = text;
				}
				if (e.Column.FieldName == "FileAs")
				{
					DataRow row = gridView.GetDataRow(e.RowHandle);
					if (Languages.LANGUAGES.TrueForAll((string x) => row.IsNull(x)))
					{
						Languages.LANGUAGES.ForEach(delegate(string x)
						{
							row[x] = text;
						});
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the grid sorted by Rank ascending with the new-item row at the bottom, which
		/// CanMoveGridViewRow and gridView_InitNewRow rely on.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			btnDelete = new LangButton();
			btnDown = new LangButton();
			btnUp = new LangButton();
			grdEnums = new GridControl();
			bindingEnums = new BindingSource(components);
			gridView = new PageGridView();
			gcRank = new GridColumn();
			gcVisible = new GridColumn();
			chkVisible = new RepositoryItemCheckEdit();
			gcIncludeInLastActivityCalculation = new GridColumn();
			chkIncludeInLastActivityCalculation = new RepositoryItemCheckEdit();
			gcFileAs = new GridColumn();
			txtFileAs = new RepositoryItemTextEdit();
			gcEn = new GridColumn();
			txtEn = new RepositoryItemTextEdit();
			gcCs = new GridColumn();
			txtCs = new RepositoryItemTextEdit();
			gcDe = new GridColumn();
			txtDe = new RepositoryItemTextEdit();
			gcRu = new GridColumn();
			txtRu = new RepositoryItemTextEdit();
			gcSk = new GridColumn();
			txtSk = new RepositoryItemTextEdit();
			gcNo = new GridColumn();
			txtNo = new RepositoryItemTextEdit();
			gcDefault = new GridColumn();
			chkDefault = new RepositoryItemCheckEdit();
			((ISupportInitialize)grdEnums).BeginInit();
			((ISupportInitialize)bindingEnums).BeginInit();
			((ISupportInitialize)gridView).BeginInit();
			((ISupportInitialize)chkVisible).BeginInit();
			((ISupportInitialize)chkIncludeInLastActivityCalculation).BeginInit();
			((ISupportInitialize)txtFileAs).BeginInit();
			((ISupportInitialize)txtEn).BeginInit();
			((ISupportInitialize)txtCs).BeginInit();
			((ISupportInitialize)txtDe).BeginInit();
			((ISupportInitialize)txtRu).BeginInit();
			((ISupportInitialize)txtSk).BeginInit();
			((ISupportInitialize)txtNo).BeginInit();
			((ISupportInitialize)chkDefault).BeginInit();
			SuspendLayout();
			btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnDelete.Location = new Point(523, 58);
			btnDelete.Name = "btnDelete";
			btnDelete.Size = new Size(75, 23);
			btnDelete.TabIndex = 3;
			btnDelete.Text = "Delete";
			btnDelete.Translate = "Delete";
			btnDelete.Click += btnDelete_Click;
			btnDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnDown.Location = new Point(523, 29);
			btnDown.Name = "btnDown";
			btnDown.Size = new Size(75, 23);
			btnDown.TabIndex = 2;
			btnDown.Text = "Down";
			btnDown.Translate = "Down";
			btnDown.Click += btnDown_Click;
			btnUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnUp.Location = new Point(523, 0);
			btnUp.Name = "btnUp";
			btnUp.Size = new Size(75, 23);
			btnUp.TabIndex = 1;
			btnUp.Text = "Up";
			btnUp.Translate = "Up";
			btnUp.Click += btnUp_Click;
			grdEnums.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grdEnums.DataSource = bindingEnums;
			grdEnums.Location = new Point(0, 0);
			grdEnums.MainView = gridView;
			grdEnums.Name = "grdEnums";
			grdEnums.RepositoryItems.AddRange(new RepositoryItem[] { txtFileAs, txtEn, txtCs, txtNo, chkIncludeInLastActivityCalculation, chkDefault });
			grdEnums.Size = new Size(517, 304);
			grdEnums.TabIndex = 0;
			grdEnums.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView });
			gridView.Columns.AddRange(new GridColumn[] { gcRank, gcVisible, gcDefault, gcIncludeInLastActivityCalculation, gcFileAs, gcEn, gcCs, gcDe, gcRu, gcSk, gcNo });
			gridView.GridControl = grdEnums;
			gridView.Name = "gridView";
			gridView.OptionsMenu.EnableColumnMenu = false;
			gridView.OptionsMenu.EnableFooterMenu = false;
			gridView.OptionsNavigation.UseTabKey = false;
			gridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
			gridView.OptionsView.ShowGroupPanel = false;
			gridView.Parent = this;
			gridView.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(gcRank, DevExpress.Data.ColumnSortOrder.Ascending) });
			gridView.ShowingEditor += gridView_ShowingEditor;
			gridView.InitNewRow += gridView_InitNewRow;
			gridView.FocusedRowChanged += gridView_FocusedRowChanged;
			gridView.CellValueChanged += OnGridViewCellValueChanged;
			gridView.KeyDown += gridView_KeyDown;
			gcRank.Caption = "Rank";
			gcRank.FieldName = "Rank";
			gcRank.MaxWidth = 45;
			gcRank.Name = "gcRank";
			gcRank.OptionsColumn.AllowEdit = false;
			gcRank.Visible = true;
			gcRank.VisibleIndex = 0;
			gcRank.Width = 45;
			gcVisible.Caption = "Visible";
			gcVisible.ColumnEdit = chkVisible;
			gcVisible.FieldName = "Visible";
			gcVisible.MaxWidth = 50;
			gcVisible.Name = "gcVisible";
			gcVisible.Visible = true;
			gcVisible.VisibleIndex = 1;
			gcVisible.Width = 50;
			chkVisible.AutoHeight = false;
			chkVisible.Name = "chkVisible";
			gcIncludeInLastActivityCalculation.Caption = "IncludeInLastActivityCalculation";
			gcIncludeInLastActivityCalculation.ColumnEdit = chkIncludeInLastActivityCalculation;
			gcIncludeInLastActivityCalculation.FieldName = "IncludeInLastActivityCalculation";
			gcIncludeInLastActivityCalculation.Name = "gcIncludeInLastActivityCalculation";
			gcIncludeInLastActivityCalculation.Visible = true;
			gcIncludeInLastActivityCalculation.VisibleIndex = 3;
			chkIncludeInLastActivityCalculation.AutoHeight = false;
			chkIncludeInLastActivityCalculation.Name = "chkIncludeInLastActivityCalculation";
			gcFileAs.Caption = "FileAs";
			gcFileAs.ColumnEdit = txtFileAs;
			gcFileAs.FieldName = "FileAs";
			gcFileAs.Name = "gcFileAs";
			gcFileAs.Visible = true;
			gcFileAs.VisibleIndex = 4;
			txtFileAs.AutoHeight = false;
			txtFileAs.MaxLength = 256;
			txtFileAs.Name = "txtFileAs";
			gcEn.Caption = "en";
			gcEn.ColumnEdit = txtEn;
			gcEn.FieldName = "en";
			gcEn.Name = "gcEn";
			gcEn.Visible = true;
			gcEn.VisibleIndex = 5;
			txtEn.AutoHeight = false;
			txtEn.MaxLength = 256;
			txtEn.Name = "txtEn";
			gcCs.Caption = "cs";
			gcCs.ColumnEdit = txtCs;
			gcCs.FieldName = "cs";
			gcCs.Name = "gcCs";
			gcCs.Visible = true;
			gcCs.VisibleIndex = 6;
			txtCs.AutoHeight = false;
			txtCs.MaxLength = 256;
			txtCs.Name = "txtCs";
			gcDe.Caption = "de";
			gcDe.ColumnEdit = txtDe;
			gcDe.FieldName = "de";
			gcDe.Name = "gcDe";
			gcDe.Visible = true;
			gcDe.VisibleIndex = 7;
			txtDe.AutoHeight = false;
			txtDe.MaxLength = 256;
			txtDe.Name = "txtDe";
			gcRu.Caption = "ru";
			gcRu.ColumnEdit = txtRu;
			gcRu.FieldName = "ru";
			gcRu.Name = "gcRu";
			gcRu.Visible = true;
			gcRu.VisibleIndex = 8;
			txtRu.AutoHeight = false;
			txtRu.MaxLength = 256;
			txtRu.Name = "txtRu";
			gcSk.Caption = "sk";
			gcSk.ColumnEdit = txtSk;
			gcSk.FieldName = "sk";
			gcSk.Name = "gcSk";
			gcSk.Visible = true;
			gcSk.VisibleIndex = 9;
			txtSk.AutoHeight = false;
			txtSk.MaxLength = 256;
			txtSk.Name = "txtSk";
			gcNo.Caption = "no";
			gcNo.ColumnEdit = txtNo;
			gcNo.FieldName = "no";
			gcNo.Name = "gcNo";
			gcNo.Visible = true;
			gcNo.VisibleIndex = 10;
			txtNo.AutoHeight = false;
			txtNo.MaxLength = 256;
			txtNo.Name = "txtNo";
			gcDefault.Caption = "Default";
			gcDefault.ColumnEdit = chkDefault;
			gcDefault.FieldName = "Default";
			gcDefault.MaxWidth = 50;
			gcDefault.Name = "gcDefault";
			gcDefault.Visible = true;
			gcDefault.VisibleIndex = 2;
			gcDefault.Width = 50;
			chkDefault.AutoHeight = false;
			chkDefault.Name = "chkDefault";
			AutoScaleMode = AutoScaleMode.Inherit;
			Controls.Add(btnDelete);
			Controls.Add(btnDown);
			Controls.Add(btnUp);
			Controls.Add(grdEnums);
			Name = "EditEnumTypeUserControl";
			Size = new Size(598, 304);
			((ISupportInitialize)grdEnums).EndInit();
			((ISupportInitialize)bindingEnums).EndInit();
			((ISupportInitialize)gridView).EndInit();
			((ISupportInitialize)chkVisible).EndInit();
			((ISupportInitialize)chkIncludeInLastActivityCalculation).EndInit();
			((ISupportInitialize)txtFileAs).EndInit();
			((ISupportInitialize)txtEn).EndInit();
			((ISupportInitialize)txtCs).EndInit();
			((ISupportInitialize)txtDe).EndInit();
			((ISupportInitialize)txtRu).EndInit();
			((ISupportInitialize)txtSk).EndInit();
			((ISupportInitialize)txtNo).EndInit();
			((ISupportInitialize)chkDefault).EndInit();
			ResumeLayout(false);
		}
	}
}
