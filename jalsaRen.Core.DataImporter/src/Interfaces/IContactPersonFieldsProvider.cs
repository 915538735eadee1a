/*
 * Internal contract returning the import field definition for the contact person.
 */
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.Interfaces
{
    internal interface IContactPersonFieldsProvider
    {
        IImportFieldDefinition GetContactPersonField();
    }
}
