using jalsaRen.Core.Expressions;
using System;
using System.Collections.Generic;
using jalsaRen.Core.Interfaces;
using System.Xml.Serialization;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Enums;
using System.Linq;

namespace jalsaRen.Core.Xml.TableDefinition
{
	/// <summary>
    /// Represents a column of TableView.
	/// </summary>
    [Serializable]
    public class TableColumn : ICloneable
	{
		/// <summary>
		/// This column's visibility.
		/// </summary>
		public bool Visible = true;

		/// <summary>
        /// Caption, that is shown in TableView.
		/// </summary>
		public string Caption;

        /// <summary>
        /// Column name in database.
        /// Note that this value is case-sensitive.
        /// </summary>
        public string ColumnName;

        /// <summary>
		/// Width of the column in DataGridView.
		/// </summary>
		public int Width;

        /// <summary>
        /// Minimal width of the column in DataGridView.
        /// </summary>
        public int MinimumWidth;

		/// <summary>
		/// True when this column can be edited.
		/// </summary>
		[XmlElement(ElementName = "Editable")]
		public int EditableInternal;

        /// <summary>
        /// Stored in XML as an integer; only 1 means editable, any other number reads as false.
        /// </summary>
        [XmlIgnore]
        public bool Editable
        {
            get { return EditableInternal == 1; }
            set { EditableInternal = value ? 1 : 0; }
        }

        /// <summary>
        /// Type of the original database field.
        /// This data type is used when passed as a parameter to a query.
        /// </summary>
        [XmlElement(ElementName = "Type")]
        public ColumnType Type;

		/// <summary>
        /// Type of link, that can be used to open a third-party hyperlinked resource.
		/// </summary>
        [XmlElement(ElementName = "LinkType")]
		public LinkTypes LinkType;

		/// <summary>
        /// A valid T-SQL expression that can be added after the column name.
		/// </summary>
		public string Expression;

        /// <summary>
        /// Defines other fields that should be loaded in the query so that this column could use it.
        /// Note: Only for column-expressions.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(ElementName = "Column")]
        public List<RequiredColumn> RequiredColumns;

        /// <summary>
        /// Defines columns, necessary for sorting.
        /// Note: Only for column-expressions.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(ElementName = "Column")]
        public string[] SortAffectedColumns;

        /// <summary>
		/// Type of the transformed database field.
		/// This data type is used when the results are shown.
		/// </summary>
        [XmlElement(ElementName = "DataType")]
        public string DataTypeInternal;

