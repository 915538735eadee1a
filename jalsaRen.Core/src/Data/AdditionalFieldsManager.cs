using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Serves as registry for additional fields
	/// caching is applied
	/// </summary>
	public class AdditionalFieldsManager
	{
		#region - Consts -

		/// <summary>
		/// Standard database column name prefix of additional fields
		/// </summary>
		public const string ADDITIONAL_FIELD_COLUMN_PREFIX = "af_";

		/// <summary>
		/// Standard database column name prefix of cached/grouped additional field columns
		/// In-memory only 
		/// </summary>
		public const string CACHED_ADDITIONAL_FIELD_COLUMN_PREFIX = "_af_";

		/// <summary>
		/// Format string for file-size numeric fields.
		/// </summary>
		public const string FILE_SIZE_FORMAT = "###,###,##0 B";

		#endregion

		#region - Fields -

		/// <summary>
		/// Caches additional fields
		/// </summary>
		private static readonly Dictionary<string, AdditionalFieldItem[]> _cache = new Dictionary<string, AdditionalFieldItem[]>();

		/// <summary>
		/// Caches additional fields by oid
		/// </summary>
		private static readonly Dictionary<int, AdditionalFieldItem> _cacheById = new Dictionary<int, AdditionalFieldItem>();

		/// <summary>
		/// Caches/Dictionary{SourceFolderName, AdditionalFieldsNames[]}
		/// </summary>
		private static readonly Dictionary<string, Dictionary<string, string[]>> _relationFieldsRelatedToFolderCache = new Dictionary<string, Dictionary<string, string[]>>();

        private static Int32? _activeCustomFieldsCount = null;

		/// <summary>
		/// Stores utc-ticks of last GetFields execution
		/// </summary>
		private static long _additionalFieldsLastUpdate = DateTime.Now.Ticks;

		#endregion

		#region - Constructors -

		/// <summary>
		/// Parametrized constructor
		/// </summary>
		/// <param name="itemStore"></param>
		public AdditionalFieldsManager(IItemStore itemStore)
		{
			// Every instance needs an item store for database lookups.
			if(itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			this.itemStore = itemStore;
		}

		#endregion

		#region - Public methods -

        /// <summary>
        /// Checks if additional fields exist for given table name
        /// </summary>
        /// <param name="tableName">Table name</param>
        /// <returns>True if additional fields for specified table name exist</returns>
        public bool Exist(string tableName)
        {
            AdditionalFieldItem[] fields = GetFields(tableName);

            // Covers both a null and an empty field array.
            if (fields.IsEmpty())
            {
                return false;
            }

            return fields.Length > 0;
        }

		/// <summary>
		/// Gets database column name for additional field with id 'id'
		/// </summary>
		/// <param name="id"></param>
		/// <returns>
		/// Exampe:	- "af_1"	- for value of id = 1
		///			- "af_2"	- for value of id = 2
		///			etc.
		/// </returns>
		public static string GetAdditionalFieldColumnName(int id, AdditionalFieldType type)
		{
			// Multi-select combo boxes use the "_af_" prefix, so id 7 gives "_af_7". Every other
			// type gives "af_7".
			return type == AdditionalFieldType.MultiSelectComboBox
				? string.Format("{0}{1}", CACHED_ADDITIONAL_FIELD_COLUMN_PREFIX, id)
				: string.Format(@"{0}{1}", ADDITIONAL_FIELD_COLUMN_PREFIX, id);
		}

		/// <summary>
		/// Returns information about if specified database column name represents additional field
		/// </summary>
		/// <param name="columnName"></param>
		/// <param name="prefix"></param>
		/// <returns></returns>
		public static bool IsAdditionalFieldColumn(string columnName, out string prefix)
		{
			if (string.IsNullOrEmpty(columnName)) throw new ArgumentNullException(@"columnName");

			if (columnName.StartsWith(ADDITIONAL_FIELD_COLUMN_PREFIX))
			{
				prefix = ADDITIONAL_FIELD_COLUMN_PREFIX;
				return true;
			}

			if (IsCachedAdditionalFieldColumn(columnName))
			{
				prefix = CACHED_ADDITIONAL_FIELD_COLUMN_PREFIX;
				return true;
			}

			prefix = null;
			return false;
		}

		/// <summary>
		/// Returns information about if specified database column name represents additional field
		/// </summary>
		/// <param name="columnName"></param>
		/// <returns></returns>
		public static bool IsAdditionalFieldColumn(string columnName)
		{
			string prefix;

			return IsAdditionalFieldColumn(columnName, out prefix);
		}

		/// <summary>
		/// Returns information about if specified database column name represents additional field
		/// </summary>
		/// <param name="columnName"></param>
		/// <returns></returns>
		public static bool IsCachedAdditionalFieldColumn(string columnName)
		{
			if (string.IsNullOrEmpty(columnName)) throw new ArgumentNullException(@"columnName");

			// "_af_" names ending in "Grouped" are the display columns made by
			// CreateGroupedColumn, not field columns, so they are excluded.
			return columnName.StartsWith(CACHED_ADDITIONAL_FIELD_COLUMN_PREFIX) && !columnName.EndsWith(@"Grouped");
		}

		/// <summary>
		/// Returns true if specified string representation of outlook item field type points to additional field
		/// </summary>
		/// <param name="relationType"></param>
		/// <returns></returns>
		public static bool IsAdditionalFieldRelationType(string relationType)
		{
			// Relation types carry the prefix in upper case, so "AF_12" matches and "af_12" does
			// not.
			return relationType.StartsWith(ADDITIONAL_FIELD_COLUMN_PREFIX.ToUpperInvariant());
		}

		/// <summary>
		/// Returns additional field name
		/// </summary>
		/// <param name="folderName">folder name the column belongs to</param>
		/// <param name="columnName">column name</param>
		/// <returns>Name of field if column name starts with 'af_' followed by a integer id
		/// 		 Otherwise returns 'columnName' parameter</returns>
		public string GetAdditionalFieldName(string folderName, string columnName)
		{
			if (!columnName.StartsWith(ADDITIONAL_FIELD_COLUMN_PREFIX))
			{
				// No such column, so we are done
				return columnName;
			}

			AdditionalFieldItem[] fields = GetFields(folderName);
			// Drops the three-character "af_" prefix, so "af_12" gives 12. A non-numeric suffix
			// makes Convert throw.
			int value = Convert.ToInt32(columnName.Remove(0, 3));

			if (fields.IsEmpty())
			{
				return null;
			}

			foreach (AdditionalFieldItem a in fields)
			{
				if (a.Id == value)
				{
					return a.Name;
				}
			}

			return null;
		}

		/// <summary>
		/// Loads additional fields from database into client's appropriate table definition
		/// </summary>
		/// <param name="permissionsManager">PermissionsManager</param>
		/// <param name="tableView">TableView of physical tableview</param>
		/// <param name="folderName">Folder name</param>
		/// <param name="columnNamePrefix">Prefix for generated column names</param>
		public void LoadAdditionalFieldsIntoTableDefinition(PermissionsManager permissionsManager, TableView tableView, string folderName, string columnNamePrefix = null)
		{
			if (permissionsManager == null)
			{
				throw new ArgumentNullException("permissionsManager");
			}

			if (tableView == null)
			{
				throw new ArgumentNullException("tableView");
			}

			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			AdditionalFieldItem[] fields = GetFields(folderName);

			if (fields.IsEmpty())
			{
				return;
			}

			foreach (AdditionalFieldItem field in fields)
			{
				TableColumn newCol;
				string newColumnName = columnNamePrefix + field.ColumnName;

				if (tableView.ContainsColumn(newColumnName))
				{
					newCol = tableView.GetColumn(newColumnName);
				}
				else
				{
					newCol = CreateAdditionalFieldTableColumn(tableView, field, newColumnName, folderName,
															  tableView.ParentDefinition.AdditionalFieldsEditable);
				}
				// Visibility is reapplied to existing columns too, so a permission change is
				// picked up without recreating the column.
				newCol.Visible = IsColumnVisible(permissionsManager, folderName, field.ColumnName);
			}

			// Remove columns that are in table definition but not corresponding additional field was found
			tableView.GetAllColumnNames(x => IsAdditionalFieldColumn(x) && !IsAdditionalFieldPresent(folderName, x)).ForEach(x => tableView.RemoveColumn(x));
		}

		private TableColumn CreateAdditionalFieldTableColumn(TableView tableView, AdditionalFieldItem item, string columnName, string folderName, bool editable)
		{
			TableColumn c = new TableColumn
				{
					Caption = item.Name,
					ColumnName = columnName,
					Editable = editable
				};

			// The column is added before the type is set. The MultiSelectComboBox case then adds
			// its grouped companion column after it.
			tableView.AddColumn(c);

			switch (item.Type)
			{
				case AdditionalFieldType.ComboBox:
				{
					c.Type = ColumnType.ctComboBox;
					c.Width = 100;
					c.EnumType = item.EnumName;
					break;
				}
				case AdditionalFieldType.MultiSelectComboBox:
				{
					c.Type = ColumnType.ctCachedMultiSelectComboBox;
					c.Width = 100;
					c.EnumType = item.EnumName;
					CreateGroupedColumn(tableView, item);
					break;
				}
				case AdditionalFieldType.CheckBox:
				{
					c.Type = ColumnType.ctCheckBox;
					c.Width = 50;
					// Check boxes are always editable, overriding the editable flag passed in.
					c.Editable = true;
					break;
				}
				case AdditionalFieldType.NumericBox:
				{
					// Decimal
					c.Type = ColumnType.ctNumericBox;
					c.Format = GetNumericFieldFormat(item.GetDecimalFieldValidatorType());
					c.Width = 100;
					c.Summary = GetSummary(item);
					break;
				}
				case AdditionalFieldType.LinkTextBox:
				{
					c.Type = ColumnType.ctHyperlink;
					c.LinkType = item.GetLinkType();
					c.EditMask = item.GetEditMask();
					c.Width = 100;
					break;
				}
				case AdditionalFieldType.Relation:
				{
					c.Type = ColumnType.ctCachedRelation;
					c.Width = 150;
					c.RelationType = item.RelationType;
					c.RelatedDisplayField = @"FileAs";
					c.RelatedTable = item.GetRelatedTable();
					// Relation columns show the cached text column of the folder rather than the
					// "af_" column, and that column is listed as required so it gets loaded.
					c.Expression = @"[" + folderName + @"].[" + item.GetCachedColumnName() + @"]";
					c.RequiredColumns =
						new List<RequiredColumn>{ new RequiredColumn(item.GetCachedColumnName()) };
					c.Direction = 1;
					c.Editable = false;
					break;
				}
				case AdditionalFieldType.DateEdit:
				{
					var isDateTime = item.GetIsDateTime();
					c.Type = isDateTime ? ColumnType.ctDateTimeEdit : ColumnType.ctDateEdit;
					c.Width = isDateTime ? 100 : 75;
					c.Format = isDateTime ? @"g" : @"d";
					break;
				}
				case AdditionalFieldType.TextBox:
				{
					c.Type = ColumnType.ctEditbox;
					c.EditMask = item.GetEditMask();
					c.MaxLength = 255;
					c.Width = 100;
					break;
				}
				case AdditionalFieldType.MemoBox:
				{
					c.Type = ColumnType.ctMemoBox;
					c.Width = 100;
					break;
				}
				default:
					throw new NotImplementedException(string.Format("'{0}' is unknown additional field type", item.Type));
			}
			return c;
		}

		/// <summary>
		/// Method create column masquerading as relation column
		/// </summary>
		private void CreateGroupedColumn(TableView tableView, AdditionalFieldItem item)
		{
			// For field column "_af_5" this builds "_af_5Grouped". If it already exists, the
			// existing column is kept as is.
			string newColumnName = string.Format(@"{0}{1}", item.ColumnName, @"Grouped");

			if (tableView.ContainsColumn(newColumnName))
				return;// already created

			TableColumn c = new TableColumn
			{
				Type = ColumnType.ctMultiSelectComboBox,
				Caption = item.Name,
				ColumnName = newColumnName,
				RelatedDisplayField = ApplicationSettings.CurrentCultureString ?? @"FileAs",
				Editable = false,
				Width = 150,
				PermissionEnabledInternal = 0,
			};

			tableView.AddColumn(c);
		}

		private string GetNumericFieldFormat(ValidatorTypes validatorType)
		{
			switch (validatorType)
			{
				case ValidatorTypes.Int:
				{
					return @"F0";
				}
				case ValidatorTypes.Double:
				{
					return @"F";
				}
				case ValidatorTypes.Currency:
				{
					return FormatHelper.GetStandardFormatString(itemStore, @"C");
				}
				case ValidatorTypes.Percent:
				{
					return NumericValidator.GetFormatMask(validatorType);
				}
				case ValidatorTypes.FileSize:
				{
					return FILE_SIZE_FORMAT;
				}
				default:
				{
					throw new InvalidOperationException(@"'" + Enum.GetName(typeof(ValidatorTypes), validatorType) + @"' is unsupported ValidatorType");
				}
			}
		}

		private Summary GetSummary(AdditionalFieldItem item)
		{
			string summaryType = item.GetSummaryType();

			if (string.IsNullOrEmpty(summaryType))
			{
				return null;
			}

			SummaryType summary = EnumHelper.Parse<SummaryType>(summaryType);
			// Percent fields always show two-decimal percent. Other summaries use the configured
			// number of decimal places.
			string format = (item.GetDecimalFieldValidatorType() == ValidatorTypes.Percent) ? "{0:p2}" : Summary.GetDefaultDisplayFormat(summary, new GlobalSettingsManager(itemStore).NumberOfDecimalPlaces);

			return new Summary { SummaryType = summary, DisplayFormat = format };
		}

		/// <summary>
		/// Checks if user has access to AdditionalField and whether the datatype is supported for conversion
		/// </summary>
		/// <param name="folderName">folder name</param>
		/// <param name="columnName">column name</param>
		/// <param name="isOnClientDatabase">true if object is on client</param>
		/// <returns>True, if field is allowed and supported</returns>
		public bool IsFieldBindToColumn(string folderName, string columnName, bool isOnClientDatabase)
		{
			// Throws when the column name is not an additional field column or the id is not
			// cached for this folder.
			switch (GetAdditionalFieldItem(folderName, columnName).Type)
			{
				case AdditionalFieldType.Relation:
					// Relation fields are never bound to a column.
					return false; // do not convert to relation because of connect/disconnect of textboxes
				case AdditionalFieldType.MultiSelectComboBox:
					// multiselect grouped columns for client must be localized and bind to a field (ComboBoc)
					return isOnClientDatabase;
				default:
					return true; // standard conversion
			}
		}

		/// <summary>
		/// Checks if additional field is present in cache
		/// </summary>
		/// <param name="folderName">folder name</param>
		/// <param name="fieldName">additional field's column name</param>
		/// <returns>True, if present</returns>
		public bool IsAdditionalFieldPresent(string folderName, string fieldName)
		{
			CacheFields(folderName);
			int id = GetAdditionalFieldId(fieldName);

			// Looks up the global by-id cache. The folder is only used to make sure its fields are
			// loaded.
			lock (_cache)
			{
				return _cacheById.ContainsKey(id);
			}
		}

		/// <summary>
		/// Gets additional field item which is associated with specified additional field id and folder name
		/// </summary>
		/// <param name="sourceFolderName">Source folder name</param>
		/// <param name="originalFieldId">Original (source) field id</param>
		/// <param name="targetFolderName">Target folder name</param>
		/// <returns>the associated additional field or null if there is not such filed</returns>
		public AdditionalFieldItem GetAssociatedAdditionalField(string sourceFolderName, int originalFieldId, string targetFolderName)
		{
			if (string.IsNullOrEmpty(sourceFolderName))
			{
				throw new ArgumentNullException("sourceFolderName");
			}

			if (string.IsNullOrEmpty(targetFolderName))
			{
				throw new ArgumentNullException("targetFolderName");
			}

			// Called only for its check of the folder name. The returned id is discarded.
			ObjectTypeItem.ObjectTypeId(itemStore, sourceFolderName); // check if folder is valid

			AdditionalFieldItem[] sourceFields = GetFields(sourceFolderName);

			if (sourceFields.IsEmpty())
			{
				return null;
			}

			AdditionalFieldItem sourceField = Array.Find(sourceFields, x => x.Id == originalFieldId);

			if (sourceField == null)
			{
				return null;
			}

			AdditionalFieldItem[] targetFields = GetFields(targetFolderName);

			if (targetFields.IsEmpty())
			{
				return null;
			}

			// now find
			foreach (AdditionalFieldItem targetField in targetFields)
			{
				// Fields are matched by name (ignoring case in the current culture) and by type,
				// not by id, because ids differ between record types. Relation fields must also
				// point to the same related table, otherwise the search continues.
				if(targetField.Name.Equals(sourceField.Name, StringComparison.CurrentCultureIgnoreCase) &&
					targetField.Type == sourceField.Type)
				{
					// check relation if necessary
					if(targetField.Type == AdditionalFieldType.Relation &&
						sourceField.GetRelatedTable() != targetField.GetRelatedTable())
					{
							continue; // mismatched
					}

					return targetField;
				}
			}

			return null; // not found
		}

		public static DatabaseColumn CreateDatabaseColumn(AdditionalFieldItem additionalField)
		{
			switch (additionalField.Type)
			{
				case AdditionalFieldType.TextBox:
				case AdditionalFieldType.LinkTextBox:
					return new DatabaseColumn(additionalField.ColumnName, @"NVARCHAR", true, null, 255);
				case AdditionalFieldType.MemoBox:
					return new DatabaseColumn(additionalField.ColumnName, @"NTEXT", true, null);
				case AdditionalFieldType.ComboBox:
					return new DatabaseColumn(additionalField.ColumnName, @"UNIQUEIDENTIFIER", true, null);
				case AdditionalFieldType.MultiSelectComboBox:
					// -1 is passed as the length for multi-select values.
					return new DatabaseColumn(
						additionalField.ColumnName, @"NVARCHAR", true, null, -1);
				case AdditionalFieldType.NumericBox:
					return new DatabaseColumn(
						additionalField.ColumnName, @"DECIMAL", true, null, 18, 3);
				case AdditionalFieldType.CheckBox:
					return new DatabaseColumn(additionalField.ColumnName, @"BIT", true, null);
				case AdditionalFieldType.Relation:
					// Relation fields are stored in their cached text column, not in the "af_"
					// column.
					return new DatabaseColumn(
						additionalField.GetCachedColumnName(), "NVARCHAR", true, null, additionalField.GetCachedColumnSize());
				case AdditionalFieldType.DateEdit:
					return new DatabaseColumn(
						additionalField.ColumnName, additionalField.GetIsDateTime() ? @"SMALLDATETIME" : @"DATE", true, null);
				default:
					throw new InvalidOperationException(Enum.GetName(typeof(AdditionalFieldType), additionalField.Type) + @" is unknown AdditionalFieldType");
			}
		}

		/// <summary>
		/// Gets additional field id which is associated with specified additional field id and folder name
		/// </summary>
		/// <param name="sourceFolderName">Source folder name</param>
		/// <param name="originalFieldId">Original (source) field id</param>
		/// <param name="targetFolderName">Target folder name</param>
		/// <returns>the associated additional field id or null if there is not such filed</returns>
		public int? GetAssociatedAdditionalFieldId(string sourceFolderName, int originalFieldId, string targetFolderName)
		{
			if (string.IsNullOrEmpty(sourceFolderName))
			{
				throw new ArgumentNullException("sourceFolderName");
			}

			if (string.IsNullOrEmpty(targetFolderName))
			{
				throw new ArgumentNullException("targetFolderName");
			}

			AdditionalFieldItem af = GetAssociatedAdditionalField(sourceFolderName, originalFieldId, targetFolderName);

			if(af == null)
			{
				return null;
			}

			return af.Id;
		}

		/// <summary>
		/// Gets additional fields for specified folder name
		/// </summary>
		/// <param name="folderName">Folder name</param>
		/// <returns>Array of additional fields</returns>
		/// <remarks>
		/// Caches additional fields. Ensures purging when additional fields configuration is updated on server
		/// Data fetched with a single request to the server and then stored for faster access
		/// </remarks>
		/// <exception cref="ArgumentNullException">Folder name is empty</exception>
		public AdditionalFieldItem[] GetFields(string folderName)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			CacheFields(folderName);

			// Never null after CacheFields, because even folders with no fields get an empty
			// array. The null branch only covers a purge by another thread between these two
			// steps.
			lock (_cache)
			{
				return _cache.TryGetValue(folderName, out var result)
					? result
					: null;
			}
		}
		
		public static int CountAllActiveCustomFields(IItemStore itemStore)
		{            
            int CountActiveCustomFields()
			{
				lock (_cache)
				{
					var where = string.Format(@"ObjectTypeID IN ({0})
AND NOT EXISTS (
    SELECT *
    FROM ColumnPermissions CP
        INNER JOIN Groups CP_GROUPS ON CP_GROUPS.[ItemID] = CP.[GroupGUID] 
    WHERE CP.[ColumnName] IN ('{1}' + CAST([FieldID] AS NVARCHAR(8)), '{2}' + CAST([FieldID] AS NVARCHAR(8)))
		AND CP_GROUPS.[GroupName] IN ('{3}', 'Everyone')
        AND CP.[Type] NOT IN ({4}, {5}) -- not writable
        AND CP.[IsTypeEditable] = 0
    )",
					string.Join(", ", GetCustomizableTypeIDs(itemStore)),
					ADDITIONAL_FIELD_COLUMN_PREFIX,
					CACHED_ADDITIONAL_FIELD_COLUMN_PREFIX,
					@"System",
					(int)ColumnPermissionType.Invisible,
					(int)ColumnPermissionType.Readonly);

					// Re-checks the count inside the lock so a thread that waited while another
					// thread counted returns that result instead of querying again. Fields hidden
					// or read-only by column permission for the System or Everyone group are left
					// out; both the af_ and _af_ column names of each field are matched.
					return _activeCustomFieldsCount ??= itemStore
						.CountItems(where, "AdditionalFields", null);
				}
			}

            // Once a count is stored, later calls return it without locking or querying. Only
            // ClearActiveCustomFieldsCountCache or ClearCache resets it.
            return _activeCustomFieldsCount ??= CountActiveCustomFields();
		}

		/// <summary>
		/// Gets presence/formats of additional fields that are related to given source folder
		/// </summary>
		/// <param name="relatedFolder">Related folder name</param>
		/// <returns>Returns Dictionary{SourceFolderName, AdditionalFieldsNames[]}</returns>
		/// <remarks>
		/// Caches relations.
		/// Ensures purging when additional fields configuration is updated on server
		/// </remarks>
		public Dictionary<string, string[]> GetAllRelationFieldsRelatedToFolder(string relatedFolder)
		{
			CheckForChangesAndPurgeCache();

			// The whole lookup runs under the field cache lock, which ClearCache also takes, so
			// the relation cache is never read while another thread clears or fills it.
			lock (_cache)
			{
				if (!_relationFieldsRelatedToFolderCache.ContainsKey(relatedFolder))
				{
					Dictionary<string, string[]> result = new Dictionary<string, string[]>();

					foreach (string possibleSourceFolder in ObjectTypeItem.GetCustomizableObjectTypes(itemStore))
					{
						CacheFields(possibleSourceFolder);

						// Keeps only Relation fields whose related table is the requested
						// folder. Source folders with none are left out of the result.
						var customFields = _cache[possibleSourceFolder].Where(x => x.Type == AdditionalFieldType.Relation && x.GetRelatedTable() == relatedFolder);

						if (customFields.IsEmpty())
						{
							continue;
						}

						result.Add(possibleSourceFolder, customFields.Select(x => x.RelationType).ToArray());
					}

					_relationFieldsRelatedToFolderCache.Add(relatedFolder, result);
				}

				return _relationFieldsRelatedToFolderCache[relatedFolder];
			}
		}

		/// <summary>
		/// Gets attribute item by folderName and columnName
		/// </summary>
		/// <param name="folderName">parent's (Contacts, Companies) folder name</param>
		/// <param name="columnName">attribute database column name (af_3, af_4)</param>
		/// <returns>attribute by database column name</returns>
		public AdditionalFieldItem GetAdditionalFieldItem(string folderName, string columnName)
		{
			CacheFields(folderName);

			int id = GetAdditionalFieldId(columnName);

			return GetAdditionalFieldItem(folderName, id);
		}

		/// <summary>
		/// Gets attribute item by folderName and attributeName
		/// </summary>
		/// <param name="folderName">parent's (Contacts, Companies) folder name</param>
		/// <param name="fieldName">attribute UserDefinedFieldName (Car Engine, House ID card)</param>
		/// <returns>attribute item with specified name</returns>
		public AdditionalFieldItem GetAdditionalFieldItemByName(string folderName, string fieldName)
		{
			CacheFields(folderName);

			foreach (AdditionalFieldItem af in GetFields(folderName))
			{
				if (af.Name.Equals(fieldName))
				{
					return af;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets attribute item by folderName and Id
		/// </summary>
		/// <param name="folderName">parentName folder name (Contacts, Companies, Offers)</param>
		/// <param name="fieldId">field Id</param>
		/// <returns>attribute item with specified Id</returns>
		public AdditionalFieldItem GetAdditionalFieldItem(string folderName, int fieldId)
		{
			CacheFields(folderName);

			AdditionalFieldItem ret;
			lock (_cache)
			{
				_cacheById.TryGetValue(fieldId, out ret);
			}

			if (ret == null)
			{
				throw new ArgumentException(string.Format("Invalid additional field id '{0}'", fieldId), "fieldId");
			}

			// The by-id cache spans all folders, so the owner of the field is checked against the
			// requested folder. GoodsInCart is mapped to Goods here, the same way as when the
			// fields are loaded.
			if (ret.ObjectTypeId != ObjectTypeItem.ObjectTypeId(itemStore, folderName == @"GoodsInCart" ? @"Goods" : folderName))
			{
				throw new ArgumentException(@"Additional field does not belong to '" + folderName + @"' folder name", "fieldId");
			}

			return ret;
		}

		/// <summary>
		/// Gets AdditionalFieldItem based on relation (af_XY)
		/// </summary>
		/// <param name="folderName">folder name</param>
		/// <param name="relationType">relation type (af_XY)</param>
		/// <returns>AdditionalFieldItem</returns>
		public AdditionalFieldItem GetRelationAdditionalFieldItem(string folderName, string relationType)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			if (string.IsNullOrEmpty(relationType))
			{
				throw new ArgumentNullException("relationType");
			}

			// Takes everything after the first underscore, so "AF_12" gives 12.
			string fieldIdString = relationType.Substring(relationType.IndexOf('_') + 1);
			return GetAdditionalFieldItem(folderName, Convert.ToInt32(fieldIdString));
		}

		/// <summary>
		/// Returns additional fields which are cached columns in terms of Discover client
		/// They all are shortened to increase performance
		/// There are Relations (cached to even column), Multiselect comboboxes (often are longer than cached column definition length - result in out of range exception)
		/// </summary>
		/// <param name="folderName">Folder name</param>
		/// <returns>Additional fields which are cached columns</returns>
		public IEnumerable<AdditionalFieldItem> GetCachedColumnsAdditionalFields(string folderName)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			return (GetFields(folderName) ?? new AdditionalFieldItem[0]).Where(x => x.Type == AdditionalFieldType.Relation || x.Type == AdditionalFieldType.MultiSelectComboBox);
		}

		/// <summary>
		/// Gets additional field folder name by afXX identifier
		/// </summary>
		/// <param name="fieldName">Field name</param>
		/// <returns>Additional field folder name</returns>
		public string GetAdditionalFieldFolderName(string fieldName)
		{
			int startIndex = fieldName.IndexOf(ADDITIONAL_FIELD_COLUMN_PREFIX);

			// Accepts the prefix at position 0 or 1, so both "af_12" and "_af_12" are handled.
			if (startIndex != 0 && startIndex != 1)
			{
				throw new InvalidOperationException("Field name has to start with 'af_' prefix");
			}

			int fieldId;
			if (int.TryParse(fieldName.Substring(startIndex + AdditionalFieldsManager.ADDITIONAL_FIELD_COLUMN_PREFIX.Length), out fieldId))
			{
				byte? objectTypeId = null;

				// Uses a cached item when there is one; otherwise the owning object type is looked
				// up directly in the database.
				lock (_cache)
				{
					if (_cacheById.TryGetValue(fieldId, out AdditionalFieldItem cached))
					{
						objectTypeId = cached.ObjectTypeId;
					}
				}

				if (!objectTypeId.HasValue)
				{
					DbQueryParameter[] parameters = new[] { new DbQueryParameter(@"@FieldID", fieldId) };
					DataSet ds = itemStore.SearchItemsIntoDataSet("FieldID = @FieldID", @"AdditionalFields", parameters, null, new[] { @"ObjectTypeID" });

					objectTypeId = ds?.GetFirstRow()?.GetByte(@"objectTypeId");
				}

				// An unknown id is logged and returns null instead of throwing.
				if (!objectTypeId.HasValue)
				{
					Logger.LogWarning(string.Format(@"Could not find additional field with id = '{0}', related transformation data will be missing", fieldId));
					return null;
				}

				return ObjectTypeItem.GetObjectTypeItem(itemStore, objectTypeId.Value).FolderName;
			}

			return null;
		}

		/// <summary>
		/// Purges additional field information
		/// </summary>
		/// <remarks>
		/// Should be called when additional fields are changed
		/// </remarks>
		public static void ClearCache()
		{
			// Uses the same lock as the cache loaders, so a purge cannot interleave with a folder
			// load.
			lock (_cache)
			{
				ClearActiveCustomFieldsCountCache();
				_cache.Clear();
				_cacheById.Clear();
				_relationFieldsRelatedToFolderCache.Clear();
				_additionalFieldsLastUpdate = DateTime.Now.Ticks;
			}
		}

		public static void ClearActiveCustomFieldsCountCache()
		{
            _activeCustomFieldsCount = null;
		}
		#endregion

		#region - Static methods -

		/// <summary>
		/// Gets additional field integer id from specified additional field database column name
		/// </summary>
		/// <param name="columnName"></param>
		/// <returns></returns>
		public static int GetAdditionalFieldId(string columnName)
		{
			// "af_12" or "_af_12"
			if (string.IsNullOrEmpty(columnName))
			{
				throw new ArgumentNullException(@"columnName");
			}

			string prefix;
			if (!IsAdditionalFieldColumn(columnName, out prefix))
			{
				throw new ArgumentException(@"Invalid name '" + columnName + @"'.", "columnName");
			}

			int result;

			// The text after the matched prefix must be an integer: "_af_12" gives 12, "af_x"
			// throws.
			if (!int.TryParse(columnName.Substring(prefix.Length), out result))
			{
				throw new ArgumentException(@"Unable to get field id from '" + columnName + @"'.", "columnName");
			}

			return result;
		}
		#endregion

		#region - Private methods -

		/// <summary>
		/// Caches attributes for specified parent folder
		/// </summary>
		/// <param name="folderName"></param>
		private void CacheFields(string folderName)
		{
            CacheFields(folderName, itemStore);
        }

        private static void CacheFields(string folderName, IItemStore itemStore)
		{
			// The cache is purged first when the application-wide update stamp is newer than the
			// last local purge, so a stale folder entry is never served after the configuration
			// changes.
			CheckForChangesAndPurgeCache();

			// Checked under the lock, so only one thread loads a given folder and no reader sees
			// the cache while it is written.
			lock (_cache)
			{
				if (!_cache.ContainsKey(folderName))
				{
					List<AdditionalFieldItem> additionalFields = new List<AdditionalFieldItem>();
					OutlookItem[] items = LoadFieldsFromDatabase(folderName, itemStore);

					if (!items.IsEmpty())
					{
						foreach (OutlookItem i in items)
						{
							AdditionalFieldItem field = new AdditionalFieldItem(i);
							additionalFields.Add(field);

							// Field ids are keyed globally across folders, so an id already
							// present from another folder's load is kept rather than added twice,
							// which would throw.
							if (!_cacheById.ContainsKey(field.Id))
							{
								_cacheById.Add(field.Id, field);
							}
						}
					}

					// An empty array is still stored, so a folder with no fields is not queried
					// again until the next purge.
					_cache.Add(folderName, additionalFields.ToArray());
				}
			}
		}

		/// <summary>
		/// Gets additional fields from server for given folderName
		/// </summary>
		/// <param name="folderName">Folder name</param>
		/// <param name="itemStore"></param>
		/// <returns>Database items</returns>
		private static OutlookItem[] LoadFieldsFromDatabase(string folderName, IItemStore itemStore)
		{
			// GoodsInCart has no field definitions of its own and shares those of Goods.
			if (folderName == @"GoodsInCart")
			{
				folderName = @"Goods";
			}

			string where = string.Format(@"ObjectTypeID = {0}", ObjectTypeItem.ObjectTypeId(itemStore, folderName));

			return itemStore.SearchItems(where, @"AdditionalFields", "Rank ASC");
		}

		private static void CheckForChangesAndPurgeCache()
		{
			// Compares tick counts. ClearCache resets the local stamp to the current time, so one
			// purge covers every update stamped before it.
			if (_additionalFieldsLastUpdate < ApplicationSettings.AdditionalFieldsLastUpdate)
			{
				// purge
				ClearCache();
			}
		}

		/// <summary>
		/// Invokes permissions manager to get column permission for column's visible status
		/// </summary>
		/// <param name="permissionsManager"></param>
		/// <param name="folderName"></param>
		/// <param name="columnName"></param>
		/// <returns></returns>
		private bool IsColumnVisible(PermissionsManager permissionsManager, string folderName, string columnName)
		{
			var permission = permissionsManager.RequestColumnPermission(folderName, columnName);

			return permission != ColumnPermissionType.Invisible && permission != ColumnPermissionType.None;
		}
        #endregion

        #region - Variables -

        private readonly IItemStore itemStore;
        #endregion

        internal static IEnumerable<int> GetCustomizableTypeIDs(IItemStore itemStore)
        {
            foreach (var typeName in ObjectTypeItem.GetCustomizableObjectTypes(itemStore))
            {
                // Object types restricted by the license are skipped, so their fields are not
                // counted.
                if (!itemStore.GetLicenseKeyManager().IsModuleGloballyRestrictedByLicense(typeName))
                {
                    yield return ObjectTypeItem.ObjectTypeId(itemStore, typeName);
                }
            }
        }
    }
}
