/*
 * Runs DoWork on a dedicated STA thread and marshals progress, completion and message boxes to the
 * UI thread of parentControl. The thread is the project's own Threading.Thread wrapper, created
 * once in the constructor. A System.Threading thread cannot be restarted, so RunWorkerAsync works
 * once per instance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Threading
{
	public class StaBackgroudWorker : Component, IBackgroundWorker, IStageProgressReporter
	{
		public event DoWorkEventHandler DoWork;
		public event ProgressChangedEventHandler ProgressChanged;
		public event RunWorkerCompletedEventHandler RunWorkerCompleted;

		private delegate void OnProgressChangedDelegate(int percentProgress, object userState);

		private readonly Thread thread;
		private readonly Control parentControl;

		private Exception exception;
		private bool cancelled;

		public StaBackgroudWorker(Control parentControl)
		{
			if (parentControl == null)
			{
				throw new ArgumentNullException("parentControl");
			}

			this.parentControl = parentControl;
			this.thread = new Thread(OnDoWork);
			this.thread.SetApartmentState(System.Threading.ApartmentState.STA);
		}

		public bool Abort()
		{
			if (!thread.IsAlive)
			{
				return false;
			}

			thread.Abort();
			IsAborted = true;
			return true;
		}

		/// <summary>
		/// Control.Invoke blocks the worker until the ProgressChanged handlers finish on the UI
		/// thread.
		/// </summary>
		public void ReportProgress(int percentProgress)
		{
			parentControl.Invoke(new OnProgressChangedDelegate(OnProgressChanged), new object[] { percentProgress, null });
		}

		public void ReportProgress(int percentProgress, string progressDescription = null)
		{
			parentControl.Invoke(new OnProgressChangedDelegate(OnProgressChanged), new object[] { percentProgress, progressDescription });
		}

		public void ReportProgress(string progressDescription)
		{
			parentControl.Invoke(new OnProgressChangedDelegate(OnProgressChanged), new object[] { 0, progressDescription });
		}

		/// <summary>
		/// The stage argument is ignored; text-only reports send 0 percent.
		/// </summary>
		public void ReportProgress(string stage, string text)
		{
			ReportProgress(text);
		}

		public void ReportProgress(string stage, int percent, string text)
		{
			ReportProgress(percent, text);
		}

		private void OnProgressChanged(int percentProgress, object userState)
		{
			ProgressChangedEventArgs e = new ProgressChangedEventArgs(percentProgress, userState);
			ProgressChanged?.Invoke(this, e);
		}

		public void RunWorkerAsync(object argument = null)
		{
			if (argument != null)
			{
				throw new NotImplementedException("StaBackgroundWorker do not accept any argument");
			}

			cancelled = false;
			exception = null;
			thread.Start();
		}

		private void OnDoWork()
		{
			try
			{
				// parentControl needs handle created to invoke work
				while (!parentControl.IsHandleCreated)
				{
					System.Threading.Thread.Sleep(100);
				}
				
				DoWorkEventArgs e = new DoWorkEventArgs(null);
				DoWork?.Invoke(this, e);
			} catch (Exception anyException)
			{
				Logger.LogError("OnDoWork failed", anyException);
				exception = anyException;
				// An abort raised by Abort counts as cancellation. In that case OnWorkerCompleted
				// passes a null error, so handlers see Cancelled without an exception.
				cancelled = anyException.GetBaseException() is System.Threading.ThreadAbortException;
			} finally
			{
				// Without a handle, completion is only logged and RunWorkerCompleted never fires.
				if (!parentControl.IsHandleCreated)
				{
					Logger.LogError("Unable to invoke OnWorkerCompleted, because parentControl does not have handle created!");
				}
				else
				{
					// BeginInvoke queues completion on the UI thread without making the worker
					// thread wait for it.
					parentControl.BeginInvoke(new MethodInvoker(OnWorkerCompleted));
				}
			}
		}

		private void OnWorkerCompleted()
		{
			RunWorkerCompletedEventArgs e = new RunWorkerCompletedEventArgs(null, cancelled ? null : exception, cancelled);
			RunWorkerCompleted?.Invoke(this, e);
		}

		public bool Ask(string message)
		{
			// The dialog's answer reaches the caller through this captured variable.
			bool result = false;

			parentControl.SafeInvoke(new MethodInvoker(() =>
			{
				result = jalsaRen.Core.GUI.Common.MessageBoxHelper.Ask(parentControl, message) == DialogResult.Yes;
			}));

			return result;
		}

		public void Inform(string message)
		{
			parentControl.SafeInvoke(new MethodInvoker(() =>
			{
				jalsaRen.Core.GUI.Common.MessageBoxHelper.Inform(parentControl, message);
			}));
		}

		public void Error(string message)
		{
			parentControl.SafeInvoke(new MethodInvoker(() =>
			{
				jalsaRen.Core.GUI.Common.MessageBoxHelper.Error(parentControl, message);
			}));
		}

		/// <summary>
		/// Always false: the worker offers no cooperative cancellation, only Abort.
		/// </summary>
		public bool CancellationPending
		{
			get { return false; }
		}
		public bool IsAborted { get; private set; }
		public bool IsBusy
		{
			get { return thread.IsAlive; }
		}
		public bool WorkerSupportsCancellation { get; set; }
		public bool WorkerReportsProgress { get; set; }
	}
}
