/*
 * Two kinds of item change, removal and creation, hidden from COM.
 */
using System.Runtime.InteropServices;

namespace jalsaRen.Core.OutlookAccess
{
    [ComVisible(false)]
    public enum ItemChangeType
    {
        Removed,
        Created
    }
}
