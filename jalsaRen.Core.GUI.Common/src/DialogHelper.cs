using DevExpress.XtraEditors;
using WinForms = System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Class for displaying dialogs using default DevExpress Dialog Box host request and for additional operations (e.g. setiing dialog owner)
    /// </summary>
    public static class DialogHelper
    {
        /// <summary>
        /// Occurs when a dialog is being displayed by calling <see cref="ShowDialog"/> methdod
        /// </summary>
        public static event DialogDisplayedDelegate DialogDisplayed;

        /// <summary>
        /// Displays XtraForm using <paramref name="dialog"/>.<see cref="XtraForm.ShowDialog()"/> or <paramref name="dialog"/>.<see cref="XtraForm.ShowDialog(IWin32Window)"/> if <paramref name="parent"/> is not null. Raises <see cref="DialogDisplayed"/> event prior displaying the form if is not <see langword="null"/>.
        /// </summary>
        /// <param name="dialog">Dialog to display</param>
        /// <param name="parent">Dialog owner or null</param>
        /// <returns>Value of DialogResult property</returns>
        public static WinForms.DialogResult ShowDialog(XtraForm dialog, WinForms.IWin32Window parent = null)
        {
            // When any handler is subscribed it replaces the display entirely, so the form is not
            // shown here and parent is ignored.
            if (DialogDisplayed != null)
            {
                // With several handlers subscribed, every one runs and the result of the last one
                // is returned.
                return DialogDisplayed(dialog);
            }
            else if (parent != null)
            {
                // Without a handler, a non-null parent becomes the owner of the modal form.
                return dialog.ShowDialog(parent);
            }
            else
            {
                return dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Handler that displays the dialog instead of the default behavior
        /// </summary>
        /// <param name="dialog">Dialog to display</param>
        /// <returns>Result of the dialog</returns>
        public delegate WinForms.DialogResult DialogDisplayedDelegate(XtraForm dialog);
    }
}
