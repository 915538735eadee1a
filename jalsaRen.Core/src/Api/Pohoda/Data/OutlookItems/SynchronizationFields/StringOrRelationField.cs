using System.Collections.Generic;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data;
using System;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields
{
	using RelationsManager = jalsaRen.Core.Data.RelationsManager;

	/// <summary>
	/// A field that holds either free text or a relation to an item, but never both.
	/// </summary>
	class StringOrRelationField : RelationField
	{
		public StringOrRelationField(string fieldName, string relatedTable, string relationType,
			string relatedTableReferencedFieldName)
			: base(fieldName, relatedTable, relationType, relatedTableReferencedFieldName,
				ReferencedValueMissingHandlingType.AssignNullValue)
		{
		}

		protected internal override object GetFieldValue(IItemStore itemStore, SynchronizationOulookItemBase item)
		{
			//If the field holds a simple text value, return it from data transfer object instead of the related item.
			string stringValue = item.GetSimpleOutlookItem().GetString(this.FieldName);
			// Text takes precedence; the relation is read only when no text is stored.
			if (!String.IsNullOrEmpty(stringValue))
			{
				return stringValue;
			}

			return base.GetFieldValue(itemStore, item);
		}

		protected internal override void SetFieldValue(object value, IItemStore itemStore, SynchronizationOulookItemBase item,
			List<UniqueRelation> relationsToCreate, Action<RelationField, ItemIdentificator> onRemoveRelationToItem)
		{
			//If simple text field has a value, save it to DTO and we don't need to create relationship.
			if (value is string)
			{
				// Text replaces any existing relation of this type.
				RelationsManager relationsManager = new RelationsManager(itemStore);
				OutlookItem stringItem = relationsManager.GetSingleRelatedItem(item.ItemGuid, RelationType);
				if (stringItem != null)
				{
					Guid? relationDataGuid = relationsManager.GetRelationDataGuid(item.ItemGuid, stringItem.ItemGuid, RelationType, Relation.IsRelationTypeDirectional(RelationType));
					if (relationDataGuid.HasValue)
					{
						relationsManager.RemoveRelation(relationDataGuid.Value);
					}
				}

				string stringValue = Convert.ToString(value);
				if (string.IsNullOrEmpty(stringValue))
				{
					// An empty string removes the relation and clears the text field.
					item.SetFieldWithNullValue(this.FieldName);
					return;
				}

				item.SetFieldValueWithoutProcessing(this.FieldName, typeof(string), (string)value);

			}
			else//otherwise call base and follow ordinary sych routine.
			{
				// Clears the text first so only the relation remains.
				item.SetFieldWithNullValue(this.FieldName);
				base.SetFieldValue(value, itemStore, item, relationsToCreate, onRemoveRelationToItem);
			}
		}
	}
}
