using System.Runtime.InteropServices;

namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// External class which represents class factory. Used to create COM objects.
  /// </summary>
  [ComImport, Guid("00000001-0000-0000-C000-000000000046"),
  InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
  ComVisible(false)]
  public interface IClassFactory
  {
    /// <summary>
    /// Method order must match the COM IClassFactory vtable: CreateInstance before LockServer;
    /// reordering breaks calls.
    /// </summary>
    void CreateInstance
    ([MarshalAs(UnmanagedType.Interface)] object pUnkOuter, ref System.Guid refiid,
       [MarshalAs(UnmanagedType.Interface)] out object ppunk);
    void LockServer(bool fLock);
  }
}
