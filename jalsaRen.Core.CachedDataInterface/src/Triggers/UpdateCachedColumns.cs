/*
 * Refreshes cached columns in the local database when relation items change. Execute does nothing
 * during a full synchronization and accepts only Relations, UnifiedRelations and
 * EnumValuesRelations; any other folder throws. The internal UpdateCachedColumn reads both ends of
 * the relation and hands them to the private overload, which updates either an additional-field
 * relation column or the CachedColumnTableRelations configured for the owning folder.
 * GetRelatedItemGuid chooses the value to write, looking up a remaining relation when one is being
 * removed.
 */
using System;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	/// <summary>
	/// Updates cached columns in local database.
	/// </summary>
	public class UpdateCachedColumns: TriggerActionBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="UpdateCachedColumns"/> class.
		/// </summary>
		public UpdateCachedColumns(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{}

		/// <summary>
		/// Performs a specific action.
		/// </summary>
		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlook, Boolean? serverItem, OutlookItem oldItem)
		{
			if (itemStore.IsSynchronizeAll)
				return;

			string folderName = item.FolderName;
			switch (folderName)
			{
				case "Relations":
				case "UnifiedRelations":
				case "EnumValuesRelations":
					// A relation whose own ItemState is isRemoved is handled as a removal, so the
					// column gets a remaining related item instead of this one.
					UpdateCachedColumn(itemStore, item, item.GetInteger("ItemState") == (Int32) ItemState.isRemoved);
					break;

				default:
					throw new InvalidOperationException(
						"Cached column related to items from '" + item.FolderName + "' folder should be handled by database after insert / update triggers");
			}
		}

		/// <summary>
		/// Also called by UpdateCachedColumnsRelationRemoved with removing forced to true; a null
		/// relation does nothing.
		/// </summary>
		protected internal static void UpdateCachedColumn(ILocalItemStore itemStore, OutlookItem relation, Boolean removing)
		{
			if (relation == null) 
				return;

			switch (relation.FolderName)
			{
				case "Relations":
					Guid itemGuid1 = (Guid) relation["ItemGUID1"];
					Guid itemGuid2 = (Guid) relation["ItemGUID2"];
					string folderName1 = ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relation["ObjectTypeID1"]));
					string folderName2 = ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relation["ObjectTypeID2"]));
					string relationType = relation["RelationType"].ToString();

					UpdateCachedColumn(itemStore, itemGuid1, folderName1, itemGuid2, folderName2, relationType, removing);
					break;

				// UnifiedRelations swap the ends: ItemGUID2 and its object type are passed as the
				// owning item, and ItemGUID1 as the related one.
				case "UnifiedRelations":
					Guid itemGuid3 = (Guid)relation["ItemGUID1"];
					Guid itemGuid4 = (Guid)relation["ItemGUID2"];
					string folderName3 = ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relation["ObjectTypeID1"]));
					string folderName4 = ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relation["ObjectTypeID2"]));
					string relationType2 = relation["RelationType"].ToString();

					UpdateCachedColumn(itemStore, itemGuid4, folderName4, itemGuid3, folderName3, relationType2, removing);
					break;

				case "EnumValuesRelations":
					// Both the guid and the object type are cast from nullables, so a relation
					// lacking either throws InvalidOperationException here.
					Guid? itemGuid = relation.GetGuid("RelatedItemGUID");
					Guid relatedItemGuid = (Guid) itemGuid;

					byte? objectTypeId = relation.GetByte("ObjectTypeID");

					var objectType = ObjectTypeItem.ObjectTypeName(itemStore, (Byte) objectTypeId);
					var propertyName = relation.GetString("FieldName");
					// A field name not registered as an additional field of that object type is
					// skipped. Otherwise the combo-box cached column of the related item is
					// updated with null as the value.
					if (!new AdditionalFieldsManager(itemStore).IsAdditionalFieldPresent(objectType, propertyName))
						return;

					var cachedColumnName = AdditionalFieldItem.GetUpdateCachedColumnProcedureName(AdditionalFieldType.ComboBox, objectType, propertyName);
					new CacheColumnUpdator(itemStore).UpdateSingleCachedColumn(cachedColumnName, relatedItemGuid, null);
					break;

				default:
					throw new InvalidOperationException("Unsupported folder '" + relation.FolderName + "'");
			}
		}

		static void UpdateCachedColumn(ILocalItemStore itemStore, Guid itemGuid1, string folderName1,
			Guid itemGuid2, string folderName2, string relationType, Boolean removing)
		{
			// SingleOrDefault throws if two relation-type additional fields of the owning folder
			// share this RelationType.
			if (AdditionalFieldsManager.IsAdditionalFieldRelationType(relationType))
			{
				var afItem = new AdditionalFieldsManager(itemStore).GetCachedColumnsAdditionalFields(folderName1)
					?.SingleOrDefault(x => x.Type == AdditionalFieldType.Relation && x.RelationType == relationType);
				if (afItem == null)
					return;

				var relatedItemGuid = GetRelatedItemGuid(itemStore, itemGuid1, itemGuid2, folderName2, relationType, removing);
				var cachedColumnName = afItem.GetUpdateCachedColumnProcedureName(folderName1);

				new CacheColumnUpdator(itemStore).UpdateSingleCachedColumn(cachedColumnName, itemGuid1, relatedItemGuid);
			}
			else
			{
				// Otherwise the table relations configured for the owning folder decide which
				// columns depend on the other folder and relation type; unconfigured folders are
				// skipped.
				if (!CachedColumnTableRelations.Collection.ContainsKey(folderName1))
					return;

				var cachedColumnTables = CachedColumnTableRelations.Collection[folderName1].GetRelations(folderName2, relationType);
				if (cachedColumnTables.IsEmpty())
					return;
				
				foreach (CachedColumnTableRelation columnRelation in cachedColumnTables)
				{
					Guid? relatedItemGuid = null;
					// Columns marked MultipleItemsRelated are updated with a null guid, so the
					// lookup runs only for single-item columns.
					if (columnRelation.MultipleItemsRelated == false)
						relatedItemGuid = GetRelatedItemGuid(itemStore, itemGuid1, itemGuid2, folderName2, relationType, removing);

					new CacheColumnUpdator(itemStore).Update(folderName1, columnRelation, itemGuid1, relatedItemGuid);
				}
			}
		}

		/// <summary>
		/// Example: adding A→B returns B. Removing A→B while A still has one relation of that type
		/// to C returns C. If the lookup finds nothing or B itself, null is returned and passed to
		/// the updater.
		/// </summary>
		static Guid? GetRelatedItemGuid(ILocalItemStore itemStore, Guid itemGuid1, Guid itemGuid2, String folderName2, string relationType, Boolean removing)
		{
			if (!removing)
				return itemGuid2;
			
			var relatedGuid = new jalsaRen.Core.Data.RelationsManager(itemStore).GetSingleRelatedItemGuid(itemGuid1, relationType, folderName2);
			return relatedGuid != null && relatedGuid != itemGuid2 ? relatedGuid : null;
		}
	}
}
