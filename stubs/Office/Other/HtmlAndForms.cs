// Stand-in for the mshtml and Vbe forms interop assemblies (not the real libraries): the interfaces this
// project calls, written from its callers. There is no browser or forms host here; hosts that have one
// implement these interfaces.
using System.Runtime.InteropServices;

namespace mshtml
{
    [ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHTMLDocument2
    {
        string url { get; set; }
        string readyState { get; }
    }
}

namespace Microsoft.Vbe.Interop.Forms
{
    public interface Controls
    {
        int Count { get; }
        object Item(object varg);
    }

    public interface UserForm
    {
        Controls Controls { get; }
    }

    public interface IControl
    {
        string Name { get; set; }
        float Height { get; set; }
        int _GethWnd();
    }
}
