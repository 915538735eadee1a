/*
 * Wraps DevExpress XtraMessageBox so that every box uses AdministrationPageBase.ApplicationTitle
 * as its caption. The public methods differ only in their buttons and icon, and each one passes
 * its message and optional owner window through to the private Show.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    public static class MessageBoxHelper
    {
        /// <summary>
        /// Shows an informational message with a single OK button and the asterisk icon.
        /// </summary>
        public static DialogResult Show(string message, IWin32Window window = null)
        {
            return Show(window, AdministrationPageBase.ApplicationTitle, message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult ShowWarning(string message, IWin32Window window = null)
        {
            return Show(window, AdministrationPageBase.ApplicationTitle, message, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Shows a Yes/No question whose result callers compare with DialogResult.Yes. Passing
        /// Button2 as defaultButton makes No the answer chosen by Enter.
        /// </summary>
        public static DialogResult Ask(string message, IWin32Window window = null, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, MessageBoxIcon icon = MessageBoxIcon.Question)
        {
            return Show(window, AdministrationPageBase.ApplicationTitle, message, MessageBoxButtons.YesNo, icon, defaultButton);
        }

        public static DialogResult ShowError(string message, IWin32Window window = null)
        {
            return Show(window, AdministrationPageBase.ApplicationTitle, message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        #region private methods

        private static DialogResult Show(IWin32Window parent, string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // XtraMessageBox expects the message before the caption, so title and message swap
            // places here compared with this method's own parameter order.
            return XtraMessageBox.Show(parent, message, title, buttons, icon, defaultButton);
        }

        #endregion
    }
}
