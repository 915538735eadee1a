using System;

namespace jalsaRen.Core.Threading
{
    public partial class ProgressReporter
    {
        /// <summary>
        /// A background worker has no one to answer a question.
        /// </summary>
        public bool Ask(string message)
        {
            throw new NotSupportedException("A background worker cannot ask the user: " + message);
        }

        /// <summary>
        /// The message is passed on as the progress description.
        /// </summary>
        public void Inform(string message)
        {
            if (worker.IsAborted)
                return;

            worker.ReportProgress(message);
        }

        /// <summary>
        /// The error is logged and passed on as the progress description.
        /// </summary>
        public void Error(string message)
        {
            Logger.LogError(message);
            Inform(message);
        }
    }
}
