/*
 * Supplies the Pohoda synchronization configuration by reading GlobalSettings items through
 * GlobalSettingsManager, with a fixed default for each value. Derived classes must supply
 * SynchronizationFolderPath, from which the archive, input and output folders are built, and may
 * override the virtual properties. Writes go directly through the item store. Last-synchronized
 * times are stored as DateTime ticks, and per-object Active and Filter settings as strings. A
 * GlobalSettings item is created with a generated description when it does not exist yet.
 */
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.IO;

namespace jalsaRen.Core.Api.Pohoda
{
	public abstract class PohodaSynchronizationSettingsProviderBase : IPohodaSettingsProvider
	{
		/// <summary>
		/// {0} is the synchronization object name and {1} the
		/// SynchronizationObjectGlobalSettingNames member name.
		/// </summary>
		private const string SYNCHRONIZATION_OBJECT_IMPORT_SETTINGS_NAME_FORMAT = "PohodaImport{0}{1}";
		private const string SYNCHRONIZATION_OBJECT_EXPORT_SETTINGS_NAME_FORMAT = "PohodaExport{0}{1}";
		/// <summary>
		/// {0} is the synchronization object name; the stored value is a DateTime tick count.
		/// </summary>
		protected const string LAST_SYNCHRONIZED_SETTING_NAME = "Pohoda{0}LastSynchronized";
		/// <summary>
		/// These are enumeration FileAs values for product types; of these, only the Bundle value
		/// is exposed here, through GoodSetTypeFileAs.
		/// </summary>
		internal const string PRODUCT_TYPE_CARD_ENUMERATION_FILE_AS = "Inventory";
		internal const string PRODUCT_TYPE_TEXT_ENUMERATION_FILE_AS = "NonInventory";
		internal const string PRODUCT_TYPE_SERVICE_ENUMERATION_FILE_AS = "Service";
		internal const string PRODUCT_TYPE_ASSEMBLY_ENUMERATION_FILE_AS = "Assembly";
		internal const string PRODUCT_TYPE_SET_ENUMERATION_FILE_AS = "Bundle";

		protected const string INITIAL_CONFIGURATION_COMPLETED_GLOBAL_SETTINGS_NAME = "PohodaInitialConfigurationCompleted";
		protected const string SYNCHRONIZATION_ACTIVE_GLOBAL_SETTINGS_NAME = "PohodaSynchronizationActive";
		protected const string SYNCHRONIZATION_INTERVAL_GLOBAL_SETTINGS_NAME = "PohodaSynchronizationInterval";
		protected const string SYNCHRONIZATION_WEEK_INTERVAL_GLOBAL_SETTINGS_NAME = "PohodaSynchronizationWeekInterval";
		protected internal const string HIGH_VAT_GLOBAL_SETTINGS_NAME = "PohodaHighVAT";
		protected internal const string LOW_VAT_GLOBAL_SETTINGS_NAME = "PohodaLowVAT";
		protected internal const string THIRD_VAT_GLOBAL_SETTINGS_NAME = "PohodaThirdVAT";
		protected const string EXECUTABLE_PATH_GLOBAL_SETTINGS_NAME = "PohodaExecutablePath";
		protected const string DATABASE_NAME_GLOBAL_SETTINGS_NAME = "PohodaDatabaseName";
		protected const string DATABASE_LOCATION_GLOBAL_SETTINGS_NAME = "PohodaDatabaseLocation";
		protected const string DATABASE_LOGIN_NAME_GLOBAL_SETTINGS_NAME = "PohodaDatabaseLoginName";
		protected const string DATABASE_PASSWORD_GLOBAL_SETTINGS_NAME = "PohodaDatabasePassword";
		protected const string USER_NAME_GLOBAL_SETTINGS_NAME = "PohodaUserName";
		protected const string USER_PASSWORD_GLOBAL_SETTINGS_NAME = "PohodaUserPassword";
		protected const string EXECUTION_TIMEOUT_GLOBAL_SETTINGS_NAME = "PohodaExecutionTimeout";
		protected const string COMPANY_IDENTIFICATION_NUMBER_GLOBAL_SETTINGS_NAME = "PohodaCompanyIdentificationNumber";
		protected const string MERGE_COMPANIES_BY_IDENTIFICATION_NUMBER_GLOBAL_SETTINGS_NAME = "PohodaMergeCompaniesByIdentificationNumber";
		private const string SUMMARY_PRICE_AND_VAT_ROUNDING_TYPE_DURING_IMPORT_TO_POHODA = "SummaryPriceAndVatRoundingTypeDuringImportToPohoda";
		private const string SYNCHRONIZE_DISCOUNT_ON_GOODS_IN_CART_GLOBAL_SETTINGS_NAME = "PohodaSynchronizeDiscountOnGoodsInCart";
		protected const string FILL_DELIVERY_ADDRESS_WHEN_IS_SAME_AS_MAIN_ADDRESS_GLOBAL_SETTINGS_NAME = "PohodaFillDeliveryAddressWhenIsSameAsMainAddress";
		protected const string DEFAULT_TEXT_FOR_REQUIRED_FIELDS_GLOBAL_SETTINGS_NAME = "PohodaDefaultTextForRequiredFields";

