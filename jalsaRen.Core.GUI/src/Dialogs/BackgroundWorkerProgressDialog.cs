using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Threading;

namespace jalsaRen.Core.GUI.Dialogs
{
	/// <summary>
	/// Runs an action on a background worker while a modal progress window is shown over the parent
	/// window; the window closes when the action ends, and the completion callback runs after that.
	/// </summary>
	public class BackgroundWorkerProgressDialog : jalsaRenDialog
	{
		public delegate void ProgressDoWorkAction(IProgressReporter reporter);

		private readonly IWin32Window parentWindow;
		private readonly ProgressDoWorkAction doWork;
		private readonly Action<RunWorkerCompletedEventArgs> workCompleted;

		private readonly Label lblProgressText;
		private readonly System.Windows.Forms.ProgressBar progressBar;
		private readonly Button btnCancel;

		private RunWorkerCompletedEventArgs completedEventArgs;

		protected IBackgroundWorker worker;

		public BackgroundWorkerProgressDialog(IWin32Window parentWindow, ProgressDoWorkAction doWork, Action<RunWorkerCompletedEventArgs> workCompleted = null)
		{
			this.parentWindow = parentWindow;
			this.doWork = doWork ?? throw new ArgumentNullException(nameof(doWork));
			this.workCompleted = workCompleted;

			lblProgressText = new Label { Dock = DockStyle.Top, Height = 36, TextAlign = ContentAlignment.MiddleLeft };
			progressBar = new System.Windows.Forms.ProgressBar { Dock = DockStyle.Top, Height = 20, Minimum = 0, Maximum = 100 };
			btnCancel = new Button { Dock = DockStyle.Bottom, Height = 26, Visible = false };
			btnCancel.Click += (sender, e) => Cancel();

			SuspendLayout();
			ClientSize = new Size(360, 96);
			Padding = new Padding(10);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = parentWindow == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
			ControlBox = false;
			ShowInTaskbar = false;
			Controls.Add(btnCancel);
			Controls.Add(progressBar);
			Controls.Add(lblProgressText);
			ResumeLayout(false);
		}

		public string ProgressText
		{
			get { return lblProgressText.Text; }
			set { lblProgressText.Text = value; }
		}

		/// <summary>
		/// Shows the cancel button; cancelling aborts the running action.
		/// </summary>
		public bool SupportsCancellation { get; set; }

		/// <summary>
		/// Without progress reports the bar runs as a marquee.
		/// </summary>
		public bool ReportsProgress { get; set; }

		/// <summary>
		/// When set, an exception of the action is thrown again from Run after the window closed.
		/// </summary>
		public bool RaiseExceptionOnCallingThread { get; set; }

		/// <summary>
		/// Shows the window, runs the action and returns when it has finished: true when the action
		/// ran to its end, false when it was cancelled or failed.
		/// </summary>
		public bool Run()
		{
			worker = CreateBackgroundWorker();
			worker.WorkerReportsProgress = ReportsProgress;
			worker.WorkerSupportsCancellation = SupportsCancellation;
			IProgressReporter reporter = CreateProgressReporter();

			worker.DoWork += (sender, e) => doWork(reporter);
			worker.ProgressChanged += OnWorkerProgressChanged;
			worker.RunWorkerCompleted += (sender, e) =>
			{
				completedEventArgs = e;
				if (IsHandleCreated && !IsDisposed)
				{
					Close();
				}
			};

			btnCancel.Text = GetSystemResourceString("Cancel");
			btnCancel.Visible = SupportsCancellation;
			progressBar.Style = ReportsProgress ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;

			ShowDialog(parentWindow);

			workCompleted?.Invoke(completedEventArgs);

			if (completedEventArgs?.Error != null)
			{
				if (RaiseExceptionOnCallingThread)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(completedEventArgs.Error).Throw();
				}
				Logger.LogError("Background action of the progress dialog failed", completedEventArgs.Error);
			}

			return completedEventArgs != null && !completedEventArgs.Cancelled && completedEventArgs.Error == null;
		}

		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);
			// Started once the window is up, so the completion can always close it.
			worker.RunWorkerAsync();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The window stays open while the action runs; only its completion closes it.
			if (completedEventArgs == null && worker != null && worker.IsBusy)
			{
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}

		protected virtual IBackgroundWorker CreateBackgroundWorker()
		{
			return new PlainBackgroundWorker();
		}

		protected virtual IProgressReporter CreateProgressReporter()
		{
			return new WorkerProgressReporter(this);
		}

		private void Cancel()
		{
			btnCancel.Enabled = false;
			worker.Abort();
		}

		private void OnWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
			if (e.UserState is string text)
			{
				ProgressText = text;
			}
		}

		/// <summary>
		/// Passes the action's progress to the worker and its questions and messages to the window's thread.
		/// </summary>
		private class WorkerProgressReporter : IProgressReporter
		{
			private readonly BackgroundWorkerProgressDialog dialog;

			public WorkerProgressReporter(BackgroundWorkerProgressDialog dialog)
			{
				this.dialog = dialog;
			}

			public void ReportProgress(int percent, string text = null)
			{
				if (dialog.worker.WorkerReportsProgress)
				{
					dialog.worker.ReportProgress(percent, text);
				}
			}

			public bool Ask(string message)
			{
				return (bool)dialog.Invoke(new Func<bool>(() =>
					XtraMessageBox.Show(dialog, message, dialog.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes));
			}

			public void Inform(string message)
			{
				dialog.Invoke(new Action(() => XtraMessageBox.Show(dialog, message, dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Information)));
			}

			public void Error(string message)
			{
				dialog.Invoke(new Action(() => XtraMessageBox.Show(dialog, message, dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Error)));
			}
		}
	}
}
