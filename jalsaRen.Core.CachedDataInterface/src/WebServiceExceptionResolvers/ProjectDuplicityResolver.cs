/*
 * Resolves a duplicate project by moving each relation of the local project onto the server's
 * project GUID and then deleting the local project through the base class.
 */
using jalsaRen.Core.Data;
using System;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class ProjectDuplicityResolver : ExceptionResolverBase
    {
        private readonly Guid remoteProjectGuid;

        public ProjectDuplicityResolver(CachedItemStore localStore, OutlookItem localItem, Guid remoteProjectGuid)
            : base(localStore, localItem)
        {                     
            this.remoteProjectGuid = remoteProjectGuid;
        }

        public override bool Resolve()
        {
            this.ReassignItemRelations(localItem.ItemGuid, remoteProjectGuid);
            return true;
        }
    }
}
