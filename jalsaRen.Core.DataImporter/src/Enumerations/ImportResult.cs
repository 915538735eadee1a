/*
 * Three outcome codes for an import, from success to fatal error.
 */
namespace jalsaRen.Core.DataImporter.Enumerations
{
    public enum ImportResult
    {
        Successful = 0,

        Error = 1,

        FatalError = 2
    }
}
