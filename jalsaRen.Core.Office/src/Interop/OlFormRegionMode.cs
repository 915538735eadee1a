/*
 * Lists form region modes by declaration order: 0 read, 1 compose, 2 preview.
 */
namespace jalsaRen.Core.Office.Interop
{
    public enum OlFormRegionMode
    {
        olFormRegionRead,
        olFormRegionCompose,
        olFormRegionPreview
    }
}
