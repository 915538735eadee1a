using System.Linq;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for IItemIdentificator interface.
    /// </summary>
    public static class IItemIdentificatorExtensions
    {
        /// <summary>
        /// Gets item type field name based on owner folder.
        /// </summary>
        /// <param name="itemIdentificator">ItemIdentificator instance.</param>
        /// <returns>Owner item type field name.</returns>
        public static string GetItemTypeFieldName(this IItemIdentificator itemIdentificator)
        {
            return CommonSystemFields.GetItemTypeFieldName(itemIdentificator.FolderName);
        }

        /// <summary>
        /// Determines whether all specified item identificators contains the same folder name.
        /// </summary>
        /// <param name="value">The array of item identificator to search.</param>
        /// <returns>True if all items are of same type; otherwise false.</returns>
        public static bool AreAllItemsOfSameFolderName(this IItemIdentificator[] value)
        {
            // Null, empty and single-element arrays count as uniform.
            if (value.IsEmpty() || value.Length == 1)
            {
                return true;
            }

            var folderName = value.Last().FolderName;
            foreach (var item in value)
            {
                // Case-sensitive ordinal comparison. A null FolderName on any item throws.
                if (!item.FolderName.Equals(folderName))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
