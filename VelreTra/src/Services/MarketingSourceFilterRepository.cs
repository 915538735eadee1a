/*
 * Persists per-source grid filters in user settings under paths of the form
 * \MarketingListSourceFilter\{source guid}\{filter id}\{order}. Each path holds one setting whose
 * name is read back as the column name and whose value is the filter string. Save and Delete clear
 * the path without the order first, so a filter whose order changed leaves no stale entry. LoadBy
 * rebuilds MarketingSourceFilter objects by parsing the id and order back out of each sub path.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Interfaces;
using VelreTra.Entities;

namespace VelreTra.Services
{
    class MarketingSourceFilterRepository
    {
        private readonly ICategorizedSettings userSettings;

        public MarketingSourceFilterRepository(ILocalItemStore itemStore)
        {
            userSettings = new UserSettings(itemStore);
        }

        public void Delete(MarketingSourceFilter filter)
        {
            if (filter == null) return;

            userSettings.RemovePath(filter.SettingsPathWithoutOrder);
            filter.Delete();
        }

        public void Save(MarketingSourceFilter filter)
        {
            if (filter == null) return;
            // Clean filters are not written; CleanDirty then resets the flag, so an unchanged
            // filter is skipped on the next Save.
            if (!filter.IsDirty) return;

            userSettings.RemovePath(filter.SettingsPathWithoutOrder);
            userSettings.SetSetting(filter.Name, filter.SettingsPath, filter.FilterString);
            filter.CleanDirty();
        }

        public List<MarketingSourceFilter> LoadBy(Source source)
        {
            var resultFilters = new List<MarketingSourceFilter>();
            if (source == null) return resultFilters;

            // Maps each filter id already read to its order, to detect duplicate ids.
            var ids = new Dictionary<string, int>();
            var sourceSettingsFilterPath = String.Format(@"\MarketingListSourceFilter\{0}\",
                source.SourceGuid);
            foreach (var filterPath in userSettings.GetSubPathsAt(sourceSettingsFilterPath))
            {
                var filterId = GetFilterId(filterPath);
                if (String.IsNullOrEmpty(filterId)) continue;

                // Skip filter IDs that already been read - avoid possible exceptions
                if (ids.ContainsKey(filterId))
                {
                    // A later path with an id already seen is deleted from the settings, not only
                    // skipped.
                    userSettings.RemovePath(filterPath);
                    continue;
                }

                var order = GetFilterOrder(filterPath);
                ids.Add(filterId, order);

                var names = userSettings.GetSettingsAt(filterPath);
                // Only paths holding exactly one setting produce a filter; other paths are
                // skipped, but their id still counts as seen.
                if ((names == null) || (names.Length > 1) || (names.Length == 0)) continue;

                // For further possibility of having more than one setting in the path - it's okay right now
                var columnName = names[0];
                // ReSharper disable once RedundantStringFormatCall
                var columnValue = String.Format("{0}", userSettings.GetSetting(columnName, filterPath) ?? String.Empty);

                var filter = new MarketingSourceFilter(source, filterId, columnName, columnValue, order);
                resultFilters.Add(filter);
            }

            return resultFilters;
        }

        /// <summary>
        /// Needs exactly four non-empty segments, e.g. \MarketingListSourceFilter\abc\def\2 gives
        /// id def; any other shape gives an empty id, which LoadBy skips.
        /// </summary>
        private static string GetFilterId(string path)
        {
            // Path: \MarketingListSourceFilter\Guid\FilterIdGuid\order
            if (String.IsNullOrEmpty(path)) return String.Empty;

            var pathParts = path.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            if (pathParts.Length != 4) return String.Empty;

            return pathParts[2];
        }

        /// <summary>
        /// Uses the same split as GetFilterId and parses the fourth segment as an integer, e.g. 2
        /// in the example above; a missing or non-numeric order becomes Int32.MaxValue.
        /// </summary>
        private static int GetFilterOrder(string path)
        {
            // Path: \MarketingListSourceFilter\Guid\FilterIdGuid\order - the last is order
            if (String.IsNullOrEmpty(path)) return Int32.MaxValue;

            var pathParts = path.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            int result;
            if (!Int32.TryParse(pathParts.Length == 4 ? pathParts[3] : String.Empty, out result))
            {
                return Int32.MaxValue;
            }
            return result;
        }
    }
}
