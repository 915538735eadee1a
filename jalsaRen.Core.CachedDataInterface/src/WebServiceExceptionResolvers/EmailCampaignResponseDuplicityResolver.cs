/*
 * Resolves a duplicate email campaign response by deleting the Journal item at one end of the
 * conflicting relation, together with its relations.
 */
using jalsaRen.Core.Data;
using System;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class EmailCampaignResponseDuplicityResolver : ExceptionResolverBase
    {
        public EmailCampaignResponseDuplicityResolver(CachedItemStore localStore, OutlookItem localItem)
            : base(localStore, localItem)
        { }

        public override bool Resolve()
        {
            // For a child-to-parent relation the Journal item is read from ItemGUID1; for other
            // directions it is read from ItemGUID2.
            var relatedItemGuid = Convert.ToInt32(localItem["Direction"]) == (int)jalsaRen.Core.Enums.RelationDirection.ChildToParent ? (Guid)localItem["ItemGUID1"] : (Guid)localItem["ItemGUID2"];
            localStore.DeleteItemWithRelations(relatedItemGuid, "Journal");
            return true;
        }
    }
}
