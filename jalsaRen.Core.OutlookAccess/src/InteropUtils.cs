using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Class InteropUtils contains useful routines for working with COM interop.
    /// </summary>
    public static class InteropUtils
    {
        /// <summary>
        /// Releases a COM object by calling Marshal.ReleaseComObject.
        /// </summary>
        /// <param name="com">The COM object to be released. May be null.</param>
        public static void ReleaseComObject(object com)
        {
            // Null is allowed and ignored, and so are plain .NET objects (such as an in-memory
            // Outlook), which hold no COM reference. Releasing until the count reaches zero drops every
            // reference held by this wrapper, so no other holder can use it afterward.
            if (com == null || !Marshal.IsComObject(com))
            {
                return;
            }

            // This loop ensures the COM reference count is completely exhausted
            while (Marshal.ReleaseComObject(com) > 0) { }
            com = null;
        }
    }
}