		/// <summary>
		/// All three fields wrap the item store passed to the constructor.
		/// </summary>
		protected readonly GlobalSettingsManager globalSettingsManager;
		protected readonly EnumerationsManager enumerationsManager;
		protected readonly IClientVersionAwareItemStore itemStore;

		internal IClientVersionAwareItemStore ItemStore => this.itemStore;

		public GlobalSettingsManager GlobalSettingsManager => this.globalSettingsManager;

		public abstract string SynchronizationFolderPath { get; }

		/// <summary>
		/// Active only when the stored integer is exactly 1; the default 0 and any other value mean
		/// inactive.
		/// </summary>
		public virtual bool IsSynchronizationActive => this.globalSettingsManager.GetInteger(SYNCHRONIZATION_ACTIVE_GLOBAL_SETTINGS_NAME, 0) == 1;

		public string SynchronizedAccountingUnit
		{
			get
			{
				// The extension check is case-insensitive because of ToLower. Example: "Unit.MDB"
				// gives "Unit", while a name without ".mdb" is returned unchanged.
				if (this.PohodaDatabaseName.ToLower().EndsWith(".mdb"))
					return this.PohodaDatabaseName.Substring(0, this.PohodaDatabaseName.Length - 4);

				return this.PohodaDatabaseName;
			}
		}

		public virtual int SynchronizationInterval
			=> this.globalSettingsManager.GetInteger(SYNCHRONIZATION_INTERVAL_GLOBAL_SETTINGS_NAME, 60);

		/// <summary>
		/// A plain cast, so a stored integer that matches no enum member still passes through as an
		/// unnamed value.
		/// </summary>
		public virtual SynchronizationWeekInterval SynchronizationWeekInterval
			=> (SynchronizationWeekInterval)(this.globalSettingsManager.GetInteger(SYNCHRONIZATION_WEEK_INTERVAL_GLOBAL_SETTINGS_NAME, 0));

		public string NameReplaceFormat => this.globalSettingsManager.ContactNameReplaceFormat;

		public string ArchiveFolderPath => Path.Combine(this.SynchronizationFolderPath, "Archive");

		public string InputFolderPath => Path.Combine(this.SynchronizationFolderPath, "Input");

		public string OutputFolderPath => Path.Combine(this.SynchronizationFolderPath, "Output");

		public virtual string PohodaExecutablePath => this.globalSettingsManager.GetSetting(EXECUTABLE_PATH_GLOBAL_SETTINGS_NAME, string.Empty);

		public string PohodaDataPath
		{
			get
			{
				// Reads PhDir.ini from the folder that holds the Pohoda executable. The "Data"
				// entry is used when it is non-empty, and otherwise the "All" entry, both read
				// with "Dirs".
				var pohodaIniFile = new IniFile(Path.Combine(Path.GetDirectoryName(this.PohodaExecutablePath), "PhDir.ini"));
				var dataPath = pohodaIniFile.Read("Data", "Dirs");
				if (!string.IsNullOrEmpty(dataPath))
					return dataPath;

				return pohodaIniFile.Read("All", "Dirs");
			}
		}

		public virtual string PohodaUserName
			=> this.globalSettingsManager.GetSetting(USER_NAME_GLOBAL_SETTINGS_NAME, string.Empty);

		public virtual string PohodaUserPassword
			=> this.globalSettingsManager.GetSetting(USER_PASSWORD_GLOBAL_SETTINGS_NAME, string.Empty, true);

		public virtual string PohodaDatabaseName
			=> this.globalSettingsManager.GetSetting(DATABASE_NAME_GLOBAL_SETTINGS_NAME, string.Empty);

		public virtual string PohodaDatabaseLocation
			=> this.globalSettingsManager.GetSetting(DATABASE_LOCATION_GLOBAL_SETTINGS_NAME, string.Empty);

