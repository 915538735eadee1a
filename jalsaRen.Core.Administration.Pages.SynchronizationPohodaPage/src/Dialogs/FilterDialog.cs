/*
 * Shows a filter editor for one synchronization object, with a preview grid of the rows the filter
 * selects. The constructor builds a schema-only DataSet from the folder's data columns when
 * isImportToPohoda is set, or from the object's PohodaSynchronizationFields otherwise. It hands
 * that DataSet to the inherited filter control and then attaches lookup editors to enumerated
 * columns and format editors to numeric columns. GetSqlFilterString turns the control's expression
 * into SQL, mapping columns to folder expressions when importing. The Preview button passes that
 * SQL to the object's preview method and shows only the mapped columns in the lower split panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Helpers;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Models;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Common.RepositoryItems;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Dialogs
{
	internal class FilterDialog : jalsaRen.Core.GUI.Common.Dialogs.FilterDialog
	{
		private readonly jalsaRenWSManagementStore itemStore;
		private readonly SynchronizationObjectBase synchronizationObject;
		private readonly SynchronizationObjectsHelper synchronizationFieldsHelper;
		private readonly EnumerationsManager enumerationsManager;
		/// <summary>
		/// Folder column definitions, read by the SQL translator and by the numeric editor setup;
		/// assigned only after Initialize has received the DataSet.
		/// </summary>
		private readonly TableColumn[] folderTableColumns;
		/// <summary>
		/// Decides which field set the filter offers, which SQL translator runs, and which preview
		/// direction the Preview button queries.
		/// </summary>
		private readonly bool isImportToPohoda;

		private IContainer components;
		private SplitContainerControl SplitContainerControl;
		private GridControl grdFilteredDataPreview;
		private GridView grdvFilterDataPreview;
		private LangButton btnPreview;

		public FilterDialog(jalsaRenWSManagementStore itemStore, SynchronizationObjectBase synchronizationObject,
			string filterString, bool isImportToPohoda)
		{
			// Only the store and the object are checked; filterString may be null and is assigned
			// as is.
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			if (synchronizationObject == null)
			{
				throw new ArgumentNullException("synchronizationObject");
			}

			this.itemStore = itemStore;
			this.synchronizationObject = synchronizationObject;
			synchronizationFieldsHelper = new SynchronizationObjectsHelper(itemStore);
			enumerationsManager = new EnumerationsManager(this.itemStore, true, null);
			this.isImportToPohoda = isImportToPohoda;

			// InitializeComponent has to come first, because InitializeFilterControl puts the
			// inherited filter control into SplitContainerControl.Panel1, which is created there.
			InitializeComponent();
			InitializeFilterControl();

			var synchronizationFields = isImportToPohoda
				? synchronizationFieldsHelper.GetFolderDataColumns(synchronizationObject.SynchronizationFolderName)
				: this.synchronizationObject.PohodaSynchronizationFields;

			var dataSet = CreateFilterControlDataSet(synchronizationFields);
			Initialize(dataSet);

			folderTableColumns =
				synchronizationFieldsHelper.GetFolderTableColumns(this.synchronizationObject.SynchronizationFolderName)
					.ToArray();
			// Both editor loops find gridView columns by field name, so they run after Initialize
			// has been given the field set; the saved FilterString is applied last.
			CreateEnumerationColumnEditors(gridView, gridControl);
			CreateNumericColumnEditors();
			FilterString = filterString;
		}

		/// <summary>
		/// A null or empty filter is returned unchanged. In export mode the expression is
		/// translated with the inherited helper. When importing, PohodaFilterStringHelper replaces
		/// each column name with its folder SQL Expression.
		/// </summary>
		public string GetSqlFilterString()
		{
			if (string.IsNullOrEmpty(filter.FilterString))
			{
				return filter.FilterString;
			}

			if (isImportToPohoda == false)
			{
				return new DevExpressFilterStringHelper(filter.FilterString).GetSQLFilter();
			}

			return new PohodaFilterStringHelper(filter.FilterString, folderTableColumns).GetSQLFilter();
		}

		/// <summary>
		/// Drops everything up to and including the first dot, so "Common.TypeEn" becomes "TypeEn"
		/// and "A.B.C" becomes "B.C"; a name with no dot is returned unchanged.
		/// </summary>
		private string GetColumnNameWithoutPrefix(TableColumn tableColumn)
		{
			if (tableColumn.ColumnName.IndexOf(".") < 0)
			{
				return tableColumn.ColumnName;
			}

			return tableColumn.ColumnName.Substring(tableColumn.ColumnName.IndexOf(".") + 1);
		}

		private void btnPreview_Click(object sender, EventArgs e)
		{
			RefreshPreviewData();
		}

		private void InitializeFilterControl()
		{
			SplitContainerControl.Panel1.Controls.Add(filter);
			filter.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// The given DataColumn instances go into one new unnamed table. ADO.NET lets a column
		/// belong to only one table, so AddRange throws if any of them already has one.
		/// </summary>
		private DataSet CreateFilterControlDataSet(DataColumn[] synchronizationFields)
		{
			var dataSet = new DataSet();
			dataSet.Tables.Add().Columns.AddRange(synchronizationFields);

			return dataSet;
		}

		/// <summary>
		/// The filter grid names columns with the folder prefix, while the preview grid uses bare
		/// names, so RefreshPreviewData passes useTablePefix false. Enumerated columns with no
		/// matching grid column are skipped.
		/// </summary>
		private void CreateEnumerationColumnEditors(GridView gridView, GridControl gridControl,
			bool useTablePefix = true)
		{
			foreach (TableColumn column in synchronizationFieldsHelper.GetFolderEnumeratedTableColumns(
				synchronizationObject.SynchronizationFolderName))
			{
				var columnName = useTablePefix ? column.ColumnName : GetColumnNameWithoutPrefix(column);

				var gridViewColumn = gridView.Columns.FirstOrDefault(x => x.FieldName == columnName);

				if (gridViewColumn != null)
				{
					var repositoryItem = CreateEnumeratedRepositoryItem(column, gridControl);

					gridControl.RepositoryItems.Add(repositoryItem);
					gridViewColumn.ColumnEdit = repositoryItem;
				}
			}
		}

		private void CreateNumericColumnEditors()
		{
			// When importing, a numeric column gets an editor only if it has a folder definition
			// whose Format is standard. In export mode every numeric column gets a fixed "F"
			// editor.
			foreach (var gridColumn in gridView.Columns.Cast<GridColumn>().Where(x => x.ColumnType.IsNumericType()))
			{
				if (isImportToPohoda)
				{
					var column = folderTableColumns.FirstOrDefault(x => x.ColumnName == gridColumn.FieldName);
					if (column != null && FormatHelper.IsStandard(column.Format))
					{
						gridColumn.ColumnEdit = CreateFormatedRepositoryItem(column.Format, column.EditMask);
					}
				}
				else
				{
					gridColumn.ColumnEdit = CreateFormatedRepositoryItem("F");
				}
			}
		}

		private void RefreshPreviewData()
		{
			// The direction is inverted: with isImportToPohoda false the preview reads data from
			// the other side. GetDataPreview returns null on a handled error, which clears the
			// grid.
			grdFilteredDataPreview.DataSource = GetDataPreview(synchronizationObject, !isImportToPohoda);

			foreach (GridColumn column in grdvFilterDataPreview.Columns)
			{
				column.OptionsColumn.AllowSort = DefaultBoolean.True;
				column.OptionsColumn.AllowGroup = DefaultBoolean.True;
				// Matches when FullName is "System.Boolean"; such columns are 50 pixels wide and
				// all others 100.
				column.Width = column.ColumnType.FullName == typeof(bool).ToString() ? 50 : 100;
			}

			// Lookup editors are reattached after every refresh because the grid regenerates its
			// columns from the new DataSource.
			CreateEnumerationColumnEditors(grdvFilterDataPreview, grdFilteredDataPreview, false);
		}

		private DataTable GetDataPreview(SynchronizationObjectBase synchronizationObject, bool previewDataFromPohoda)
		{
			DataTable previewData;
			try
			{
				// Both branches call this.synchronizationObject, the field, not the parameter of
				// the same name.
				previewData = previewDataFromPohoda
					? this.synchronizationObject.PreviewDataForImportFromPohoda(GetSqlFilterString())
					: this.synchronizationObject.PreviewDataForImportToPohoda( GetSqlFilterString());
			}
			catch (PohodaSynchronizationException)
			{
				throw;
			}
			catch (Exception ex)
			{
				var message = this.GetResourceString("WarnFilterCouldNotBeApplied");

				Logger.LogError(message, ex);
				MessageBoxHelper.ShowError(message);

				return null;
			}

			// Only mapped columns are kept. Data read from the other side is matched on
			// MappedField, and local data on Field with its table prefix removed. Columns are
			// collected first and removed afterwards because removing them during the foreach over
			// Columns would break the enumeration.
			var mappingItems = synchronizationObject.GetMappingItems(null);
			var columnsToRemove = new List<DataColumn>();

			foreach (DataColumn column in previewData.Columns)
			{
				if (mappingItems.Any(x => (previewDataFromPohoda
					                          ? x.MappedField
					                          : RemoveTablePrefix(synchronizationObject, x.Field)) == column.ColumnName) ==
				    false)
				{
					columnsToRemove.Add(column);
				}
			}

			foreach (var column in columnsToRemove)
			{
				previewData.Columns.Remove(column);
			}

			return previewData;
		}

		private string RemoveTablePrefix(SynchronizationObjectBase synchronizationObject, string expression)
		{
			// The Common folder strips both "Common." and "Projects.". Other folders strip their
			// own name plus a dot, so in folder "Carts" "Carts.Name" becomes "Name". Replace
			// removes every occurrence, not only a leading one.
			if (synchronizationObject.SynchronizationFolderName == "Common")
			{
				return expression.Replace("Common.", null).Replace("Projects.", null);
			}

			return expression.Replace(synchronizationObject.SynchronizationFolderName + ".", null);
		}

		private RepositoryItem CreateEnumeratedRepositoryItem(TableColumn column, GridControl gridControl)
		{
			var enumerationItems = GetEnumerationDataSource(column);

			var valueMember = "ItemGuid";
			var displayMember = "Text";

			// The popup shows one ascending Text column with headers, menus, filtering and
			// customization turned off; the stored value is ItemGuid. DataSource can be null when
			// the enumeration has no items.
			var repositoryItemLookUpEdit = new AutoSaveRepositoryItemGridLookUpEdit
			{
				AutoHeight = true,
				NullText = "",
				PopupFormWidth = 200
			};

			repositoryItemLookUpEdit.View.OptionsBehavior.AutoPopulateColumns = false;
			repositoryItemLookUpEdit.View.OptionsCustomization.AllowColumnMoving = false;
			repositoryItemLookUpEdit.View.OptionsCustomization.AllowColumnResizing = false;
			repositoryItemLookUpEdit.View.OptionsCustomization.AllowFilter = false;
			repositoryItemLookUpEdit.View.OptionsCustomization.AllowGroup = false;
			repositoryItemLookUpEdit.View.OptionsCustomization.AllowRowSizing = false;
			repositoryItemLookUpEdit.View.OptionsView.ShowAutoFilterRow = false;
			repositoryItemLookUpEdit.View.OptionsView.ShowFooter = false;
			repositoryItemLookUpEdit.View.OptionsView.ShowIndicator = false;
			repositoryItemLookUpEdit.View.OptionsView.ShowColumnHeaders = false;

			repositoryItemLookUpEdit.View.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			repositoryItemLookUpEdit.View.OptionsMenu.EnableColumnMenu = false;
			repositoryItemLookUpEdit.View.OptionsMenu.EnableFooterMenu = false;
			repositoryItemLookUpEdit.View.OptionsMenu.EnableGroupPanelMenu = false;
			repositoryItemLookUpEdit.View.OptionsFilter.AllowFilterEditor = false;

			var newColumn = repositoryItemLookUpEdit.View.Columns.Add();
			newColumn.Caption = column.Caption;
			newColumn.FieldName = displayMember;
			newColumn.Visible = true;
			newColumn.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;

			repositoryItemLookUpEdit.DisplayMember = displayMember;
			repositoryItemLookUpEdit.ValueMember = valueMember;
			repositoryItemLookUpEdit.DataSource = enumerationItems;
			return repositoryItemLookUpEdit;
		}

		private RepositoryItem CreateFormatedRepositoryItem(string format, string editMask = null)
		{
			var repositoryItem = new RepositoryItemTextEdit();

			// "C" is turned into "F" before anything else, so a currency format shows as
			// fixed-point. DisplayFormat is set only for standard strings. The numeric mask uses
			// editMask when given and the format otherwise, so an export column gets "F" for both.
			repositoryItem.DisplayFormat.FormatType = FormatType.Custom;

			if (format == "C")
			{
				format = "F";
			}

			if (FormatHelper.IsStandard(format))
			{
				repositoryItem.DisplayFormat.FormatString = format;
			}

			repositoryItem.Mask.MaskType = MaskType.Numeric;
			repositoryItem.Mask.EditMask = editMask ?? format;

			return repositoryItem;
		}

		/// <summary>
		/// Sources are tried in a fixed order: the special Common.TypeEn column, workflow state
		/// columns, enumeration types, then lookup tables. A column matching none of them throws,
		/// and because this runs from the constructor, the dialog is not created.
		/// </summary>
		private EnumerationList[] GetEnumerationDataSource(TableColumn column)
		{
			if (column.ColumnName == "Common.TypeEn")
			{
				return GetMergedContractTypes();
			}

			if (string.IsNullOrEmpty(column.WorkflowParentType) == false)
			{
				return GetMergedStatesEnumerations();
			}

			if (string.IsNullOrEmpty(column.EnumType) == false)
			{
				return GetDataSourceByEnumType(column.EnumType);
			}

			if (string.IsNullOrEmpty(column.Table) == false)
			{
				return GetEnumerationDataSourceByTableName(column.Table, column.DisplayField);
			}

			throw new InvalidOperationException("Data source for enumerated field cannot be obtained");
		}

		private EnumerationList[] GetDataSourceByEnumType(string enumType)
		{
			var enumerationItems = enumerationsManager.LoadEnumeration(enumType, false, null, true);
			// Returns null, not an empty array, when the enumeration has no items; callers test
			// for both.
			if (enumerationItems.IsEmpty() == false)
			{
				return enumerationItems.Select(x => new EnumerationList(x.ItemGuid, x.Text)).ToArray();
			}

			return null;
		}

		private EnumerationList[] GetEnumerationDataSourceByTableName(string folderName, string displayField)
		{
			// Loads every item in the folder named by the column's Table. GetGuid(...).Value
			// throws if a row has no ItemGUID.
			var dataSet = itemStore.SearchItemsIntoDataSet(null, folderName, null, null);
			if (dataSet.DataSetHasData() == false)
			{
				return null;
			}

			return dataSet.GetDataTable().Rows.Cast<DataRow>()
				.Select(x => new EnumerationList(x.GetGuid("ItemGUID").Value, x.GetString(displayField))).ToArray();
		}

		/// <summary>
		/// Builds one entry per workflow-driven enumeration item: workflow model, then its Models
		/// item, then the EnumTypes item referenced by EnumTypeGUID. The entry pairs that item's
		/// EnumName with the item's display text. Items missing any step are skipped. Folders other
		/// than Common and Carts throw.
		/// </summary>
		private EnumerationType[] GetEnumerationTypes(string folderName)
		{
			bool isContainerState;
			var enumerationTypes = new List<EnumerationType>();
			var workflowEnumGroups = new Dictionary<string, EnumValueItem[]>();

			if (folderName == "Common")
			{
				string[] enumArray = new[] {"ProjectType", "LeadType"};

				for (int i = 0; i < enumArray.Length; i++)
				{
					var enumName = enumArray[i];
					var enumItems = enumerationsManager.LoadEnumeration(enumName, true, null, false);
					if (enumItems != null)
					{
						// Keys become "Project" and "Lead"; with two groups loaded, labels read
						// e.g. "Project - " followed by the item text.
						workflowEnumGroups.Add(enumName.Replace("Type", null), enumItems);
					}
				}
			}
			else if (folderName == "Carts")
			{
				var enumItems = enumerationsManager.LoadEnumeration("CartType", true, null, false);
				if (enumItems != null)
				{
					workflowEnumGroups.Add("Carts", enumItems);
				}
			}
			else
			{
				throw new InvalidOperationException(folderName + " is unsupported folder name");
			}

			// The group name is added to labels only when more than one group loaded, so Carts
			// labels keep the bare item text.
			var useBothWords =
				workflowEnumGroups.Count > 1;
			foreach (var workflowEnumGroup in workflowEnumGroups)
			{
				foreach (var enumItem in workflowEnumGroup.Value)
				{
					var enumTypeGuid = BasicWorkflowManager.GetWorkflowModelByParentTypeGuid(itemStore, enumItem.ItemGuid,
						out isContainerState);

					if (enumTypeGuid != null)
					{
						var entity = itemStore.LoadItem(enumTypeGuid.Value, "Models");

						if (entity != null)
						{
							var enumType = itemStore.LoadItem(entity.GetGuid("EnumTypeGUID").Value,
								"EnumTypes");

							if (enumType != null)
							{
								var resultString = enumItem.Text;

								if (useBothWords)
								{
									resultString = $"{workflowEnumGroup.Key} - {resultString}";
								}

								enumerationTypes.Add(new EnumerationType(enumType.GetString("EnumName"), resultString));
							}
						}
					}
				}
			}

			return enumerationTypes.ToArray();
		}

		/// <summary>
		/// No types returns null. One type returns its items without prefixes. For several types,
		/// each item gets its type's label as a prefix, so states of different workflows can be
		/// told apart in one list.
		/// </summary>
		private EnumerationList[] GetMergedStatesEnumerations()
		{
			var enumTypes = GetEnumerationTypes(synchronizationObject.SynchronizationFolderName);

			if (enumTypes.IsEmpty())
			{
				return null;
			}

			if (enumTypes.Length == 1)
			{
				return GetDataSourceByEnumType(enumTypes.Select(x => x.EnumType).First());
			}

			var list = new List<EnumerationList>();

			foreach (var enumType in enumTypes)
			{
				var enums = GetDataSourceByEnumType(enumType.EnumType);

				if (enums.IsEmpty() == false)
				{
					foreach (var item in enums)
					{
						item.AddPrefix(enumType.EnumerationName);
					}

					list.AddRange(enums);
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// Combines ProjectType and LeadType items, prefixed "Project" and "Lead". Unlike the
		/// states method, this returns an empty array rather than null when neither loads.
		/// </summary>
		private EnumerationList[] GetMergedContractTypes()
		{
			var datasource = new List<EnumerationList>();
			string[] enumNames = new[] {"ProjectType", "LeadType"};

			foreach (var name in enumNames)
			{
				var items = GetDataSourceByEnumType(name);

				if (items != null)
				{
					foreach (var item in items)
					{
						item.AddPrefix(name.Replace("Type", string.Empty));
					}

					datasource.AddRange(items);
				}
			}

			return datasource.ToArray();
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
		/// The split is vertical (Horizontal false), with the filter control in the upper panel and
		/// the read-only preview grid below. The filter's Location and Size set here are overridden
		/// by Dock Fill in InitializeFilterControl.
		/// </summary>
		private void InitializeComponent()
		{
			this.SplitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
			this.grdFilteredDataPreview = new DevExpress.XtraGrid.GridControl();
			this.grdvFilterDataPreview = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.btnPreview = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			((System.ComponentModel.ISupportInitialize)(this.SplitContainerControl)).BeginInit();
			this.SplitContainerControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdFilteredDataPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdvFilterDataPreview)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(439, 348);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(520, 348);
			// 
			// filter
			// 
			this.filter.Location = new System.Drawing.Point(24, 12);
			this.filter.Size = new System.Drawing.Size(607, 178);
			// 
			// SplitContainerControl
			// 
			this.SplitContainerControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SplitContainerControl.Horizontal = false;
			this.SplitContainerControl.Location = new System.Drawing.Point(0, 0);
			this.SplitContainerControl.Name = "SplitContainerControl";
			this.SplitContainerControl.Panel2.Controls.Add(this.grdFilteredDataPreview);
			this.SplitContainerControl.Size = new System.Drawing.Size(607, 342);
			this.SplitContainerControl.SplitterPosition = 133;
			this.SplitContainerControl.TabIndex = 22;
			// 
			// grdFilteredDataPreview
			// 
			this.grdFilteredDataPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdFilteredDataPreview.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdFilteredDataPreview.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdFilteredDataPreview.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdFilteredDataPreview.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdFilteredDataPreview.EmbeddedNavigator.Buttons.NextPage.Visible = false;
			this.grdFilteredDataPreview.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
			this.grdFilteredDataPreview.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdFilteredDataPreview.Location = new System.Drawing.Point(0, 0);
			this.grdFilteredDataPreview.MainView = this.grdvFilterDataPreview;
			this.grdFilteredDataPreview.Margin = new System.Windows.Forms.Padding(8);
			this.grdFilteredDataPreview.Name = "grdFilteredDataPreview";
			this.grdFilteredDataPreview.Size = new System.Drawing.Size(607, 204);
			this.grdFilteredDataPreview.TabIndex = 4;
			this.grdFilteredDataPreview.UseEmbeddedNavigator = true;
			this.grdFilteredDataPreview.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.grdvFilterDataPreview});
			// 
			// grdvFilterDataPreview
			// 
			this.grdvFilterDataPreview.GridControl = this.grdFilteredDataPreview;
			this.grdvFilterDataPreview.IndicatorWidth = 10;
			this.grdvFilterDataPreview.Name = "grdvFilterDataPreview";
			this.grdvFilterDataPreview.OptionsBehavior.Editable = false;
			this.grdvFilterDataPreview.OptionsCustomization.AllowQuickHideColumns = false;
			this.grdvFilterDataPreview.OptionsLayout.Columns.AddNewColumns = false;
			this.grdvFilterDataPreview.OptionsLayout.Columns.RemoveOldColumns = false;
			this.grdvFilterDataPreview.OptionsMenu.EnableColumnMenu = false;
			this.grdvFilterDataPreview.OptionsMenu.EnableFooterMenu = false;
			this.grdvFilterDataPreview.OptionsMenu.EnableGroupPanelMenu = false;
			this.grdvFilterDataPreview.OptionsView.ColumnAutoWidth = false;
			this.grdvFilterDataPreview.OptionsView.ShowGroupPanel = false;
			this.grdvFilterDataPreview.OptionsView.ShowIndicator = false;
			// 
			// btnPreview
			// 
			this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPreview.Location = new System.Drawing.Point(358, 348);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(75, 23);
			this.btnPreview.TabIndex = 34;
			this.btnPreview.Text = "Preview";
			this.btnPreview.Translate = "Preview";
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// FilterDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(607, 383);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.SplitContainerControl);
			this.MaximizeBox = true;
			this.MinimumSize = new System.Drawing.Size(268, 195);
			this.Name = "FilterDialog";
			this.Text = "FILTER_DIALOG_TITLE";
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.filter, 0);
			this.Controls.SetChildIndex(this.SplitContainerControl, 0);
			this.Controls.SetChildIndex(this.btnPreview, 0);
			((System.ComponentModel.ISupportInitialize)(this.SplitContainerControl)).EndInit();
			this.SplitContainerControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdFilteredDataPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdvFilterDataPreview)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Pairs an EnumName from the EnumTypes folder with the label used to prefix that
		/// enumeration's items.
		/// </summary>
		private struct EnumerationType
		{
			internal EnumerationType(string enumType, string enumerationName)
			{
				EnumType = enumType;
				EnumerationName = enumerationName;
			}

			internal string EnumType { get; private set; }

			internal string EnumerationName { get; private set; }
		}

		/// <summary>
		/// Changes column lookup so that a filter column name translates to the SQL Expression from
		/// the folder's table definitions, not to the bare name.
		/// </summary>
		private class PohodaFilterStringHelper : DevExpressFilterStringHelper
		{
			private readonly jalsaRen.Core.Xml.TableDefinition.TableColumn[] folderTableColumns;

			public PohodaFilterStringHelper(string filterString,
				jalsaRen.Core.Xml.TableDefinition.TableColumn[] folderTableColumns)
				: base(filterString)
			{
				this.folderTableColumns = folderTableColumns;
			}

			protected override string GetColumnExpression(string columnName)
			{
				var columns = folderTableColumns.Where(x => x.ColumnName == columnName);

				// Exactly one definition must match. Zero or several matches log different
				// messages, then show one generic error and return null for that column.
				if (columns.Count() == 1)
				{
					return columns.First().Expression;
				}
				else
				{
					if (columns.IsEmpty())
					{
						Logger.LogError("Could not found definition for filter field '" + columnName + "'");
					}
					else
					{
						Logger.LogError("There is more than one column definition for filter field '" + columnName +
						                "'");
					}

					MessageBoxHelper.ShowError(
						"Filter could not be applied, could not obtain column definition for some fields used in filter");
					return null;
				}
			}
		}
	}
}
