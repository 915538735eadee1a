/*
 * Handles a related item the server did not find, for the UnifiedRelations and TeamRoles folders
 * only.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class RelatedItemNotFoundResolver : ExceptionResolverBase
    {
        public RelatedItemNotFoundResolver(CachedItemStore localStore, OutlookItem localItem)
            : base(localStore, localItem)
        { }

        public override bool Resolve()
        {
            string folder = localItem.FolderName;
            switch (folder)
            {
                case "UnifiedRelations":

                    // Finds every UnifiedRelations row that shares this item's RelationDataGUID
                    // and removes them together through the relations manager; the GUID is
                    // formatted straight into the filter text.
                    OutlookItem[] unifiedRelationDuplicateUsers = localStore.SearchItems(string.Format("RelationDataGUID = '{0}'", localItem["RelationDataGUID"]), "UnifiedRelations");

                    //removing duplicate relations
                    jalsaRen.Core.Data.RelationsManager relationsManager = new jalsaRen.Core.Data.RelationsManager(localStore);
                    relationsManager.RemoveRelations(unifiedRelationDuplicateUsers);

                    return true;
                // A team role is deleted alone, by its own GUID and folder.
                case "TeamRoles":

                    //removing duplicate team roles
                    localStore.DeleteItem(localItem.ItemGuid, localItem.FolderName);

                    return true;
                default:

                    // Any other folder returns false, which leaves the exception unresolved for
                    // the caller.
                    return false;
            }
        }           
          
    }
}
