using System;

using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Threading
{
    public partial class ProgressReporter : IProgressReporter
    {
        /// <summary>
        /// Progress is sent only through this worker, and it must not be null.
        /// </summary>
        private readonly IBackgroundWorker worker;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="worker">The background worker that is generating progress</param>
        public ProgressReporter(IBackgroundWorker worker)
        {
            if (worker == null)
            {
                throw new ArgumentNullException("worker");
            }
            this.worker = worker;
        }

        /// <summary>
        /// Report progress on percent and explanatory text
        /// </summary>
        /// <param name="percent">The progress %.</param>
        /// <param name="text">A string description of the progress</param>
		public void ReportProgress(int percent, string text = null)
		{
			// Progress is dropped once the worker has been aborted, so updates coming after the
			// abort do not show.
			if (worker.IsAborted)
				return;

			worker.ReportProgress(percent, text);
		}
	}
}
