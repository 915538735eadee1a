/*
 * A grid view that saves its filter and per-column layout under a per-user registry key. Before a
 * data-source reload it records the selected, focused and top rows by the value in each row's
 * first column, and restores them and the stored layout afterwards. Saving runs on every Layout
 * event, but only after a mouse press in the view lifts the suspension set in the constructor.
 * Folder names for rows come from FolderNameRequired subscribers. The filter-row overrides add a
 * leading percent sign for non-Equals conditions and strip it again for display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

using Office.Windows.Controls.DataGrid.Views;
using DevExpress.XtraEditors;
using Office.Windows.Controls.DataGrid.Views.Grid;

using jalsaRen.Core;


namespace jalsaRen.Core.GUI.Grid.Base
{
	[ComVisible(false)]
	public class jalsaRenGridViewSimple : global::Office.Windows.Controls.DataGrid.Views.Grid.GridView
	{
		private EventHandler<FolderEventArgs> _folderNameRequired;
		private IList<string> _selectedDataRowsItemIDs;
		private string _focusedRowItemID;
		private string _firstVisibleRowItemID;
		private bool _suspendLayoutSaving;
		/// <summary>
		/// Prefix under the user layouts key; LayoutRegistrySubkey is appended to it to form each
		/// view's own subkey.
		/// </summary>
		private const string PATH_LAYOUT_GRIDVIEW = @"jalsaRenGridView\";
		private string layoutRegistrySubkey = "Default";

		public event EventHandler<FolderEventArgs> FolderNameRequired
		{
			add
			{
				_folderNameRequired += value;
			}
			remove
			{
				_folderNameRequired -= value;
			}
		}

		public jalsaRenGridViewSimple()
		{
			// Saving starts suspended, so layout events raised while the view is built and first
			// filled do not overwrite the stored layout.
			_suspendLayoutSaving = true;

			_selectedDataRowsItemIDs = new List<string>();
			InitializeComponent();
		}
		
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

			this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.OptionsView.ShowGroupPanel = false;
			this.OptionsView.ShowIndicator = false;
			this.MouseDown += new MouseEventHandler(this.gridView_MouseDown);
			this.Layout += new EventHandler(this.gridView_Layout);

			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		#region Layout load and save

		private void gridView_Layout(object sender, EventArgs e)
		{
			// A null subkey disables saving for this view altogether.
			if (LayoutRegistrySubkey == null)
				return;
			
			SaveLayoutToRegistryEx(LayoutRegistrySubkey);
		}

		void gridView_MouseDown(object sender, MouseEventArgs e)
		{
			SuspendLayoutSaving(false);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string LayoutRegistrySubkey
		{
			get
			{
				return layoutRegistrySubkey;
			}
			set
			{
				layoutRegistrySubkey = value;
			}
		}

		/// <summary>
		/// Swaps columns between a base field and its "Grouped" counterpart. A column on a
		/// "…Grouped" field that is no longer grouped is switched back to the base field. A grouped
		/// base column is switched to the "Grouped" field found in tableDefinition. In both cases
		/// the matching entry in tableView.Columns is replaced. Returns true if any column changed.
		/// </summary>
		public bool GroupingChanged(TableDefinition tableDefinition, TableView tableView)
		{
			bool result = false;
			foreach (GridColumn c in Columns)
			{
				if (c.FieldName.EndsWith("Grouped"))
				{
					if (!GroupedColumns.Contains(c))
					{
						// Replace removes every occurrence, not just a trailing one; for example,
						// "StatusGrouped" becomes "Status".
						string columnName = c.FieldName.Replace("Grouped", "");
						TableColumn column = null;
						foreach (TableColumn t in tableDefinition.Columns)
						{
							if (t.ColumnName.Equals(columnName))
							{
								column = t;
								break;
							}
						}
						for (int i = 0; i < tableView.Columns.Length; i++)
						{
							if (tableView.Columns[i].ColumnName.Equals(c.FieldName))
							{
								tableView.Columns.SetValue(column, i);
								break;
							}
						}
						c.FieldName = columnName;
						result = true;
					}
				}
				else
				{
					if (GroupedColumns.Contains(c))
					{
						if (tableDefinition != null)
						{
							foreach (TableColumn t in tableDefinition.Columns) {
								if (t.ColumnName.Equals(c.FieldName + "Grouped"))
								{
									for (int i = 0; i < tableView.Columns.Length; i++)
									{
										if (tableView.Columns[i].ColumnName.Equals(c.FieldName))
										{
											tableView.Columns.SetValue(t, i);
											break;
										}
									}
									c.FieldName = t.ColumnName;
									result = true;
								}
							}
						}
					}
				}
			}
			return result;
		}

		#region Menu items
		private void SetInCellMenuItemsState()
		{
			
			jalsaRenOutlookGrid outlookGrid = GridControl.Parent as jalsaRenOutlookGrid;
			if (outlookGrid != null)
			{						
				IList<string> itemsIds = GetSelectedItemIDs();
				if (itemsIds != null && itemsIds.Count == 1)
				{
					string itemID = itemsIds[0];
					string folderName = outlookGrid.GetFolderName(FocusedRowHandle);
					return;
				}
			}
			else
			{
				jalsaRenRelationDataGrid relationDataGrid = GridControl.Parent as jalsaRenRelationDataGrid;
				if (relationDataGrid != null)
				{
					string relationTableName = relationDataGrid.RelationTableName;							
				}
			}
		}
		#endregion

		#region Raises events
		
		/// <summary>
		/// Reads the "ItemID" column; returns null for group rows and for rows not backed by a
		/// DataRowView.
		/// </summary>
		public string GetItemId(int rowHandle)
		{
			if (IsDataRow(rowHandle))
			{
				DataRowView row = GetRow(rowHandle) as DataRowView;
				if (row != null)
					return row.Row["ItemID"].ToString();
			}
			return null;
		}
		
		protected jalsaRenItem GetSelectedItem(int rowHandle)
		{
			string itemID = GetItemId(rowHandle);
			if (itemID != null) 
			{
				string folderName = GetFolderName(rowHandle);
				return new jalsaRenItem(folderName, itemID);
			}
			return null;
		}

		/// <summary>
		/// Returns null, not an empty list, when nothing is selected. Selected group rows are
		/// skipped, so the list can be shorter than the selection.
		/// </summary>
		public IList<string> GetSelectedItemIDs()
		{
			int[] rows= GetSelectedRows();
			if(rows == null || rows.Length < 1)
				return null;
				
			IList<string> itemIDs = new List<string>();

			foreach (int rowHandle in rows)
			{
				if (IsDataRow(rowHandle))
					itemIDs.Add(GetItemId(rowHandle));
			}
			return itemIDs;
		}

		/// <summary>
		/// Every subscriber receives the same event args, so the folder name set by the last
		/// handler is returned; with no subscribers the result is null.
		/// </summary>
		protected string GetFolderName(int rowHandle)
		{
			if (_folderNameRequired != null)
			{
				FolderEventArgs e = FolderEventArgs.New(rowHandle);
				_folderNameRequired(this, e);
				return e.FolderName;
			}
			return null;
		}
		#endregion

		#region Grid layout load and save

		/// <summary>
		/// Subscribes to the reload events of the grid control currently assigned and unsubscribes
		/// from the incoming one before the base switches controls.
		/// </summary>
		protected override void OnGridControlChanged(GridControl gc)
		{
			jalsaRenDataGrid dataGrid = GridControl as jalsaRenDataGrid;
			if(dataGrid != null)
			{
				dataGrid.UpdateDataSourceBefore += new EventHandler(jalsaRenDataGrid_UpdateDataSourceBefore);
				dataGrid.UpdateDataSourceAfter += new jalsaRenDataGrid.UpdateDataSourceAfterEventHandler(jalsaRenDataGrid_UpdateDataSourceAfter);
			}


			dataGrid = gc as jalsaRenDataGrid;
			if(dataGrid != null)
			{
				dataGrid.UpdateDataSourceBefore -= new EventHandler(jalsaRenDataGrid_UpdateDataSourceBefore);
				dataGrid.UpdateDataSourceAfter -= new jalsaRenDataGrid.UpdateDataSourceAfterEventHandler(jalsaRenDataGrid_UpdateDataSourceAfter);
			}

			base.OnGridControlChanged(gc);
		}

		private bool jalsaRenDataGrid_UpdateDataSourceAfter(object sender, EventArgs e)
		{
			return RestoreGridUserState();
		}

		private void jalsaRenDataGrid_UpdateDataSourceBefore(object sender, EventArgs e)
		{
			SaveGridUserState();
		}

		/// <summary>
		/// Stores values rather than row handles, because handles change when the data source is
		/// reloaded; RestoreGridUserState finds the same rows by value afterwards.
		/// </summary>
		private void SaveGridUserState()
		{
			int itemIDColumnIndex = 0;
			
			// Only the selection list is cleared. The focused and top-row IDs are overwritten only
			// when a row is found, so earlier values can carry over.
			_selectedDataRowsItemIDs.Clear();

			if (SelectedRowsCount > 0)
			{
				int[] indexes = GetSelectedRows();
				foreach(int i in indexes)
				{
					DataRow row = GetDataRow(i);
					if(row != null)
						_selectedDataRowsItemIDs.Add(row[itemIDColumnIndex].ToString());
				}
			}

			if (FocusedRowHandle != -999999)
			{
				DataRow row = GetDataRow(FocusedRowHandle);
				if (row != null)
					_focusedRowItemID = row[itemIDColumnIndex].ToString();
			}

			DataRow topRow = GetDataRow(TopRowIndex);
			if (topRow != null)
				_firstVisibleRowItemID = topRow[itemIDColumnIndex].ToString();
		}

		/// <summary>
		/// Matches the stored IDs against indexes 0 to DataRowCount-1 and uses those indexes as row
		/// handles. The work is wrapped in BeginSelection and EndSelection so the selection changes
		/// are applied together. Selecting any row counts as setting focus. For example, if one
		/// previously selected ID still exists, the method returns true and the layout restore is
		/// told not to focus the first row.
		/// </summary>
		private bool RestoreGridUserState()
		{
			bool focusedRowIsSet = false;
			int itemIDColumnIndex = 0;
			
			BeginSelection();
			
			ClearSelection();
			
			if (_selectedDataRowsItemIDs.Count > 0)
			{
				for (int i = 0; i < DataRowCount; i++)
				{
					DataRow row = GetDataRow(i);
					if (row != null && _selectedDataRowsItemIDs.Contains(row[itemIDColumnIndex].ToString()))
					{								
						SelectRow(i);
						focusedRowIsSet = true;
					}
				}
			}
			
			if (_focusedRowItemID != null)
			{
				for (int i = 0; i < DataRowCount; i++)
				{
					DataRow row = GetDataRow(i);
					if (row != null && _focusedRowItemID.Equals(row[itemIDColumnIndex].ToString()))
					{
						FocusedRowHandle = i;
						focusedRowIsSet = true;
						break;
					}
				}
			}

			// Runs before the top row is looked up, so the restored sorting and grouping are
			// already in place when TopRowIndex is set.
			RestoreLayoutFromRegistryEx(layoutRegistrySubkey, !focusedRowIsSet);

			if (_firstVisibleRowItemID != null)
			{
				for (int i = 0; i < DataRowCount; i++)
				{
					DataRow row = GetDataRow(i);
					if (row != null && _firstVisibleRowItemID.Equals(row[itemIDColumnIndex].ToString()))
					{
						TopRowIndex = i;
						break;
					}
				}
			}
			EndSelection();					 

			return focusedRowIsSet;
		}

		public void SuspendLayoutSaving(bool suspend)
		{
			_suspendLayoutSaving = suspend;
		}

		public void RestoreLayoutFromRegistryEx(string registrySubPath, bool focusFirstRow)
		{
			RestoreLayoutFromRegistryEx(registrySubPath, GridLayoutOptions.AllOptions, focusFirstRow);
		}

		public void SaveLayoutToRegistryEx(string registrySubPath)
		{
			SaveLayoutToRegistryEx(registrySubPath, GridLayoutOptions.AllOptions);
		}

		/// <summary>
		/// Applies the filter first, then the column entries stored under Columns\ItemN, whose
		/// count is the Columns key's default value. An entry is applied only to a view column with
		/// the same field name, type name and image index. A missing or wrongly typed identifying
		/// value stops the whole restore at that entry, leaving earlier columns applied, while
		/// optional values of the wrong kind are skipped one at a time.
		/// </summary>
		public void RestoreLayoutFromRegistryEx(string registrySubPath, GridLayoutOptions options, bool focusFirstRow)
		{
			using (RegistryKey settingsKey = ApplicationSettings.GetUserLayoutsRegistryKey())
			{
				if (settingsKey == null)
					return;

				using (RegistryKey layoutKey = settingsKey.OpenSubKey(PATH_LAYOUT_GRIDVIEW + registrySubPath))
				{
					if (layoutKey == null)
						return;

					object objValue = null;

					objValue = layoutKey.GetValue("ActiveFilterString", null);
					if (objValue != null)
						ActiveFilterString = objValue.ToString();
					objValue = layoutKey.GetValue("ActiveFilterEnabled", null);
					if (objValue != null)
						ActiveFilterEnabled = Convert.ToBoolean(objValue);

					// The filter is applied even when the view has no columns yet; the column
					// settings need columns to match against.
					if (Columns.Count < 1)
						return;

					using (RegistryKey columnsKey = layoutKey.OpenSubKey("Columns"))
					{
						if (columnsKey == null)
							return;

						objValue = columnsKey.GetValue(string.Empty, null);
						// The count must be a DWord, as SaveLayoutToRegistryEx writes it.
						if (objValue == null || !(objValue is int))
							return;

						int columnCount = (int)objValue;
						for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
						{
							using (RegistryKey columnKey = columnsKey.OpenSubKey("Item" + columnIndex.ToString()))
							{
								if (columnKey == null)
									return;

								// Field names are saved with "Grouped" removed, so a column
								// currently bound to a "…Grouped" field does not match its entry
								// here.
								objValue = columnKey.GetValue("FieldName");
								if (objValue == null || !(objValue is string))
									return;
								string fieldName = (string)objValue;

								objValue = columnKey.GetValue("Type");
								if (objValue == null || !(objValue is string))
									return;
								string type = (string)objValue;

								objValue = columnKey.GetValue("ImageIndex");
								if (objValue == null || !(objValue is int))
									return;
								int imageIndex = (int)objValue;

								for (int i = 0; i < Columns.Count; i++)
								{
									GridColumn column = Columns[i];
									if (column.FieldName.Equals(fieldName) && column.ColumnType.Name.Equals(type))
									{
										if (column.ImageIndex.Equals(imageIndex))
										{
											objValue = columnKey.GetValue("GroupIndex");
											if (objValue != null && objValue is int)
												column.GroupIndex = (int)objValue;
											objValue = columnKey.GetValue("VisibleIndex");
											if (objValue != null && objValue is int)
												column.VisibleIndex = (int)objValue;
											objValue = columnKey.GetValue("Width");
											if (objValue != null && objValue is int)
												column.Width = (int)objValue;
											// Stored as the string from bool.ToString(), which
											// Convert.ToBoolean parses back.
											objValue = columnKey.GetValue("Visible");
											if (objValue != null && objValue is string)
												column.Visible = Convert.ToBoolean(objValue);
											objValue = columnKey.GetValue("SortIndex");
											if (objValue != null && objValue is int)
												column.SortIndex = (int)objValue;
											objValue = columnKey.GetValue("SortMode");
											if (objValue != null && objValue is int)
												column.SortMode = (DevExpress.XtraGrid.ColumnSortMode)objValue;
											objValue = columnKey.GetValue("SortOrder");
											if (objValue != null && objValue is int)
												column.SortOrder = (DevExpress.Data.ColumnSortOrder)objValue;
										}
									} 
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Does nothing while saving is suspended. Creates keys as needed under the same path the
		/// restore reads. ItemN keys beyond the current column count are left in place, but the
		/// stored count limits what the restore reads.
		/// </summary>
		public void SaveLayoutToRegistryEx(string registrySubPath, GridLayoutOptions options)
		{
			if (_suspendLayoutSaving)
				return;

			using (RegistryKey settingsKey = ApplicationSettings.GetUserLayoutsRegistryKey())
			{
				if (settingsKey == null)
					return;

				using (RegistryKey layoutKey = settingsKey.CreateSubKey(PATH_LAYOUT_GRIDVIEW + registrySubPath))
				{
					if (layoutKey == null)
						return;

					layoutKey.SetValue("ActiveFilterString", this.ActiveFilterString, RegistryValueKind.String);
					layoutKey.SetValue("ActiveFilterEnabled", this.ActiveFilterEnabled.ToString(), RegistryValueKind.String);
					
					using (RegistryKey columnsKey = layoutKey.CreateSubKey("Columns"))
					{
						if (columnsKey == null)
							return;

						// The empty name writes the key's default value, which the restore reads
						// as the column count.
						columnsKey.SetValue(string.Empty, Columns.Count, RegistryValueKind.DWord);

						for (int i = 0; i < Columns.Count; i++)
						{
							GridColumn column = Columns[i];
							using (RegistryKey columnKey = columnsKey.CreateSubKey("Item" + i.ToString()))
							{
								if(columnKey == null)
									return;

								columnKey.SetValue("FieldName", column.FieldName.Replace("Grouped", ""));
								columnKey.SetValue("Type", column.ColumnType.Name);
								// Int values are written as DWords, which the restore's "is int"
								// checks expect.
								columnKey.SetValue("ImageIndex", column.ImageIndex);

								columnKey.SetValue("GroupIndex", column.GroupIndex);
								columnKey.SetValue("VisibleIndex", column.VisibleIndex);
								columnKey.SetValue("Width", column.Width);
								columnKey.SetValue("Visible", column.Visible.ToString());
								columnKey.SetValue("SortIndex", column.SortIndex);
								columnKey.SetValue("SortMode", (int) column.SortMode);
								columnKey.SetValue("SortOrder", (int) column.SortOrder);
							}
						}
					}
				}
			}
		}
		#endregion

		#endregion

		#region More-correct filter row

		/// <summary>
		/// For any condition other than Equals, a non-empty value without a leading percent sign
		/// gets one; for example, "abc" is stored as "%abc".
		/// </summary>
		protected override void SetFilterRowValue(GridColumn column, object _value)
		{
			if (_value != DBNull.Value && _value != null &&
				column.OptionsFilter.AutoFilterCondition != AutoFilterCondition.Equals &&
				_value.ToString().Length > 0 && _value.ToString()[0] != '%')
				_value = "%" + _value.ToString();
			base.SetFilterRowValue(column, _value);
		}

		/// <summary>
		/// Removes every percent sign, not only the leading one, so "%50%" is shown as "50".
		/// </summary>
		protected override object GetFilterRowValue(GridColumn column)
		{
			object value = base.GetFilterRowValue(column);
			if (column.OptionsFilter.AutoFilterCondition != AutoFilterCondition.Equals && value is string)
				value = value.ToString().Replace("%", "");
			return value;
		}
		#endregion
	}
}
