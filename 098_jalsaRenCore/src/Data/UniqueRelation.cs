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
