using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// A relation that removes any existing relation between the same items before it is saved, so
    /// at most one such relation exists.
    /// </summary>
    [Serializable]
    public class UniqueRelation : Relation, ICloneable
    {
        #region Instance Constructors

        private UniqueRelation()
        {
        }

        public UniqueRelation(Guid itemGuid1, Guid itemGuid2, string folderName1, string folderName2, Guid userGuid, string relationType = "GENERAL")
            : base(itemGuid1, itemGuid2, folderName1, folderName2, userGuid, relationType)
        {
        }

        public UniqueRelation(IItemIdentificator item1, IItemIdentificator item2, Guid userGuid, string relationType = "GENERAL")
            : base(item1.ItemGuid, item2.ItemGuid, item1.FolderName, item2.FolderName, userGuid, relationType)
        {
        }

        /// <summary>
        /// Relation between two items of an older (string-identified) item store; it is saved
        /// there by SaveRelation(bool) and removed by RemoveRelation().
        /// </summary>
        public UniqueRelation(DataInterface.ILocalItemStore itemStore, string itemId1, string itemId2, string itemType1, string itemType2)
            : base(new Guid(itemId1), new Guid(itemId2), itemType1, itemType2, Guid.Empty)
        {
            this.legacyItemStore = itemStore ?? throw new ArgumentNullException(nameof(itemStore));
        }

        [NonSerialized]
        private readonly DataInterface.ILocalItemStore legacyItemStore;

        /// <summary>
        /// When set, the first item's other relations of this type are removed on saving.
        /// </summary>
        public bool UniqueRelation1 { get; set; }

        /// <summary>
        /// When set, the second item's other relations of this type are removed on saving.
        /// </summary>
        public bool UniqueRelation2 { get; set; }

        /// <summary>
        /// The owner of the relation, as the text of its guid.
        /// </summary>
        public string UserId
        {
            get { return UserGuid.ToString(); }
            set { UserGuid = new Guid(value); }
        }

        /// <summary>
        /// Saves the relation into the older item store: directed from the first to the second
        /// item (Direction 1) when differDirections is set, otherwise both ways (Direction 0).
        /// </summary>
        public void SaveRelation(bool differDirections = false)
        {
            var itemId1 = ItemGuid1.ToString();
            var itemId2 = ItemGuid2.ToString();
            if (UniqueRelation1)
            {
                jalsaRen.Core.RelationsManager.RemoveRelations(legacyItemStore, jalsaRen.Core.RelationsManager.GetRelationItems(legacyItemStore, itemId1, RelationType));
            }
            if (UniqueRelation2)
            {
                jalsaRen.Core.RelationsManager.RemoveRelations(legacyItemStore, jalsaRen.Core.RelationsManager.GetRelationItems(legacyItemStore, itemId2, RelationType));
            }

            var relation = new DataInterface.OutlookItem(Guid.NewGuid().ToString()) { ParentID = jalsaRen.Core.RelationsManager.RELATIONS_TABLE };
            relation["ItemGUID1"] = ItemGuid1;
            relation["ItemGUID2"] = ItemGuid2;
            relation["ObjectTypeID1"] = ObjectTypeItem.ObjectTypeId(legacyItemStore, FolderName1);
            relation["ObjectTypeID2"] = ObjectTypeItem.ObjectTypeId(legacyItemStore, FolderName2);
            relation["RelationType"] = RelationType;
            relation["Direction"] = differDirections ? (int)Enums.RelationDirection.ParentToChild : (int)Enums.RelationDirection.Bidirectional;
            relation["OwnerGUID"] = UserGuid;
            legacyItemStore.SaveItem(relation);
        }

        /// <summary>
        /// Removes the relations of this type between the two items from the older item store.
        /// </summary>
        public bool RemoveRelation()
        {
            var relationItems = jalsaRen.Core.RelationsManager.GetRelationItems(legacyItemStore, ItemGuid1.ToString(), ItemGuid2.ToString(), RelationType);
            jalsaRen.Core.RelationsManager.RemoveRelations(legacyItemStore, relationItems);
            return true;
        }

        #endregion

        #region Instance Methods

        object ICloneable.Clone()
        {
            // Passes "GENERAL" to the constructor and then copies the real RelationType and
            // RelationDataGuid through the initializer.
            return new UniqueRelation(ItemGuid1, ItemGuid2, FolderName1, FolderName2, UserGuid, "GENERAL") {RelationDataGuid = RelationDataGuid, RelationType = RelationType};
        }

        public override void SaveRelation(IItemStore itemStore, Guid? relationDataGuid = null, DateTimeOffset? itemCreated = null)
        {
            // For directional types, this removes the item's previous relation of the same type
            // into FolderName2 and any GENERAL link to item 2 before saving.
            if (IsRelationTypeDirectional(RelationType))
            {
                var relationsManager = new RelationsManager(itemStore);
                relationsManager.RemoveRelation(ItemGuid1, FolderName2, RelationType, ItemGuid2);
                relationsManager.RemoveRelation(ItemGuid1, ItemGuid2, "GENERAL");
            }
                        
            base.SaveRelation(itemStore, relationDataGuid, itemCreated);
        }

        /// <summary>
        /// Hides the base Clone so callers get a typed UniqueRelation.
        /// </summary>
        new public UniqueRelation Clone()
        {
            return (UniqueRelation)((ICloneable)this).Clone();
        }

        #endregion
    }
}
