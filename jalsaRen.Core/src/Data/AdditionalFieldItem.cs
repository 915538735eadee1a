using System;

using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// A read-only description of one item from the AdditionalFields folder, with the names of its
    /// cache column and its update procedure.
    /// </summary>
    public class AdditionalFieldItem
    {
        #region Constructors

        /// <summary>   Create instance of additional field information from given additional field item in "AdditionalFields" folder.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="item"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="item"/> is not from "AdditionalFields" folder.</exception> 
        public AdditionalFieldItem(OutlookItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            // The folder name comparison is exact and case-sensitive.
            if (item.FolderName != "AdditionalFields")
                throw new InvalidOperationException("Invalid item provided, item has to be additional field");

            // These Convert calls throw if ObjectTypeID, FieldID or Type is missing or is not
            // numeric. An ObjectTypeID outside 0–255 overflows the byte conversion.
            ObjectTypeId = Convert.ToByte(item["ObjectTypeID"]);
            Id = Convert.ToInt32(item["FieldID"]);
            Type = (AdditionalFieldType)Convert.ToInt32(item["Type"]);
            // ColumnName is derived from Id and Type, and must be set before the switch below,
            // which reads it.
            ColumnName = AdditionalFieldsManager.GetAdditionalFieldColumnName(Id, Type);
            Name = item.GetString("Name", null);
            Data = item.GetString("Data", null);
            Category = item.GetGuid("Category");
            General = item.GetBoolean("GeneralSection", false).Value;
            Comment = item.GetString("Comment", null);
            Rank = item.GetInteger("Rank", 0).Value;

            switch (Type)
            {
                case AdditionalFieldType.ComboBox:
                    EnumName = ColumnName.ToUpperInvariant();
                    break;
                case AdditionalFieldType.MultiSelectComboBox:
                    // Drops the first character of the column name, so for example "_XYZ" gives
                    // the enum name "XYZ".
                    EnumName = ColumnName.Substring(1).ToUpperInvariant();
                    break;
                case AdditionalFieldType.Relation:
                    // Produces "AF_" followed by the id, for example "AF_12". This matches the
                    // "AF_" prefix that GetPermissionKey maps to a lowercase column name.
                    RelationType = string.Format("{0}{1}", "af_".ToUpperInvariant(), Id);
                    break;
            }
        }

        #endregion
        #region Base info public properties
        /// <summary>   Gets the relation type (in case the additional field type is Relation). Otherwise returns null.</summary>
        public string RelationType { get; private set; }
        public string EnumName { get; private set; }
        public string ColumnName { get; private set; }


        public byte ObjectTypeId { get; private set; }
        public int Id { get; private set; }
        public string Name { get; private set; }
        public AdditionalFieldType Type { get; private set; }
        public string Data { get; private set; }

        /// <summary>   Gets the category of additional field. Returns null if the additional field doesn't belong to any category.</summary>
        public Guid? Category { get; private set; }
        public bool General { get; private set; }
        public string Comment { get; private set; }
        public int Rank { get; private set; }
        #endregion

        #region Computed public properties
        /// <summary>   Determines whether [is field value cached] [the specified type].</summary>
        /// <value> True if the field value is cached.</value>
        public bool IsFieldValueCached
        {
            // Only Relation and MultiSelectComboBox fields have a cache column. The cached-column
            // methods throw for every other type.
            get { return Type == AdditionalFieldType.Relation || Type == AdditionalFieldType.MultiSelectComboBox; }
        }
        #endregion

        #region Cached columns
        /// <summary>
        /// Gets name of the column which caches this additional field.
        /// </summary>
        /// <returns>
        /// Name of column for specified folder suffixed by 'AF_' and id of additional field if relation. 
        /// Name of column for specified folder in for multiselect box
        /// </returns>
        /// <exception cref="InvalidOperationException">Additional field type for this instance has does not cache value in index</exception>
        public string GetCachedColumnName()
        {
            switch (Type)
            {
                case AdditionalFieldType.Relation:
                    // Built as an underscore, the related table, another underscore, then the
                    // relation type. For example, a relation to Contacts with id 12 gives
                    // "_Contacts_AF_12".
                    return string.Format("{0}{1}_{2}", '_', GetRelatedTable(), RelationType);
                case AdditionalFieldType.MultiSelectComboBox:
                    return ColumnName;
                default:
                    throw FieldDoesNotHaveCachedColumnException();
            }
        }

        /// <summary>
        /// Gets size of cached value, in case of relation value size returned is maximum size of contact or user name, otherwise value from data is read and used.
        /// </summary>
        /// <returns>Size of additional field</returns>
        /// <exception cref="InvalidOperationException">Additional field type for this instance has does not cache value in index</exception>
        public int GetCachedColumnSize()
        {
            switch (Type)
            {
                case AdditionalFieldType.Relation:
                    string relationTableName = GetRelatedTable();
                    // Relations to Contacts or Users get 1280. Relations to any other table get
                    // 256.
                    return relationTableName == "Contacts" || relationTableName == "Users" ? 1280 : 256;
                case AdditionalFieldType.MultiSelectComboBox:
                    // MultiSelectComboBox columns always report a size of -1.
                    return -1;
                default:
                    throw FieldDoesNotHaveCachedColumnException();
            }
        }

        public string GetUpdateCachedColumnProcedureName(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");
            // GetRelatedTable is evaluated for every type. For non-relation fields it is passed
            // along and ignored.
            return GetUpdateCachedColumnProcedureName(Type, folderName, ColumnName, GetRelatedTable(), RelationType);
        }

        public static string GetUpdateCachedColumnProcedureName(AdditionalFieldType type, string folderName, string columnName = null, string relatedTableName = null, string relationType = null)
        {
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");
            string procedureName = "jalsaRenSPLocal_UpdateCacheColumn";
            switch (type)
            {
                case AdditionalFieldType.Relation:
                    if (string.IsNullOrEmpty(relatedTableName))
                        throw new ArgumentNullException("relatedTableName");
                    if (string.IsNullOrEmpty(relationType))
                        throw new ArgumentNullException("relationType");
                    // For example, for Tasks with a relation to Contacts of type AF_12, this gives
                    // "jalsaRenSPLocal_UpdateCacheColumn_Tasks_Contacts_AF_12".
                    return procedureName + "_" + folderName + "_" + relatedTableName + "_" + relationType;
                case AdditionalFieldType.MultiSelectComboBox:
                    if (string.IsNullOrEmpty(columnName))
                        throw new ArgumentNullException("columnName");
                    // There is no separator between the folder and the column name, so the column
                    // name's own characters follow the folder name directly.
                    return procedureName + "_" + folderName + columnName;
                default:
                    throw FieldDoesNotHaveCachedColumnException(type);
            }
        }

        #endregion
        #region Data getters

        /// <summary>   Returns a value from item data if data has key definition. Default value if not.</summary>
        /// <value> Edit mask, null if not defined</value>
        public string GetEditMask()
        {
            return GetItemData("EditMask", Data);
        }

        /// <summary>   Returns a MaxLength value from item data if data has key definition. Default value is 255 if not.</summary>
        /// <value> Max length of additional field</value>
        public int GetMaxLength()
        {
            int maxLength;
            // A missing or non-integer MaxLength falls back to 255.
            if (int.TryParse(GetItemData("MaxLength", Data), out maxLength)) return maxLength;
            return 255;
        }

        /// <summary>   Returns a RelatedTable value from item data if data has key definition. Null if not.</summary>
        /// <value> Name of related folder</value>
        public string GetRelatedTable()
        {
            return GetItemData("RelatedTable", Data);
        }

        /// <summary>
        /// Returns folder display field in relation to related table
        /// </summary>
        /// <returns>Display field of related folder</returns>
        public string GetRelatedTableDisplayField()
        {
            if (Type != AdditionalFieldType.Relation)
                throw new InvalidOperationException("Only relation based fields has related table");
            return CachedColumnTableRelations.GetFolderDisplayField(GetRelatedTable());
        }

        /// <summary>
        /// Returns a MemoBoxLines value from item data if data has key definition. Default value is 1 if not.
        /// </summary>
        /// <value> Number of lines of memo box. </value>
        public int GetMemoBoxLinesCount()
        {
            string memoBoxLines = GetItemData("MemoBoxLines", Data);
            if (string.IsNullOrEmpty(memoBoxLines))
                return 1;
            // A non-numeric MemoBoxLines value throws FormatException here. Only a missing or
            // empty value defaults to 1.
            return Convert.ToInt32(memoBoxLines);
        }

        /// <summary>
        /// Returns a SummaryType value from item data if data has key definition. Or null if not.
        /// </summary>
        /// <value> Type of summary used </value>
        public string GetSummaryType()
        {
            return GetItemData("SummaryType", Data);
        }


        /// <summary>
        /// Returns true if the IsDateTime value from item data is set to "1".
        /// </summary>
        /// <value> True if the field holds date and time </value>
        public bool GetIsDateTime()
        {
            // Only the exact text "1" counts as true. Any other value, or no value, gives false.
            return GetItemData("IsDateTime", Data) == "1";
        }

        /// <summary>
        /// Returns type of link for this additional field
        /// </summary>
        /// <returns>Link type defined with this additional field, LinkTypes.None if not defined</returns>
        public LinkTypes GetLinkType()
        {
            if (Type != AdditionalFieldType.LinkTextBox)
                throw new InvalidOperationException("Link type can by used only with Link additional field");
            string defaultValue = LinkTypes.None.ToString();
            // A missing or empty LinkType is treated as None. An unrecognised value is logged and
            // also gives None, so this method never throws because of bad data.
            string parameterValue = GetItemData("LinkType", Data) ?? defaultValue;
            if (parameterValue.IsEmpty())
                parameterValue = defaultValue;

            LinkTypes linkType;
            if (TryParseEnum(parameterValue, out linkType))
                return linkType;

            Logger.LogWarning("Link type '" + parameterValue + "' used on additional field is unknown");
            return LinkTypes.None;
        }

        /// <summary>
        /// Returns additional field numeric box validator
        /// </summary>
        /// <returns>Num box validator type</returns>
        public ValidatorTypes GetDecimalFieldValidatorType()
        {
            if (Type != AdditionalFieldType.NumericBox)
                throw new InvalidOperationException("Validator type can by used only with additional field of numeric type");
            return GetDecimalFieldValidatorType(Data);
        }

        /// <summary>
        /// Returns additional field numeric box validator
        /// </summary>
        /// <param name="data">Additional field data</param>
        /// <returns>Num box validator type</returns>
        public static ValidatorTypes GetDecimalFieldValidatorType(string data)
        {
            string defaultValue = ValidatorTypes.Double.ToString();
            // Missing, empty and unknown FormatType values all give Double, and only the unknown
            // case is logged.
            string parameterValue = GetItemData("FormatType", data) ?? defaultValue;
            if (parameterValue.IsEmpty())
                parameterValue = defaultValue;

            ValidatorTypes validatorType;
            if (TryParseEnum(parameterValue, out validatorType))
                return validatorType;

            Logger.LogWarning("Validator type '" + parameterValue + "' used on additional field is unknown");
            return ValidatorTypes.Double;
        }
        #endregion

        #region Helper methods
        private static string GetItemData(string key, string data)
        {
            // Null or empty Data gives null for every key, so each getter falls back to its own
            // default.
            if (string.IsNullOrEmpty(data))
                return null;

            return data.GetItemDataDisplayText(key);
        }

        private static bool TryParseEnum<T>(string value, out T parsedEnum) where T : struct
        {
            // The default Enum.TryParse is case-sensitive and also accepts numeric strings.
            return Enum.TryParse(value, out parsedEnum);
        }

        private Exception FieldDoesNotHaveCachedColumnException()
        {
            return FieldDoesNotHaveCachedColumnException(Type);
        }

        private static Exception FieldDoesNotHaveCachedColumnException(AdditionalFieldType type)
        {
            return new InvalidOperationException(string.Format("Additional fields of '{0}' type does not use cached fields", type));
        }
        #endregion
    }
}
