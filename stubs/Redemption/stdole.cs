// Stand-in for stdole.IUnknown (not the real type library): the served stdole package has no IUnknown, and
// the Redemption object builder types the COM objects it creates with it. A plain COM IUnknown interface.
using System.Runtime.InteropServices;

namespace stdole
{
    [ComImport, Guid("00000000-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUnknown
    {
    }
}
