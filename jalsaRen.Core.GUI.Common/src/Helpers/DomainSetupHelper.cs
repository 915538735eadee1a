/*
 * Applies the application's startup settings for Windows Forms and DevExpress: logging, optional
 * event subscriptions, visual styles, DPI awareness, paint and remote-session options, rounded
 * corners on Windows 11, thread setup, the editor localizer and bar mouse filtering. The class
 * derives from MarshalByRefObject, so an instance created in another AppDomain is called through a
 * proxy and its work runs in that domain. With debug logging active, it traces modal window entry
 * and every first-chance exception.
 */
using jalsaRen.Core.GUI.Common.Localizers;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.Utils.Localization;
using DevExpress.XtraBars.MessageFilter;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.Skins;
using DevExpress.LookAndFeel;

namespace jalsaRen.Core.GUI.Common.Helpers
{
    public class DomainSetupHelper : MarshalByRefObject
    {
        /// <summary>
        /// Guards against re-entry from exceptions raised while a first-chance exception is being
        /// logged.
        /// </summary>
        private volatile bool isInsideFirstChanceExceptionHandler;

        public void SetUp(bool subscribeEvents = true, bool setStyle = true)
        {
            // Logging is configured first, so the event handlers subscribed next can write.
            LogConfigurator.Configure();
            if (subscribeEvents)
            {
                SubscribeEvents();
            }

            Application.EnableVisualStyles();

            WindowsFormsSettings.SetPerMonitorDpiAware();

            if (ApplicationSettings.ForceDirectXPaint)
            {
                WindowsFormsSettings.ForceDirectXPaint();
            }
            Win32SubclasserException.Allow = false;
            // Optimised when either the setting asks for it or the process runs in a terminal
            // server session.
            WindowsFormsSettings.OptimizeRemoteConnectionPerformance = ApplicationSettings.OptimizeRemoteConnectionPerformance || SystemInformation.TerminalServerSession
                ? DevExpress.Utils.DefaultBoolean.True
                : DevExpress.Utils.DefaultBoolean.False;

            WindowsFormsSettings.FilterCriteriaDisplayStyle = FilterCriteriaDisplayStyle.Text;

            if (Utility.IsWindows11())
            {
                WindowsFormsSettings.AllowRoundedWindowCorners = DevExpress.Utils.DefaultBoolean.True;
                SetThemedWindowRoundCorners();
            }

            WindowsFormsSettings.FormThickBorder = false;

            // Per-thread setup follows the process-wide settings, and setStyle is passed on to it.
            new ThreadSetupHelper().SetUp(setStyle);

            XtraLocalizer<StringId>.Active = new EWEditResLocalizer();

            BarManagerHook.FilterMouseEvents();
        }

        // Kept apart so that the WPF window type is loaded only where Windows 11 is found (WPF does not exist under Mono).
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SetThemedWindowRoundCorners()
        {
            DevExpress.Xpf.Core.ThemedWindow.RoundCorners = true;
        }

        /// <summary>
        /// Each call adds the handlers again, so calling it twice logs every event twice.
        /// </summary>
        public void SubscribeEvents()
        {              
            Application.EnterThreadModal += Application_EnterThreadModal;
            // The first-chance handler is attached only if debug level is on at this moment;
            // unsubscribing checks the level again.
            if (Logger.IsDebugLevel)
            {
                AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;
            }
        }

        public void UnsubsribeEvents()
        {              
            Application.EnterThreadModal -= Application_EnterThreadModal;
            if (Logger.IsDebugLevel)                
            {
                AppDomain.CurrentDomain.FirstChanceException -= CurrentDomain_FirstChanceException;
            }
        }

        private void Application_EnterThreadModal(object sender, EventArgs e)
        {
            // The message includes the current stack trace and the managed thread id of the thread
            // that shows the modal window.
            Logger.LogDebug(Logger.AppendStackTraceToMessage($"Modal window is going to be displayed in thread with ID '{Thread.CurrentThread.ManagedThreadId}'", true));
        }

        private void CurrentDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
        {
            // The flag is shared by all threads. An exception on any thread while it is set goes
            // unlogged, including one raised by the logging below.
            if (isInsideFirstChanceExceptionHandler)
            {
                return;
            }

            isInsideFirstChanceExceptionHandler = true;

            try
            {
                var message = new StringBuilder();
                message.AppendLine("A first chance exception occured");
                message.AppendLine(e.Exception.ToString());
                message.AppendLine("--- End of inner exception stack trace ---");
                // The current call stack, with file info where available, is appended after the
                // exception's own text.
                message.AppendLine(new StackTrace(fNeedFileInfo: true).ToString());

                Logger.LogTrace(message.ToString());           
            }
            finally
            {
                isInsideFirstChanceExceptionHandler = false;
            }
        }
    }
}
