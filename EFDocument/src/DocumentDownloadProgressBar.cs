/*
 * Wraps a ProgressBar dialog and forwards each progress call to it only when the flag passed to
 * the constructor is true. When the flag is false, every call does nothing and UpdateProgress
 * reports true, so callers can use one IProgressBarInterface whether or not a dialog should
 * appear.
 */
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Interfaces;

namespace EFDocument
{
    internal class DocumentDownloadProgressBar : IProgressBarInterface
    {
        public bool ShowProgress { get; private set; }

        /// <summary>
        /// Created even when progress is hidden, but it is then never initialized, shown or
        /// updated.
        /// </summary>
        private readonly ProgressBar _progressBar = new ProgressBar();
        public DocumentDownloadProgressBar(bool showProgress)
        {
            ShowProgress = showProgress;
        }

        public bool UpdateProgress(long currentProgress, long totalProgress, string progressText)
        {
            // When progress is hidden this returns true without touching the dialog; otherwise it
            // returns the dialog's own result.
            return !ShowProgress || _progressBar.UpdateProgress(currentProgress, totalProgress, progressText);
        }

        public void ProgressDialogDestroy()
        {
            if (ShowProgress)
            {
                _progressBar.ProgressDialogDestroy();
            }
        }

        public void ProgressDialogInit()
        {
            if (ShowProgress)
            {
                _progressBar.ProgressDialogInit();
            }
        }

        public void ProgressDialogShow()
        {
            if (ShowProgress)
            {
                _progressBar.ProgressDialogShow();
            }
        }
    }
}