		public virtual string PohodaDatabaseLoginName
			=> this.globalSettingsManager.GetSetting(DATABASE_LOGIN_NAME_GLOBAL_SETTINGS_NAME, string.Empty);

		public virtual string PohodaDatabasePassword
			=> this.globalSettingsManager.GetSetting(DATABASE_PASSWORD_GLOBAL_SETTINGS_NAME, string.Empty, true);

		public virtual int ExecutionTimeout
			=> this.globalSettingsManager.GetInteger(EXECUTION_TIMEOUT_GLOBAL_SETTINGS_NAME, 30000);

		public virtual string CompanyIdentificationNumber
			=> this.globalSettingsManager.GetSetting(COMPANY_IDENTIFICATION_NUMBER_GLOBAL_SETTINGS_NAME, string.Empty);

		public int PohodaHighVAT => this.globalSettingsManager.GetInteger(HIGH_VAT_GLOBAL_SETTINGS_NAME, 21);

		public int PohodaLowVAT => this.globalSettingsManager.GetInteger(LOW_VAT_GLOBAL_SETTINGS_NAME, 15);

		public int PohodaThirdVAT => this.globalSettingsManager.GetInteger(THIRD_VAT_GLOBAL_SETTINGS_NAME, 10);

		public string DefaultTextForRequiredFields
			=> this.globalSettingsManager.GetSetting(DEFAULT_TEXT_FOR_REQUIRED_FIELDS_GLOBAL_SETTINGS_NAME, "-");

		public bool CreateCompanyAndContactWhenOnlyContactNameIsSpecifiedInPohoda
			=> this.globalSettingsManager.CreateCompanyAndContactWhenOnlyContactNameIsSpecifiedInPohoda;

		/// <summary>
		/// Defaults to 1, so merging stays on until the setting is stored as something other than
		/// 1.
		/// </summary>
		public bool MergeCompaniesByIdentificationNumber
			=> this.globalSettingsManager.GetInteger(MERGE_COMPANIES_BY_IDENTIFICATION_NUMBER_GLOBAL_SETTINGS_NAME, 1) == 1;

		public bool FillDeliveryAddressWhenIsSameAsMainAddress
			=> this.globalSettingsManager.GetInteger(FILL_DELIVERY_ADDRESS_WHEN_IS_SAME_AS_MAIN_ADDRESS_GLOBAL_SETTINGS_NAME, 0) == 1;

		public int NumberOfDecimalPlaces => this.globalSettingsManager.NumberOfDecimalPlaces;

		/// <summary>
		/// Null when the setting is absent.
		/// </summary>
		public string CartToBeInvoicedState
			=> this.globalSettingsManager.GetSetting("CartToBeInvoicedState", null);

		public string CartOrderInProcessState => this.globalSettingsManager.GetSetting("CartOrderInProcessState", null);

		public string GoodSetTypeFileAs => PRODUCT_TYPE_SET_ENUMERATION_FILE_AS;

		public virtual bool IsManualSynchronization => false;

		public virtual bool IsBatchSynchronization => false;

		public bool IsInitialConfigurationCompleted =>
			this.globalSettingsManager.GetInteger(INITIAL_CONFIGURATION_COMPLETED_GLOBAL_SETTINGS_NAME, 0) == 1;

		public RoundingType? SummaryPriceAndVatRoundingTypeDuringImportToPohoda
		{
			get
			{
				// The default "-1" marks the setting as unset and gives null. Any other value must
				// parse as a RoundingType name or number, or an InvalidOperationException is
				// thrown.
				var globalSettingValue = this.globalSettingsManager.GetSetting(SUMMARY_PRICE_AND_VAT_ROUNDING_TYPE_DURING_IMPORT_TO_POHODA, "-1");

				if (globalSettingValue == "-1")
					return null;

				if (!Enum.TryParse(globalSettingValue, out RoundingType result))
					throw new InvalidOperationException($"'{globalSettingValue}' is unknown RoundingType");

				return result;
			}
		}

		public bool SynchronizeDiscountOnGoodsInCart
			=> this.globalSettingsManager.GetBoolean(SYNCHRONIZE_DISCOUNT_ON_GOODS_IN_CART_GLOBAL_SETTINGS_NAME, false);

