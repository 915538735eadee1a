/*
 * Lists connect modes, exposed to COM under a fixed GUID, numbered by declaration order from 0
 * (AfterStartup) to 5 (UISetup).
 */
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Office.Interop.Extensibility
{
    [Guid("289E9AF1-4973-11D1-AE81-00A0C90F26F4")]
    [ComVisible(true)]
    public enum ext_ConnectMode
    {
        ext_cm_AfterStartup,
        ext_cm_Startup,
        ext_cm_External,
        ext_cm_CommandLine,
        ext_cm_Solution,
        ext_cm_UISetup
    }
}
