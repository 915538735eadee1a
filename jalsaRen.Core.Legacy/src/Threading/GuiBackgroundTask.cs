/*
 * Runs a function away from the Windows Forms thread and passes the finished Task<T> to a second
 * function on that thread, skipping it when the run was cancelled. RunTaskInBackground installs a
 * WindowsFormsSynchronizationContext if needed, because the continuation's scheduler is taken from
 * the current context and so posts back to the UI thread. When an item store was given, it
 * receives the cancellation token before the work, and afterwards its connection is closed and the
 * token unregistered. Only one run at a time is allowed, Cancel signals the current token, and
 * Dispose cancels and releases it.
 */
using jalsaRen.Core.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace jalsaRen.Core.Threading
{
	public class GuiBackgroundTask<T> : DisposableObject
	{
		private Task backgroundTask;
		private CancellationTokenSource cancellationTokenSource;
		private readonly ILocalItemStore itemStore;

		public GuiBackgroundTask()
		{
		}

		public GuiBackgroundTask(ILocalItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			this.itemStore = itemStore;
		}

		public DateTime StartTime { get; private set; }

		public void RunTaskInBackground(Func<T> backgroundAction, Action<Task<T>> foregroundAction)
		{
			if (IsRunning())
			{
				throw new InvalidOperationException("Previous background task is still running");
			}

			if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
			{
				SynchronizationContext.SetSynchronizationContext(
					new WindowsFormsSynchronizationContext());
			}

			cancellationTokenSource = new CancellationTokenSource();
			var tokenSource = cancellationTokenSource;

			backgroundTask = Task.Factory.StartNew(
				() =>
				{
					StartTime = DateTime.Now;

					ApplicationSettings.SetCurrentUICulture();

					try
					{
						itemStore?.RegisterCancellationToken(cancellationTokenSource.Token);

						cancellationTokenSource.Token.ThrowIfCancellationRequested();
						return backgroundAction();
					}
					finally
					{
						itemStore?.CloseActiveConnection();
						itemStore?.UnregisterCancellationToken();
					}
				}).ContinueWith(
					(x) =>
					{
						// Read before DisposeToken, which itself calls Cancel and would otherwise
						// make every finished run look cancelled.
						bool cancelled = tokenSource.IsCancellationRequested;
						DisposeToken();

						if (!cancelled)
						{
							foregroundAction(x);
						}
					}, CancellationToken.None, TaskContinuationOptions.NotOnCanceled, TaskScheduler.FromCurrentSynchronizationContext());
		}

		private void DisposeToken()
		{
			if (cancellationTokenSource != null)
			{
				cancellationTokenSource.Cancel();
				cancellationTokenSource.Dispose();
				cancellationTokenSource = null;
			}
		}

		public bool IsRunning()
		{
			if (backgroundTask == null)
			{
				return false;
			}

			// backgroundTask holds the continuation, so a run counts as running until
			// foregroundAction has returned.
			return
				backgroundTask.Status == TaskStatus.Running ||
				backgroundTask.Status == TaskStatus.WaitingToRun ||
				backgroundTask.Status == TaskStatus.WaitingForActivation;
		}

		public void Wait()
		{
			if (backgroundTask == null)
			{
				return;
			}

			backgroundTask.Wait();
		}

		public void Cancel()
		{
			cancellationTokenSource?.Cancel();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisposeToken();
			}

			base.Dispose(disposing);
		}
	}
}
