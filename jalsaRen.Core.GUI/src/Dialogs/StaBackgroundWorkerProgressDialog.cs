/*
 * Runs the base progress dialog's work on an StaBackgroudWorker built around this dialog, and uses
 * that same worker object as the progress reporter. The worker must be created and stored before
 * the reporter is requested.
 */
using System;
using System.Windows.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Threading;

namespace jalsaRen.Core.GUI.Dialogs
{
	public class StaBackgroundWorkerProgressDialog : BackgroundWorkerProgressDialog
	{
		public StaBackgroundWorkerProgressDialog(IWin32Window parentWindow, ProgressDoWorkAction doWork, Action<System.ComponentModel.RunWorkerCompletedEventArgs> workCompleted = null)
		: base(parentWindow, doWork, workCompleted)
		{
			
		}

		protected override IBackgroundWorker CreateBackgroundWorker()
		{
			StaBackgroudWorker worker = new StaBackgroudWorker(this);
			return worker;
		}

		protected override IProgressReporter CreateProgressReporter()
		{
			// This also throws when the worker is still null, so the reporter depends on
			// CreateBackgroundWorker having run first.
			if (!(worker is StaBackgroudWorker))
			{
				throw new InvalidOperationException("StaBackgroudWorker expected");
			}

			return worker as StaBackgroudWorker;
		}
	}
}
