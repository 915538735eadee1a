using GuiThreadSetupHelper = jalsaRen.Core.GUI.Common.Helpers.ThreadSetupHelper;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace jalsaRen.Core.Threading
{
	/// <summary>
	/// Extends PlainBackgroundWorker by setting up the new thread and recording the start time
	/// </summary>
	public class BackgroundWorker : PlainBackgroundWorker
	{
		/// <summary>
		/// Prepares the worker thread before running the DoWork handlers.
		/// </summary>
		protected override void OnDoWork(DoWorkEventArgs e)
		{
			var setupHelper = new GuiThreadSetupHelper();
			setupHelper.SetUp(true);

			base.OnDoWork(e);
		}

		/// <summary>
		/// Returns time in which the task was started
		/// </summary>
		public DateTime StartTime { get; private set; }

		/// <summary>
		/// Override so that StartTime field is set
		/// </summary>
		public override void RunWorkerAsync(object argument = null)
		{
			StartTime = DateTime.Now;
			// Installs a Windows Forms context when none is current, so completion and progress
			// events are raised on the UI thread.
			if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
			{
				SynchronizationContext.SetSynchronizationContext(
					new WindowsFormsSynchronizationContext());
			}
			base.RunWorkerAsync(argument);
		}
	}
}
