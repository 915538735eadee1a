/*
 * Builds a new cached item store with the same connection string and user name as an existing one.
 * The auto-save flag is copied when the source implements IOutlookAutoSaveItemStore and is
 * otherwise set to true.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Extensions
{
    // Named apart from 098's ILocalItemStoreExtensions (same namespace), which holds GetUserGuid.
    public static class ILocalItemStoreInstanceExtensions
    {
        public static ILocalItemStore CreateNewInstance(this ILocalItemStore itemStore)
        {
            var outlookAutoSaveItemStore = itemStore as IOutlookAutoSaveItemStore;
            if (outlookAutoSaveItemStore == null)
                return DataStorage.CreateCachedItemStore(true, itemStore.ConnectionString, itemStore.UserName);
            else
                return DataStorage.CreateCachedItemStore(outlookAutoSaveItemStore.OutlookAutoSave, itemStore.ConnectionString, itemStore.UserName);
        }
    }
}
