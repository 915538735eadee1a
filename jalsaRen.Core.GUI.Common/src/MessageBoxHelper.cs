using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.GUI.Common.Enums;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Class with static methods for showing message boxes
    /// </summary>
    public static class MessageBoxHelper
    {
        /// <summary>
        /// Delegate for methods showing text (actually for Ask, Inform, and Warn methods)
        /// </summary>
        /// <param name="message">Text to show.</param>
        /// <returns>Dialog result.</returns>
        public delegate DialogResult MessageBoxDelegate(string message);

        /// <summary>
        /// Occurs when the user calls the Ask method.
        /// </summary>
        public static event MessageBoxDelegate Asked;

        /// <summary>
        /// Occurs when the user calls the Inform method.
        /// </summary>
        public static event MessageBoxDelegate Informed;

        /// <summary>
        /// Occurs when the user calls the Warn method.
        /// </summary>
        public static event MessageBoxDelegate Warned;

        /// <summary>
        /// Displays an information message box.
        /// </summary>
        public static DialogResult Inform(string text, MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK)
        {
            // A subscribed handler replaces the dialog entirely and its result is returned
            // unchanged; the buttons argument is then ignored, so a handler may return a result
            // those buttons could not produce.
            if (Informed != null)
            {
                return Informed(text);
            }

            // Only logs the message with the thread ID and a stack trace; it does not block or
            // marshal calls made off the UI thread.
            CheckGuiThread(text);
            return XtraMessageBox.Show(text, ApplicationSettings.ApplicationName, messageBoxButtons, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Displays an information message box, with the specified owner.
        /// </summary>
        public static DialogResult Inform(IWin32Window window, string text, MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK)
        {
            if (Informed != null)
            {
                return Informed(text);
            }

            CheckGuiThread(text);
            return XtraMessageBox.Show(window, text, ApplicationSettings.ApplicationName, messageBoxButtons, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Displays a warning message box.
        /// </summary>
        public static DialogResult Warn(string text)
        {
            if (Warned != null)
            {
                return Warned(text);
            }

            CheckGuiThread(text);
            return XtraMessageBox.Show(text, ApplicationSettings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Displays a warning message box, with the specified owner.
        /// </summary>
        public static DialogResult Warn(IWin32Window window, string text)
        {
            if (Warned != null)
            {
                return Warned(text);
            }

            CheckGuiThread(text);
            return XtraMessageBox.Show(window, text, ApplicationSettings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Displays an error message.
        /// </summary>
        public static DialogResult Error(string text)
        {
            // The error flag is set before anything else and even when the dialog throws; Error
            // has no event, so tests cannot suppress it.
            ApplicationSettings.SetLastErrorEncountered();
            CheckGuiThread(text);
            return XtraMessageBox.Show(text, ApplicationSettings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Displays an error message, with the specified owner.
        /// </summary>
        public static DialogResult Error(IWin32Window window, string text)
        {
            ApplicationSettings.SetLastErrorEncountered();
            CheckGuiThread(text);
            return XtraMessageBox.Show(window, text, ApplicationSettings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Displays an question message box with Yes and No buttons.
        /// </summary>
        public static DialogResult Ask(string text, MessageBoxIcon icon = MessageBoxIcon.Question, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // The same Asked event serves Ask, AskYesNoCancel and ShowDeleteDialog, so a handler
            // cannot tell them apart and must return a result valid for each of them.
            if (Asked != null)
            {
                return Asked(text);
            }

            CheckGuiThread(text);
            return XtraMessageBox.Show(text, ApplicationSettings.ApplicationName, MessageBoxButtons.YesNo, icon, defaultButton);
        }

        /// <summary>
        /// Displays an question message box with Yes and No buttons, with the specified owner .
        /// </summary>
        public static DialogResult Ask(IWin32Window window, string text, MessageBoxIcon icon = MessageBoxIcon.Question, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            if (Asked != null)
            {
                return Asked(text);
            }

            CheckGuiThread(text);
            return XtraMessageBox.Show(window, text, ApplicationSettings.ApplicationName, MessageBoxButtons.YesNo, icon, defaultButton);
        }

        /// <summary>
        /// Displays an question message box with Yes, No, and Cancel buttons.
        /// </summary>
        public static DialogResult AskYesNoCancel(string text)
        {
            if (Asked != null)
            {
                return Asked(text);
            }

            CheckGuiThread(text);
            return XtraMessageBox.Show(text, ApplicationSettings.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Displays an question message box with Yes, No, and Cancel buttons, with the specified owner.
        /// </summary>
        public static DialogResult AskYesNoCancel(IWin32Window window, string text)
        {
            if (Asked != null)
            {
                return Asked(text);
            }

            CheckGuiThread(text);
            return XtraMessageBox.Show(window, text, ApplicationSettings.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Displays a message box with specified buttons and icon.
        /// </summary>
        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Show raises no event, so it always displays a real dialog even when handlers are
            // subscribed.
            CheckGuiThread(text);
            return XtraMessageBox.Show(text, ApplicationSettings.ApplicationName, buttons, icon);
        }

        /// <summary>
        /// Displays a message box with specified buttons and icon.
        /// </summary>
        public static DialogResult Show(IWin32Window form, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            CheckGuiThread(text);
            return XtraMessageBox.Show(form, text, ApplicationSettings.ApplicationName, buttons, icon);
        }

        /// <summary>
        /// Shows the delete dialog.
        /// </summary>
        /// <param name="itemStore">Item store instance.</param>
        /// <param name="message">Message to display.</param>
        /// <param name="itemIdentificator">Item identificator.</param>
        /// <param name="form">Owner window.</param>
        /// <returns>Message box confirmation.</returns>
        public static DialogResult ShowDeleteDialog(ILocalItemStore itemStore, string message, ItemIdentificator itemIdentificator, IWin32Window form)
        {
            // Wraps the single item in a one-element array so both overloads share the same folder
            // rule.
            return ShowDeleteDialog(itemStore, message, new[] { itemIdentificator }, form);
        }

        /// <summary>
        /// Shows the delete dialog with enumerable of items.
        /// </summary>
        public static DialogResult ShowDeleteDialog(ILocalItemStore itemStore, string message, IEnumerable<ItemIdentificator> itemIdentificators, IWin32Window form)
        {
            // With a handler subscribed, the folder check and the confirmation dialog are both
            // skipped.
            if (Asked != null)
            {
                return Asked(message);
            }

            CheckGuiThread(message);

            // The custom dialog is used only when every item's folder is in the list; one item
            // from any other folder, or a null folder name, falls back to a plain Yes/No with No
            // as default. An empty sequence passes this check and reaches the custom dialog with
            // no items.
            if (itemIdentificators.Select(x => x.FolderName).Distinct().Any(x => !_confirmationNeededOnDeleteFolderNames.Contains(x)))
            {
                return Ask(form, message, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            }

            // The dialog is disposed after ShowDialog returns, so the result must be read from the
            // return value, not from the dialog afterwards.
            using (DeleteConfirmationDialog dialog = new DeleteConfirmationDialog(itemStore, itemIdentificators, message))
            {
                return dialog.ShowDialog(form);
            }
        }

        #region Private methods

        /// <summary>
        /// Logs all new instances of message boxes displayed in application along with thread ID.
        /// </summary>
        /// <param name="message">MessageBox message.</param>
        private static void CheckGuiThread(string message)
        {
            Logger.LogDebug(Logger.AppendStackTraceToMessage($"New MessageBox '{message}' displayed in thread with ID '{Thread.CurrentThread.ManagedThreadId}'", true));
        }

        /// <summary>
        /// Folder names whose items are deleted through the delete confirmation dialog.
        /// Items from any other folder are confirmed by a simple Yes/No question.
        /// </summary>
        private static string[] _confirmationNeededOnDeleteFolderNames = new[]
        {
            "Companies",
            "Contacts",
            "Leads",
            "Projects",
            "Marketing"
        };

        #endregion
    }
}
