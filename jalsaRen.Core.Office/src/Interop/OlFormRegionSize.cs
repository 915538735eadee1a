/*
 * Lists form region kinds by declaration order: 0 separate, 1 adjoining.
 */
namespace jalsaRen.Core.Office.Interop
{
    public enum OlFormRegionSize
    {
        olFormRegionTypeSeparate,
        olFormRegionTypeAdjoining
    }
}
