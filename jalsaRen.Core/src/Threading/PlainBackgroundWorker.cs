/*
 * Extends BackgroundWorker so a running job can be aborted: RunWorkerAsync records the calling
 * thread, OnDoWork records the worker thread, and Abort kills the worker thread and then raises
 * completion itself as cancelled. Once aborted, progress events are swallowed.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading;

using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Threading
{
	/// <summary>
	/// implements behaviour for aborting the background worker operation
	/// to control the progress reporting from individual business modules
	/// </summary>
	public class PlainBackgroundWorker : BackgroundWorker, IBackgroundWorker
	{
		Thread workerThread = null;

		public bool IsAborted { get; private set; } = false;

		Thread callingThread;

		protected override void OnProgressChanged(ProgressChangedEventArgs e)
		{
			if (IsAborted)
				return;

			base.OnProgressChanged(e);
		}

		protected override void OnDoWork(DoWorkEventArgs e)
		{
			workerThread = Thread.CurrentThread;

			ApplicationSettings.SetCurrentUICulture();

			base.OnDoWork(e);
		}
		
		public bool Abort()
		{
			// Returns false before DoWork has started, since no worker thread is known yet.
			if (!IsBusy || workerThread == null)
				return false;

			if (Thread.CurrentThread != callingThread)
				throw new InvalidOperationException("Abort has to be called from the calling thread");

			Exception exception = null;
			try
			{
				workerThread.Abort();
			}
			catch (Exception ex)
			{
				exception = ex;
			}

			// fake the operation complettion to make the event sequence consistent
			var asyncOpCompletedMi = typeof(BackgroundWorker).GetMethod("AsyncOperationCompleted",
				BindingFlags.Instance | BindingFlags.NonPublic);

			// Completion is reported with Cancelled true and any exception from the abort as
			// Error, through the base class's non-public completion method so RunWorkerCompleted
			// still fires.
			object parameters = new RunWorkerCompletedEventArgs(null, exception, true);
			asyncOpCompletedMi.Invoke(this, new[] { parameters });

			IsAborted = true;

			return true;
		}

		public virtual void RunWorkerAsync(object argument = null)
		{
			// Reset for each run so an earlier abort does not silence the new run's progress.
			IsAborted = false;
			workerThread = null;
			callingThread = Thread.CurrentThread;
			if (argument == null)
				base.RunWorkerAsync();
			else
				base.RunWorkerAsync(argument);
		}

		void IBackgroundWorker.ReportProgress(int percentProgress)
		{
			base.ReportProgress(percentProgress);
		}

		public void ReportProgress(int percentProgress, string progressDescription)
		{
			base.ReportProgress(percentProgress, progressDescription);
		}

		public void ReportProgress(string progressDescription)
		{
			// Reports a text-only update with progress 0.
			base.ReportProgress(0, progressDescription);
		}
	}
}
