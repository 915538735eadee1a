/*
 * Pairs a nullable Guid with a display name so that enum-value categories can be bound to a combo
 * box, which shows each item through ToString. Items sort with the localized not-categorized entry
 * first and the rest by name, case-insensitively under the current UI culture.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>Pomocná třída pro jednoduší navázání EnuumValueListu s kategoriemi na combobox.</summary>
    public class CategoryEnumItem: IComparable
    {

        #region Constructor

        public CategoryEnumItem(EnumValueItem categoryEnumValueItem)
        {
            ItemGuid = categoryEnumValueItem.ItemGuid;
            // Builds the name from both text and name; for example, Text "Orders" and Name "ORD"
            // give "Orders (ORD)".
            CategoryName = GetCategoryNameFromEnumItem(categoryEnumValueItem);
        }

        public CategoryEnumItem(Guid? itemGuid, string categoryName)
        {
            ItemGuid = itemGuid;
            CategoryName = categoryName;
        }

        #endregion

        #region Properties

        public Guid? ItemGuid { get; private set; }

        public string CategoryName { get; private set; }

        #endregion

        public override string ToString()
        {
            return CategoryName;
        }

        public static string GetCategoryNameFromEnumItem(EnumValueItem enumValueItem)
        {
            return string.Format("{0} ({1})", enumValueItem.Text, enumValueItem.Name);
        }

        #region IComparable members

        /// <summary>
        /// The check against NotCategorizedLabel uses ordinal ==, so only an exact match counts. It
        /// returns -1 when this item is the label and 1 when the other one is, which puts the label
        /// before every other name. Any object that is not a CategoryEnumItem, null included,
        /// compares as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is CategoryEnumItem)
            {
                var suppliedItem = (CategoryEnumItem)obj;
                if (suppliedItem.CategoryName == NotCategorizedLabel && CategoryName == NotCategorizedLabel)
                    return 0;
                if (suppliedItem.CategoryName == NotCategorizedLabel)
                    return 1;
                if (CategoryName == NotCategorizedLabel)
                    return -1;
                return string.Compare(CategoryName, suppliedItem.CategoryName, ApplicationSettings.CurrentUICulture, System.Globalization.CompareOptions.IgnoreCase);
            }
            return 0;
        }

        #endregion

        public static string NotCategorizedLabel;

        static CategoryEnumItem()
        {
            // Loaded once, from this assembly's "NotCategorized" resource, before CompareTo can
            // first use it.
            NotCategorizedLabel = StaticCachedResourceStringManager.GetResourceString(typeof(CategoryEnumItem).Assembly, "NotCategorized");
        }
    }
}
