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
        public CartsHelper(IItemStore itemStore) : base(itemStore, ItemType.Carts)
        {
        }

        public ItemIdentificator GetSuperiorItemIdentificator(Guid cartGuid)
        {
            // The relation type is matched case-sensitively here, unlike the default lookups.
            return new RelationsManager(itemStore).GetSingleRelatedItemIdentificator(cartGuid, RelationTypes.TYPE_CART, caseInsensitiveTypes: false);
        }

        public Guid? GetCustomerGuid(Guid cartGuid)
        {
            return new RelationsManager(itemStore).GetSingleRelatedItemGuid(cartGuid, RelationTypes.TYPE_CUSTOMER, ItemType.Companies);
        }

        public Guid? GetContactPersonGuid(Guid cartGuid)
        {
            return new RelationsManager(itemStore).GetSingleRelatedItemGuid(cartGuid, RelationTypes.TYPE_CONTACT_PERSON, ItemType.Contacts);
        }

        protected override string GetSuperiorItemRelationType()
        {
            return RelationTypes.TYPE_CART;
        }
    }
}
