/*
 * Copies additional-field values from a source item into a form whose folder may differ, pairing
 * each source field with its associated field in the target folder. A field is skipped when it has
 * no counterpart or when the target form may not show or edit it. How a value is converted depends
 * on the target field's type. Plain values are copied as they are. Relations and combo-box values
 * are resolved again through the shared item store. Multi-select values are copied as enum value
 * identifiers.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System;
namespace jalsaRen.Core.GUI.Forms
{
	public class FormCopyManager
	{
		protected readonly ILocalItemStore itemStore;

		protected readonly AdditionalFieldsManager additionalFieldsManager;

		protected readonly EnumerationsManager enumerationsManager;

		protected readonly ControlPermissions controlPermissions;

		/// <summary>
		/// The three helper managers are built over the same store as itemStore, so all lookups
		/// read one data source; a null store throws.
		/// </summary>
		public FormCopyManager(IUserLicenseLocalItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			this.itemStore = itemStore;
			additionalFieldsManager = new AdditionalFieldsManager(itemStore);
			enumerationsManager = new EnumerationsManager(itemStore);
			controlPermissions = new ControlPermissions(itemStore);
		}

		public void CopyAddtionalFields(OutlookItem sourceItem, IOutlookItemContainer targetForm)
		{
			// Fields the target may not see or edit are skipped once the associated field has
			// been looked up.
			foreach (AdditionalFieldItem af in additionalFieldsManager.GetFields(sourceItem.FolderName))
			{
				int id = af.Id;
				string columnName = af.ColumnName;
				// The counterpart is looked up by source folder, source field id and target
				// folder; null means the target has no matching field.
				AdditionalFieldItem associatedAdditionalField = additionalFieldsManager.GetAssociatedAdditionalField(sourceItem.FolderName, id, targetForm.FolderName);
				if (associatedAdditionalField == null)
				{
					continue;
				}
				if (!CanCopyAdditionalField(targetForm, associatedAdditionalField))
				{
					continue;
				}
				string columnName2 = associatedAdditionalField.ColumnName;
				switch (associatedAdditionalField.Type)
				{
				case AdditionalFieldType.LinkTextBox:
				case AdditionalFieldType.CheckBox:
				case AdditionalFieldType.TextBox:
					// The value is read under the source column name and written under the target
					// column name, since the two can differ.
					targetForm.SetControlValue(columnName2, sourceItem[columnName]);
					continue;
				case AdditionalFieldType.Relation:
				{
					// The upper-cased source column name serves as the relation type when looking
					// up the source item's single related item.
					Guid? copyOfAdditionalFieldRelation = GetCopyOfAdditionalFieldRelation(sourceItem.ItemGuid, columnName.ToUpperInvariant(), associatedAdditionalField);
					targetForm.SetControlValue(columnName2, copyOfAdditionalFieldRelation);
					continue;
				}
				case AdditionalFieldType.ComboBox:
				{
					// The upper-cased target column name is the enum type that the source value is
					// translated into.
					Guid? copyOfAdditionalFieldComboBox = GetCopyOfAdditionalFieldComboBox(sourceItem[columnName], columnName2.ToUpperInvariant());
					targetForm.SetControlValue(columnName2, copyOfAdditionalFieldComboBox);
					continue;
				}
				case AdditionalFieldType.MultiSelectComboBox:
				{
					Guid[] relatedEnumValueItemsIdentifiers = EnumValuesRelationsHelper.GetRelatedEnumValueItemsIdentifiers(itemStore, sourceItem, columnName);
					// An empty selection leaves the target control as it was.
					if (!relatedEnumValueItemsIdentifiers.IsEmpty())
					{
						targetForm.SetControlValue(columnName2, relatedEnumValueItemsIdentifiers);
					}
					continue;
				}
				}
				// Reached only when the type matches no case, because every case ends with
				// continue.
				throw new InvalidOperationException(Enum.GetName(typeof(AdditionalFieldType), af.Type) + " is unsupported AdditionalFieldType.");
			}
		}

		/// <summary>
		/// Visibility in the target folder is checked first; editability then depends on the
		/// target's data item and on whether it is a new item.
		/// </summary>
		protected bool CanCopyAdditionalField(IOutlookItemContainer targetForm, AdditionalFieldItem additionalField)
		{
			if (!controlPermissions.IsFieldVisible(targetForm.FolderName, additionalField.ColumnName))
			{
				return false;
			}
			return controlPermissions.IsFieldEditable(targetForm.DataItem, additionalField.ColumnName, targetForm.IsNewItem);
		}

		/// <summary>
		/// Returns null when the field has no related table or when no single related item is
		/// found.
		/// </summary>
		private Guid? GetCopyOfAdditionalFieldRelation(Guid sourceItemGuid, string relationType, AdditionalFieldItem additionalFieldItem)
		{
			string relatedTable = additionalFieldItem.GetRelatedTable();
			if (string.IsNullOrEmpty(relatedTable))
			{
				return null;
			}
			jalsaRen.Core.Data.RelationsManager relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
			ItemIdentificator singleRelatedItemIdentificator = relationsManager.GetSingleRelatedItemIdentificator(sourceItemGuid, relationType, relatedTable);
			if (singleRelatedItemIdentificator == null)
			{
				return null;
			}
			return singleRelatedItemIdentificator.ItemGuid;
		}

		private Guid? GetCopyOfAdditionalFieldComboBox(object sourceValue, string enumType)
		{
			// A non-null value that is not a Guid makes this cast throw.
			Guid? guid = (Guid?)sourceValue;
			if (!guid.HasValue)
			{
				return null;
			}
			// Enum values are matched by their text in the current language. For example, if the
			// source value's text is "Open", the result is the Guid of the item whose value is
			// "Open" in enumType's enumeration, or null if there is none.
			OutlookItem outlookItem = itemStore.LoadItem(guid.Value, "EnumValues");
			EnumValueItem enumValueItemByValue = enumerationsManager.GetEnumValueItemByValue((string)outlookItem[ApplicationSettings.TwoLetterLangCode], enumType);
			if (enumValueItemByValue == null)
			{
				return null;
			}
			return enumValueItemByValue.ItemGuid;
		}
	}
}
