/*
 * Supplies the import field definitions for one folder. It returns the full Fields array and
 * subsets by kind, such as text, enumeration, date, phone, relation, workflow and currency fields.
 * It also returns the identifier and category fields and the column names to leave out. PurgeCache
 * is the clearing call.
 */
using System.Collections.Generic;

namespace jalsaRen.Core.Interfaces.DataImport
{
  public interface IImportFieldsProvider
  {
    string FolderName { get; }

    void PurgeCache();

    IImportFieldDefinition GetItemIdentificatorField();

    IImportFieldDefinition GetCategoryField();

    IImportFieldDefinition[] GetTextFields();

    IImportFieldDefinition[] GetEnumerationFields();

    IImportFieldDefinition[] GetMultiValuesEnumerationFields();

    IImportFieldDefinition[] GetDateTimeFields();

    IImportFieldDefinition[] GetBooleanFields();

    IImportFieldDefinition[] GetNumericFields();

    IImportFieldDefinition[] GetForeignKeyFields();

    IImportFieldDefinition[] Fields { get; }

    IImportFieldDefinition[] GetPhoneNumberFields();

    IImportFieldDefinition[] GetRelationFields();

    IImportFieldDefinition[] GetWorkflowFields();

    IImportFieldDefinition[] GetDefaultCurrencyPriceFields();

    IImportFieldDefinition[] GetDefaultCurrencyFields();

    /// <summary>
    /// Returned as a mutable List, unlike the arrays above.
    /// </summary>
    List<string> GetIgnoredColumnNames();
  }
}
