/*
 * Adds a message-only overload to progress reporters.
 */
using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Extensions
{
    public static class IProgressReporterExtensions
    {
        public static void ReportProgress(this IProgressReporter progressReporter, string progressMessage)
        {
            if (string.IsNullOrEmpty(progressMessage))
            {
                throw new ArgumentNullException("progressMessage");
            }

            // The two-argument overload always receives 0 as its first argument from here.
            progressReporter.ReportProgress(0, progressMessage);
        }
    }
}
