using System;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// This is used by the synchronization process.
    /// Thin class that contains information about change of the item.
    /// </summary>
    public class ItemChangeRecord : ItemVersion
    {
        /// <summary>
        /// A removal maps to the isRemoved state, any other change to isChanged.
        /// </summary>
        public ItemChangeRecord(Guid itemGuid, string folderName, int itemVersion, bool removed, string clientVersion = null)
            : base(itemGuid, folderName, itemVersion, removed ? ItemState.isRemoved : ItemState.isChanged)
        {
            Removed = removed;
            ClientVersion = clientVersion;
        }

        /// <summary>
        /// Was change made because item has been removed?
        /// </summary>
        public bool Removed { get; }

        public string ClientVersion { get; }
    }
}
