/*
 * Resolves a duplicate group by moving each relation of the local group onto the server's group
 * GUID and then deleting the local group through the base class.
 */
using jalsaRen.Core.Data;
using System;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class GroupsDuplicityResolver : ExceptionResolverBase
    {
        private readonly Guid remoteGroupGuid;

        public GroupsDuplicityResolver(CachedItemStore localStore, OutlookItem localItem, Guid remoteGroupGuid)
            : base(localStore, localItem)
        {                     
            this.remoteGroupGuid = remoteGroupGuid;
        }

        public override bool Resolve()
        {
            this.ReassignItemRelations(localItem.ItemGuid, remoteGroupGuid);
            return true;
        }
    }
}
