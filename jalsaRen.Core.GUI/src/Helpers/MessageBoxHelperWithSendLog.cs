/*
 * Shows a Yes/No DevExpress message box with the given text, followed by a blank line and a prompt
 * to send the log to support. On Yes it opens an email with the error log, and it returns the
 * user's choice either way.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Resources;


namespace jalsaRen.Core.GUI.Helpers
{
    public static class MessageBoxHelperWithSendLog
    {
        public static DialogResult ShowMessageWithSendLogOption(string text, MessageBoxIcon messageBoxIcon = MessageBoxIcon.Question, IWin32Window parentWindow = null)
        {
            // Null or empty text throws before any dialog appears.
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentException("'text' cannot be null or empty.", nameof(text));
            }

            text = text + Environment.NewLine + Environment.NewLine + StaticCachedResourceStringManager.GetResourceString(typeof(MessageBoxHelperWithSendLog).Assembly, "SendLogToSupportPrompt");

            DialogResult userResult = XtraMessageBox.Show(parentWindow, text, ApplicationSettings.ApplicationName, MessageBoxButtons.YesNo, messageBoxIcon);

            if (userResult == DialogResult.Yes)
            {
                SendLogByEmailHelper.CreateAndDisplayMailWithErrorLog();
            }

            return userResult;
        }
    }
}
