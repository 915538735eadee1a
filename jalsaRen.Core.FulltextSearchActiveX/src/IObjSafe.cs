/*
 * Declares the COM IObjectSafety contract. PreserveSig makes the implementing control return its
 * HRESULT values to the host directly rather than having them mapped to exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.FulltextSearchActiveX
{
  [ComImport]
  [Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IObjSafe
  {
    [PreserveSig]
    int GetInterfaceSafetyOptions(ref Guid riid,
                                        out int pdwSupportedOptions,
                                        out int pdwEnabledOptions);

    [PreserveSig]
    int SetInterfaceSafetyOptions(ref Guid riid,
                                        int dwOptionSetMask,
                                        int dwEnabledOptions);
  }
}
