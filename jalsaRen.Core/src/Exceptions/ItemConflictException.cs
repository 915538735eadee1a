/*
 * Signals that an item's stored version differs from the version being saved; the message states
 * the item GUID and both version numbers.
 */
using System;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class ItemConflictException : Exception
    {
        private const string CONFLICT_MESSAGE =
            "There is a conflict on the item '{0}', version in database is '{1}' while version of item being saved is '{2}'";

        /// <summary>
        /// Kept private so callers have to supply the GUID and both versions.
        /// </summary>
        private ItemConflictException()
        {
        }

        public ItemConflictException(Guid itemGuid, int storedItemVersion, int modifiedItemVersion)
            : base(string.Format(CONFLICT_MESSAGE, itemGuid, storedItemVersion, modifiedItemVersion))
        {
        }
    }
}
