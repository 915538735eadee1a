/*
 * Describes one target field of a data import: its display and internal names, the spreadsheet
 * column mapped to it, its enumeration, related and foreign-key tables, its numeric format, its
 * table column and a set of flags for the kind of field it is. MappedExcelField is the only
 * settable member, so the column mapping is the one part callers change.
 */
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Interfaces.DataImport
{
  public interface IImportFieldDefinition
  {
    string DisplayName { get; }

    string InternalName { get; }

    bool IsSystem { get; }

    string MappedExcelField { get; set; }

    string EnumerationType { get; }

    string RelatedTable { get; }

    string ForeignKeyTable { get; }

    string RelationType { get; }

    bool IsCategoryField { get; }

    bool IsTextField { get; }

    bool IsBooleanField { get; }

    bool IsEnumerationField { get; }

    bool IsMultiValueEnumerationField { get; }

    bool IsRelationField { get; }

    bool IsNumericField { get; }

    bool IsDateTimeField { get; }

    bool IsForeignKeyField { get; }

    bool IsAdditionalField { get; }

    bool IsPhoneNumberField { get; }

    bool IsWorkflowField { get; }

    bool IsCurrencyField { get; }

    bool IsDefaultCurrencyPriceField { get; }

    string NumericFormat { get; }

    TableColumn TableColumn { get; }
  }
}
