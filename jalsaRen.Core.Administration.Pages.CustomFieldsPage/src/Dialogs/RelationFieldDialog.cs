/*
 * Edits a relation-type custom field, whose extra setting is the record type it links to.
 * LoadRelatedTableValues fills the related-table combo from the relation items of the module's
 * assembly, keeping only types the item store lists as modules. ValidateField refuses to save with
 * no choice, and SaveEditableFields stores the chosen table name under "RelatedTable",
 * Base64-encoded. SetSelectedValues reselects a stored table by name and adds a plain entry for it
 * if it is missing from the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Xml.Base;
using System.Linq;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage.Dialogs
{
	public partial class RelationFieldDialog : FieldDialogBase
	{
		/// <summary>
		/// The field type is fixed to Relation here, unlike TextFieldDialog, which receives it from
		/// the caller.
		/// </summary>
		public RelationFieldDialog(IAdministrationInterface administrationInterface, int moduleId, List<AdditionalFieldItem> existingAdditionalFields, OutlookItem additionalFieldItem)
			: base(administrationInterface, moduleId, existingAdditionalFields, additionalFieldItem, AdditionalFieldType.Relation)
		{
			InitializeComponent();

			if (additionalFieldItem != null)
			{
				cmbRelatedTable.Enabled = false; // Cannot change the RelatedTable value if the additional field of such type has already been created.
			}
		}

		protected override void OnLoad()
		{
			base.OnLoad();
			LoadRelatedTableValues();
		}

		protected override bool ValidateField()
		{
			if (!base.ValidateField())
				return false;

			// An index of -1 also occurs when the list was left empty because no assembly or no
			// accessible relation was found.
			if (cmbRelatedTable.SelectedIndex == -1)
			{
				MessageBoxHelper.ShowWarning(this.GetResourceString("WarnRelatedFieldCannotBeEmpty"), this);
				return false;
			}

			return true;
		}

		protected override bool EncodeDataInBase64
		{
			get { return true; }
		}

		protected override void SaveEditableFields(OutlookItem item)
		{
			base.SaveEditableFields(item);
			// The internal table name is saved, not the caption that is shown.
			RelatedTable relTable = (RelatedTable)cmbRelatedTable.SelectedItem;
			SetDataValue("RelatedTable", relTable.Table);
		}

		protected override void SetSelectedValues(OutlookItem additionalField)
		{
			base.SetSelectedValues(additionalField);

			string relatedTable = GetDataValue("RelatedTable");

			if (!string.IsNullOrEmpty(relatedTable))
			{
				// Entries are matched on Table, not on DisplayText.
				var item = cmbRelatedTable.Properties.Items.Cast<RelatedTable>().FirstOrDefault(x => x.Table == relatedTable);

				if (item == null)
				{
					// A stored table that is not in the loaded list, such as one no longer
					// accessible, still shows, with its table name as the caption.
					item = new RelatedTable(relatedTable);
					cmbRelatedTable.Properties.Items.Add(item);
				}

				cmbRelatedTable.SelectedItem = item;
			}
		}

		private void LoadRelatedTableValues()
		{
			string folderName = GetFolderName(moduleId);

			var moduleManager = AdministrationPageBase.ModuleManager;
			var assembly = moduleManager.GetAssembly(folderName);

			// With no assembly the combo stays empty and ValidateField blocks saving.
			if (assembly == null)
				return;

			var relationItems = RelationItems.LoadRelationItemsFromAssembly(assembly.Assembly).Items;

			var accessibleObjTypeItems = itemStore.GetModules().Select(x => x.GetString("FolderName"))
				.ToArray();

			// Only relations with AddExistRelation set and a DetailName are offered; ToDictionary
			// throws if two of them share a TableName. Entries are sorted by their localized
			// caption with the current-culture comparer, so captions "Orders" and "Contacts" are
			// listed as Contacts, Orders.
			var relTables = relationItems
				.Where(x => x.AddExistRelation && x.DetailName != null)
				.ToDictionary(x => x.TableName, y => moduleManager.GetModuleResourceString(y.TableName, "ITEM_OUTLOOK_CAPTION"))
				.OrderBy(x => x.Value, AdministrationPageBase.CurrentCultureStringComparer);

			foreach (var item in relTables)
			{
				// Table names are compared with the FolderName of each module from the item store;
				// the sorted order is kept.
				if (accessibleObjTypeItems.Contains(item.Key))
					cmbRelatedTable.Properties.Items.Add(new RelatedTable(item.Value, item.Key));
			}

			// Selects the first entry only if a record type passed the filter; otherwise the list
			// stays empty and ValidateField blocks saving.
			if (cmbRelatedTable.Properties.Items.Count > 0)
				cmbRelatedTable.SelectedIndex = 0;
		}

		/// <summary>
		/// Returns null when no object type has the given id.
		/// </summary>
		private string GetFolderName(int objectTypeId)
		{
			foreach (ObjectTypeItem item in itemStore.GetObjectTypes())
			{
				if (item.Id == objectTypeId)
					return item.FolderName;
			}

			return null;
		}
	}

	/// <summary>
	/// The combo shows ToString, the caption, while Table holds the key that is saved. The
	/// one-argument constructor uses the same string for both without checking it; the two-argument
	/// one rejects null or empty values.
	/// </summary>
	internal class RelatedTable
	{
		public RelatedTable(string relatedTable)
		{
			Table = DisplayText = relatedTable;
		}

		public RelatedTable(string displayText, string table)
		{
			if (string.IsNullOrEmpty(displayText))
				throw new ArgumentNullException("displayText");

			if (string.IsNullOrEmpty(table))
				throw new ArgumentNullException("table");

			DisplayText = displayText;
			Table = table;
		}

		private string DisplayText { get; set; }

		public string Table { get; private set; }

		public override string ToString()
		{
			return DisplayText;
		}
	}
}
