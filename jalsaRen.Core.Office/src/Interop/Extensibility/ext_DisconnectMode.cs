/*
 * Lists disconnect modes, exposed to COM, numbered by declaration order from 0 (HostShutdown) to 3
 * (SolutionClosed).
 */
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Office.Interop.Extensibility
{
    [Guid("289E9AF2-4973-11D1-AE81-00A0C90F26F4")]
    [ComVisible(true)]
    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown,
        ext_dm_UserClosed,
        ext_dm_UISetupComplete,
        ext_dm_SolutionClosed
    }
}
