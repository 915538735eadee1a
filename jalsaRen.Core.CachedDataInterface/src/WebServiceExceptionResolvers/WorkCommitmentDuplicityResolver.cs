/*
 * Resolves a duplicate work commitment by deleting the WorkCommitments item at one end of the
 * conflicting relation, with its relations, and reporting success.
 */
using jalsaRen.Core.Data;
using System;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class WorkCommitmentDuplicityResolver : ExceptionResolverBase
    {
        public WorkCommitmentDuplicityResolver(CachedItemStore localStore, OutlookItem localItem)
            : base(localStore, localItem)
        { }

        public override bool Resolve()
        {
            Guid remoteWorkCommitmentGuid;

            // Child-to-parent relations hold the commitment in ItemGUID1; all other directions
            // hold it in ItemGUID2.
            if (Convert.ToInt32(localItem["Direction"]) == (int)jalsaRen.Core.Enums.RelationDirection.ChildToParent)
            {
                remoteWorkCommitmentGuid = (Guid)localItem["ItemGUID1"];
            }
            else
            {
                remoteWorkCommitmentGuid = (Guid)localItem["ItemGUID2"];
            }

            localStore.DeleteItemWithRelations(remoteWorkCommitmentGuid, "WorkCommitments");

            return true;
        }
    }
}