        /// <summary>
        /// Runtime type of the shown value. An explicit DataType element always wins; otherwise it
        /// is derived from the column name, enum and workflow settings, then Type.
        /// </summary>
        [XmlIgnore]
        public Type DataType
        {
            get
            {
                if (!string.IsNullOrEmpty(DataTypeInternal))
                {
                    // Type.GetType returns null for a name it cannot resolve, so an unresolvable
                    // DataType element yields null rather than falling through.
                    return System.Type.GetType(DataTypeInternal);
                }

                // enum types are represented by guids, this guids contain enum's key values
                if (!string.IsNullOrEmpty(EnumType) && !string.IsNullOrEmpty(KeyField) && KeyField != "ItemID")
                {
                    // An enum column keyed by anything but ItemID has no derivable type and must
                    // declare DataType explicitly.
                    throw new InvalidOperationException("Unable to determine DataType for column '" + ColumnName + "'");
                }

                // enum and workflow state columns are represented by guids
                if (ColumnName == "ItemID" || !string.IsNullOrEmpty(EnumType) || !string.IsNullOrEmpty(WorkflowParentType) || ColumnName.EndsWith("GUID"))
                {
                    return typeof(Guid);
                }

                switch (Type)
                {
                    case ColumnType.ctCheckBox:
                        return typeof(bool);
                    case ColumnType.ctDateEdit:
                    case ColumnType.ctDateShortEdit:
                    case ColumnType.ctDateTimeEdit:
                    case ColumnType.ctDateTimeShortEdit:
                        return typeof(DateTime);
                    case ColumnType.ctDateTimeOffsetEdit:
                        return typeof(DateTimeOffset);
                    case ColumnType.ctEditbox:
                    case ColumnType.ctHyperlink:
                    case ColumnType.ctMemoBox:
                    case ColumnType.ctPhoneBox:
                        return typeof(string);
                    case ColumnType.ctRelation:
                        // A grouped relation column, e.g. "CompanyGrouped", carries display text
                        // rather than a key.
                        if (ColumnName.EndsWith(TableDefinition.GROUPEDCOLUMN_POSTFIX)) // grouping
                        {
                            return typeof(string);
                        }
                        return typeof(Guid);
                    case ColumnType.ctCachedMultiSelectComboBox:
                    case ColumnType.ctCachedRelation:
                        return typeof(string);
                    case ColumnType.ctComboBox:
                    case ColumnType.ctForeignKeyComboBox:
                    case ColumnType.ctMultiSelectComboBox:
                        return typeof(Guid);
                    case ColumnType.ctNumericBox:
                        // Only the exact format "F0" makes a numeric column an int; any other
                        // format, including null, gives decimal.
                        return Format == "F0" ? typeof(int) : typeof(decimal);
                    case ColumnType.ctFileSizeBox:
                        return typeof(int);
                    case ColumnType.ctImage:
                        return typeof(byte[]);
                    case ColumnType.ctIcon:
                        return typeof(object);
                    default:
                        // New ColumnType members must be mapped here, or reading DataType throws
                        // for columns that do not declare it.
                        throw new InvalidOperationException(string.Format("{0} is unknown column type", Type));
                }
            }
        }

		/// <summary>
		/// T-SQL formatting specifier: 'c', 'f' etc. Used when binding data to the grid.
		/// </summary>
        [XmlElement(ElementName = "Format")]
        public string FormatInternal;

        /// <summary>
        /// File size columns always report the FileSize mask and ignore the stored format.
        /// </summary>
        [XmlIgnore]
        public string Format
        {
            get
            {
                return Type == ColumnType.ctFileSizeBox
                    ? NumericValidator.GetFormatMask(ValidatorTypes.FileSize)
                    : FormatInternal;
            }
            set
            {
                // Assigning the stored value again is a no-op even for file size columns, so
                // round-tripping the XML value does not throw.
                if (FormatInternal == value)
                {
                    return;
                }
                // For file size columns only the fixed mask itself may be assigned; any other
                // value throws and leaves the stored format untouched.
                if (Type == ColumnType.ctFileSizeBox && Format != value)
                {
                    throw new InvalidOperationException("Format should not be specified when column is of ctFileSizeBox type.");
                }
                FormatInternal = value;
            }
        }

        /// <summary>
        /// True, if this column is the Categories column.
        /// </summary>
        public bool IsCategories
        {
            get { return ColumnName == "Categories"; }
        }

		/// <summary> 
		/// Format and value mask for the editor box.
		/// </summary>
		public string EditMask;

		/// <summary>
        /// The name of an enumerated field. An enumerated field is used to display data constrained by some constant values in ComboBoxes, or as the lookup data displayed in cells when value is represented in Number format.
		/// </summary>
		public string UnitColumn;

		/// <summary>
		/// Used for EnumColumns - column type Dictionary.Key 
		/// </summary>
        public string EnumType;

        /// <summary>
        /// Workflow parent type
        /// </summary>
        public string WorkflowParentType;

		/// <summary>
        /// The name of a related table represented by a column
		/// </summary>
		public string RelatedTable;

		/// <summary>
        /// Filter of the related table represented by a column
		/// </summary>
		public string RelatedTableFilter;

		/// <summary>
		/// Relations table name
		/// </summary>
		public string RelationsTableName;

        /// <summary>
        /// The relation type.
        /// </summary>
        public string RelationType;

		/// <summary>
        /// A field name to be displayed as a cell text for a related table represented by a column
		/// </summary>
		public string RelatedDisplayField;

