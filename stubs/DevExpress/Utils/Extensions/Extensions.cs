// Stand-in for DevExpress Utils.Extensions (not the real library): plain .NET written from what this project calls.
using System.Windows.Forms;

namespace DevExpress.Utils.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>Makes the control's window handle if it has none yet.</summary>
        public static void EnsureCreateHandle(this Control control) { if (!control.IsHandleCreated) { var unused = control.Handle; } }
    }
}
