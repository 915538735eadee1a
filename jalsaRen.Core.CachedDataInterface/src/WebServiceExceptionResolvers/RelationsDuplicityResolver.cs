using System;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    /// <summary>
    /// Resolves a duplicate relation by removing only its locally created records.
    /// </summary>
    internal class RelationsDuplicityResolver : ExceptionResolverBase
    {
        public RelationsDuplicityResolver(CachedItemStore localStore, OutlookItem localItem)
            : base(localStore, localItem)
        {
        }

        public override bool Resolve()
        {
            Guid remoteGuid = (Guid)localItem["RelationDataGUID"];
            jalsaRen.Core.Data.RelationsManager relationsManager = new jalsaRen.Core.Data.RelationsManager(localStore);
            OutlookItem[] relationItems = relationsManager.GetRelationItemsByRelationDataGuid(remoteGuid);

            //if relation is created on scheduler our may not create items on server
            //item has to be removed from local cache and all connected records too
            // for special situation where we have added new unique relations into local cache
            OutlookItem[] newRelationItem = relationItems.Where(x => x.ItemState == ItemState.New).ToArray();
            if ((newRelationItem.Count() == 2) && (relationItems.Count() == 2))
            {
                relationsManager.RemoveRelations(newRelationItem);
            }
            else
            {
                // Otherwise only the new records are deleted one by one, keeping those already
                // known to the server.
                foreach (OutlookItem relationItem in newRelationItem)
                {
                    localStore.DeleteItem(relationItem.ItemGuid, relationItem.FolderName);
                }
            }
            return true;
        }
    }
}
