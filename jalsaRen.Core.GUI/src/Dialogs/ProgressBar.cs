/*
 * Wraps a ProgressDialog for reporting a download as a percentage. ProgressDialogInit must run
 * before ProgressDialogShow, and ProgressDialogDestroy closes and drops the dialog. UpdateProgress
 * converts current and total values to a percentage and returns false once the user aborts.
 */
namespace jalsaRen.Core.GUI.Dialogs
{
    using GUI.Interfaces;
    using System;
    using System.Threading;
    using System.Windows.Forms;

    public class ProgressBar : IProgressBarInterface, IDisposable
    {
        /// <summary>
        /// Managed thread id of the first UpdateProgress caller; later calls from any other thread
        /// return true without touching the dialog.
        /// </summary>
        private int? progressThread;

        private ProgressDialog progressDialog;

        /// <summary>
        /// Lomakkeen paikka esitettäessä.
        /// </summary>
        public FormStartPosition StartPosition { get; set; }

        /// <summary>Näyttää lomakkeen.</summary>
        public void ProgressDialogShow()
        {
            // Requires ProgressDialogInit first; before that the dialog field is null.
            this.progressDialog.Show();
        }

        /// <summary>
        /// Luo uuden progressDialogin.
        /// </summary>
        public void ProgressDialogInit()
        {
            // Owner is null and ItemsCount is 100, which matches the percentage scale
            // UpdateProgress sends.
            this.progressDialog = new ProgressDialog()
                                      {
                                          Owner = null,
                                          StartPosition = this.StartPosition,
                                          ProgressText = ResourceManager.GetResourceString("FILE_DOWNLOAD"),
                                          ItemsCount = 100
                                      };
        }

        /// <summary>
        /// Tuhoaa progressDialogin lomakkeen.
        /// </summary>
        public void ProgressDialogDestroy()
        {
            if (this.progressDialog != null)
            {
                this.progressDialog.Close();
                this.progressDialog = null;
            }
        }

        /// <summary>Päivittää progressbaria.</summary>
        /// <param name="currentProgress">Nykyinen arvo.</param>
        /// <param name="totalProgress">Progressin maksimiarvo.</param>
        /// <param name="itemName">Edistyneen kohteen nimi.</param>
        /// <returns>Voidaan jatkaa = True; Voidaan keskeyttää = False.</returns>
        public bool UpdateProgress(long currentProgress, long totalProgress, string itemName)
        {
            if (!this.progressThread.HasValue)
            {
                this.progressThread = Thread.CurrentThread.ManagedThreadId;
            }
            else if (this.progressThread != Thread.CurrentThread.ManagedThreadId)
            {
                return true;
            }

            if (this.progressDialog == null)
            {
                return true;
            }

            // Zero or negative totals return true without an update, which avoids dividing by
            // zero.
            if (totalProgress <= 0)
            {
                return true;
            }

            // Example: 37 of 200 gives 3700 / 200 = 18.5, and Math.Round's default to-even
            // rounding yields 18.
            this.progressDialog.UpdateProgress((int)Math.Round(((double)currentProgress * 100) / totalProgress), itemName, false);

            // False tells the caller the user aborted the dialog.
            return !this.progressDialog.Aborted;
        }

        public void Dispose()
        {
            // Disposes the dialog but leaves the field set.
            if (this.progressDialog != null)
            {
                this.progressDialog.Dispose();
            }
        }
    }
}
