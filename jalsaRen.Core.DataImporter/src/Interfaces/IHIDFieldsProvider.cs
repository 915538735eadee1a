/*
 * Internal contract exposing one import field definition through GetHidField.
 */
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.Interfaces
{
    internal interface IHIDFieldsProvider
    {
        IImportFieldDefinition GetHidField();
    }
}
