using System;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extensions methods for <see cref="ILocalItemStore"/>.
    /// </summary>
    public static class ILocalItemStoreExtensions
    {
        /// <summary>
        /// Returns the GUID of the current user, based on the UserName.
        /// </summary>
        /// <param name="itemStore">ILocalItemStore instance.</param>
        /// <returns>Guid of current user.</returns>
        /// <exception cref="InvalidOperationException">Specified user was not found in item store.</exception>
        public static Guid GetUserGuid(this ILocalItemStore itemStore)
        {
            var itemsVersion = itemStore.SearchItemsIdentifiers(
                                    "UserName = @UserName",
                                    Constants.Tables.Users,
                                    new[] { new DbQueryParameter("@UserName", itemStore.UserName) },
                                    null);
            // Only the first match is used if several users share the name.
            if (itemsVersion.IsEmpty())
            {
                throw new InvalidOperationException("User '" + itemStore.UserName + "' not found in ItemStore");
            }
            return itemsVersion[0].ItemGuid;
        }
    }
}
