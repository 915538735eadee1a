/*
 * Loads the active marketing list sources from the item store and turns each into a Source. All
 * sources share one DatabaseSourceAndDataProvider, one MarketingSourceFilterRepository and the
 * given filter control. Each item's name is read from the field named by the chosen language code,
 * and its Definition is run as a query whose first cell is the source SQL.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using jalsaRen.Core;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Interfaces;
using VelreTra.Entities;

namespace VelreTra.Services
{
    class DatabaseSourcesProvider
    {
        private readonly ILocalItemStore itemStore;
        private readonly DatabaseSourceAndDataProvider sourceAndDataProvider;
        private readonly MarketingSourceFilterRepository filterRepository;
        private readonly jalsaRenFilterControl filterControl;
        private readonly string nameField;

        /// <summary>
        /// All three dependencies are required; a null argument throws ArgumentNullException.
        /// </summary>
        public DatabaseSourcesProvider(IUserLicenseLocalItemStore itemStore, IFormManager formManager,
            jalsaRenFilterControl filterControl)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            if (formManager == null) throw new ArgumentNullException("formManager");
            if (filterControl == null) throw new ArgumentNullException("filterControl");

            this.itemStore = itemStore;
            this.filterControl = filterControl;

            sourceAndDataProvider = new DatabaseSourceAndDataProvider(itemStore, formManager);
            filterRepository = new MarketingSourceFilterRepository(itemStore);
            nameField = GetNameField();
        }

        /// <summary>
        /// Picks the item field that holds the localized source name: the two-letter UI language
        /// code if that language is installed, otherwise "en".
        /// </summary>
        private string GetNameField()
        {
            // The local language is sensible choice first of all
            var localLang = ApplicationSettings.TwoLetterLangCode;
            if (Languages.IsLanguageInstalled(localLang))
            {
                return localLang;
            }

            // Fallback #1
            const string defaultLang = "en";
            return defaultLang;
        }

        /// <summary>
        /// Null items and items missing a name, FileAs or Definition are skipped. The list is
        /// sorted by Name with the culture-sensitive string comparison and returned read-only,
        /// empty when the store finds nothing.
        /// </summary>
        public ReadOnlyCollection<Source> LoadSources()
        {
            var result = new List<Source>();

            var items = itemStore.SearchItems(string.Format("Active = 1 AND ItemState <> {0}", 3), "MarketingListSources");
            if (items == null || items.Length == 0)
            {
                return result.AsReadOnly();
            }

            foreach (var item in items)
            {
                if (item != null)
                {
                    var guid = item.ItemGuid;
                    string name = GetStringOrEmpty(item[nameField]);
                    string fileAs = GetStringOrEmpty(item["FileAs"]);
                    var definition = GetStringOrEmpty(item["Definition"]);
                    if (!String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(fileAs) && !String.IsNullOrEmpty(definition))
                    {
                        // The Definition is itself a query, and the first cell of its result is
                        // the source's SQL. A source whose result set is empty is skipped.
                        var table = itemStore.SearchItemsIntoDataSet(definition).Tables[0];
                        if (table.Rows.Count == 0) continue;
                        string query = (string)table.Rows[0][0];

                        result.Add(new Source(sourceAndDataProvider, filterControl, filterRepository, guid, fileAs, name, query));
                    }
                }
            }

            result.Sort((x, y) => x.Name.CompareTo(y.Name));

            return result.AsReadOnly();
        }

        /// <summary>
        /// Returns an empty string for null, and also when ToString itself returns null.
        /// </summary>
        private static string GetStringOrEmpty(object o)
        {
            string name = o != null ? (o.ToString()) : string.Empty;
            if (name == null) name = string.Empty;
            return name;
        }
    }
}
