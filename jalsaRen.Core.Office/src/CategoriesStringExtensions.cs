using System;
using System.Linq;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Office
{
    /// <summary>
    /// Look-ups in an Outlook categories string ("A, B" or "A; B").
    /// </summary>
    internal static class CategoriesStringExtensions
    {
        /// <summary>
        /// Position of the category in the categories string, compared without case; null when it is not there.
        /// </summary>
        public static int? IndexOfIgnoreCase(this string categories, string category)
        {
            if (string.IsNullOrEmpty(categories))
            {
                return null;
            }
            var list = categories.Split(IOfficeItemBaseExtensions.CategoryDelimiters, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
            int index = list.FindIndex(x => string.Equals(x, category, StringComparison.OrdinalIgnoreCase));
            return index < 0 ? (int?)null : index;
        }
    }
}