        /// <summary>
        /// Name of the related table definition folder (relative to Application_*\TableDefinitions) 
        /// that may be included into this table definition
        /// </summary>
        [XmlIgnore]
        public string RelatedTableDefinitionFolderName;

		/// <summary>
		/// The name of the table, which is considered: 1) the table this column belongs to; 2) the table, which defines this column in case it is a RELATION column.
		/// </summary>
		public string Table;

		/// <summary>
        /// The name of the table definition, which contains definition of the table referenced by the RelatedTable property.
		/// </summary>
		public string TableDefinitionXml;

        /// <summary>
        /// Name of the field in the related table that contains the primary key and will be used in the joins and the relation.
        /// </summary>
        public string KeyField;

        /// <summary>
        /// A database field name to be displayed as a cell text.
        /// This could be the same value as in KeyField.
        /// </summary>
        public string DisplayField;

        /// <summary>
        /// Names of the fields and extra information of the images which will be displayed when this column used to display the image.
        /// </summary>
        public ImageItem[] ImageItems;

		/// <summary>
        /// Name of the field which contains the name of the image to display in the column.
		/// </summary>
		public string ImageField;

		/// <summary>
        /// Name of image/icon to show at the column. E.g.: SystemXP\table_16x16.png
		/// </summary>
		public string Image;

		/// <summary>
		/// Flag field what tell if field value encrypted on the server.
		/// </summary>
		public bool IsEncrypted;

		/// <summary>
        /// Determines sorting direction for the picklist of the column.
		/// </summary>
		public int Direction = -1;

        /// <summary>
        /// Part or full key from ColumnPermission table eg. FirstName, Priority, Contract.Amount
        /// </summary>
        [XmlElement(ElementName = "PermissionKey")]
        public string PermissionKey { get; set; }

        /// <summary>
        /// Backing value for HorizAlignment, "Default" until set.
        /// </summary>
        [XmlIgnore]
		private string horizontalAlignment = "Default";
        /// <summary>
        /// This property allows to change horizontal alignment from default (that depends on Column type)
        /// to any other like Center, Left, Right to any other in DataGridViewContentAlignment.
        /// </summary>
        public string HorizAlignment
        {
            // RightAlignText overrides any set alignment and forces "Far".
            get { return RightAlignText ? "Far" : horizontalAlignment; }
            set { horizontalAlignment = value; }
        }

        /// <summary>
        /// True, if this column (or any its part) was deleted from table or is a system one and can not be changed.
        /// </summary>
        [XmlElement(ElementName = "PermissionEnabled")]
        public int PermissionEnabledInternal = 1;

        /// <summary>
        /// Only the integer 1 counts as true for this flag, as with the other int-backed flags.
        /// </summary>
        [XmlIgnore]
        public bool IsSystem { get { return IsSystemInternal == 1; } }

        [XmlIgnore]
        public bool PermissionEnabled { get { return PermissionEnabledInternal == 1; } }

        /// <summary>
        /// Collection of additional ColumnPermissionType-s, specific for a column. E.g. PasswordResetEditor
        /// </summary>
        [XmlArray]
        [XmlArrayItem(ElementName = "AllowedColumnPermissionType")]
        public List<string> AllowedColumnPermissionTypes;

        /// <summary>
        /// Collection of additional ColumnMandatoryType-s, specific for a column. E.g. PasswordResetEditor
        /// </summary>
        [XmlArray]
        [XmlArrayItem(ElementName = "AllowedColumnMandatoryType")]
        public List<string> AllowedColumnMandatoryTypes;

        /// <summary>
        /// Determines if this column is protected from modification at the DataBase level.
        /// </summary>
        [XmlElement(ElementName = "IsSystem")]
        public int IsSystemInternal;

        /// <summary>
        /// Determines if this column is virtual. 
        /// Virtual columns are protected from modification and drag&drop
        /// by the user.
        /// </summary>
        public bool IsVirtual;

        /// <summary>
        /// Determines if autosave is accessible in a view for this field. Defined by administrator settings.
        /// </summary>
        [XmlElement(ElementName = "AutosaveEnabled")]
        public bool AutosaveEnabledInternal = true;

