/*
 * Prepares the calling thread: logs its native ID (0 on Unix) and managed ID with a stack trace,
 * sets the UI culture, then the current style unless setupStyle is false.
 */
using System;
using System.Threading;

namespace jalsaRen.Core.GUI.Common.Helpers
{
    public class ThreadSetupHelper
    {
        public void SetUp(bool setupStyle = true)
        {
            Logger.LogDebug(Logger.AppendStackTraceToMessage($"SetUp of a thread with ID = '{(Environment.OSVersion.Platform == PlatformID.Unix ? 0 : APIWrapper.GetCurrentThreadId())}', ManagedId: '{Thread.CurrentThread.ManagedThreadId}'"));
            ApplicationSettings.SetCurrentUICulture();
            if (setupStyle)
                Design.SetCurrentStyle();
        }
    }
}
