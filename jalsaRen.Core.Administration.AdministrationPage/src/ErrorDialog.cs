using System.Windows.Forms;
using jalsaRen.Core.GUI.Common.Dialogs;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Dialog zum Darstellen von Fehlern.
    /// </summary>
    public class ErrorDialog : jalsaRen.Core.GUI.Common.Dialogs.ErrorDialog
    {
        /// <summary>
        /// The constructor is private, so instances can only be created from inside this class.
        /// </summary>
        private ErrorDialog() { }
    }
}