        /// <summary>
        /// Defaults to true when the XML has no AutosaveEnabled element.
        /// </summary>
        [XmlIgnore]
        public bool AutosaveEnabled { get { return AutosaveEnabledInternal;} }

        /// <summary>
        /// Determines if the icon/image in this column is virtual.
        /// </summary>
        public int VirtualImageField;

        [XmlIgnore]
        public bool IsVirtualImageField { get { return VirtualImageField == 1; } }

        /// <summary>
        /// Layout and user-interaction defaults used when the XML omits them: not fixed, and every
        /// user action allowed.
        /// </summary>
        public string Fixed = "None";
        public bool AllowMove = true;
        public bool AllowShowHide = true;
        public bool ShowInCustomizationForm = true;
        public bool AllowSize = true;
        public bool AllowGroup = true;
        public bool AllowSort = true;

        /// <summary>
        /// Summary that is shown in View's footer.
        /// </summary>
        public Summary   Summary;

        /// <summary>
        /// Rules for conditional formatting of the column's cells.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(ElementName = "ConditionalFormatRule")]
        public ConditionalFormatRule[] ConditionalFormatRules;

        /// <summary>
        /// Text alignment of cell value.
        /// </summary>
        public bool RightAlignText;

        /// <summary>
        /// Allow column to be merged with identical columns in other rows.
        /// </summary>
        public bool AllowMerge;

        /// <summary>
        /// Defines whether a column is used as a grouping column of another table definition.
        /// </summary>
        [XmlIgnore]
        public bool IsColumnFromAnotherTableDefinition;

        /// <summary>
        /// Displays if the value of this column is limited by a maximum number of symbols
        /// </summary>
        [XmlElement(ElementName = "MaxLength")]
        public int MaxLength = 256;

		/// <summary>
		/// Parameterless constructor required by XmlSerializer.
		/// </summary>
		public TableColumn()
		{
		}

        /// <summary>
        /// Shallow copy: the lists, arrays, Summary and rules are shared with the original, so
        /// mutating them affects both; a new property needs adding here or clones lose it.
        /// DefaultView-style properties are not involved.
        /// </summary>
        public object Clone()
        {
            return new TableColumn
            {
                Caption = Caption,
                ColumnName = ColumnName,
                DataTypeInternal = DataTypeInternal,
                Width = Width,
                MinimumWidth = MinimumWidth,
                Visible = Visible,
                EditableInternal = EditableInternal,
                Type = Type,
                Expression = Expression,
                RequiredColumns = RequiredColumns,
                SortAffectedColumns = SortAffectedColumns,
                FormatInternal = FormatInternal,
                EditMask = EditMask,
                UnitColumn = UnitColumn,
                EnumType = EnumType,
                WorkflowParentType = WorkflowParentType,
                RelatedTable = RelatedTable,
                RelatedTableFilter = RelatedTableFilter,
                RelationsTableName = RelationsTableName,
                RelationType = RelationType,
                RelatedDisplayField = RelatedDisplayField,
                Table = Table,
                TableDefinitionXml = TableDefinitionXml,
                KeyField = KeyField,
                DisplayField = DisplayField,
                ImageItems = ImageItems,
                ImageField = ImageField,
                Image = Image,
                IsEncrypted = IsEncrypted,
                Direction = Direction,
                PermissionEnabledInternal = PermissionEnabledInternal,
                AllowedColumnPermissionTypes = AllowedColumnPermissionTypes,
                AllowedColumnMandatoryTypes = AllowedColumnMandatoryTypes,
                IsSystemInternal = IsSystemInternal,
                VirtualImageField = VirtualImageField,
                AutosaveEnabledInternal = AutosaveEnabledInternal,
                Summary = Summary,
                ConditionalFormatRules = ConditionalFormatRules,
                RightAlignText = RightAlignText,
                Fixed = Fixed,
                AllowMerge = AllowMerge,
                AllowMove = AllowMove,
                AllowShowHide = AllowShowHide,
                ShowInCustomizationForm = ShowInCustomizationForm,
                AllowSize = AllowSize,
                AllowGroup = AllowGroup,
                AllowSort = AllowSort,
                IsColumnFromAnotherTableDefinition = IsColumnFromAnotherTableDefinition,
                RelatedTableDefinitionFolderName = RelatedTableDefinitionFolderName,
                LinkType = LinkType,
                MaxLength = MaxLength,
                IsVirtual = IsVirtual,
                PermissionKey = PermissionKey,
                horizontalAlignment = horizontalAlignment
            };
        }

