namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Allows to communicate with a progress bar shown on a parent element.
    /// </summary>
    public interface IProgressBarInterface
    {
        /// <summary>
        /// Updates the progress in a progress bar.
        /// </summary>
        /// <param name="currentProgress">Current record index to update.</param>
        /// <param name="totalProgress">Number of all records to update.</param>
        /// <param name="progressText">Text to display.</param>
        /// <returns>True if progress was updated, else False.</returns>
        bool UpdateProgress(long currentProgress, long totalProgress, string progressText);

        /// <summary>
        /// Opens the dialog config.
        /// </summary>
        void ProgressDialogShow();

        /// <summary>
        /// Initialization of the dialog for its visualization.
        /// </summary>
        void ProgressDialogInit();

        /// <summary>
        /// Destroys the progress dialog
        /// </summary>
        void ProgressDialogDestroy();
    }
}
