/*
 * Shared base for the initial synchronizers: it holds the application, the item store and the
 * progress reporter, all of which must be non-null. It turns item counters into progress messages.
 * UpdateProgressText reports a percentage and an "index/count" text under the subclass's title.
 * UpdateRemainingTime estimates the time left from how long each batch of 50 items took. Both
 * report through ReportProgress, which subclasses can redirect.
 */
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using System;

namespace jalsaRen.Core.OutlookStub
{
    public abstract class InitialItemSynchronizatorBase
    {
        private const int UPDATE_REMAINING_TIME_BATCH = 50;

        protected readonly IOutlookApplication application;
        protected readonly IOutlookItemStore itemStore;
        protected readonly IProgressReporter progressReporter;
        /// <summary>
        /// MinValue means no batch start has been recorded yet, and no estimate is shown until one
        /// is.
        /// </summary>
        private DateTime syncBatchStart = DateTime.MinValue;

        protected abstract string ProgressTitleTranslateKey { get; }

        public InitialItemSynchronizatorBase(IOutlookApplication application, IOutlookItemStore itemStore, IProgressReporter progressReporter)
        {
            if (application == null)
                throw new ArgumentNullException("application");

            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            if (progressReporter == null)
                throw new ArgumentNullException("progressReporter");

            this.application = application;
            this.itemStore = itemStore;
            this.progressReporter = progressReporter;
        }

        protected void UpdateProgressText(string progressText, int index, int count)
        {
            string title = $"{index}/{count}";
            // With name N, index 3 and count 10 this gives "<title>: N (3/10)" at 30 percent; with
            // no name it gives "<title>: 3/10".
            progressText = this.GetResourceString(ProgressTitleTranslateKey) + ": " + (string.IsNullOrEmpty(progressText) ? title : (progressText + " (" + title + ")"));

            // Callers must keep count above zero; Start skips synchronization when the total is 0.
            ReportProgress((int)((index / (double)count) * 100), progressText);
        }

        protected void UpdateRemainingTime(int index, int count)
        {
            if (index == 0)
            {
                syncBatchStart = DateTime.Now;
            }

            // The shown callers start indexes at 1, so index 50 only starts the clock and the
            // first estimate appears at index 100.
            if (index % UPDATE_REMAINING_TIME_BATCH == 0)
            {
                if (syncBatchStart != DateTime.MinValue)
                {
                    TimeSpan diff = DateTime.Now - syncBatchStart;
                    // Time per item is the last batch's duration divided by 50, times the items
                    // left. For example, 100 s at index 100 of 1000 gives 2 s × 899 = 1798 s,
                    // shown as 00:29:58.
                    TimeSpan remaining = TimeSpan.FromSeconds((diff.TotalSeconds / UPDATE_REMAINING_TIME_BATCH) * (count - index - 1));
                    string timeText = this.GetResourceString("REMAINING_TIME");
                    ReportProgress((int)(((double)index / count) * 100), string.Format(timeText, string.Format("{0:D2}:{1:D2}:{2:D2}", remaining.Hours, remaining.Minutes, remaining.Seconds)));

                }
                // The clock restarts at every multiple of 50, so each estimate reflects only the
                // latest batch.
                syncBatchStart = DateTime.Now;
            }
        }

        protected virtual void ReportProgress(int percent, string text)
        {
            progressReporter.ReportProgress(percent, text);
        }

    }
}
