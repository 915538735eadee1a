/*
 * Shows modal message boxes that offer only an OK button and are captioned with
 * ApplicationSettings.ApplicationName. The error, information and warning kinds differ only in
 * their icon. Each kind has one overload without an owner and one that parents the box to a given
 * window.
 */
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common
{
    public static class CommonMessageBoxHelper
    {
        public static DialogResult ShowError(string message)
        {
            return MessageBox.Show(message, ApplicationSettings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Same box as the overload above, but shown with owner as its parent window, so it stays
        /// attached to that window.
        /// </summary>
        public static DialogResult ShowError(IWin32Window owner, string message)
        {
            return MessageBox.Show(owner, message, ApplicationSettings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult Inform(string message)
        {
            return MessageBox.Show(message, ApplicationSettings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Inform(IWin32Window owner, string message)
        {
            return MessageBox.Show(owner, message, ApplicationSettings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Warn(string message)
        {
            return MessageBox.Show(message, ApplicationSettings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult Warn(IWin32Window owner, string message)
        {
            return MessageBox.Show(owner, message, ApplicationSettings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
