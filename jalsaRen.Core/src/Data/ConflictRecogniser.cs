/*
 * Decides whether two items hold the same user data by comparing each column of the first item as
 * trimmed, case-insensitive text, with system fields skipped.
 */
using System;
using jalsaRen.Core.DataInterface;

namespace jalsaRen.Core.Data
{
    public class ConflictRecogniser
    {
        /// <summary>
        /// Columns that CompareItems skips, matched by exact, case-sensitive name.
        /// </summary>
        private static string[] ignoreFields = new string[] { "ItemVersion",
                                                              "ItemState",
                                                              "OwnerGUID",
                                                              "ModifiedByGUID",
                                                              "CreatedByGUID",
                                                              "ItemCreated",
                                                              "ItemChanged" };
        /// <summary>
        /// Compare item for matching its information
        /// except for system fields
        /// </summary>
        public static bool CompareItems(DataInterface.OutlookItem item1,
            DataInterface.OutlookItem item2)
        {
            // Only the first item's columns are checked, so a column that exists only on item2
            // does not affect the result.
            foreach (string name in item1.ColumnNames)
            {
                bool isIgnore =
                    !(Array.Find(ignoreFields, delegate(string systemColumn) { return systemColumn == name; }) == null);

                if (isIgnore)
                    continue;

                string right = null;
                if(item1[name] != null)
                    right = item1[name].ToString();
                string left = null;
                if(item2[name] != null)
                    left = item2[name].ToString();
                // A column where both values are null or empty counts as equal; if only one side
                // is empty the items differ, e.g. "x" against null returns false.
                if ((!string.IsNullOrEmpty(right)) || (!string.IsNullOrEmpty(left)))
                {
                    if (string.IsNullOrEmpty(right) || string.IsNullOrEmpty(left))
                        return false;
                    // The comparison trims both values and ignores case, so " Abc " and "abc"
                    // match.
                    if (string.Compare(right.Trim(), left.Trim(), true) != 0)
                        return false;
                }
            }
            return true;
        }
    }
}
