using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors {

	/// <summary>
	/// Processor to check if a given country data exists in jalsaRen's Data Base, if not, it is converted to a valid country value.
	/// </summary>
	public class MigrateCountryProcessor : BaseProcessor {

		/// <summary>
		/// Built from the enumeration's Name; ToDictionary throws in the constructor if two entries
		/// share a name.
		/// </summary>
		private readonly Dictionary<string, System.Guid> countryByCode; //!< Lookup dictionary between the code (US) and (CountryCode) EnumValueItem
		/// <summary>
		/// Keyed by display Text, with the same duplicate rule; lookups in both are case-sensitive.
		/// </summary>
		private readonly Dictionary<string, System.Guid> countryByName; //!< Lookup dictionary between the name (i.e. United States) and (CountryCode) EnumValueItem
		private readonly EnumerationsManager enumerationsManager; //!< object responsible for handling Enumeration related operations

		/// <summary>
		/// Custom matching parser for common country names and global chaos
		/// </summary>
		private readonly Dictionary<string, string> countryCustomMapping = new Dictionary<string, string> {
			{ "USA", "US" },
			{ "Amerika", "US" },
			{ "SVK", "SK" },
			{ "ČR", "CZ" },
			{ "CZE", "CZ" },
			{ "Č.R.", "CZ" },
			{ "UK", "GB" }
		};

		/// <summary>
		/// Map of the table and columns names - from where, to where
		/// </summary>
		private static readonly Dictionary<string, Dictionary<string, string>> _mapping = new Dictionary<string, Dictionary<string, string>> {
			{ "Contacts", new Dictionary<string, string>
				{
					{ "BusinessAddressCountry", "BusinessAddressCountryEn" },
					{ "HomeAddressCountry", "HomeAddressCountryEn" },
					{ "OtherAddressCountry", "OtherAddressCountryEn" }
				}
			},
			{ "Companies", new Dictionary<string, string>
				{
					{ "Address1Country", "Address1CountryEn" },
					{ "Address2Country", "Address2CountryEn" },
					{ "Address3Country", "Address3CountryEn" }
				}
			},
			{ "Users", new Dictionary<string, string>
				{
					{ "HomeAddressCountry", "HomeAddressCountryEn" }
				}
			}
		};

		/// <summary>
		/// Setup the current country data & handlers
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="databaseTables"></param>
		public MigrateCountryProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<System.Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables) {
			// set up local resources for fast processing (countries tend to be unordered, this should ensure a faster processing by staying in memory)
			this.enumerationsManager = new EnumerationsManager(itemStore, true);
			EnumValueItem[] a_countryCodes = this.enumerationsManager.LoadEnumeration("CountryCode");
			this.countryByCode = a_countryCodes.ToDictionary(x => x.Name, y => y.ItemGuid);
			this.countryByName = a_countryCodes.ToDictionary(x => x.Text, y => y.ItemGuid);
		}

		public override void Process() {
			// Source text columns are left in place; only the matching En column receives the
			// guid.
			foreach (string tableName in _mapping.Keys) {

				// check if the table exists (not necessarily all tables in the mapping dict might actually be present in the migration database)

				if (this.databaseTables.ContainsKey(tableName)) {
					// step through them all

					foreach (OutlookItem outlookItem in this.databaseTables[tableName].Values) {
						foreach (string columnName in _mapping[tableName].Keys) {
							// skip if the current columnIndex has no data
							string rawCountryData = outlookItem.GetString(columnName);
							// Empty or missing country text leaves the En column untouched.
							if (string.IsNullOrEmpty(rawCountryData)) {
								continue;
							}

							// Try to match the code
							if (this.countryByCode.TryGetValue(rawCountryData, out System.Guid countryGuid)) {
								// Exact code match, such as "US", is tried first.
								outlookItem.SetGuid(_mapping[tableName][columnName], countryGuid);
								continue;
							}

							// Try to match the name
							if (this.countryByName.TryGetValue(rawCountryData, out countryGuid)) {
								// Then the display name, such as "United States".
								outlookItem.SetGuid(_mapping[tableName][columnName], countryGuid);
								continue;
							}

							// last step, custom matching (for old entries)
							if (this.countryCustomMapping.TryGetValue(rawCountryData, out string matchingCode)) {
								// The alias, for example "USA" to "US", is resolved by name
								// through the enumerations manager; text matching none of the
								// three steps is left unmapped.
								countryGuid = this.enumerationsManager.GetEnumValueItemByName(matchingCode, "CountryCode").ItemGuid;
								outlookItem.SetGuid(_mapping[tableName][columnName], countryGuid);
							}
						}
					}
				}
			}
		}
	}
}