		/// <summary>
		/// A null store is rejected before the settings and enumerations managers are built on it.
		/// </summary>
		public PohodaSynchronizationSettingsProviderBase(IClientVersionAwareItemStore itemStore)
		{
			if (itemStore == null)
				throw new ArgumentNullException(nameof(itemStore));

			this.globalSettingsManager = new GlobalSettingsManager(itemStore);
			this.enumerationsManager = new EnumerationsManager(itemStore, true);
			this.itemStore = itemStore;
		}

		/// <summary>
		/// Returns null when the value is missing, empty or not a valid long. Otherwise the value
		/// is read as ticks, the form SetLastSynchronized writes. Example: a value stored from
		/// DateTime.Now.Ticks comes back as that same instant, with an unspecified DateTimeKind.
		/// </summary>
		public virtual DateTime? GetLastSynchronized(string synchronizationObjectName)
		{
			if (string.IsNullOrEmpty(synchronizationObjectName))
				throw new InvalidOperationException("synchronizationObjectName must be set");

			var settingName = string.Format(LAST_SYNCHRONIZED_SETTING_NAME, synchronizationObjectName);

			var lastSynchronizedValue = this.globalSettingsManager.GetSetting(settingName, null);
			if (string.IsNullOrEmpty(lastSynchronizedValue))
				return null;

			if (!long.TryParse(lastSynchronizedValue, out long result))
				return null;

			return new DateTime(result);
		}

		public void SetLastSynchronized(string synchronizationObjectName)
		{
			// Records the current local time.
			this.SetLastSynchronized(synchronizationObjectName, DateTime.Now);
		}

		public void SetLastSynchronized(string synchronizationObjectName, DateTime? dateOfLastSynchronization)
		{
			var settingName = string.Format(LAST_SYNCHRONIZED_SETTING_NAME, synchronizationObjectName);
			// A count check decides whether to update the existing item or create a new one.
			var count = this.itemStore.CountItems("Name = @SettingName", "GlobalSettings", new DbQueryParameter("@SettingName", settingName).ConvertToArray());

			// A null date gives a null value, which clears the stored time on update.
			// GetLastSynchronized then returns null.
			var value = dateOfLastSynchronization?.Ticks;
			if (count > 0) // item exists
				this.SetSetting(settingName, value);
			else
				this.CreateSetting(settingName, value, "Value indicating whether was last import from Pohoda done");
		}

		/// <summary>
		/// Returns a bool for Active (true only when the stored integer is 1) and a string or null
		/// for Filter. Any other setting name throws InvalidOperationException.
		/// </summary>
		public object GetSynchronizationObjectGlobalSettingValue(string synchronizationObjectName, SynchronizationObjectGlobalSettingNames settingName, bool isImportToPohoda)
		{
			if (string.IsNullOrEmpty(synchronizationObjectName))
				throw new InvalidOperationException("synchronizationObjectName must be set");

			var name = PohodaSynchronizationSettingsProviderBase.GetSynchronizationObjectGlobalSettingName(settingName, synchronizationObjectName, isImportToPohoda);

			switch (settingName)
			{
				case SynchronizationObjectGlobalSettingNames.Active:
					return this.globalSettingsManager.GetInteger(name, 0) == 1;

				case SynchronizationObjectGlobalSettingNames.Filter:
					return this.globalSettingsManager.GetSetting(name, null);

				default:
					throw new InvalidOperationException($"'{Enum.GetName(typeof(SynchronizationObjectGlobalSettingNames), settingName)}' is unknown settings name");
			}
		}

		protected void SetSynchronizationObjectGlobalSettingValue(string synchronizationObjectName, SynchronizationObjectGlobalSettingNames settingName, bool isImportToPohoda, object value)
		{
			var name = PohodaSynchronizationSettingsProviderBase.GetSynchronizationObjectGlobalSettingName(settingName, synchronizationObjectName, isImportToPohoda);

			var count = this.itemStore.CountItems("Name = @SettingName", "GlobalSettings", new[] { new DbQueryParameter("@SettingName", name) });

			if (count > 0) // item exists
			{
				// Changing an existing filter also clears the object's last-synchronized time, so
				// GetLastSynchronized returns null afterwards.
				if (settingName == SynchronizationObjectGlobalSettingNames.Filter)
					this.SetLastSynchronized(synchronizationObjectName, null);

				// Bools are stored as "1" or "0"; other values are stored through
				// Convert.ToString.
				this.SetSetting(name, Convert.ToString(value is bool ? Convert.ToInt32(value) : value));
			}
			else
			{
				var description = this.GetGlobalSettingDescription(settingName, synchronizationObjectName, isImportToPohoda);
				this.CreateSetting(name, value, description);
			}
		}

