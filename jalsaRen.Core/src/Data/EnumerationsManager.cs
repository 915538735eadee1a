/*
 * Loads enumeration types and their values from an item store into memory and answers lookups by
 * enumeration name, value guid, display text, internal name or rank. Public lookups go through
 * LoadEnumeration or TryGetEnumValueItem, which call CheckForChangesAndReload and then
 * LoadEnumerations. LoadEnumerations fills two maps only while the name-keyed cache is empty: one
 * from enumeration name to a rank-ordered value array, and one from value guid to value item. The
 * constructor decides whether these maps are static and shared by every instance or private to one
 * instance. CreateEnumValue saves a new value, advances a shared update timestamp and purges the
 * cache so the next lookup reloads.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using System.Text;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Generated;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets instances be used by reference across application
	/// domain boundaries.
	/// </summary>
	public class EnumerationsManager : MarshalByRefObject, ICacheable
	{
		private readonly IItemStore itemStore;
		/// <summary>
		/// When true, the static dictionaries are used. The constructor refuses to combine this
		/// with a custom language code, because the shared cache holds text for one language only.
		/// </summary>
		private readonly bool useStaticCache;

		private static readonly Dictionary<string, EnumValueItem[]> _cachedEnums = new Dictionary<string, EnumValueItem[]>();
		private static readonly Dictionary<Guid, EnumValueItem> _enumValueToEnumTypeCache = new Dictionary<Guid, EnumValueItem>();
		/// <summary>
		/// Ticks of the last static-cache reset. A change recorded in
		/// ApplicationSettings.EnumerationsLastUpdate by any instance is newer than this, so the
		/// shared cache is cleared on the next lookup.
		/// </summary>
		private static long _enumsChangesLastUpdate = DateTime.Now.Ticks;
		private readonly Dictionary<string, EnumValueItem[]> cachedEnums = new Dictionary<string, EnumValueItem[]>();
		private readonly Dictionary<Guid, EnumValueItem> enumValueToEnumTypeCache = new Dictionary<Guid, EnumValueItem>();

		/// <summary>
		/// Picks the shared or the per-instance dictionary. The dictionary returned also serves as
		/// the lock object in LoadEnumerations and PurgeCache.
		/// </summary>
		private Dictionary<string, EnumValueItem[]> Cache
		{
			get { return this.useStaticCache ? _cachedEnums : this.cachedEnums; }
		}

		private Dictionary<Guid, EnumValueItem> EnumValueToEnumTypeCache
		{
			get { return this.useStaticCache ? _enumValueToEnumTypeCache : this.enumValueToEnumTypeCache; }
		}

		public EnumerationsManager(IItemStore itemStore, bool useStaticCache = true, string? languageCode = null)
		{ 
			if (itemStore == null) throw new ArgumentNullException(nameof(itemStore));

			// Example: useStaticCache true with languageCode "de" throws, while the same code with
			// useStaticCache false is accepted.
			if (useStaticCache == true && String.IsNullOrEmpty(languageCode) == false) throw new ArgumentException("Incompatible arguments supplied. If you use your own custom language code, you cannot use static cache. The cache is for the CultureInfo language purposes.", nameof(useStaticCache));

			// Without a code, the two-letter form of the current UI culture is used. This code
			// also names the data column read for each value's Text.
			this.LanguageCode = languageCode ?? ApplicationSettings.GetSupportedTwoLetterCultureString(ApplicationSettings.CurrentUICulture);
			this.itemStore = itemStore;
			this.useStaticCache = useStaticCache;
		}

		internal string LanguageCode { get; }

		/// <summary>
		/// Returns null when enumName is not cached after loading. Without filtering it returns the
		/// cached array itself, so changes to it alter the cache. Otherwise it returns a new array,
		/// filtered and possibly sorted by text.
		/// </summary>
		public EnumValueItem[]? LoadEnumeration(string enumName, bool onlyVisible = false, Guid? includeItemGuid = null, bool sortByText = false)
		{
			if (String.IsNullOrEmpty(enumName)) throw new ArgumentNullException(nameof(enumName));

			this.CheckForChangesAndReload();

			EnumValueItem[] items;
			var success = this.Cache.TryGetValue(enumName, out items);
			if (success == true)
			{
				items = this.FilterItems(items!, onlyVisible, includeItemGuid);
				return sortByText == false ? items : this.SortItemsByText(items);
			}

			return null;
		}

		/// <summary>
		/// Fills both maps from two store queries. Type rows give a guid-to-name map. Value rows,
		/// ordered by EnumType and Rank, are then grouped into consecutive runs, and each run is
		/// flushed to the cache when the type changes.
		/// </summary>
		private void LoadEnumerations()
		{
			var enumTypes = new Dictionary<Guid, string>(); // key = ItemGuid of the EnumType, value = EnumName

			lock (this.Cache)
			{
				// Checked under the lock, so a load in progress is waited for and a partly filled cache is never taken as loaded.
				if (this.Cache.Count != 0) return;

				// Load enum types     
				DataSet ds = this.itemStore.SearchItemsIntoDataSet(filterCondition: null, folderName: "EnumTypes", queryParameters: null, orderBy: null);
				// Returning here leaves the cache empty, so the next lookup queries the store
				// again.
				if (ds == null) return;

				DataTable dataTable = ds.GetDataTable();
				if (dataTable == null) return;

				var primaryKeyColumnName = this.itemStore.GetPrimaryKeyColumnName();

				foreach (DataRow row in dataTable.Rows)
				{
					string enumName = (string)row["EnumName"];
					Guid itemGuid = (Guid)row[primaryKeyColumnName];
					// Add throws if two type rows share a guid.
					enumTypes.Add(itemGuid, enumName);
				}

				// Load enum values sorted by EnumType and Rank
				ds = this.itemStore.SearchItemsIntoDataSet(filterCondition: null, folderName: "EnumValues", queryParameters: null, orderBy: "EnumType, Rank ASC");
				if (ds == null) return;

				dataTable = ds.GetDataTable();
				if (dataTable == null) return;

				// Names the enumeration whose run is being gathered. It stays null until the first
				// accepted row.
				String? prevEnumName = null;

				List<EnumValueItem> tmpItems = new List<EnumValueItem>();
				foreach (DataRow row in dataTable.Rows)
				{
					var enumTypeItemGuid = (Guid)row["EnumType"];

					// Value rows whose type guid has no loaded type are logged and skipped.
					var success = enumTypes.TryGetValue(enumTypeItemGuid, out var enumTypeName);
					if (success == false)
					{
						Logger.LogWarning($"Enum type for enum value '{row["FileAs"]}' with ItemGUID = '{row[primaryKeyColumnName]}' was not found, value would not be loaded.");
						continue;
					}

					// When enum name does not match previous one, flush list with items and create new one
					if (prevEnumName != null && prevEnumName != enumTypeName)
					{
						// AddToCache stores its own copy, so clearing tmpItems afterwards does not
						// empty the cached array.
						this.AddToCache(prevEnumName, tmpItems.ToArray());
						tmpItems.Clear();
					}

					Guid enumValueItemGuid = (Guid)row[primaryKeyColumnName];
					// FileAs becomes Name, and the column named by LanguageCode becomes Text.
					var fileAs = DBNullHelper.Get<String>(row["FileAs"])!;
					var text = DBNullHelper.Get<String>(row[this.LanguageCode])!;
					bool visibile = Convert.ToBoolean(row["Visible"]);
					int rank = Convert.ToInt32(row["Rank"]);
					bool isDefault = Convert.ToBoolean(row["Default"]);
					bool isSystem = Convert.ToBoolean(row["IsSystem"]);

					EnumValueItem tmpItemValue = new EnumValueItem(enumValueItemGuid, fileAs, text, visibile, rank, isDefault, isSystem);

					// Add enum translations.
					foreach (var languageCode in Languages.LANGUAGES)
					{
						// Each code in Languages.LANGUAGES is read as a column of the value row,
						// and the DataRow indexer throws if such a column is absent.
						tmpItemValue.AddTranslation(languageCode, DBNullHelper.Get<String>(row[languageCode])!);
					}

					tmpItems.Add(tmpItemValue);

					// Save EnumValue Guid to EnumType mapping.
					this.EnumValueToEnumTypeCache.Add(enumValueItemGuid, tmpItemValue);

					// Set only after a row is accepted, so skipped rows never start or end a run.
					prevEnumName = enumTypeName;
				}

				// When no value row was accepted, prevEnumName is still null and there is nothing
				// to add.
				if (prevEnumName != null) this.AddToCache(prevEnumName, tmpItems.ToArray());
			}
		}

		/// <summary>
		/// Dictionary.Add throws if this enumeration name is already cached.
		/// </summary>
		private void AddToCache(string enumName, EnumValueItem[] items)
		{
			this.Cache.Add(enumName, items.ToArray());
		}

		/// <summary>
		/// Returns the input unchanged when it is empty or onlyVisible is false. Otherwise it keeps
		/// visible values plus the one matching includeItemGuid. Example: A visible, B hidden, C
		/// hidden with includeItemGuid set to C's guid gives A and C.
		/// </summary>
		private EnumValueItem[] FilterItems(EnumValueItem[] items, bool onlyVisible, Guid? includeItemGuid = null)
		{
			if (items.IsEmpty()) return items;

			if (onlyVisible == false) return items;

			return Array.FindAll(items, x => x.Visible || (includeItemGuid == x.ItemGuid));
		}

		private EnumValueItem[] SortItemsByText(EnumValueItem[] items)
		{
			// Orders by Text with String.CompareTo, which compares using the current culture.
			return items.ToSortedList((x, y) => x.Text.CompareTo(y.Text)).ToArray();
		}

		/// <summary>
		/// Requires the type to exist in the store and no value in it to have the same Text
		/// (current culture, case-insensitive). It then saves a new item and reloads so the cached
		/// instance is returned.
		/// </summary>
		public EnumValueItem CreateEnumValue(string enumValueText, string enumTypeName)
		{
			if (String.IsNullOrEmpty(enumValueText)) throw new ArgumentNullException(nameof(enumValueText));
			if (String.IsNullOrEmpty(enumTypeName)) throw new ArgumentNullException(nameof(enumTypeName));

			this.CheckForChangesAndReload();

			string query = "EnumName = @EnumName";
			DbQueryParameter[] queryParameters = new DbQueryParameter[] { new DbQueryParameter("@EnumName", enumTypeName) };

			var enumTypeItemIdentifiers = this.itemStore.SearchItemsIdentifiers(query, folderName: "EnumTypes", queryParameters);
			if (enumTypeItemIdentifiers.IsEmpty()) throw new InvalidOperationException("EnumType '" + enumTypeName + "' does not exists");

			if (this.GetEnumValueItemByValue(enumValueText, enumTypeName) != null)
				throw new InvalidOperationException("EnumValue '" + enumValueText + "' already exists in EnumType '" + enumTypeName + "'");

			var newEnumItem = new OutlookItem("EnumValues");
			ItemManager.SetCreatedItemCompulsoryFields(newEnumItem, this.itemStore.UserGuid);

			newEnumItem["ItemVersion"] = 1;

			// set enum type
			newEnumItem["EnumType"] = enumTypeItemIdentifiers[0].ItemGuid;
			newEnumItem["FileAs"] = enumValueText;
			// New values go after the highest rank: existing ranks 1, 2 and 5 give 6. An
			// enumeration with no cached values gets 1, because GetMaxRank returns 0 for it.
			newEnumItem["Rank"] = this.GetMaxRank(enumTypeName) + 1;

			// Every language column starts with the same text as FileAs.
			foreach (var languageCode in Languages.LANGUAGES)
				newEnumItem[languageCode] = enumValueText;

			this.itemStore.SaveItem(newEnumItem);

			// Advancing the shared timestamp makes static-cache instances clear the cache on their
			// next lookup. PurgeCache clears this instance's maps immediately.
			ApplicationSettings.EnumerationsLastUpdate = DateTime.Now.Ticks;

			this.PurgeCache();

			// The cache was just cleared, so this lookup reloads from the store, which now
			// includes the saved value.
			return this.GetEnumValueItemByValue(enumValueText, enumTypeName)!;
		}

		public string GetEnumValue(Guid enumValueGuid, string enumName)
		{
			if (String.IsNullOrEmpty(enumName)) throw new ArgumentNullException(nameof(enumName));

			var item = this.GetEnumValueItem(enumValueGuid, enumName);

			// Returns an empty string, not null, when the guid is not a value of that enumeration.
			return item == null ? String.Empty : item.Text;
		}

		public EnumValueItem? GetEnumValueItem(Guid enumValueGuid, string enumTypeName)
		{
			if (String.IsNullOrEmpty(enumTypeName)) throw new ArgumentNullException(nameof(enumTypeName));

			var items = this.LoadEnumeration(enumTypeName);
			if (items == null) return null;

			return items.FirstOrDefault(x => x.ItemGuid == enumValueGuid);
		}

		/// <summary>
		/// Looks the guid up across all enumerations via the guid map and throws
		/// InvalidOperationException when it is absent. TryGetEnumValueItem is the non-throwing
		/// form.
		/// </summary>
		public EnumValueItem GetEnumValueItem(Guid enumValueItemGuid)
		{
			if (!this.TryGetEnumValueItem(enumValueItemGuid, out var enumValueItem)) throw new InvalidOperationException(String.Format("EnumValue with GUID '{0}' not found", enumValueItemGuid));

			return enumValueItem;
		}

		public EnumValueItem? GetDefaultEnumValueItem(string enumTypeName)
		{
			if (String.IsNullOrEmpty(enumTypeName)) throw new ArgumentNullException(nameof(enumTypeName));

			var enumValueItems = this.LoadEnumeration(enumTypeName);
			if (enumValueItems == null) return null;

			// Values are cached in rank order, so if several are flagged as default, the lowest
			// rank wins.
			return enumValueItems.FirstOrDefault(x => x.IsDefaultValue == true);
		}

		public bool TryGetEnumValueItem(Guid enumValueItemGuid, out EnumValueItem enumValueItem)
		{
			this.CheckForChangesAndReload();

			return this.EnumValueToEnumTypeCache.TryGetValue(enumValueItemGuid, out enumValueItem);
		}

		public EnumValueItem? GetEnumValueItemByValue(string enumValueText, string enumTypeName, bool checkAllTranslations = false)
		{
			if (String.IsNullOrEmpty(enumValueText)) throw new ArgumentNullException(nameof(enumValueText));
			if (String.IsNullOrEmpty(enumTypeName)) throw new ArgumentNullException(nameof(enumTypeName));

			var items = this.LoadEnumeration(enumTypeName);
			if (items == null) return null;

			// Matches Text case-insensitively under the current culture. With checkAllTranslations
			// it also accepts any translation, and the first match in rank order is returned.
			return items.FirstOrDefault(x => String.Equals(x.Text, enumValueText, StringComparison.CurrentCultureIgnoreCase) || (checkAllTranslations && x.ContainsTranslationIgnoreCase(enumValueText)));
		}

		public EnumValueItem? GetEnumValueItemByName(string enumValueFileAs, string enumTypeName)
		{
			if (String.IsNullOrEmpty(enumValueFileAs)) throw new ArgumentNullException(nameof(enumValueFileAs));
			if (String.IsNullOrEmpty(enumTypeName)) throw new ArgumentNullException(nameof(enumTypeName));

			var items = this.LoadEnumeration(enumTypeName);
			if (items == null) return null;

			// Matches the internal name with invariant-culture case-insensitive rules, unlike the
			// culture-sensitive lookup by text.
			return items.FirstOrDefault(x => String.Equals(x.Name, enumValueFileAs, StringComparison.InvariantCultureIgnoreCase));
		}

		public EnumValueItem? GetEnumValueItemByRank(int rank, string enumTypeName)
		{
			if (String.IsNullOrEmpty(enumTypeName)) throw new ArgumentNullException(nameof(enumTypeName));

			var items = this.LoadEnumeration(enumTypeName);
			if (items == null) return null;

			// If several values share the rank, the first in cached order is returned.
			return items.FirstOrDefault(x => x.Rank == rank);
		}

		public bool IsEnumValueVisible(Guid enumValueGuid, string enumName)
		{
			if (String.IsNullOrEmpty(enumName)) throw new ArgumentNullException(nameof(enumName));

			EnumValueItem? item = this.GetEnumValueItem(enumValueGuid, enumName);

			// Throws rather than returning false when the guid is not a value of that enumeration.
			if (item == null) throw new InvalidOperationException(String.Format("No EnumValueItem found in '{0}' with Id '{1}'", enumName, enumValueGuid));

			return item.Visible;
		}

		/// <summary>
		/// Tries to get the column name to enum type name mapping for the specified folder.
		/// </summary>
		/// <param name="folderName">The name of the folder.</param>
		/// <param name="mapping">When this method returns, contains the mapping column name -> enum name for the <paramref name="folderName"/> parameter, if the folder is found; otherwise, <see langword="null"/>.</param>
		/// <returns><see langword="true"/> if the folder is found; <see langword="false"/> otherwise.</returns>
		public static bool TryGetColumnNameToEnumNameMapping(string folderName, out Dictionary<string, string>? mapping)
		{
			if (String.IsNullOrEmpty(folderName)) throw new ArgumentNullException(nameof(folderName));

			// Reads a static mapping keyed by folder name, independent of the store and of both
			// caches.
			return EnumTypesMapping.Dictionary.TryGetValue(folderName, out mapping);
		}

		public static bool IsAdditionalFieldEnum(string enumName)
		{
			if (String.IsNullOrEmpty(enumName)) throw new ArgumentNullException(nameof(enumName));

			// Example: "AF_12" matches, while "AF_" and "AF_12a" do not.
			return Regex.IsMatch(enumName, @"^AF_\d+$");
		}

		public static Enums.EnumTypeAdminEditMode DetermineAdminEditMode(OutlookItem enumItem)
		{
			// All three fields must be present before they are read. Value on the boolean results
			// throws if a field holds no value.
			if (!enumItem.ContainsField("EnumName")) throw new ArgumentException($"The item does not contain EnumName field.", nameof(enumItem));
			if (!enumItem.ContainsField("System")) throw new ArgumentException($"The item does not contain System field.", nameof(enumItem));
			if (!enumItem.ContainsField("AllowEditVisibility")) throw new ArgumentException($"The item does not contain AllowEditVisibility field.", nameof(enumItem));

			var enumName = enumItem.GetString("EnumName")!;
			var isSystem = enumItem.GetBoolean("System").Value;
			var allowEditVisibility = enumItem.GetBoolean("AllowEditVisibility").Value;

			return EnumerationsManager.DetermineAdminEditMode(enumName, isSystem, allowEditVisibility);
		}

		/// <summary>
		/// Non-system and additional-field enumerations are editable. A system enumeration is
		/// limited to visibility, rank and default when allowEditVisibility is set, and is
		/// read-only otherwise. Example: "AF_3" with isSystem true gives Editable.
		/// </summary>
		public static Enums.EnumTypeAdminEditMode DetermineAdminEditMode(string enumName, bool isSystem, bool allowEditVisibility)
		{
			if (String.IsNullOrEmpty(enumName)) throw new ArgumentNullException(nameof(enumName));

			if (isSystem == false || EnumerationsManager.IsAdditionalFieldEnum(enumName)) return Enums.EnumTypeAdminEditMode.Editable;

			if (isSystem & allowEditVisibility) return Enums.EnumTypeAdminEditMode.VisibleRankDefaultOnly;

			if (isSystem) return Enums.EnumTypeAdminEditMode.Readonly;

			throw new InvalidProgramException($"This line should not be reached. The Enum is either system (then readonly) or not system (then editable) which is in the flow above. The value of System flag is '{isSystem}' for enum '{enumName}'.");
		}

		private int GetMaxRank(string enumTypeName)
		{
			var items = this.LoadEnumeration(enumTypeName);
			if (items == null) return 0;

			return items.Max(x => x.Rank);
		}

		/// <summary>
		/// For the static cache, clears both shared maps when the shared update timestamp is newer
		/// than the last reset. It locks the same dictionary that LoadEnumerations locks, so a
		/// clear cannot interleave with a load. It always ends in LoadEnumerations, which returns
		/// at once when the cache is already filled.
		/// </summary>
		private void CheckForChangesAndReload()
		{
			if (this.useStaticCache == true)
			{
				if (_enumsChangesLastUpdate < ApplicationSettings.EnumerationsLastUpdate)
				{
					lock (_cachedEnums)
					{
						_cachedEnums.Clear();
						_enumValueToEnumTypeCache.Clear();

						_enumsChangesLastUpdate = DateTime.Now.Ticks;
					}
				}
			}

			this.LoadEnumerations();
		}

		#region ICacheable Members

		/// <summary>
		/// Clears both maps of whichever cache this instance uses, under the same lock as loading.
		/// With the static cache, this empties the maps for every instance.
		/// </summary>
		public void PurgeCache()
		{
			lock (this.Cache)
			{
				this.Cache.Clear();
				this.EnumValueToEnumTypeCache.Clear();
			}
		}

		#endregion
	}
}
