/*
 * Splits an Office item's Categories text into a list of trimmed category names, using the comma
 * and semicolon separators exposed in CategoryDelimiters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Interfaces.Office;

namespace jalsaRen.Core.Extensions
{
    public static class IOfficeItemBaseExtensions
    {
        public const string COMMA_DELIMITER = ", ";
        public const string SEMICOLON_DELIMITER = "; ";

        /// <summary>
        /// Set once by the static constructor; callers can read the array but cannot replace it.
        /// </summary>
        public static string[] CategoryDelimiters { get; private set; }

        static IOfficeItemBaseExtensions()
        {
            CategoryDelimiters = new[] { COMMA_DELIMITER, SEMICOLON_DELIMITER };
        }

        public static List<string> GetCategoriesList(this IOfficeItemBase itemBase)
        {
            return GetCategoriesList(itemBase.Categories);
        }

        private static List<string> GetCategoriesList(string categories)
        {
            // Null or empty text yields null, not an empty list. Only ", " and "; " split, so
            // "Red; Blue, Green" gives Red, Blue and Green, but "Red,Blue" stays one entry; empty
            // pieces are dropped before trimming, so a piece of only spaces survives as an empty
            // string.
            return string.IsNullOrEmpty(categories)
                ? null
                : categories.Split(CategoryDelimiters, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
        }
    }
}