		/// <summary>
		/// Updates only the first item found with the name and never creates one; a missing item
		/// just logs a warning. With encrypt set, the value is converted to a string and encrypted
		/// before it is saved.
		/// </summary>
		protected virtual void SetSetting(string name, object value, bool encrypt = false, IItemStore itemStore = null)
		{
			if (itemStore == null)
				itemStore = this.itemStore;

			var storeParameters = new DbQueryParameter[1];
			storeParameters[0] = new DbQueryParameter("@SettingName", name);

			var foundItems = itemStore.SearchItems("Name = @SettingName", "GlobalSettings", storeParameters, null);
			if (foundItems.IsEmpty())
			{
				Logger.LogWarning($"GlobalSettings item with name '{name}' does not exist");
				return;
			}

			var setting = foundItems[0];
			setting["Value"] = encrypt ? Security.Encrypt(Convert.ToString(value)) : value;

			itemStore.SaveItem(setting);
		}

		/// <summary>
		/// Requires a description. An existing item with the same name is left unchanged, and only
		/// a warning is logged.
		/// </summary>
		protected void CreateSetting(string name, object value, string description)
		{
			if (string.IsNullOrEmpty(description))
				throw new ArgumentNullException(nameof(description));

			var storeParameters = new DbQueryParameter[1];
			storeParameters[0] = new DbQueryParameter("@SettingName", name);

			var settings = this.itemStore.SearchItems("Name = @SettingName", "GlobalSettings", storeParameters, null);
			if (!settings.IsEmpty())
			{
				Logger.LogWarning($"GlobalSettings item with name '{name}' already exists in database");
				return;
			}

			var globalSetting = new OutlookItem("GlobalSettings")
			{
				["Name"] = name,
				["Category"] = this.GetGlobalSettingCategory("Others"),
				["Visible"] = 0,
				["Type"] = (value is bool ? 1 : (value is int ? 2 : 0)),
				["Value"] = Convert.ToString(value is bool ? Convert.ToInt32(value) : value)
			};

			// The same description is stored under each language key.
			Languages.LANGUAGES.ForEach(x =>
			{
				globalSetting[x] = description;
			});

			this.itemStore.SaveItem(globalSetting);
		}

		/// <summary>
		/// When isImportToPohoda is true, the "PohodaExport" prefix is used, otherwise
		/// "PohodaImport". Example: Active, "Orders", true gives "PohodaExportOrdersActive";
		/// Filter, "Contacts", false gives "PohodaImportContactsFilter".
		/// </summary>
		public static string GetSynchronizationObjectGlobalSettingName(SynchronizationObjectGlobalSettingNames settingName, string synchronizationObjectName, bool isImportToPohoda)
		{
			var settingNameString = Enum.GetName(typeof(SynchronizationObjectGlobalSettingNames), settingName);
			return string.Format(isImportToPohoda ? SYNCHRONIZATION_OBJECT_EXPORT_SETTINGS_NAME_FORMAT : SYNCHRONIZATION_OBJECT_IMPORT_SETTINGS_NAME_FORMAT, synchronizationObjectName, settingNameString);
		}

		/// <summary>
		/// Looks the category up by name in the GlobalSettingsCategory enumeration and throws if it
		/// is not found.
		/// </summary>
		private Guid GetGlobalSettingCategory(string categoryName)
		{
			var globalSettingCategory = this.enumerationsManager.GetEnumValueItemByName(categoryName, "GlobalSettingsCategory");
			if (globalSettingCategory == null)
				throw new InvalidOperationException($"Enumeration with name '{categoryName}' does not exists");

			return globalSettingCategory.ItemGuid;
		}

		/// <summary>
		/// Builds the description text that CreateSetting needs for Active and Filter items; any
		/// other setting name throws.
		/// </summary>
		private string GetGlobalSettingDescription(SynchronizationObjectGlobalSettingNames name, string synchronizationObjectName, bool isImportToPohoda)
		{
			switch (name)
			{
				case SynchronizationObjectGlobalSettingNames.Active:
					return $"Value indicating whether is {synchronizationObjectName} synchronization {(isImportToPohoda ? "to Pohoda" : "from Pohoda")} active";

				case SynchronizationObjectGlobalSettingNames.Filter:
					return $"Filter string used on {synchronizationObjectName} synchronization when {(isImportToPohoda ? "exporting data to Pohoda" : "importing data from Pohoda")}";

				default:
					throw new InvalidOperationException($"'{name}' is unsupported global setting name.");
			}
		}
	}
}
