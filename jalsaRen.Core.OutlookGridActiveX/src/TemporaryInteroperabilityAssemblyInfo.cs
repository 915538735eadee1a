using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.OutlookGridActiveX
{
    [ComImport]
    [Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjSafe
    {
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions);
    }

	[Guid("FF36047D-75C4-446f-960A-25B06D4E889E")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IOutlookGrid : jalsaRen.Core.GUI.Interfaces.IOutlookModuleActions
	{
        void DataBind();
        string Folder {get; set;}
        string ParameterString {get; set;}
	}
}
