/*
 * Two localizations, CZ as 0 and SK as 1, so the default is CZ.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    public enum PohodaLocalization
    {
        CZ = 0,
        SK = 1
    }
}
