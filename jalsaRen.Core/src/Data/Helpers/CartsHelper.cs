/*
 * Looks up items linked to a cart by relation type, building a new RelationsManager over the
 * inherited itemStore for each call; the customer and contact person lookups also name the
 * Companies and Contacts tables.
 */
using jalsaRen.Core.Constants;
using System;

using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
    /// <summary>
    /// Finds items related to a cart through the relations manager. The superior item is linked by
    /// the cart relation type.
    /// </summary>
    public class CartsHelper : ItemWithSuperiorItemRelationsHelperBase
    {
        public CartsHelper(IItemStore itemStore) : base(itemStore, Constants.Tables.Carts)
        {
        }

        public ItemIdentificator GetSuperiorItemIdentificator(Guid cartGuid)
        {
            return new RelationsManager(itemStore).GetSingleRelatedItemIdentificator(cartGuid, RelationTypes.CART);
        }

        public Guid? GetCustomerGuid(Guid cartGuid)
        {
            // The result is nullable, so callers must handle a cart with no customer Guid.
            return new RelationsManager(itemStore).GetSingleRelatedItemGuid(cartGuid, RelationTypes.CUSTOMER, Constants.Tables.Companies);
        }

        public Guid? GetContactPersonGuid(Guid cartGuid)
        {
            return new RelationsManager(itemStore).GetSingleRelatedItemGuid(cartGuid, RelationTypes.CONTACTPERSON, Constants.Tables.Contacts);
        }

        /// <summary>
        /// Must stay equal to the type used in GetSuperiorItemIdentificator, so both lookups
        /// resolve the same superior item.
        /// </summary>
        protected override string GetSuperiorItemRelationType()
        {
            return RelationTypes.CART;
        }
    }
}
