/*
 * Runs caller-supplied work on a background worker while a modal dialog shows a caption, a
 * progress text and a progress bar. The constructor wraps the work so that it receives a
 * ProgressReporter over the worker. It also hooks completion to report an error or call the
 * completion action, then close the form. Run sizes the form, starts the worker and blocks in
 * ShowDialog until that close, while progress reports update the text and the bar. Closing is
 * refused while work runs unless cancellation is enabled; then closing, like the Abort button,
 * aborts the worker.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Threading;
using System.Drawing;
using System.ComponentModel;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    ///<summary>Dialog with a progress bar.</summary>
    public partial class ProgressDialog: XtraForm
    {
        #region Constructor

        /// <summary>
        /// Clears the designer placeholder texts "Caption" and "ProgressText" so that only values
        /// set by callers show.
        /// </summary>
        private ProgressDialog()
        {
            InitializeComponent();
            lblCaption.Text = lblProgressText.Text = string.Empty;
        }

        public ProgressDialog(IWin32Window parentWindow, ProgressDoWorkAction doWork,
            Action workCompleted) : this()
        {
            this.parentWindow = parentWindow;

            worker = new PlainBackgroundWorker
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = false
                };

            // NOTE: When the dialog is closed explicitly we need to detach from worker to prevent exceptions
            workHandler = (workerSender, workerArgs) => OnDoWork(doWork);
            workCompletedHandler = (workerSender, workerArgs) =>
                                       {
                                           // On error the message is shown and the completion
                                           // action is skipped; either way, Close ends the
                                           // ShowDialog call in Run.
                                           if (workerArgs.Error != null)
                                               MessageBoxHelper.ShowError(workerArgs.Error.Message);
                                           else if (workCompleted != null)
                                               workCompleted();
                                           Close();
                                       };
            worker.DoWork += workHandler;
            worker.RunWorkerCompleted += workCompletedHandler;
        }

        #endregion

        #region Properties

        [Category("Display Options")]
        [Description("Progress panel caption.")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Caption { get { return lblCaption.Text; } set { lblCaption.Text = value; } }

        [Category("Display Options")]
        [Description("Progress panel description.")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Description { get { return lblProgressText.Text; } set { lblProgressText.Text = value; } }

        /// <summary>
        /// Set this before Run, which reads it once to size the form and to show or hide the Abort
        /// button.
        /// </summary>
        public bool SupportsCancellation { get { return worker.WorkerSupportsCancellation; } set { worker.WorkerSupportsCancellation = value; } }

        #endregion

        public bool Run()
        {
            // A second call while work is still running returns false without showing anything.
            if (worker.IsBusy)
                return false;
            // The height ends just below the bar, plus room for the button when abort is allowed.
            // With the designer layout, Padding.Bottom 10 + Top 64 + Height 18 gives 92 without
            // the button, or 92 plus the 23-pixel button and its margins with it.
            int clientHeight = Padding.Bottom + ProgressBar.Top + ProgressBar.Height +
                               (worker.WorkerSupportsCancellation
                                    ? (btnAbort.Height + btnAbort.Margin.Top + btnAbort.Margin.Bottom)
                                    : 0);
            ClientSize = new Size(ClientSize.Width, clientHeight);
            btnAbort.Visible = worker.WorkerSupportsCancellation;
            worker.ProgressChanged += worker_ProgressChanged;
            worker.RunWorkerAsync(null);
            ShowDialog(parentWindow);
            // ShowDialog returns only after the form closes, so here the worker has finished or
            // been aborted; the result is false only if it was aborted.
            return !worker.IsAborted;
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            worker.Abort();
        }
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblProgressText.Text = Convert.ToString(e.UserState);
            ProgressBar.EditValue = e.ProgressPercentage;
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // Blocks the close box, and any other attempt to close, while work that cannot be
            // cancelled is still running.
            if (worker.IsBusy && !worker.WorkerSupportsCancellation)
            {
                e.Cancel = true;
                return;
            }
            if (worker.IsBusy && !worker.CancellationPending)
                worker.Abort();
            base.OnClosing(e);
        }
        protected void OnDoWork(ProgressDoWorkAction doWork)
        {
            doWork(new ProgressReporter(worker));
        }
        private void ResponsesImportProgressDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            worker.DoWork -= workHandler;
            worker.RunWorkerCompleted -= workCompletedHandler;
        }

        #region Private members

        protected readonly IBackgroundWorker worker;
        private readonly IWin32Window parentWindow;
        private readonly DoWorkEventHandler workHandler;
        private readonly RunWorkerCompletedEventHandler workCompletedHandler;

        #endregion

        public delegate void ProgressDoWorkAction(IProgressReporter reporter);
    }
}
