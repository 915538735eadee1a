/*
 * Wraps a non-zero raw window handle as an IWin32Window. A null lifetime service means a remoted
 * instance never has its lease expire.
 */
using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common
{
    public class WindowWrapper : MarshalByRefObject, IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                throw new ArgumentException("Invalid value IntPtr.Zero", "handle");

            Handle = handle;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public IntPtr Handle { get; private set; }
    }
}
