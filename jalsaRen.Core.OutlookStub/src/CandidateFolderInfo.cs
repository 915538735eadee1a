/*
 * Describes a folder that can be searched, with an optional legacy filter string. GetSqlFilter
 * converts that filter to SQL through FilterStringHelper and caches the result in a static
 * dictionary shared by all instances, so each distinct legacy filter string is converted once per
 * process.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.OutlookStub
{
    public class CandidateFolderInfo
    {
        private static readonly Dictionary<string, string> _legacyToSqlFilter = new Dictionary<string, string>();

        public string FolderName { get; private set; }

        public string LegacyFilter { get; private set; }

        public CandidateFolderInfo(string folderName, string legacyFilter = null)
        {
            // An empty name is rejected as well as null, both with ArgumentNullException.
            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }

            FolderName = folderName;
            LegacyFilter = legacyFilter;
        }

        public string GetSqlFilter(IUserLicenseLocalItemStore itemStore)
        {
            // With no legacy filter there is nothing to convert, so callers get null and must
            // treat that as no filter.
            if (String.IsNullOrEmpty(LegacyFilter))
            {
                return null;
            }

            string sqlFilter;

            // The dictionary is read and written only under the lock, so two threads never both
            // add the same key nor read it while it is being written.
            lock (_legacyToSqlFilter)
            {
                if (!_legacyToSqlFilter.TryGetValue(LegacyFilter, out sqlFilter))
                {
                    sqlFilter = new FilterStringHelper(LegacyFilter, itemStore, FolderName).GetSQLFilter();
                    _legacyToSqlFilter.Add(LegacyFilter, sqlFilter);
                }

                return sqlFilter;
            }
        }
    }
}
