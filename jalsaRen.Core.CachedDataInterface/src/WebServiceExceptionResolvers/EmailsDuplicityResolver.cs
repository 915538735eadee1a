/*
 * Resolves a duplicate email by moving each relation of the local email onto the server's email
 * GUID. It then deletes the local item and removes the local email's file from the temporary
 * store.
 */
using jalsaRen.Core.Data;
using System;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class EmailsDuplicityResolver : ExceptionResolverBase
    {
        private readonly Guid remoteEmailGuid;

        public EmailsDuplicityResolver(CachedItemStore localStore, OutlookItem localItem, Guid remoteEmailGuid)
            : base(localStore, localItem)
        {            
            this.remoteEmailGuid = remoteEmailGuid;
        }

        public override bool Resolve()
        {
            this.ReassignItemRelations(localItem.ItemGuid, remoteEmailGuid);
            FileSystem.DeleteFileFromTempStore(localItem.ItemGuid);
            return true;
        }
    }
}
