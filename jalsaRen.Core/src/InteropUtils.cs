using System;
using System.Runtime.InteropServices;

namespace jalsaRen.Core
{
    public static class InteropUtils
    {
        /// <summary>
        /// Based on long so values above int range keep their unsigned value. The int HRESULT
        /// 0x80070057 reads as -2147024809 and must be converted before comparing.
        /// </summary>
        public enum HRESULT : long
        {
            S_FALSE = 0x0001,
            S_OK = 0x0000,
            E_INVALIDARG = 0x80070057,
            E_OUTOFMEMORY = 0x8007000E
        }

        public static void ReleaseComObject(object com)
        {
            // Managed objects (the stand-in Office hosts) hold no COM reference to release.
            if (com == null || !Marshal.IsComObject(com))
                return;

            // Decrements the runtime callable wrapper's reference count by one.
            // FinalReleaseComObject drops it to zero, after which the wrapper cannot be used.
            Marshal.ReleaseComObject(com);
        }

        public static void FinalReleaseComObject(object com)
        {
            if (com == null || !Marshal.IsComObject(com))
                return;

            Marshal.FinalReleaseComObject(com);
        }

        /// <summary>
        /// Checks to see if passed COM object can be cast to the type passed as the first argument.
        /// </summary>
        /// <param name="requestedType"></param>
        /// <param name="comObject"></param>
        /// <returns></returns>
        public static bool IsComObjectOfType(Type requestedType, object comObject)
        {
            IntPtr result = IntPtr.Zero;

            // First, get the interface pointer to the type.
            Guid guid = Marshal.GenerateGuidForType(requestedType);
            // Adds a reference to the IUnknown, which the finally block releases.
            IntPtr ptr = Marshal.GetIUnknownForObject(comObject);

            try
            {
                // Any failing HRESULT, such as the interface not being supported, means the object
                // is not of the type. A successful query adds a reference to result, also released
                // in finally.
                int hresult = Marshal.QueryInterface(ptr, ref guid, out result);
                if (hresult != 0)
                {
                    return false;
                }
                if (result != IntPtr.Zero)
                {
                    return true;
                }

                return false;
            }
            finally
            {
                if (result != IntPtr.Zero)
                {
                    Marshal.Release(result);
                }
                Marshal.Release(ptr);
            }
        }
    }
}
