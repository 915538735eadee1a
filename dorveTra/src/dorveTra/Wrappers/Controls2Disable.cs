/*
 * Holds three separate public lists of native window handles (IntPtr), each starting empty; the
 * class has no logic, so whatever fills or reads the lists gives them meaning.
 */
namespace dorveTra.Wrappers
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Controls2Disable
    {
        public List<IntPtr> list2SetDisableStyle = new List<IntPtr>();

        public List<IntPtr> list2SendDisabledStyle = new List<IntPtr>();

        public List<IntPtr> list2Disable = new List<IntPtr>();

        public Controls2Disable()
        {
        }
    }
}
