/*
 * Lets the user map the columns of one Excel sheet to the fields a folder can import. Handle
 * creation posts Initialize, which reads the sheet schema from the data reader, fills the sheet
 * combo, builds the lookup list of mappable fields and selects a default sheet; that selection
 * raises SelectedIndexChanged, and LoadData then rebuilds the mapping rows with guessed fields and
 * sample values. Two pieces of state must stay in step: the Field and Processed values of each
 * mapping row, and MappedExcelField on each lookup item. Grid and editor handlers update both and
 * raise MappingChanged, and GetMappedFields reads the final result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using jalsaRen.Core.Constants;
using jalsaRen.Core.DataImporter;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.DataImport.Controls;
using jalsaRen.Core.GUI.DataImport.Interfaces;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.DataImport.Pages
{
	public partial class ColumnsMappingPage : DataImportDialogPageBase, IDataImportDialogPage
	{
		/// <summary>
		/// Contacts full-name field. If it is mapped together with any field in
		/// NameFields.Collection, the user is asked which side to keep.
		/// </summary>
		private const string CONTACTS_FULL_NAME_FIELD_NAME = "FileAs";

		private readonly IImportFieldsProvider importFieldsProvider;
		private readonly PermissionsManager permissionsManager;
		private readonly ExcelDataReader dataReader;
		/// <summary>
		/// Text shown in an empty Field cell: the first while the row is unprocessed, the second
		/// once it is marked Processed. Both are set only by the dependency constructor.
		/// </summary>
		private readonly string notRecognizedDisplayText;
		private readonly string doNotImportDisplayText;

		/// <summary>
		/// Data are kept in memory for faster availability and in case of multiple usage of query results.
		/// </summary>
		private Dictionary<string, ImportDataColumn[]> importDataSchema;

		/// <summary>
		/// Keyed by internal field name. MappedExcelField names the Excel column currently mapped
		/// to that field, and the popup filter hides fields that already have one. It stays null
		/// until Initialize runs.
		/// </summary>
		private Dictionary<string, ImportFieldItem> fieldGridLookUpDataSource;
		/// <summary>
		/// Carries whether any field is mapped. It is raised at the end of LoadData and after each
		/// mapping change made by the user.
		/// </summary>
		internal event EventHandler<MappingChangedArgs> MappingChanged;
		/// <summary>
		/// Color.Empty means not computed yet. SetInactiveTextColor fills it once, and every later
		/// dimmed cell reuses the value.
		/// </summary>
		private Color inactiveTextColor = Color.Empty;

		/// <summary>
		/// Builds the designer controls and applies fonts for the current visual style. A style
		/// other than Classic or Modern throws.
		/// </summary>
		public ColumnsMappingPage()
		{
			InitializeComponent();

			if (!DesignMode)
			{
				switch (ApplicationSettings.ApplicationVisualStyle)
				{
					case ApplicationVisualStyle.Classic:
						Appearance.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
						grdMappings.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

						this.jalsaRenFieldGridColumn.AppearanceHeader.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
						this.sampleDataGridColumn.AppearanceHeader.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
						excelFieldGridColumn.AppearanceHeader.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
						this.excelFieldGridColumn.AppearanceCell.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
						mapFieldsLabel.Appearance.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
						this.chooseSheetLabel.Appearance.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
						this.SheetsComboBox.Properties.Appearance.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
						break;

					case ApplicationVisualStyle.Modern:
						excelFieldGridColumn.AppearanceHeader.Font = new Font("Segoe UI Semibold", grdvMappings.Appearance.HeaderPanel.Font.Size);
						this.excelFieldGridColumn.AppearanceCell.Font = new Font("Segoe UI Semibold", this.excelFieldGridColumn.AppearanceCell.Font.Size);
						break;

					default:
						throw new NotImplementedException();
				}
			}

			// Rows whose Field is ItemID, the "#" column that GetMappedField maps automatically,
			// stay in the table but are not shown in the grid.
			this.grdvMappings.ActiveFilterString = "[Field] <> 'ItemID'";
		}

		/// <summary>
		/// Chains to the parameterless constructor, then rejects null dependencies. In design mode
		/// it returns right after storing them, so the Delete key handler and the resource texts
		/// are not set up.
		/// </summary>
		public ColumnsMappingPage(ExcelDataReader dataReader, IImportFieldsProvider importFieldsProvider, PermissionsManager permissionsManager)
			: this()
		{
			if (dataReader == null)
			{
				throw new ArgumentNullException("dataReader");
			}

			if (importFieldsProvider == null)
			{
				throw new ArgumentNullException("importFieldsProvider");
			}

			if (permissionsManager == null)
			{
				throw new ArgumentNullException("permissionsManager");
			}

			this.dataReader = dataReader;
			this.importFieldsProvider = importFieldsProvider;
			this.permissionsManager = permissionsManager;

			if (DesignMode)
			{
				return;
			}

			this.grdMappings.PreviewKeyDown += OnGridMappingsKeyDown;
			this.sampleDataGridColumn.Caption = this.GetResourceString("SampleData");
			this.notRecognizedDisplayText = this.GetResourceString("NotRecognized");
			this.doNotImportDisplayText = this.GetResourceString("DoNotImport");
			// The editor shows NullText for an empty cell, so every row starts showing the "not
			// recognized" text.
			this.fieldGridLookUpEditRepositoryItem.NullText = this.notRecognizedDisplayText;
		}

		public override string HeaderText
		{
			get
			{
				return this.GetResourceString("ColumnsMappingHeader");
			}
		}

		/// <summary>
		/// Requires a selected sheet. With none, SelectedItem is null and reading SheetName on it
		/// throws.
		/// </summary>
		public string ExcelDataTableName
		{
			get
			{
				return ((SheetComboBoxItem)this.SheetsComboBox.SelectedItem).SheetName;
			}
		}

		public override ImportDialogButtonDescriptor ProcessButton
		{
			get
			{
				return new ImportDialogButtonDescriptor("Import", true, ButtonKind.Accept);
			}
		}

		public override ImportDialogButtonDescriptor CancelButton
		{
			get
			{
				return new ImportDialogButtonDescriptor("Cancel", true, ButtonKind.Cancel, true);
			}
		}

		public override ImportDialogButtonDescriptor BackButton
		{
			get
			{
				return null;
			}
		}

		public override string GetTitle()
		{
			return ResourceManager.GetResourceString("MENU_ITEM_IMPORT_FROM_EXCEL");
		}

		/// <summary>
		/// Returns internal field name to Excel column name, skipping rows with an empty Field.
		/// Dictionary.Add throws if two rows hold the same field; the popup filter normally keeps
		/// fields unique.
		/// </summary>
		public Dictionary<string, string> GetMappedFields()
		{
			Dictionary<string, string> mappedFieldData = new Dictionary<string, string>();

			foreach (DataRow row in this.mappingDataSet.GetDataTable().Rows)
			{
				string field = row.GetString("Field");
				if (!string.IsNullOrEmpty(field))
				{
					mappedFieldData.Add(field, row.GetString("ExcelField"));
				}
			}

			return mappedFieldData;
		}

		/// <summary>
		/// True only when every row has Processed set. An empty table yields true.
		/// </summary>
		internal bool IsAllFieldsProcessed()
		{
			return !this.mappingDataSet.GetDataTable().Rows.AsEnumerable().Any(x => !x.GetBoolean("Processed") == true);
		}

		internal bool IsAnyExcelFieldMappedToJalsarenField()
		{
			return this.mappingDataSet.GetDataTable().Rows.AsEnumerable().Any(x => !string.IsNullOrEmpty(x.GetString("Field")));
		}

		/// <summary>
		/// Applies to the Contacts folder only. It returns false when Company was filtered out by
		/// IsFieldForMapping, and so is missing from the lookup source.
		/// </summary>
		internal bool IsContactsCompanyFieldMapped()
		{
			if (this.importFieldsProvider.FolderName != Tables.Contacts.ToString())
			{
				return false;
			}

			ImportFieldItem companyField;
			if (!this.fieldGridLookUpDataSource.TryGetValue(Fields.Company.ToString(), out companyField))
			{
				return false;
			}

			return !string.IsNullOrEmpty(companyField.MappedExcelField);
		}

		/// <summary>
		/// Marks every row as processed, so unmapped rows are treated as "do not import"; Field
		/// values are left as they are. The finally block resumes grid updates even if a row write
		/// throws.
		/// </summary>
		internal void SetAllUnrecognizedFieldsToBeNotImported()
		{
			try
			{
				this.grdvMappings.BeginDataUpdate();

				foreach (DataRow row in this.mappingDataSet.GetDataTable().Rows)
				{
					if (!Convert.ToBoolean(row[isProcessedDataColumn.ColumnName]))
					{
						row[isProcessedDataColumn.ColumnName] = true;
					}
				}
			}
			finally
			{
				this.grdvMappings.EndDataUpdate();
			}
		}

		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated(e);

			// Posts Initialize to the UI message queue, so it runs after handle creation returns
			// rather than inside it. Initialize may close the parent form.
			this.BeginInvoke(new MethodInvoker(Initialize));
		}

		private void Initialize()
		{
			try
			{
				// If reading fails, the parent form is closed and IsInitialized stays false.
				this.importDataSchema = this.dataReader.GetDataSchema();
			}
			catch (Exception ex)
			{
				Logger.LogError("Error occured during excel file data reading", ex);
				this.ParentForm.Close();
				return;
			}

			// When no sheet has any column, the form is hidden before the warning is shown, then
			// closed. Setup below is skipped.
			if (!this.importDataSchema.Values.Any(x => x?.Length > 0))
			{
				ParentForm.Hide();
				MessageBoxHelper.Warn(StaticCachedResourceStringManager.GetResourceString(typeof(Importer).Assembly, "Import_NoDataToImport"));
				ParentForm.Close();
				return;
			}

			// With a single sheet there is nothing to choose, so the sheet selector panel is
			// hidden.
			if (this.importDataSchema.Keys.Count == 1)
			{
				sheetPanel.Hide();
			}

			this.SheetsComboBox.Properties.Items.AddRange(importDataSchema.Keys.Select(sheetName => new SheetComboBoxItem(sheetName)).ToArray());

			// Must come before the sheet is selected. Setting SelectedItem raises
			// SelectedIndexChanged, and LoadData then reads fieldGridLookUpDataSource.
			this.InitializeFieldRepositoryItem();

			this.SheetsComboBox.SelectedItem = this.GetDefaultSheetForImport();
			this.IsInitialized = true;
		}

		/// <summary>
		/// Builds the lookup source from fields that pass IsFieldForMapping and binds it to the
		/// Field editor. ToDictionary throws if two fields share an internal name.
		/// </summary>
		private void InitializeFieldRepositoryItem()
		{
			this.fieldGridLookUpDataSource = this.importFieldsProvider.Fields.Where(x => IsFieldForMapping(x)).ToDictionary(x => x.InternalName, y => new ImportFieldItem(y.InternalName, y.DisplayName));

			this.fieldGridLookUpEditRepositoryItem.DataSource = this.fieldGridLookUpDataSource.Values.ToArray();
			this.fieldGridLookUpEditRepositoryItem.DisplayMember = "DisplayName";
			this.fieldGridLookUpEditRepositoryItem.ValueMember = "InternalName";

			this.fieldGridLookUpEditRepositoryItem.View.OptionsView.ShowColumnHeaders = false;
			this.fieldGridLookUpEditRepositoryItem.View.OptionsView.ShowAutoFilterRow = false;
			this.fieldGridLookUpEditRepositoryItem.View.OptionsView.ShowIndicator = false;
			this.fieldGridLookUpEditRepositoryItem.View.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;

			// Adds a visible column bound to DisplayName and sorted ascending, so the popup lists
			// fields alphabetically by display name. Column headers are hidden, so its caption is
			// never shown.
			GridColumn sortColumn = this.fieldGridLookUpEditRepositoryItem.View.Columns.Add();
			sortColumn.Caption = this.fieldGridLookUpEditRepositoryItem.ValueMember;
			sortColumn.FieldName = this.fieldGridLookUpEditRepositoryItem.DisplayMember;
			sortColumn.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
			sortColumn.Visible = true;
		}

		/// <summary>
		/// Keeps a system field only if it is ID or HID, then drops the names in systemFields, then
		/// requires All or Own column permission. A Readonly field, for example, is excluded. An
		/// unknown permission value throws.
		/// </summary>
		private bool IsFieldForMapping(IImportFieldDefinition field)
		{
			if (field.IsSystem && field.InternalName != "ID" && field.InternalName != "HID")
			{
				return false;
			}

			if (systemFields.Contains(field.InternalName))
			{
				return false;
			}

			ColumnPermissionType requiredPermission = this.permissionsManager.RequestColumnPermission(this.importFieldsProvider.FolderName, field.InternalName);
			switch (requiredPermission)
			{
				case ColumnPermissionType.None:
				case ColumnPermissionType.Invisible:
				case ColumnPermissionType.Readonly:
					return false;

				case ColumnPermissionType.All:
				case ColumnPermissionType.Own:
					return true;

				default:
					throw new NotImplementedException(string.Format("'{0}' is not supported {1}", requiredPermission, "ColumnPermissionType"));
			}
		}

		/// <summary>
		/// Clears all mapping rows and rebinds the Excel column lookup for the selected sheet. If
		/// reading sample data fails, it logs and returns with an empty table and without raising
		/// MappingChanged. The caller passes the selected sheet's name, so sheetName and
		/// ExcelDataTableName refer to the same sheet.
		/// </summary>
		private void LoadData(string sheetName)
		{
			DataRowCollection mappingTableRows = this.mappingDataSet.Tables[0].Rows;
			mappingTableRows.Clear();

			this.sourceDataColumnGridLookUpEditRepositoryItem.DataSource = this.importDataSchema[this.ExcelDataTableName];

			Dictionary<string, string> sampleData;
			try
			{
				sampleData = this.dataReader.GetSampleData(this.ExcelDataTableName, this.importDataSchema[this.ExcelDataTableName].Select(x => x.ColumnName));
			}
			catch (Exception ex)
			{
				Logger.LogError("Error occured during excel file data reading", ex);
				return;
			}

			foreach (ImportDataColumn excelColumn in this.importDataSchema[sheetName])
			{
				// A column missing from the sample dictionary gets a null sample value.
				string excelColumnSampleData = sampleData.ContainsKey(excelColumn.ColumnName) ? sampleData[excelColumn.ColumnName] : null;
				// GetMappedField checks the rows added so far, so earlier columns claim fields
				// first and a later column that matches the same field gets its next unclaimed
				// candidate.
				string mappedField = this.GetMappedField(excelColumn.Caption.Trim(), excelColumnSampleData);
				bool isMapped = !string.IsNullOrEmpty(mappedField);
				// Values follow the table's column order: ExcelField, Field, Processed,
				// SampleData. Guessed rows start as processed, and unmapped rows start unprocessed
				// so they are highlighted as mandatory.
				mappingTableRows.Add(new object[] { excelColumn.ColumnName, mappedField, isMapped, excelColumnSampleData });

				if (!string.IsNullOrEmpty(mappedField))
				{
					// Records the column on the lookup item, so the popup stops offering that
					// field for other rows.
					this.fieldGridLookUpDataSource[mappedField].MappedExcelField = excelColumn.ColumnName;
				}
			}

			if (this.importFieldsProvider.FolderName == Tables.Contacts.ToString())
			{
				// Auto-mapping can pick both FileAs and name-part fields for Contacts; this lets
				// the user keep only one side.
				this.EnsureEitherFullNameOrNamePartsFieldsAreMapped();
			}

			this.MappingChanged?.Invoke(this, new MappingChangedArgs(this.IsAnyExcelFieldMappedToJalsarenField()));
		}

		/// <summary>
		/// Returns unless FileAs and at least one name-part field are both in mapping rows. The
		/// question is posted with BeginInvoke, so it appears after LoadData and the current event
		/// finish. Yes unmaps every name part, No unmaps FileAs, and any other answer throws.
		/// </summary>
		private void EnsureEitherFullNameOrNamePartsFieldsAreMapped()
		{
			DataRowCollection mappingTableRows = this.mappingDataSet.Tables[0].Rows;

			if (!mappingTableRows.AsEnumerable().Any(x => x.GetString(this.fieldDataColumn.ColumnName) == CONTACTS_FULL_NAME_FIELD_NAME))
			{
				return;
			}

			if (!mappingTableRows.AsEnumerable().Any(x => NameFields.Collection.Contains(x.GetString(this.fieldDataColumn.ColumnName))))
			{
				return;
			}

			this.BeginInvoke(new MethodInvoker(() =>
			{
				DialogResult result = MessageBoxHelper.Ask(this, this.GetResourceString("FullNameOrNamePartsCouldBeMapped"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				switch (result)
				{
					case DialogResult.Yes:
						foreach (string namePartField in NameFields.Collection)
						{
							this.UnmapField(namePartField);
						}
						break;

					case DialogResult.No:
						this.UnmapField(CONTACTS_FULL_NAME_FIELD_NAME);
						break;

					default:
						throw new NotImplementedException();
				}
			}));
		}

		/// <summary>
		/// fieldName must be a key of fieldGridLookUpDataSource, or the indexer throws. The lookup
		/// item is cleared even when no row holds the field. A matching row gets an empty Field and
		/// Processed set, so it shows as "do not import".
		/// </summary>
		private void UnmapField(string fieldName)
		{
			DataRowCollection mappingTableRows = this.mappingDataSet.Tables[0].Rows;
			this.fieldGridLookUpDataSource[fieldName].MappedExcelField = null;
			DataRow row = mappingTableRows.AsEnumerable().FirstOrDefault(x => x.GetString(this.fieldDataColumn.ColumnName) == fieldName);
			if (row == null)
			{
				return;
			}

			row[this.fieldDataColumn.ColumnName] = null;
			row[this.isProcessedDataColumn.ColumnName] = true;
		}

		/// <summary>
		/// A "#" column whose sample is empty or a GUID maps to ItemID. Otherwise candidates
		/// accepted by IsMatch are ordered with exact display-name matches first, and the first one
		/// no row holds yet is returned. The final IsMapped check also covers ItemID, so a second
		/// "#" column gets null.
		/// </summary>
		private string GetMappedField(string excelColumnName, string sampleData)
		{
			bool IsMapped(string fieldName)
			{
				return this.mappingDataSet.Tables[0].Rows.AsEnumerable().Any(x => string.Equals(x.GetString("Field"), fieldName));
			}

			string FindField()
			{
				if (excelColumnName == "#" && IsIdValue(sampleData))
				{
					return Fields.ItemID.ToString();
				}

				// For "First Name", a field displayed as "First Name" comes before one displayed
				// as "Name". LINQ OrderBy is stable, so items the comparer calls equal keep
				// dictionary order.
				IEnumerable<ImportFieldItem> orderedJalsaRenFields = this.fieldGridLookUpDataSource.Values.Where(x => IsMatch(x, excelColumnName)).OrderBy(x => x, new ImportFieldsMatchComparer(excelColumnName));
				foreach (ImportFieldItem field in orderedJalsaRenFields)
				{
					if (!IsMapped(field.InternalName))
					{
						return field.InternalName;
					}
				}

				return null;
			}

			string mappedField = FindField();
			if (!string.IsNullOrEmpty(mappedField) && !IsMapped(mappedField))
			{
				return mappedField;
			}

			return null;
		}

		/// <summary>
		/// Prefers the first sheet, in schema order, that has a column captioned "#" or matching a
		/// field's display name. Failing that, it takes the first sheet with the most columns. If
		/// no combo item matches the chosen name, the first item is used.
		/// </summary>
		private SheetComboBoxItem GetDefaultSheetForImport()
		{
			string GetDefaultSheetName()
			{
				IImportFieldDefinition[] jalsaRenFields = this.importFieldsProvider.Fields;

				string sheetHavingFieldWithSameName = this.importDataSchema.FirstOrDefault(sheet => sheet.Value.Any(field => field.Caption == "#" || jalsaRenFields.Any(jalsaRenField => jalsaRenField.DisplayName == field.Caption))).Key;
				if (!string.IsNullOrEmpty(sheetHavingFieldWithSameName))
				{
					return sheetHavingFieldWithSameName;
				}

				string sheetHavingLargestDataset = this.importDataSchema.FirstOrDefault(x => x.Value.Length == this.importDataSchema.Max(n => n.Value.Length)).Key;
				return sheetHavingLargestDataset;
			}

			foreach (SheetComboBoxItem sheet in this.SheetsComboBox.Properties.Items)
			{
				if (sheet.SheetName == GetDefaultSheetName())
				{
					return sheet;
				}
			}

			return (SheetComboBoxItem)this.SheetsComboBox.Properties.Items[0];
		}

		/// <summary>
		/// Case-insensitive match on the whole caption, on any word of the caption, or on any word
		/// of a multi-word display name. For example, caption "Home Phone" matches display name
		/// "Phone" through its word "Phone", and also matches "Business Phone" through the shared
		/// word "Phone".
		/// </summary>
		private static bool IsMatch(ImportFieldItem importFieldItem, string excelColumnName)
		{
			if (string.Equals(importFieldItem.DisplayName, excelColumnName, StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}

			string[] words = excelColumnName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

			for (int i = 0; i < words.Length; i++)
			{
				string word = words[i];

				if (string.Equals(importFieldItem.DisplayName, word, StringComparison.InvariantCultureIgnoreCase))
				{
					return true;
				}

				if (importFieldItem.DisplayName.Contains(' ') && importFieldItem.DisplayName.Split(' ').Any(x => string.Equals(x, word, StringComparison.InvariantCultureIgnoreCase)))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// When a column is assigned, it is first removed from every other lookup item, because one
		/// column maps to at most one field. Then it is set on importFieldKey, and null clears it.
		/// MappingChanged reports true on assignment; otherwise it rechecks the table.
		/// </summary>
		private void UpdateExcelMapedFieldOnImportFieldItem(string importFieldKey, string mappeExceldField)
		{
			if (mappeExceldField != null)
			{
				this.fieldGridLookUpDataSource.Values.Where(x => x.MappedExcelField == mappeExceldField).ToArray().ForEach(importField =>
				{
					importField.MappedExcelField = null;
				});
			}

			this.fieldGridLookUpDataSource[importFieldKey].MappedExcelField = mappeExceldField;

			this.MappingChanged?.Invoke(this, new MappingChangedArgs(mappeExceldField != null || this.IsAnyExcelFieldMappedToJalsarenField()));
		}

		/// <summary>
		/// Sorts on the first column if no sort exists. The filter shows fields other than ItemID
		/// that are unmapped, plus the field already mapped to the focused row's column, so the
		/// current choice stays visible. Single quotes are doubled for the criteria syntax, e.g.
		/// O'Neil becomes 'O''Neil'.
		/// </summary>
		private void SetGridLookUpViewActiveFilterAndSort(SearchLookUpEdit lookUpEdit)
		{
			GridView view = lookUpEdit.Properties.View;

			if (view.SortInfo.IsEmpty())
			{
				view.SortInfo.Add(view.Columns[0], DevExpress.Data.ColumnSortOrder.Ascending);
			}

			StringBuilder filterStringBuilder = new StringBuilder("([InternalName] <> 'ItemID'");
			filterStringBuilder.Append(" AND [MappedExcelField] IS NULL)");
			if (this.grdvMappings.IsDataRow(this.grdvMappings.FocusedRowHandle))
			{
				string focusedRowMappedExcelFieldValue = this.grdvMappings.GetFocusedRowCellValue(this.excelFieldGridColumn).ToString();
				filterStringBuilder.AppendFormat(" OR [MappedExcelField] = '{0}'", focusedRowMappedExcelFieldValue.Replace("'", "''"));
			}

			view.ActiveFilterString = filterStringBuilder.ToString();
		}

		private void MarkFieldWithIsProcessedFlag()
		{
			this.grdvMappings.SetRowCellValue(this.grdvMappings.FocusedRowHandle, this.isProcessedGridColumn, true);
		}

		/// <summary>
		/// An empty or null sample counts as an ID, so a "#" column with no data still maps to
		/// ItemID.
		/// </summary>
		private static bool IsIdValue(string value)
		{
			return string.IsNullOrEmpty(value) || Utility.IsGuid(value);
		}

		private static string[] systemFields = new[] { "ItemVersion", "ItemState", "CreatedByGUID", "ModifiedByGUID", "ItemCreated", "ItemChanged" };

		/// <summary>
		/// Unmapped and unprocessed cells get the mandatory back colour, unmapped processed cells
		/// get dimmed text, and mapped cells use neither option. The processed state is read from
		/// NullText, so NullText must be set before this is called.
		/// </summary>
		private void UpdateMappedFieldCellEditorAppearance(BaseEdit editor)
		{
			bool isMapped = !editor.EditValue.IsNullOrEmptyOrDefault();
			bool isProcessedByUser = object.Equals(editor.Properties.NullText, this.doNotImportDisplayText);

			editor.Properties.Appearance.Options.UseBackColor = !isMapped && !isProcessedByUser;
			editor.Properties.Appearance.Options.UseForeColor = !isMapped && isProcessedByUser;

			if (editor.Properties.Appearance.Options.UseBackColor)
			{
				editor.BackColor = ControlValidationHelper.MandatoryColor;
			}

			if (editor.Properties.Appearance.Options.UseForeColor)
			{
				if (this.inactiveTextColor == Color.Empty)
				{
					this.SetInactiveTextColor(editor.ForeColor);
				}

				editor.ForeColor = this.inactiveTextColor;
			}
		}

		/// <summary>
		/// Each channel is the midpoint between the text colour and the background of the focused
		/// row's Excel cell, using integer division. For example, black text on white gives 0 +
		/// (255 - 0) / 2 = 127, so (127, 127, 127). If the cell info is missing, the colour stays
		/// Empty and is computed again on the next call.
		/// </summary>
		private void SetInactiveTextColor(Color regularTextColor)
		{
			GridCellInfo cellInfo = ((GridViewInfo)this.grdvMappings.GetViewInfo()).GetGridCellInfo(this.grdvMappings.FocusedRowHandle, this.excelFieldGridColumn);
			if (cellInfo == null)
			{
				Logger.LogError("Could not obtain GridCellInfo to get cell back color");
				return;
			}

			Color cellColor = cellInfo.Appearance.BackColor;
			int TrimToByte(int value)
			{
				return Math.Min(255, Math.Max(0, value));
			}

			this.inactiveTextColor = Color.FromArgb(
				TrimToByte(regularTextColor.R + ((cellColor.R - regularTextColor.R) / 2)),
				TrimToByte(regularTextColor.G + ((cellColor.G - regularTextColor.G) / 2)),
				TrimToByte(regularTextColor.B + ((cellColor.B - regularTextColor.B) / 2)));
		}

		private void OnSheetsComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A null selection, such as while the items are being filled, is ignored.
			SheetComboBoxItem selectedSheet = this.SheetsComboBox.SelectedItem as SheetComboBoxItem;
			if (selectedSheet == null)
			{
				return;
			}

			this.LoadData(selectedSheet.SheetName);
		}

		/// <summary>
		/// Only the Delete button acts. It marks the row processed, switches the editor to the "do
		/// not import" text and restyles it. If the cell already held a field, it also clears the
		/// editor, the row cell and that field's lookup item.
		/// </summary>
		private void OnFieldRepositoryItemButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (e.Button.Kind != ButtonPredefines.Delete)
			{
				return;
			}

			this.MarkFieldWithIsProcessedFlag();

			BaseEdit editor = this.grdvMappings.ActiveEditor;
			editor.Properties.NullText = this.doNotImportDisplayText;
			this.UpdateMappedFieldCellEditorAppearance(editor);

			if (editor.EditValue is DBNull || editor.EditValue == null)
			{
				return;
			}

			string importFieldKey = (string)editor.EditValue;

			editor.EditValue = null;
			this.grdvMappings.SetRowCellValue(this.grdvMappings.FocusedRowHandle, jalsaRenFieldGridColumn, null);

			this.UpdateExcelMapedFieldOnImportFieldItem(importFieldKey, null);
		}

		/// <summary>
		/// Only Field column changes count. A cleared cell arrives as DBNull and is skipped,
		/// because the delete paths update the lookup item themselves. A new field marks the row
		/// processed and records the row's Excel column on the chosen field.
		/// </summary>
		private void OnMappingsCellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (e.Column != jalsaRenFieldGridColumn)
			{
				return;
			}

			if (e.Value is DBNull)
			{
				return;
			}

			this.MarkFieldWithIsProcessedFlag();
			this.UpdateExcelMapedFieldOnImportFieldItem((string)e.Value, (string)this.grdvMappings.GetRowCellValue(e.RowHandle, this.excelFieldGridColumn));
		}

		private void OnMappingsShownEditor(object sender, System.EventArgs e)
		{
			// Picks the empty-cell text from the row's Processed flag before the editor is styled.
			bool isProcessedByUser = Convert.ToBoolean(this.grdvMappings.GetRowCellValue(this.grdvMappings.FocusedRowHandle, this.isProcessedGridColumn));
			this.grdvMappings.ActiveEditor.Properties.NullText = isProcessedByUser ? this.doNotImportDisplayText : this.notRecognizedDisplayText;
			this.UpdateMappedFieldCellEditorAppearance(this.grdvMappings.ActiveEditor);
		}

		/// <summary>
		/// For an empty Field cell, sets NullText on the shared repository item to match that row's
		/// Processed flag, without raising the property-change event. Cells with a value, and cells
		/// whose repository item is already the active editor's, are left alone, as is a NullText
		/// that already matches.
		/// </summary>
		private void OnGridMappingsCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			if (e.Column != jalsaRenFieldGridColumn)
			{
				return;
			}

			ChangeEventSuppressingRepositoryItemGridLookUpEdit repositoryItem = e.RepositoryItem as ChangeEventSuppressingRepositoryItemGridLookUpEdit;
			if (repositoryItem == null)
			{
				throw new InvalidOperationException("Repository item is of unexpected type");
			}

			if (e.CellValue != null && !(e.CellValue is DBNull))
			{
				return;
			}

			// NOTE: Not returning here causes that editor events are not raised. On data display Null editor has been set to this cell by the Devex data display.
			// When after closing this ColumnsMappingPage and returning to it a value is being displayed again, the editor remains assigned to this grid cell, but
			// its NullText property is set only here; related events are not raised because Devex does not assign Nulleditor again, the same value is there.
			if (this.grdvMappings.ActiveEditor?.Properties == e.RepositoryItem)
			{
				return;
			}

			string nullText = Convert.ToBoolean(this.grdvMappings.GetRowCellValue(e.RowHandle, this.isProcessedGridColumn)) ? this.doNotImportDisplayText : this.notRecognizedDisplayText;
			if (string.Equals(e.RepositoryItem.NullText, nullText))
			{
				return;
			}

			repositoryItem.SetNullTextWithoutPropertyChangeEventCall(nullText);
		}

		private void OnFieldGridLookUpEditRepositoryItemPopup(object sender, System.EventArgs e)
		{
			// The popup sender is the cell's SearchLookUpEdit, and the filter is rebuilt each time
			// it opens, so it reflects current mappings.
			this.SetGridLookUpViewActiveFilterAndSort((SearchLookUpEdit)sender);
		}

		/// <summary>
		/// Acts only when no editor is open and a data row is focused. The row is always marked
		/// processed. An empty field returns inside the try, and the finally block still ends the
		/// data update.
		/// </summary>
		private void OnGridMappingsKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode != Keys.Delete)
			{
				return;
			}

			if (this.grdvMappings.ActiveEditor != null)
			{
				return;
			}

			if (!this.grdvMappings.IsDataRow(this.grdvMappings.FocusedRowHandle))
			{
				return;
			}

			string field = Convert.ToString(this.grdvMappings.GetFocusedRowCellValue(jalsaRenFieldGridColumn));
			this.grdvMappings.BeginDataUpdate();

			try
			{
				this.MarkFieldWithIsProcessedFlag();

				if (string.IsNullOrEmpty(field))
				{
					return;
				}

				this.grdvMappings.SetRowCellValue(this.grdvMappings.FocusedRowHandle, jalsaRenFieldGridColumn, null);

				this.UpdateExcelMapedFieldOnImportFieldItem(field, null);
			}
			finally
			{
				this.grdvMappings.EndDataUpdate();
			}
		}

		/// <summary>
		/// Styles only empty Field cells: rows marked processed get dimmed text, and the others get
		/// the mandatory back colour.
		/// </summary>
		private void OnGridMappingsRowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			if (e.Column != this.jalsaRenFieldGridColumn)
			{
				return;
			}

			if (!(e.CellValue is DBNull) && e.CellValue != null)
			{
				return;
			}

			DataRow record = ((GridView)sender).GetDataRow(e.RowHandle);
			bool isProcessedByUser = record.GetBoolean("Processed") == true;
			if (isProcessedByUser)
			{
				if (this.inactiveTextColor == Color.Empty)
				{
					this.SetInactiveTextColor(e.Appearance.ForeColor);
				}

				e.Appearance.ForeColor = this.inactiveTextColor;
			}
			else
			{
				e.Appearance.BackColor = ControlValidationHelper.MandatoryColor;
			}
		}

		/// <summary>
		/// Guards only the Contacts conflict between FileAs and name-part fields. Choosing FileAs
		/// while any name part is mapped, or a name part while FileAs is mapped, asks the user. No
		/// cancels the edit, and Yes unmaps the other side before the value is committed.
		/// </summary>
		private void OnGridMappingEditValueChanging(object sender, ChangingEventArgs e)
		{
			if (e.NewValue == null || e.NewValue is DBNull)
			{
				return;
			}

			// NOTE: Full name and name parts fields processig logic is valid only for Contacts and only when FileAs (jalsaRen - FullName) and some name parts fields have been mapped.
			if (this.importFieldsProvider.FolderName != Tables.Contacts.ToString())
			{
				return;
			}

			string mappedFieldName = (string)e.NewValue;
			if (mappedFieldName != CONTACTS_FULL_NAME_FIELD_NAME && !NameFields.Collection.Contains(mappedFieldName))
			{
				return;
			}

			string[] mappedFields = this.mappingDataSet.Get<string>(this.fieldDataColumn.ColumnName).Where(x => x != null).ToArray();
			if (mappedFieldName == CONTACTS_FULL_NAME_FIELD_NAME)
			{
				if (!mappedFields.Any(x => NameFields.Collection.Contains(x)))
				{
					return;
				}
			}

			if (NameFields.Collection.Contains(mappedFieldName))
			{
				if (!mappedFields.Any(x => x == CONTACTS_FULL_NAME_FIELD_NAME))
				{
					return;
				}
			}

			// FileAs uses the "FullName" resource. Other fields use their name with any trailing
			// run of 'E' and 'n' characters removed as the resource key, so "AbcEn" becomes "Abc"
			// and "Abn" becomes "Ab".
			static string getFieldDisplayName(string mappedFieldName)
			{
				if (mappedFieldName == CONTACTS_FULL_NAME_FIELD_NAME)
				{
					return ModuleManager.GetModuleResourceString(Tables.Contacts.ToString(), "FullName");
				}

				return ModuleManager.GetModuleResourceString(Tables.Contacts.ToString(), mappedFieldName.TrimEnd('E', 'n'));
			}

			if (MessageBoxHelper.Ask(string.Format(this.GetResourceString("FullNameAndNameFieldsBeingMapped"), string.Join(", ", mappedFields.Where(x => NameFields.Collection.Contains(x) || x == CONTACTS_FULL_NAME_FIELD_NAME).Select(x => getFieldDisplayName(x))), getFieldDisplayName(mappedFieldName)),
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
			{
				e.Cancel = true;
				return;
			}

			if (mappedFieldName == CONTACTS_FULL_NAME_FIELD_NAME)
			{
				foreach (string namePartField in NameFields.Collection)
				{
					this.UnmapField(namePartField);
				}
			}
			else
			{
				this.UnmapField(CONTACTS_FULL_NAME_FIELD_NAME);
			}
		}

		private void OnGridMappingEditValueChanged(object sender, System.EventArgs e)
		{
			this.UpdateMappedFieldCellEditorAppearance((BaseEdit)sender);
		}

		/// <summary>
		/// Keeps the raw sheet name for reading. The displayed text has surrounding single quotes
		/// and then trailing '$' removed, so "'My Sheet$'" shows as "My Sheet". An empty name
		/// throws.
		/// </summary>
		private class SheetComboBoxItem
		{
			private readonly string displayText;

			internal SheetComboBoxItem(string sheetName)
			{
				if (string.IsNullOrEmpty(sheetName))
				{
					throw new ArgumentNullException("sheetName");
				}

				this.SheetName = sheetName;
				this.displayText = sheetName.Trim('\'').TrimEnd('$');
			}

			public string SheetName { get; }

			public override string ToString()
			{
				return this.displayText;
			}
		}

		/// <summary>
		/// MappedExcelField is the only mutable member. Null means no column maps to this field.
		/// </summary>
		private class ImportFieldItem
		{
			public ImportFieldItem(string internalName, string displayName)
			{
				this.InternalName = internalName;
				this.DisplayName = displayName;
			}

			public string DisplayName { get; }

			public string InternalName { get; }

			public string MappedExcelField { get; set; }
		}

		internal class MappingChangedArgs : System.EventArgs
		{
			internal MappingChangedArgs(bool isAnyFieldMapped)
			{
				this.IsAnyFieldMapped = isAnyFieldMapped;
			}

			public bool IsAnyFieldMapped { get; }
		}

		/// <summary>
		/// Exact case-insensitive display-name matches sort before everything else. All other pairs
		/// compare equal, so they keep their input order under a stable sort.
		/// </summary>
		private class ImportFieldsMatchComparer : IComparer<ImportFieldItem>
		{
			private readonly string exactMatchValue;

			public ImportFieldsMatchComparer(string exactMatchValue)
			{
				this.exactMatchValue = exactMatchValue;
			}

			public int Compare(ImportFieldItem x, ImportFieldItem y)
			{
				if (x == y)
				{
					return 0;
				}

				if (string.Equals(x.DisplayName, this.exactMatchValue, StringComparison.InvariantCultureIgnoreCase))
				{
					return -1;
				}

				if (string.Equals(y.DisplayName, this.exactMatchValue, StringComparison.InvariantCultureIgnoreCase))
				{
					return 1;
				}

				return 0;
			}
		}
	}
}
