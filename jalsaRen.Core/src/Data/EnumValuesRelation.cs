/*
 * Models a link from an enum value item to one field of another item, keyed by four values: enum
 * value GUID, related item GUID, object type id and field name. SaveRelation and RemoveRelation
 * query the EnumValuesRelations store through the same condition from
 * GetCurrentEnumValueRelationExistsCondition. Saving skips a live match that already exists, and
 * removal deletes every live match. Equality compares all four values, including against a DataRow
 * holding the same columns.
 */
using System;
using System.Data;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	public class EnumValuesRelation : IRelation, IEquatable<EnumValuesRelation>
	{
		public EnumValuesRelation(Guid enumValueItemGuid, Guid itemGuid, byte objectTypeId, string fieldName)
		{
			EnumValueItemGuid = enumValueItemGuid;
			ItemGuid = itemGuid;
			ObjectTypeId = objectTypeId;
			FieldName = fieldName;
		}
		/// <summary>
		/// Resolves the object type id by looking up the identificator's folder name with
		/// ObjectTypeItem.ObjectTypeId.
		/// </summary>
		public EnumValuesRelation(ILocalItemStore itemStore, Guid enumValueItemGuid, IItemIdentificator itemIdentificator, string fieldName)
			: this(enumValueItemGuid, itemIdentificator.ItemGuid, ObjectTypeItem.ObjectTypeId(itemStore, itemIdentificator.FolderName), fieldName) { }
		/// <summary>
		/// Casts each column directly, so the row must hold a Guid, Guid, byte and string; a DBNull
		/// or differently typed value throws InvalidCastException.
		/// </summary>
		public EnumValuesRelation(DataRow enumValuesRelation)
			: this((Guid)enumValuesRelation["EnumValueGUID"], (Guid)enumValuesRelation["RelatedItemGUID"], (byte)enumValuesRelation["ObjectTypeID"], (string)enumValuesRelation["FieldName"])
		{
		}

		public Guid EnumValueItemGuid { get; }
		public Guid ItemGuid { get; }
		public byte ObjectTypeId { get; }
		public string FieldName { get; }

		public bool SaveRelation(IItemStore itemStore)
		{
			string condition;
			DbQueryParameter[] parameters;

			GetCurrentEnumValueRelationExistsCondition(out condition, out parameters);

			// A live matching row already exists, so this reports success without writing, which
			// keeps duplicates out.
			if (itemStore.CountItems(condition, "EnumValuesRelations", parameters) > 0)
				return true;

			var item = new OutlookItem("EnumValuesRelations");
			item.SetString("FieldName", FieldName);
			item.SetByte("ObjectTypeID", ObjectTypeId);
			((IDataItem)item).SetGuid("RelatedItemGUID", ItemGuid);
			((IDataItem)item).SetGuid("EnumValueGUID", EnumValueItemGuid);

			return itemStore.SaveItem(item);
		}

		public bool RemoveRelation(IItemStore itemStore)
		{
			string condition;
			DbQueryParameter[] parameters;

			GetCurrentEnumValueRelationExistsCondition(out condition, out parameters);

			// Collects every live match rather than one, so duplicate rows are all deleted;
			// finding none still returns true.
			var enumValuesRelations = itemStore.SearchItemsIdentifiers(condition, "EnumValuesRelations", parameters);

			if (!enumValuesRelations.IsEmpty())
				foreach (var enumValuesRelation in enumValuesRelations)
					itemStore.DeleteItem(enumValuesRelation);

			return true;
		}

		public bool Equals(EnumValuesRelation other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			return EnumValueItemGuid.Equals(other.EnumValueItemGuid) 
				&& ItemGuid.Equals(other.ItemGuid) 
				&& ObjectTypeId == other.ObjectTypeId
				&& String.Equals(FieldName, other.FieldName);
		}

		public override int GetHashCode()
		{
			// Hashing only ItemGuid keeps equal relations in the same bucket, since Equals also
			// requires a matching ItemGuid.
			return ItemGuid.GetHashCode();
		}

		/// <summary>
		/// Accepts a DataRow holding the relation columns so existing rows can be matched directly;
		/// another relation is compared directly; any other non-null type throws.
		/// </summary>
		public override bool Equals(Object obj)
		{
			DataRow dataRow = obj as DataRow;
			if (dataRow != null)
			{
				var current = new EnumValuesRelation((Guid)dataRow["EnumValueGUID"],
						(Guid)dataRow["RelatedItemGUID"],
						(byte)dataRow["ObjectTypeID"],
						(string)dataRow["FieldName"]);
				return Equals(current);
			}
			EnumValuesRelation relation = obj as EnumValuesRelation;
			if (relation != null) return Equals(relation);
			if (obj == null) return Equals((EnumValuesRelation)null);
			else throw new NotSupportedException();
		}

		private void GetCurrentEnumValueRelationExistsCondition(out string condition, out DbQueryParameter[] parameters)
		{
			// Rows in the isRemoved state are excluded, so a removed relation neither blocks
			// SaveRelation nor gets deleted again; the four key values go in as parameters.
			condition = $"EnumValueGUID = @EnumValueGUID AND RelatedItemGUID = @RelatedItemGUID"
						+ $" AND ObjectTypeID = @ObjectTypeID AND FieldName = @FieldName AND ItemState <> {(int)ItemState.isRemoved}";
			parameters = new[]
				{ new DbQueryParameter("@EnumValueGUID", EnumValueItemGuid),
					new DbQueryParameter("@RelatedItemGUID", ItemGuid),
					new DbQueryParameter("@ObjectTypeID", ObjectTypeId),
					new DbQueryParameter("@FieldName", FieldName) };
		}
	}
}
