/*
 * Resolves the item that a permission key points to on a link provider, returning null when the
 * key holds nothing usable and throwing when it holds an unexpected type.
 */
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.Extensions
{
    public static class ILinkWithNewDataProviderExtensions
    {
        public static IItemIdentificator GetRelatedItemIdentificator(this ILinkWithNewDataProvider item, string permissionKey)
        {
            if (string.IsNullOrEmpty(permissionKey))
            {
                throw new ArgumentNullException("permissionKey");
            }

            var value = item[permissionKey];
            if (value == null)
            {
                return null;
            }

            // A string stored under the key counts as no related item and yields null instead of
            // an error.
            if (value is string)
            {
                return null;
            }

            // Any other value that is not an identificator throws, with both the key and the value
            // in the message.
            if (!(value is IItemIdentificator))
            {
                throw new InvalidOperationException(string.Format("Could not get related item by '{0}' permission key, unexpected value given: '{1}'", permissionKey, value));
            }

            return (IItemIdentificator)value;
        }
    }
}
