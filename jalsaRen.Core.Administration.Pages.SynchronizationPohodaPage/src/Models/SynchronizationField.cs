/*
 * Describes one field that can take part in synchronization, built from a table column, an
 * additional field, a synchronization field definition or a plain DataColumn. Each public
 * constructor maps its source's type onto a SynchronizationFieldDataType. The first three chain to
 * the protected constructor, which validates the names and stores the folder name as Prefix.
 * FieldName and Caption then combine Prefix with the bare name and caption. Captions carry the
 * folder prefix only for the Leads, Projects and Common folders, and fields built from a
 * DataColumn never carry a prefix.
 */
using System;
using System.Data;
using System.Linq;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Enums;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Models
{
    internal class SynchronizationField
    {
        /// <summary>
        /// Starts true. The protected constructor ANDs it with the folder check, and the DataColumn
        /// constructor clears it.
        /// </summary>
        private readonly bool usePrefix = true;

        internal SynchronizationField(TableColumn field, string folderName)
            : this(folderName, field.ColumnName, field.Caption)
        {
            // Runs after the chained constructor has validated the names and set Prefix, so an
            // unsupported column type throws only after that validation.
            DataType = GetTableColumnDataType(field.Type);
        }

        internal SynchronizationField(AdditionalFieldItem additionalField, string folderName)
            : this(folderName, additionalField.ColumnName, additionalField.Name)
        {
            // Makes Caption append the bare column name in parentheses. Combo box, relation and
            // multi-select fields map to Unsynchronizable instead of throwing.
            IsAdditionalField = true;
            DataType = GetAdditionalFieldDataType(additionalField.Type);
        }

        internal SynchronizationField(IItemStore itemStore, ISynchronizationField field, string caption, string folderName)
            : this(folderName, field.FieldName, caption)
        {
            // The runtime type of the definition selects the data type. Relation and foreign key
            // fields take the type of the column they point to in the related table.
            switch (field)
            {
                case EnumerationField _:
                    DataType = SynchronizationFieldDataType.Text;
                    break;
                case RelationField relationField:
                {
                    // Only the first related table is used, and First throws if there is none.
                    var relatedTable = relationField.RelatedTables.First();
                    var relatedFieldColumnName = relationField.GetReferencedFieldName(relatedTable);

                    // A reference to Server_PohodaId is treated as numeric without asking the item
                    // store.
                    if (relatedFieldColumnName == "Server_PohodaId")
                    {
                        DataType = SynchronizationFieldDataType.Numeric;
                    }
                    else
                    {
                        // Finds the referenced column by name among the related table's fields and
                        // reads its .NET type name.
                        var databaseField = itemStore.GetFields(relatedTable).FirstOrDefault(x => x.ColumnName == relatedFieldColumnName);

                        if (databaseField == null)
                        {
                            // If no column matches, the constructor returns early and DataType
                            // stays at the enum's zero value.
                            return;
                        }

                        DataType = GetSynchronizationFieldDataType(databaseField.FrameworkDataType);
                    }
                    break;
                }
                case ForeignKeyField foreignKeyField:
                {
                    // This branch does the same lookup as the relation case, but the table and
                    // column come straight from the foreign key definition.
                    var relatedTable = foreignKeyField.RelatedTable;
                    var relatedFieldColumnName = foreignKeyField.RelatedTableReferenceValueField;

                    if (relatedFieldColumnName == "Server_PohodaId")
                    {
                        DataType = SynchronizationFieldDataType.Numeric;
                    }
                    else
                    {
                        var databaseField = itemStore.GetFields(relatedTable).FirstOrDefault(x => x.ColumnName == relatedFieldColumnName);

                        if (databaseField == null)
                        {
                            return;
                        }

                        DataType = GetSynchronizationFieldDataType(databaseField.FrameworkDataType);
                    }
                    break;
                }
                case WorkflowField _:
                    DataType = SynchronizationFieldDataType.Text;
                    break;
                case VatRateSynchronizationField _:
                    DataType = SynchronizationFieldDataType.Numeric;
                    break;
                default:
                    // Any other ISynchronizationField implementation is rejected, so a new field
                    // type needs its own case here.
                    throw new InvalidOperationException($"'{field.GetType().Name}' is unknown {nameof(ISynchronizationField)} type");
            }
        }

        /// <summary>
        /// This constructor does not chain to the protected one, so Prefix stays null, folderName
        /// is ignored and nothing is validated. FieldName then equals the column name.
        /// </summary>
        internal SynchronizationField(DataColumn dataColumn, string folderName)
        {
            // With usePrefix cleared, Caption returns CaptionWithoutPrefix.
            usePrefix = false;

            FieldNameWithoutPrefix = dataColumn.ColumnName;
            CaptionWithoutPrefix = dataColumn.Caption;
            DataType = GetDataColumnDataType(dataColumn.DataType);
        }

        protected SynchronizationField(string folderName, string fieldName, string caption)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }

            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException(nameof(fieldName));
            }

            // An empty caption falls back to the field name. For example, field "Email" with no
            // caption is shown as "Email".
            if (string.IsNullOrEmpty(caption))
            {
                caption = fieldName;
            }

            Prefix = folderName;
            FieldNameWithoutPrefix = fieldName;
            CaptionWithoutPrefix = caption;

            // Prefix equals folderName here, so all three checks test the same value. For example,
            // folder "Accounts" gives usePrefix false, so Caption shows only the plain caption
            // while FieldName is still "Accounts.Name".
            usePrefix &= folderName == "Leads" || folderName == "Projects" || Prefix == "Common";
        }

        /// <summary>
        /// Plain field name used within .NET environment (bind)
        /// </summary>
        public virtual string FieldName => string.IsNullOrEmpty(Prefix) ? FieldNameWithoutPrefix : Prefix + "." + FieldNameWithoutPrefix;

        /// <summary>
        /// Field caption that contains prefix (ie. Account name, Company name, Lead subject)
        /// </summary>
        public string CaptionWithPrefix => ((Prefix == "Common" ? this.GetResourceString("CommonFieldPrefix") : StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(StaticCachedResourceStringManager)), "jalsaRen.Core", $"{Prefix}DisplayName"))) + "." + CaptionWithoutPrefix;

        /// <summary>
        /// Field caption depends on extended/synchronized additional field property is set
        /// </summary>
        public virtual string Caption => (usePrefix ? CaptionWithPrefix : CaptionWithoutPrefix) + (IsAdditionalField ? $" ({FieldNameWithoutPrefix})" : null);

        protected internal bool IsAdditionalField { get; protected set; }

        protected internal string Prefix { get; protected set; }

        internal string FieldNameWithoutPrefix { get; }

        internal string CaptionWithoutPrefix { get; }

        /// <summary>
        /// Each public constructor sets this. The relation and foreign key paths can leave it unset
        /// when the referenced column is missing.
        /// </summary>
        protected internal SynchronizationFieldDataType DataType { get; protected set; }

        private SynchronizationFieldDataType GetTableColumnDataType(ColumnType columnType)
        {
            switch (columnType)
            {
                case ColumnType.Unknown:
                // Unknown and SystemString columns throw instead of mapping to a type.
                case ColumnType.SystemString:
                    throw new InvalidOperationException($"{columnType} is unsupported {nameof(TableColumn)} {nameof(ColumnType)}");
                // Guid, mobile Guid and item store columns count as text here. A System.Guid type
                // name reaching GetSynchronizationFieldDataType maps to Guid.
                case ColumnType.Guid:
                case ColumnType.MobileGuid:
                case ColumnType.ItemStore:
                case ColumnType.String:
                    return SynchronizationFieldDataType.Text;
                case ColumnType.Boolean:
                    return SynchronizationFieldDataType.Boolean;
                case ColumnType.Date:
                case ColumnType.Time:
                    return SynchronizationFieldDataType.DateTime;
                case ColumnType.Number:
                    return SynchronizationFieldDataType.Numeric;
                default:
                    throw new InvalidOperationException($"{columnType} is unknown {nameof(TableColumn)} Type");
            }
        }

        private SynchronizationFieldDataType GetAdditionalFieldDataType(AdditionalFieldType additionalFieldType)
        {
            switch (additionalFieldType)
            {
                case AdditionalFieldType.TextBox:
                case AdditionalFieldType.MemoBox:
                    return SynchronizationFieldDataType.Text;
                case AdditionalFieldType.LinkTextBox:
                    return SynchronizationFieldDataType.Text;
                case AdditionalFieldType.NumericBox:
                    return SynchronizationFieldDataType.Numeric;
                case AdditionalFieldType.CheckBox:
                    return SynchronizationFieldDataType.Boolean;
                case AdditionalFieldType.DateEdit:
                    return SynchronizationFieldDataType.DateTime;
                case AdditionalFieldType.ComboBox:
                case AdditionalFieldType.Relation:
                case AdditionalFieldType.MultiSelectComboBox:
                    return SynchronizationFieldDataType.Unsynchronizable;
                default:
                    throw new InvalidOperationException($"'{additionalFieldType}' is unsupported data type");
            }
        }

        /// <summary>
        /// Type.ToString gives the full name, such as "System.Int32", so DataColumn types and item
        /// store type names share one lookup.
        /// </summary>
        private SynchronizationFieldDataType GetDataColumnDataType(Type type) => GetSynchronizationFieldDataType(type.ToString());

        private SynchronizationFieldDataType GetSynchronizationFieldDataType(string frameworkDataType)
        {
            // Uses an exact, case-sensitive match on full .NET type names. "System.Int64" gives
            // Numeric, while "System.UInt32" reaches the default and throws.
            switch (frameworkDataType)
            {
                case "System.String":
                    return SynchronizationFieldDataType.Text;
                case "System.Byte":
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                case "System.Single":
                case "System.Double":
                case "System.Decimal":
                    return SynchronizationFieldDataType.Numeric;
                case "System.Boolean":
                    return SynchronizationFieldDataType.Boolean;
                case "System.DateTime":
                    return SynchronizationFieldDataType.DateTime;
                case "System.Guid":
                    return SynchronizationFieldDataType.Guid;
                default:
                    throw new InvalidOperationException($"'{frameworkDataType}' is unknown data type");
            }
        }

        /// <summary>
        /// Example output: "Caption text (Leads.Subject)" for a Leads field named Subject.
        /// </summary>
        public override string ToString() => $"{Caption} ({FieldName})";
    }
}
