/*
 * Resolves a duplicate individual discount by deleting the local item with its relations from
 * IndividualDiscounts and reporting success.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class IndividualDiscountDuplicityResolver : ExceptionResolverBase
    {
        public IndividualDiscountDuplicityResolver(CachedItemStore localStore, OutlookItem localItem)
            : base(localStore, localItem)
        { }

        public override bool Resolve()
        {
            localStore.DeleteItemWithRelations(localItem.ItemGuid, "IndividualDiscounts");
            return true;
        }
    }
}
