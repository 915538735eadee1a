/*
 * A relation between two items whose two flags can make either end exclusive. When a flag is set,
 * saving first removes the existing relations of this type held by that item, and only then hands
 * the new relation to the base class. The type IDs for both ends are resolved from their names
 * through ObjectTypeItem before the base constructor runs.
 */
using jalsaRen.Core;
using jalsaRen.Core.DataInterface;

namespace jalsaRen.Core.Data
{
	public class UniqueRelation : Relation
	{
		private readonly ILocalItemStore itemStore;
		
		public UniqueRelation(ILocalItemStore itemStore, string itemId1, string itemId2, string itemType1, string itemType2)
			: base(
				itemStore, itemId1, itemId2, ObjectTypeItem.ObjectTypeId(itemStore, itemType1), ObjectTypeItem.ObjectTypeId(itemStore, itemType2))
		{
			this.itemStore = itemStore;
		}
		private bool uniqueRelation1;
		private bool uniqueRelation2;
		
		public bool UniqueRelation1
		{
			get
			{
				return uniqueRelation1;
			}
			set
			{
				uniqueRelation1 = value;
			}
		}

		public bool UniqueRelation2
		{
			get
			{
				return uniqueRelation2;
			}
			set
			{
				uniqueRelation2 = value;
			}
		}

		public override void SaveRelation(bool differDirections)
		{
			if (UniqueRelation1)
			{
				// Clears every relation of this type on the first item before the base class saves
				// the new one.
				RelationsManager.RemoveRelations(itemStore, RelationsManager.GetRelationItems(itemStore, ItemId1, RelationType));
			}
			
			if (UniqueRelation2)
			{
				RelationsManager.RemoveRelations(itemStore, RelationsManager.GetRelationItems(itemStore, ItemId2, RelationType));
			}
			
			base.SaveRelation(differDirections);
		}

		public override bool RemoveRelation()
		{
			// Removes only the relations of this type between exactly these two items, and reports
			// true without checking the outcome.
			DataInterface.OutlookItem[] relationItems = RelationsManager.GetRelationItems(itemStore, ItemId1, ItemId2, RelationType);
			RelationsManager.RemoveRelations(itemStore, relationItems);
			
			return true;
		}
	}
}
