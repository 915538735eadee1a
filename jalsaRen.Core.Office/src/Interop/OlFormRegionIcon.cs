/*
 * Icon choices for a form region, from the default icon through the read, send and security states
 * to window, page and recurring. The values run from 1 to 12 and no member is 0, so
 * default(OlFormRegionIcon) matches none of the names.
 */
namespace jalsaRen.Core.Office.Interop
{
    /// <summary>
    /// Specifies the icon for a component
    /// </summary>
    public enum OlFormRegionIcon
    {
        olFormRegionIconDefault = 1,
        olFormRegionIconUnread = 2,
        olFormRegionIconRead = 3,
        olFormRegionIconReplied = 4,
        olFormRegionIconForwarded = 5,
        olFormRegionIconUnsent = 6,
        olFormRegionIconSubmitted = 7,
        olFormRegionIconSigned = 8,
        olFormRegionIconEncrypted = 9,
        olFormRegionIconWindow = 10,
        olFormRegionIconPage = 11,
        olFormRegionIconRecurring = 12
    }
}
