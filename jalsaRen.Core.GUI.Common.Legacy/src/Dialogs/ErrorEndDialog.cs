using System.IO;

namespace jalsaRen.Core.GUI.Common.Dialogs
{
    /// <summary>
    /// Closes a failed installation: tells the installer's error code, when there is one, and
    /// shows the setup log in the details pane.
    /// </summary>
    public class ErrorEndDialog : ErrorDialog
    {
        public ErrorEndDialog(int? errorCode)
        {
            this.Description = errorCode != null
                ? string.Format("The installation ended with error code {0}.", errorCode)
                : "The installation did not end successfully.";

            string logPath = ApplicationSettings.SetupLogPath;
            this.tbErrorDetails.Text = File.Exists(logPath) ? logPath + "\r\n\r\n" + File.ReadAllText(logPath) : string.Empty;
        }
    }
}
