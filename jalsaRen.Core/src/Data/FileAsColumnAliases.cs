using System;
using System.Collections.Generic;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Handles column name aliases of FILE_AS column (FileAs) which follows module name.
    /// </summary>
    public static class FileAsColumnAliases
    {
        /// <summary>
        /// A public static field that is not readonly, so any code can reassign it.
        /// </summary>
        public static string FILE_AS_COLUMN_NAME = "FileAs";

        /// <summary>
        /// Lookup is case-sensitive and uses the default string comparer, so folder names must
        /// match exactly.
        /// </summary>
        private static readonly Dictionary<string, string> _mappingCollection = new Dictionary<string, string>
        {
            #region
            {"Companies", "CompanyName"},
            {"Emails", "Subject"},
            {"Groups", "GroupName"},
            {"Projects", "ProjectName"},
            {"WorkReports", "Subject"}
            #endregion
        };

        /// <summary>
        /// Determines if FILE_AS column in specified <paramref name="folderName"/> has an alias <paramref name="columnName"/>
        /// </summary>
        public static bool IsFileAsAlias(string folderName, string columnName)
        {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");
            if (string.IsNullOrEmpty(columnName)) throw new ArgumentNullException("columnName");

            string aliasColumnName;
            // A folder without an alias returns false even if columnName is "FileAs".
            if (!TryGetFileAsAlias(folderName, out aliasColumnName)) return false;

            // Ordinal, case-sensitive comparison. For example ("Companies", "CompanyName") returns
            // true.
            return aliasColumnName == columnName;
        }

        /// <summary>
        /// Determines whether specified folder has an alias for FILE_AS column and provides this alias name.
        /// </summary>
        /// <param name="aliasColumnName">If specified folder doesn't have an alias, this parameter is null</param>
        public static bool TryGetFileAsAlias(string folderName, out string aliasColumnName)
        {
            // Unlike IsFileAsAlias, this does not validate its argument, and a null folderName
            // throws from the dictionary.
            return _mappingCollection.TryGetValue(folderName, out aliasColumnName);
        }
    }
}
