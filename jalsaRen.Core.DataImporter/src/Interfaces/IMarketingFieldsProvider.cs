/*
 * Internal contract returning the import field definition for marketing data.
 */
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.Interfaces
{
    internal interface IMarketingFieldsProvider
    {
        IImportFieldDefinition GetMarketingField();
    }
}