        /// <summary>
        /// Returns column's value as a string using ColumnFormatHelper.
        /// </summary>
        /// <param name="itemStore">Item store to get persist id's display name from, if it is needed.</param>
        /// <param name="value">An object's column value.</param>
        /// <returns>
        /// A formatted string.
        /// </returns>
        public string GetValueString(IItemStore itemStore, object value)
        {
            // Uses the Format property, so file size columns format with their fixed mask.
            return ColumnFormatHelper.GetValueString(itemStore, value, Format, EnumType);
        }

        /// <summary>
        /// Returns given column name without table definition prefix.
        /// </summary>
        public string GetColumnNameWithoutPrefix()
        {
            // With folder "Contract", "Contract_Amount" becomes "Amount"; Replace removes every
            // occurrence, not just a leading one.
            return RelatedTableDefinitionFolderName != null ? ColumnName.Replace(RelatedTableDefinitionFolderName + "_", "") : ColumnName;
        }

        /// <summary>
        /// Creates a new summary with an automatically defined display format.
        /// </summary>
        /// <param name="summaryType">Summary type.</param>
        /// <param name="numberOfDecimalPlaces">Number of decimal places for a display format.</param>
        public Summary CreateSummary(SummaryType summaryType, int numberOfDecimalPlaces)
        {
            // An existing display format is kept across summary type changes; the default is used
            // only when there is none.
            return new Summary
            {
                SummaryType = summaryType,
                DisplayFormat = Summary != null && Summary.DisplayFormat != null
                    ? Summary.DisplayFormat
                    : Summary.GetDefaultDisplayFormat(summaryType, numberOfDecimalPlaces)
            };
        }

        public override string ToString()
        {
            return ColumnName;
        }

        /// <summary>
        /// Obtains related tables and relation types from CachedRelation expression.
        /// </summary>
        /// <param name="isNonRelationValueAllowed">Determines wheater non-relation value (eg. 'New') is bound to column expression or not.</param>
        public Dictionary<string, string> GetRelatedTablesAndRelationTypesFromExpression(out bool isNonRelationValueAllowed)
        {
            // Required columns starting with '_' encode relations as "_Table_RelationType"; any
            // other name means a plain value such as 'New' may be bound.
            isNonRelationValueAllowed = false;

            if (Type != ColumnType.ctCachedRelation)
            {
                throw new InvalidOperationException(string.Format("Cannot obtain related tables and relation types when '{0}' field is not of '{1}' type",
                    ColumnName, ColumnType.ctCachedRelation));
            }

            // An empty or missing RequiredColumns list throws.
            if (RequiredColumns.IsEmpty())
            {
                throw new InvalidOperationException("Expression of '" + ColumnName + "' field is supposed to be not empty");
            }

            var relationTypePerRelatedTable = new Dictionary<string, string>();
            foreach (var requiredColumn in RequiredColumns)
            {
                // An empty required column name throws IndexOutOfRangeException here.
                if (requiredColumn.ColumnName[0] != '_')
                {
                    isNonRelationValueAllowed = true;
                    continue;
                }

                // get related table's name and relation type from each relation
                var relationFields = requiredColumn.ColumnName.Substring(1).Split('_');
                // "_Contact_Owner" gives Contact -> Owner; a name without a second '_' segment
                // throws, as does a repeated table name, since Add rejects duplicate keys.
                relationTypePerRelatedTable.Add(relationFields[0], relationFields[1]);
            }

            return relationTypePerRelatedTable;
        }
	}
}
