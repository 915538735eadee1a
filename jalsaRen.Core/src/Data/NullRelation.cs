using System;

using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Represents state of specified relation type where no item is connected to item -> "null relation".
    /// </summary>
    public class NullRelation
    {
        /// <summary>
        /// The relation type cannot be null or empty, because the constructor enforces this.
        /// </summary>
        readonly Guid itemGuid;
        readonly string relationType;

        /// <summary>
        /// Initializes a new instance of the <see cref="NullRelation"/> class.
        /// 
        /// Initializes instance for specified relation type and item.
        /// </summary>
        /// <param name="itemGuid">
        /// GUID of item for which nullity of specified relation is set.
        /// </param>
        /// <param name="relationType">
        /// Type of relation for which the nullity is set.
        /// </param>
        /// <exception cref="ArgumentNullException">If relationType is null or empty.
        /// </exception>
        public NullRelation(Guid itemGuid, string relationType)
        {
            if (string.IsNullOrEmpty(relationType))
                throw new ArgumentNullException ("relationType");

            this.itemGuid = itemGuid;
            this.relationType = relationType;
        }

        /// <summary>
        /// Saves null state of this relation type to database.
        /// </summary>
        /// <param name="itemStore">
        /// 
        /// Local or remote item store.
        /// 
        /// </param>
        /// <exception cref="InvalidItemException"></exception>
        /// <exception cref="ItemNotFoundException"></exception>
        public void SaveNullRelation(IItemStore itemStore)
        {
            // Storing a null relation means deleting every relation of this type from the item. No
            // placeholder row is written.
            var relationManager = new RelationsManager(itemStore);

            var relations = relationManager.GetRelationItems(itemGuid, relationType);
            relationManager.RemoveRelations(relations);
        }
    }
}
