/*
 * Resolves a duplicate user setting by deleting the local item with its relations from
 * UserSettings and reporting success.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class UserSettingsDuplicityResolver : ExceptionResolverBase
    {
        public UserSettingsDuplicityResolver(CachedItemStore localStore, OutlookItem localItem)
            : base(localStore, localItem)
        {}

        public override bool Resolve()
        {
            localStore.DeleteItemWithRelations(localItem.ItemGuid, "UserSettings");
            return true;
        }
    }
}
