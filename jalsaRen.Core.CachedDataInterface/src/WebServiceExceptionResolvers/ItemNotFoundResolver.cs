/*
 * When the server cannot find an item, deletes the local copy and its relations from the item's
 * own folder and reports success.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class ItemNotFoundResolver : ExceptionResolverBase
    {
        public ItemNotFoundResolver(CachedItemStore localStore, OutlookItem localItem)
            : base(localStore, localItem)
        {
        }

        public override bool Resolve()
        {
            localStore.DeleteItemWithRelations(localItem.ItemGuid, localItem.FolderName);
            return true;
        }
    }
}
