/*
 * Brings the add-in's background services up in a fixed order and tears them down again, all
 * through static state shared by one main form, an icon timer and several worker threads. Start
 * shows the main form, and only when that form turns hidden does StartInitialization begin
 * animating the tray icon on a timer and run Initialize on a separate STA thread. Initialize goes
 * through remoting registration, first-run sign-up or a what's-new dialog, credential cleanup,
 * database checks, creation of the synchronization and queued-jobs threads and the web server,
 * reporting progress to the form as it goes, and calls Close when a step fails. When it succeeds
 * it only raises a flag; the timer tick notices it and calls FinalizeInitialization, which starts
 * synchronization unless that was turned off. Worker threads reach the form mostly through
 * SafeInvoke or BeginInvoke, and StopSynchronization and StopWebserver set shared stop events and
 * wait for their threads.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.Remoting;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Json.ItemDetailHeader;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Office.Controls;
using jalsaRen.Core.Office.Services;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Synchronization;
using jalsaRen.Core.Telephony;
using jalsaRen.Core.Threading;
using Timer = System.Threading.Timer;
using Thread = jalsaRen.Core.Threading.Thread;
using Application = System.Windows.Forms.Application;
using OutlookApplication = jalsaRen.Core.OutlookAccess.Application;

namespace jalsaRen.Core.Office
{
    /// <summary>
    ///     Provides static methods used to launch and stop synchronization thread
    /// </summary>
    /// <exception cref="ApplicationException">When the synchronization server is already running.</exception>
    public static class AgentLoader
    {
        private delegate void InitializationDelegate();

        /// <summary>
        /// Counts ticks within the eight-frame cycle; it holds 0 to 7 between ticks, and a value of
        /// 1 means the frame just shown was AgentLoading1.
        /// </summary>
        private static int _lastDislplayedAnimatedIconNumber = 0;
        private static Thread _threadSynchronization;
        private static Thread _threadQueuedJobsProcessor;
        private static Thread _threadWebserver;
        /// <summary>
        /// Created in StartInitialization to fire at once and then every 100 ms; it is stopped and
        /// disposed only through DisposeInitializationTimer.
        /// </summary>
        private static Timer _iconTimer;
        /// <summary>
        /// Raised by OnInitializationDone at the end of Initialize; the tick reads it to decide
        /// when to stop the animation and finalize.
        /// </summary>
        private static bool _stopIconTimer = false;
        private const int NUMBER_OF_ANIMATED_ICONS = 8; // number of animated icons starting from 1 (AgentLoading1, AgentLoading2, AgentLoading3...
        private static DateTime _animationStartTime;
        /// <summary>
        /// Set under _timerLock once the timer is disposed, so ticks already queued on the thread
        /// pool return without touching the form.
        /// </summary>
        private static bool _timerIsDisposed = false;
        /// <summary>
        /// Guards both the tick and the disposal; Monitor is re-entrant, so the tick can dispose
        /// the timer while it already holds this lock.
        /// </summary>
        private static readonly object _timerLock = new object();
        /// <summary>
        /// Once true, later after-start dialogs are dropped unless a caller forces them; set by the
        /// sign-up path and by the first dialog shown.
        /// </summary>
        private static bool _afterStartDialogNotificationShowed = false;
        /// <summary>
        /// Copied from Start; FinalizeInitialization uses it to choose between starting the
        /// synchronization threads and only marking the connection as connected.
        /// </summary>
        private static bool _autoStartSynchronization = true;
        /// <summary>
        /// MinValue makes the first state change count as more than one second old, so it is shown
        /// at once.
        /// </summary>
        private static DateTime _lastStateChange = DateTime.MinValue;
        /// <summary>
        /// Becomes true only in FinalizeInitialization, after the icon animation has stopped, and
        /// is not reset in this class.
        /// </summary>
        private static bool _initialized;
        /// <summary>
        /// Created in Start and used by nearly every method as the GUI-thread target and as the
        /// lock object in Close, so Start must run before anything else.
        /// </summary>
        private static MainForm _mainForm;

        #region Synchronization threads management

        /// <summary>
        ///     Event for synchronization thread to stop.
        /// </summary>
        private static ManualResetEvent eStopSynchronization;

        /// <summary>
        ///     Event for webserver thread to stop.
        /// </summary>
        private static ManualResetEvent eStopWebserver;

        /// <summary>
        ///     Synchronization thread.
        /// </summary>
        public static SynchronizeThread _threadSynchronizationInstance;

        /// <summary>
        ///     Queued jobs processor instance.
        /// </summary>
        public static QueuedJobsProcessor _queuedJobsProcessor;

        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance is initialized.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is initialized; otherwise, <c>false</c>.
        /// </value>
        public static bool Initialized
        {
            get
            {
                return _initialized;
            }
        }
        #region Public methods

        /// <summary>
        /// Starts the AgentLoader which displays the main form.
        /// </summary>
        /// <param name="autoStartSynchronization">if set to <c>true</c> synchronization of data starts automatically.</param>
        public static void Start(bool autoStartSynchronization = true)
        {
            // Stored before the form exists because it is read much later, on the timer thread, by
            // FinalizeInitialization.
            _autoStartSynchronization = autoStartSynchronization;

            ApplicationSettings.CreateApplicationDataFolders();
            ApplicationSettings.InitializeDefaultRegistryValues();
            ApplicationSettings.MarketingCampaignRunning = false;
            ApplicationSettings.RefreshLastUpdate();

            // On first launch the current version is recorded as already announced, so Initialize
            // does not offer the what's-new dialog for the installed version.
            if (ApplicationSettings.WhatIsNewNotificationDisplayedForVersion == null)
            {
                ApplicationSettings.WhatIsNewNotificationDisplayedForVersion = ApplicationSettings.Version;
            }

            _mainForm = new MainForm();

            // Initialization does not start with the form; it starts when the form turns hidden,
            // and this handler calls StartInitialization on each change to hidden.
            _mainForm.VisibleChanged += (e, i) =>
            {
                if (!_mainForm.Visible)
                {
                    StartInitialization();
                }
            };

            _mainForm.Show();
        }

        /// <summary>
        ///     Start initialization
        /// </summary>
        private static void StartInitialization()
        {
            // Reference point for the minimum three-second animation checked in iconTimer_Tick.
            _animationStartTime = DateTime.Now;

            // Due time 0 and period 100 ms, so the first frame is drawn immediately; the callbacks
            // run on thread-pool threads, not on the GUI thread.
            _iconTimer = new Timer(iconTimer_Tick, null, 0, 100);

            // Initialize in another thread
            Thread.RunInNewStaThread(() =>
            {
                // Any exception escaping Initialize is logged and Close asks the form to close, so
                // a failed start does not leave the application half running.
                try
                {
                    Initialize();
                }
                catch (Exception ex)
                {
                    Logger.LogError("Unable to finish initialization", ex);
                    Close();
                }
            });
        }

        /// <summary>
        ///     Timer tick.
        /// </summary>
        private static void iconTimer_Tick(object parameter)
        {
            // A tick that cannot take the lock at once is skipped, so slow ticks do not queue up
            // behind each other.
            if (!Monitor.TryEnter(_timerLock, 0))
            {
                return;
            }

            try
            {
                // Callbacks queued before disposal can still arrive; this flag turns them into
                // no-ops.
                if (_timerIsDisposed)
                {
                    return;
                }

                // The culture is set on every tick because each tick may run on a different
                // thread-pool thread.
                ApplicationSettings.SetCurrentUICulture();

                // wait at least 3 seconds from the start of animation
                if (_stopIconTimer && _animationStartTime.AddSeconds(3).CompareTo(DateTime.Now) < 0 && _lastDislplayedAnimatedIconNumber == 1)
                {
                    // Finishes only when initialization is done, at least three seconds have
                    // passed since StartInitialization and the frame just shown was AgentLoading1,
                    // so the animation ends on its first frame; wait=true re-enters the lock this
                    // thread already holds.
                    DisposeInitializationTimer(true);
                    FinalizeInitialization();
                    return;
                }

                // Post-increment maps the stored count to frames 1 to 8: a stored 0 gives
                // AgentLoading1 and leaves 1, a stored 7 gives 7 % 8 + 1 = AgentLoading8 and
                // leaves 8, which the next check resets to 0.
                int iconNumber = _lastDislplayedAnimatedIconNumber++ % NUMBER_OF_ANIMATED_ICONS + 1;

                if (_lastDislplayedAnimatedIconNumber == NUMBER_OF_ANIMATED_ICONS)
                {
                    _lastDislplayedAnimatedIconNumber = 0;
                }

                ChangeNotifyIcon(string.Format("AgentLoading{0}", iconNumber));
            }
            catch (Exception ex)
            {
                Logger.LogError("Error during initialization", ex);
            }
            finally
            {
                Monitor.Exit(_timerLock);
            }
        }

        /// <summary>
        ///     Disposes the initialization timer.
        /// </summary>
        private static void DisposeInitializationTimer(bool wait)
        {
            // With wait the caller blocks until any running tick finishes; without it, the caller
            // gives up after one second and leaves the timer alone.
            if (wait)
            {
                Monitor.Enter(_timerLock);
            }
            else if (!Monitor.TryEnter(_timerLock, 1000))
            {
                return;
            }

            try
            {
                // Returns early when already disposed or when Close runs before
                // StartInitialization has created the timer.
                if (_timerIsDisposed || _iconTimer == null)
                {
                    return;
                }

                // Infinite due time and period stop further callbacks before the timer is
                // disposed.
                _iconTimer.Change(-1, -1);
                _iconTimer.Dispose();
                _timerIsDisposed = true;
            }
            finally
            {
                Monitor.Exit(_timerLock);
            }
        }

        /// <summary>
        /// Formats and sets the specified state.
        /// </summary>
        /// <param name="percent">Actual progress percentage.</param>
        /// <param name="messageName">Name of the message.</param>
        private static void ReportProgress(int percent, string messageName)
        {
            // For example, percent 40 and a message resolving to "Starting database" give
            // "Starting database (40%)".
            SetState(string.Format("{0} ({1}%)", GetResourceString(messageName), percent));
        }

        /// <summary>
        ///     Sets notify menu item text
        /// </summary>
        private static void SetState(string text)
        {
            // Calls from worker threads are dropped once the form is closing; otherwise the form's
            // SetState runs through SafeInvoke.
            if (_mainForm.Disposing || _mainForm.IsDisposed)
            {
                return;
            }

            ((ISynchronizeInvoke)_mainForm).SafeInvoke(new MainForm.SetStateDelegate(_mainForm.SetState), text);
        }

        /// <summary>
        ///     Sets notify menu item text
        /// </summary>
        private static void SetConnectionStatus(ConnectionStatusEnum status)
        {
            // Same guard and marshalling as SetState, used for status from the synchronization
            // thread and from FinalizeInitialization.
            if (_mainForm.Disposing || _mainForm.IsDisposed)
            {
                return;
            }

            ((ISynchronizeInvoke)_mainForm).SafeInvoke(new MainForm.SetConnectionStatusDelegate(_mainForm.SetConnectionStatus), status);
        }

        /// <summary>
        /// Sets the notify icon and change notify icon.
        /// </summary>
        /// <param name="iconName">Name of the icon.</param>
        private static void ChangeNotifyIcon(string iconName)
        {
            // Called on every timer tick; the disposed check lets ticks that arrive during
            // shutdown do nothing instead of invoking a disposed form.
            if (_mainForm.Disposing || _mainForm.IsDisposed)
            {
                return;
            }

            ((ISynchronizeInvoke)_mainForm).SafeInvoke(new MainForm.ChangeNotifyIconDelegate(_mainForm.ChangeNotifyIcon), iconName);
        }

        #endregion

        #region Multithreaded Initialize method

        /// <summary>
        ///     Initialize synchronization thread
        /// </summary>
        /// <exception cref="ApplicationException">When the synchronization server is already running.</exception>
        private static void Initialize()
        {
            // The two visual styles report different percentages for the same steps: Modern
            // reports 5, 15, 30, 45 and 60, the other style 10, 20, 40, 60 and 80.
            bool isModernVisualStyle = ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Modern;

            ReportProgress(isModernVisualStyle ? 5 : 10, "MESSAGE_START_REMOTING_SERVER");
            // Remoting is registered first because it hooks the form's command and notification
            // handlers; a false result closes the application.
            if (!InitializeRemotingServer())
            {
                Close();
                return;
            }

            OutlookDefaultDomainProxy.InitializeRemoting();

            ReportProgress(isModernVisualStyle ? 15 : 20, "MessageConfigurationInProgress");
            // Sign-up runs when the welcome screen is requested or the server, user name or unique
            // id is missing; otherwise the what's-new dialog is offered only when the stored
            // version differs and a change log exists between the two versions.
            if (ApplicationSettings.ShowWelcomeScreenDialog || !IsConfigurationComplete())
            {
                if (!FinalizeInstalation())
                {
                    Close();
                    return;
                }

                // Settings are dropped from the static cache because sign-up may have written new
                // values, and the ribbon is refreshed to match them.
                ApplicationSettings.ResetStaticCache(); // Refetch settings after login
                ApplicationSettings.ShowWelcomeScreenDialog = false;
                jalsaRen.Core.OutlookAccess.Library.UpdateMainRibbonButtonsAndMenus(OutlookApplicationManager.Instance);
            }
            else if (ApplicationSettings.WhatIsNewNotificationDisplayedForVersion != ApplicationSettings.Version &&
                     ChangeLogHelper.IsChangeLogAvailable(
                         ApplicationSettings.WhatIsNewNotificationDisplayedForVersion,
                         ApplicationSettings.Version))
            {
                ShowAfterStartNotificationDialog(WelcomeScreenPages.WhatIsNewNotification);
            }

            // Runs after any sign-up and cache reset, so it reads the currently stored server and
            // password.
            CheckStoredCredentials();

            ReportProgress(isModernVisualStyle ? 30 : 40, "MESSAGE_START_DATABASE_SERVER");
            // A database failure ends start-up before any synchronization or web server thread
            // exists.
            if (!StartDatabaseServer())
            {
                Close();
                return;
            }

            ReportProgress(isModernVisualStyle ? 45 : 60, "MESSAGE_START_SYNCHRONIZATION");
            // Old packages are pruned before the synchronization threads are created; those
            // threads are not started here.
            RemoveOldUpdatePackages();
            InitializeSynchronization();

            ReportProgress(isModernVisualStyle ? 60 : 80, "MESSAGE_START_WEB_SERVER");
            StartWebServer();

            // Its heavy work runs on its own thread after a delay, so Initialize does not wait for
            // it.
            PreInitializeComponentsInNewThread(isModernVisualStyle);

            // Only sets a flag; the timer tick performs the actual finalization, so the
            // initialization thread ends here.
            OnInitializationDone();
        }

        /// <summary>
        /// Re-raised from the synchronization instance's event, on whatever thread that instance
        /// raises it.
        /// </summary>
        public static event EventHandler DatabaseStructureCreated;

        public static void RequestDefragmentationOfIndexes()
        {
            // Does nothing before InitializeSynchronizationThread has created the instance.
            if (_threadSynchronizationInstance == null)
            {
                return;
            }

            _threadSynchronizationInstance.RequestDefragmentationOfIndexes();
        }

        /// <summary>
        /// Initializes the telephony and registers handling of incoming calls.
        /// </summary>
        public static void InitializeTelephony()
        {
            // Telephony is set up only when LineManager initializes and a line is open; otherwise
            // no hotkeys or call handler are registered.
            if (!LineManager.Initialize() || !LineManager.IsLineOpen)
            {
                return;
            }

            _mainForm.RegisterTelephonyHotkeys();

            // Every incoming call is cast to IncomingCall and handed to CallManager.
            LineManager.IncomingCall += (sender, phoneCall) =>
            {
                CallManager.ReceivePhoneCall((IncomingCall)phoneCall);
            };

            try
            {
                // The dialog is created and disposed at once; a failure to construct it is only
                // logged and does not remove the handler registered above.
                using (new InboundCallDialog())
                {
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Unable to initialize InboundCallDialog", ex);
            }
        }
        #endregion

        #region ExecuteActionInGuiThread method

        /// <summary>
        ///     Executes the action in the GUI thread.
        /// </summary>
        /// <param name="action">The action.</param>
        public static void ExecuteActionInGuiThread(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // Under NUnit there may be no form, so the action runs synchronously on the calling
            // thread.
            if (Utility.IsInsideNUnit())
            {
                action.DynamicInvoke();
                return;
            }

            if (_mainForm == null)
            {
                // Outside tests, calling before Start has created the form throws, while calling
                // after the form is disposed silently drops the action.
                throw new InvalidOperationException("Main form is not initialized");
            }

            if (_mainForm.Disposing || _mainForm.IsDisposed)
            {
                return;
            }

            // The action is wrapped in a MethodInvoker and handed to SafeInvoke on the form.
            _mainForm.SafeInvoke(new MethodInvoker(() =>
            {
                action.Invoke();
            }));
        }

        #endregion

        #region Synchronization/webserver thread public methods

        /// <summary>
        /// Starts the synchronization thread to initialize synchronization.
        /// </summary>
        public static void StartSynchronizationThread()
        {
            // Requires InitializeSynchronization to have created both threads; a call while the
            // synchronization thread is alive does nothing.
            if (_threadSynchronization.IsAlive)
            {
                return;
            }

            // Menu items are enabled on the GUI thread and the icon switches to the connecting
            // image before either thread starts.
            _mainForm.SafeInvoke(new MethodInvoker(_mainForm.EnableSynchronizationMenuItems));

            ChangeNotifyIcon("AgentConnecting");
            _threadSynchronization.Start();
            _threadQueuedJobsProcessor.Start();
        }

        /// <summary>
        /// Thread initializing synchronization
        /// </summary>
        private static void InitializeSynchronizationThread()
        {
            try
            {
                // Handlers are attached before StartSynchronization so no state, status or
                // notification raised by the instance is missed.
                _threadSynchronizationInstance = new SynchronizeThread(_mainForm);
                if (_threadSynchronizationInstance == null)
                {
                    throw new InvalidOperationException(
                        "Cannot create specified synchronization thread.");
                }
                // The shared stop event lets StopSynchronization end the instance by setting it.
                _threadSynchronizationInstance.StopThreadEvent =
                    eStopSynchronization;
                _threadSynchronizationInstance.StateChanged +=
                    _threadSynchronizationInstance_StateChanged;
                _threadSynchronizationInstance.ConnectionStatusChanged +=
                    _threadSynchronizationInstance_ConnectionStatusChanged;
                _threadSynchronizationInstance.NewNotification +=
                    _threadSynchronizationInstance_NewNotification;
                _threadSynchronizationInstance.NewDialogNotification +=
                    _threadSynchronizationInstance_NewDialogNotification;
                _threadSynchronizationInstance.DatabaseStructureCreated +=
                    (sender, e) =>
                    {
                        DatabaseStructureCreated?.Invoke(sender, e);
                    };

                // The context menu is enabled only once the instance is wired, just before
                // synchronization starts.
                _mainForm.EnableContextMenu();
                _threadSynchronizationInstance.StartSynchronization();
                // The instance is disposed when StartSynchronization returns, on this same thread;
                // the static field still refers to it afterwards.
                _threadSynchronizationInstance.Dispose();
            }
            catch (ThreadAbortException ex)
            {
                // An abort from StopSynchronization lands here and is only logged at debug level;
                // other exceptions are not caught on this thread.
                Logger.LogDebug("Thread is being aborted", ex);
            }
        }

        /// <summary>
        /// Stops the synchronization and terminates the application.
        /// </summary>
        public static void StopSynchronization()
        {
            // Does nothing when the threads were never created or the synchronization thread has
            // already finished.
            if (_threadSynchronization != null && _threadSynchronization.IsAlive)
            {
                Logger.LogDebug("Stopping synchronization");
                eStopSynchronization.Set();
                int i = 0;
                // Polls every 100 ms while pumping GUI messages so invoked calls from the stopping
                // thread can complete; the counter passes 100 on the 102nd pass, so the thread is
                // aborted after roughly ten seconds.
                while (_threadSynchronization.IsAlive)
                {
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                    if (i++ > 100)
                    {
                        Logger.LogDebug("Killing synchronization thread");
                        _threadSynchronization.Abort();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Method that start webserver in thread.
        /// </summary>
        private static void StartWebserverThread()
        {
            try
            {
                // The web server gets the stop event and listens on this thread; a failure to
                // start is logged and ends the thread.
                WebServer server = new WebServer(eStopWebserver);
                server.Listen();
            }
            catch (Exception ex)
            {
                Logger.LogError("Unable to start WebServer", ex);
            }
        }

        /// <summary>
        /// Stops the webserver.
        /// </summary>
        public static void StopWebserver()
        {
            Logger.LogDebug("Stopping web server");
            if (_threadWebserver != null && _threadWebserver.IsAlive)
            {
                eStopWebserver.Set();
                // Unlike StopSynchronization there is no time limit; it keeps pumping messages
                // until the web server thread exits.
                while (_threadWebserver.IsAlive)
                {
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }
            }
        }

        #endregion

        #region Synchronization/webserver thread private methods

        #region On event handlers

        /// <summary>
        /// Raises the state changed event.
        /// </summary>
        /// <param name="stateText">The state text.</param>
        /// <param name="currentItem">Current item.</param>
        /// <param name="totalItems">The total items.</param>
        private static void _threadSynchronizationInstance_StateChanged(string stateText, int currentItem,
                                                                        int totalItems)
        {
            // Throttles the visible text: a report with zero total items is always shown, any
            // other only if more than one second has passed since the last shown one, so reports
            // at 0.4 s and 0.9 s are skipped and one at 1.2 s is shown.
            if (totalItems == 0 || (DateTime.Now - _lastStateChange).TotalSeconds > 1)
            {
                SetState(stateText);
                _lastStateChange = DateTime.Now;
            }

            // The counters are updated on every report, throttled or not, for the web server to
            // read.
            WebServer.SychronizationCurrentItem = currentItem;
            WebServer.SynchronizationTotalItems = totalItems;
        }

        /// <summary>
        /// Handles the ConnectionStatusChangedEvent event of the _threadSynchronizationInstance control.
        /// </summary>
        /// <param name="status">Connection status.</param>
        private static void _threadSynchronizationInstance_ConnectionStatusChanged(ConnectionStatusEnum status)
        {
            SetConnectionStatus(status);
        }

        /// <summary>
        /// Handles the NewNotification event of the _threadSynchronizationInstance control.
        /// </summary>
        /// <param name="notificationText">Notification text.</param>
        /// <param name="flags">The flags.</param>
        /// <param name="onBalloonClickCallBack">Action to call when user click on balloon.</param>
        private static void _threadSynchronizationInstance_NewNotification(string notificationText, NotifyInfoFlags flags, Action onBalloonClickCallBack)
        {
            // Also subscribed to Notificator in InitializeRemotingServer, so it serves both
            // sources and calls the form directly.
            _mainForm.SetBaloonNotification(notificationText, flags, onBalloonClickCallBack);
        }

        /// <summary>
        /// Handles the NewDialogNotification event of the _threadSynchronizationInstance control.
        /// </summary>
        /// <param name="notification"> Welcome screen page to show</param>
        /// <param name="forceNotificationShow"> Determine whether to show notification even if already shown notification exists </param>
        /// <param name="onNotificationAcceptCallBack"> Action to call when after welcome screen is shown and user selects OK </param>
        /// <param name="onNotificationDenyCallBack"> Action to call when after welcome screen is shown and user doesn't select OK </param>
        /// <param name="parameters"> Display welcome screen pages with parameters </param>
        private static void _threadSynchronizationInstance_NewDialogNotification(WelcomeScreenPages notification, bool forceNotificationShow, Action onNotificationAcceptCallBack = null, Action onNotificationDenyCallBack = null, Hashtable parameters = null)
        {
            // Forwards the force flag, so the synchronization thread can override the
            // one-dialog-per-run rule.
            ShowAfterStartNotificationDialog(notification,forceNotificationShow, onNotificationAcceptCallBack, onNotificationDenyCallBack, parameters);
        }
        #endregion

        #region Utility methods

        /// <summary>
        /// Determines whether the configuration is complete
        /// </summary>
        /// <returns>
        ///     <c>true</c> if the configuration is complete; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsConfigurationComplete()
        {
            // Server, user name and unique id must all be non-empty; any missing one sends
            // Initialize through the sign-up dialog.
            if (string.IsNullOrEmpty(ApplicationSettings.Server))
            {
                return false;
            }

            if (string.IsNullOrEmpty(ApplicationSettings.UserName))
            {
                return false;
            }

            if (string.IsNullOrEmpty(ApplicationSettings.UniqueId))
            {
                return false;
            }

            return true;
        }

        private static bool FinalizeInstalation()
        {
            // Set first so no after-start notification appears alongside the sign-up dialog unless
            // forced.
            _afterStartDialogNotificationShowed = true;

            using (RemotingManualResetEvent initializationFinished = new RemotingManualResetEvent(false))
            {
                using (RemotingManualResetEvent initializationFailed = new RemotingManualResetEvent(false))
                {
                    // The dialog is created on the GUI thread and owned by Outlook's active
                    // explorer window, while this initialization thread blocks in the wait below;
                    // both events are disposed when the wait returns.
                    _mainForm.BeginInvoke(new MethodInvoker(() =>
                    {
                        var dlg = new SignUpDialog(initializationFinished, initializationFailed);
                        dlg.Show(new WindowWrapper(OutlookApplicationManager.Instance.ActiveExplorerHandle));
                    }));

                    return WaitForWelcomeScreenResult(initializationFinished, initializationFailed);
                }
            }
        }

        private static bool WaitForWelcomeScreenResult(RemotingManualResetEvent initializationFinished,
                                                       RemotingManualResetEvent initializationFailed)
        {
            while (true)
            {
                // Finished is checked first, so if both events are set the result is true; each
                // pass takes up to about 700 ms and there is no timeout.
                if (initializationFinished.WaitOne(100))
                {
                    return true;
                }

                if (initializationFailed.WaitOne(100))
                {
                    return false;
                }

                System.Threading.Thread.Sleep(500);
            }
        }

        private static void ShowAfterStartNotificationDialog(WelcomeScreenPages notification, bool forceNotificationShow = false, Action onNotificationAcceptCallBack = null, Action onNotificationDenyCallBack = null, Hashtable parameters = null)
        {
            // Only one after-start dialog per run unless forced.
            if (_afterStartDialogNotificationShowed && !forceNotificationShow)
            {
                return;
            }

            _afterStartDialogNotificationShowed = true;

            // The dialog is shown asynchronously on the GUI thread, so this method returns before
            // the user answers; the callbacks run on the GUI thread after ShowPage returns.
            _mainForm.BeginInvoke(new MethodInvoker(() =>
            {
                using (WelcomeScreen dlg = new WelcomeScreen(new RemotingManualResetEvent(false), new RemotingManualResetEvent(false)))
                {
                    dlg.ShowCommercialOfferPage += (sender, e) => AdminAppHelper.StartAdminPortalOnCommercialOfferPage();

                    dlg.ShowPage(notification, FormManager.Instance.GetOutlookActiveExplorerWindowWrapper(), parameters);

                    // Any result other than OK, including closing the dialog, counts as a denial.
                    if (dlg.DialogResult == DialogResult.OK)
                    {
                        onNotificationAcceptCallBack?.Invoke();
                    }
                    else
                    {
                        onNotificationDenyCallBack?.Invoke();
                    }
                }
            }));
        }

        /// <summary>
        /// Method makes sure that server url to webservice in not in old format.
        /// </summary>
        private static void CheckStoredCredentials()
        {
            string serverUrl = ApplicationSettings.Server;
            // Server addresses still containing the service file name are cut back to the base
            // address by removing that name.
            if (serverUrl.IndexOf("jalsaRenWS.asmx") >= 0)
            {
                ApplicationSettings.Server = serverUrl.Replace("jalsaRenWS.asmx", string.Empty);
            }

            string token;
            bool alreadyEncrypted;
            // A stored password is exchanged once for an access token; when a token already exists
            // the authorize call is skipped by short-circuit and the password is simply dropped.
            if (ApplicationSettings.Password != null)
            {
                token = null;

                if (!string.IsNullOrEmpty(ApplicationSettings.AccessToken) ||
                    new AuthorizeDialogHelper(_mainForm).TryToAuthorize(out token, out alreadyEncrypted,
                                                                        ApplicationSettings.Server,
                                                                        ApplicationSettings.UserName, true, false,
                                                                        ApplicationSettings.Password, true))
                {
                    // token stays null when the existing token was used, so the stored token keeps
                    // its value; when authorization fails the password is kept for the next start.
                    ApplicationSettings.AccessToken = token ?? ApplicationSettings.AccessToken;
                    ApplicationSettings.Password = null;
                }
            }
        }

        /// <summary>
        /// Gets the localized resource string.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        private static string GetResourceString(string resourceName)
        {
            // Strings come from this assembly's resources through the static cache.
            return StaticCachedResourceStringManager.GetResourceString(typeof(AgentLoader).Assembly, resourceName);
        }

        #endregion

        #region TCP socket server management

        /// <summary>
        /// Initializes the remoting server.
        /// </summary>
        /// <exception cref="ApplicationException">When the synchronization server is already running</exception>
        private static bool InitializeRemotingServer()
        {
            try
            {
                // Register this server for performing commands
                jalsaRen.Core.Remoting.FormManager.NotifyCommand += _mainForm.jalsaRenLibrary_NotifyCommand;
                // The handler used for synchronization notifications also shows notifications
                // pushed through Notificator.
                Notificator.NewNotification += _threadSynchronizationInstance_NewNotification;

                // Only a RemotingException becomes false; other exceptions propagate to
                // StartInitialization's handler, which also closes.
                Configurator configurator = new Configurator();
                configurator.RegisterServer();
            }
            catch (RemotingException ex)
            {
                Logger.LogError("Cannot register remote server", ex);
                return false;
            }

            return true;
        }

        #endregion

        #endregion

        #region Application synchronization/webserver

        /// <summary>
        /// Starts the webserver in new thread.
        /// </summary>
        private static void StartWebServer()
        {
            // A fresh stop event per start; StopWebserver sets this one.
            eStopWebserver = new ManualResetEvent(false);
            ThreadStart threadStart = StartWebserverThread;
            _threadWebserver = new Thread(threadStart);
            _threadWebserver.Name = "Webserver thread";
            _threadWebserver.Start();
        }

        /// <summary>
        /// Initializes the syncronization threads.
        /// </summary>
        private static void InitializeSynchronization()
        {
            // Outlook is loaded before the threads are built.
            new OutlookApplication(OutlookApplication.GetRunningApplication()).ForceLoad();

            // One stop event is shared by the synchronization instance and the queued jobs
            // processor, so StopSynchronization signals both.
            eStopSynchronization = new ManualResetEvent(false);
            // Both threads are only created here, as STA threads with below-normal priority;
            // StartSynchronizationThread starts them.
            _threadSynchronization = new Thread(InitializeSynchronizationThread, ApartmentState.STA)
            {
                Name = "Synchronization thread",
                Priority = ThreadPriority.BelowNormal
            };

            ThreadStart threadStart = () =>
            {
                try
                {
                    _queuedJobsProcessor = new QueuedJobsProcessor(eStopSynchronization);
                    _queuedJobsProcessor.Start();
                }
                catch (ThreadAbortException ex)
                {
                    // An abort of this thread is logged as an error and not rethrown.
                    Logger.LogError("Queued jobs processor thread is being aborted", ex);
                }
            };

            _threadQueuedJobsProcessor = new Thread(threadStart, ApartmentState.STA)
            {
                Name = "Queued jobs processor thread",
                Priority = ThreadPriority.BelowNormal
            };
        }

        /// <summary>
        /// Pre-initializes components in new thread if application visual style is ModernUi.
        /// </summary>
        /// <param name="isModernApplicationVisualStyleApplied"></param>
        private static void PreInitializeComponentsInNewThread(bool isModernApplicationVisualStyleApplied)
        {
            // Suppressing All skips every pre-initialization; suppressing WPF skips only the item
            // detail window.
            if (ApplicationSettings.SuppressComponentsPreInitializationAfterStart == ApplicationSettings.ComponentType.All)
            {
                return;
            }

            Thread.RunInNewThread(() =>
            {
                //Delay for synchronization. Synchronizaton is run at this point of time too. Some deadlock sometimes occurs if two or more heavy tasks run at the same time.
                System.Threading.Thread.Sleep(15000);

                // Header elements and the WPF item detail window are preloaded only for the Modern
                // style; the rich edit component is preloaded for both styles.
                if (isModernApplicationVisualStyleApplied)
                {
                    Thread.RunInNewThread(ItemDetailHeaderElementsService.LoadItemDetailHeaderElements);

                    //If Wpf item detail is disabled this part is not necessary
                    if (ApplicationSettings.SuppressComponentsPreInitializationAfterStart != ApplicationSettings.ComponentType.WPF)
                    {
                        ItemDetailWindow.PreInitializeAsync();
                    }
                }

                jalsaRenRichEdit.PreInitializeAsync();
            });
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Remove files from updates folder older than a week.
        /// </summary>
        private static void RemoveOldUpdatePackages()
        {
            // A missing updates folder means nothing to clean.
            var updatesFolderInfo = new DirectoryInfo(ApplicationSettings.UpdatesFolderPath);

            if (!updatesFolderInfo.Exists)
                return;

            // Only files named like jalsaRenCRM-<version>.zip match, for example
            // jalsaRenCRM-5.2.1.zip with group 1 "5.2.1".
            var regex = new Regex(@"jalsaRenCRM-([0-9\.]+)\.zip$");

            DateTime actualDateTime = DateTime.Now;

            foreach (FileInfo fileInfo in updatesFolderInfo.GetFiles())
            {
                Match match = regex.Match(fileInfo.Name);

                if (match.Success)
                {
                    DirectoryInfo updateFolder;

                    // Packages younger than three days are kept: for a file created two days ago,
                    // creation plus three days lies in the future, CompareTo returns 1, and the
                    // loop moves on.
                    if (new DateTime(fileInfo.CreationTime.Ticks).AddDays(3).CompareTo(actualDateTime) == 1)
                    {
                        continue;
                    }

                    // The unpacked folder named after the version, such as 5.2.1 under the updates
                    // folder, is deleted recursively before the zip itself.
                    updateFolder =
                        new DirectoryInfo(Path.Combine(ApplicationSettings.UpdatesFolderPath,
                                                       match.Groups[1].ToString()));

                    if (updateFolder.Exists)
                    {
                        // Each deletion failure is logged and the loop continues with the next
                        // file.
                        try
                        {
                            updateFolder.Delete(true);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError("Failed to remove " + updateFolder.Name + " update package folder.", ex);
                        }
                    }

                    try
                    {
                        fileInfo.Delete();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Failed to remove " + fileInfo.Name + " update package.", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Check settings end set database if there is sqlserver express installed
        /// </summary>
        private static bool StartDatabaseServer()
        {
            // Order matters: a connection string must exist before the SQL Server instance it
            // names can be checked and started, and only then is the database checked.
            if (!CheckDatabaseConnectionString())
            {
                return false;
            }

            if (!CheckSqlServer())
            {
                return false;
            }

            try
            {
                // Returns the database check result; exceptions other than the one below propagate
                // to StartInitialization's handler.
                return DataStorage.CheckAndInitializeDatabase();
            }
            catch (UnsupportedSqlServerException ex)
            {
                // An unsupported SQL Server version shows a warning with its friendly name and
                // opens a knowledge-base article.
                MessageBoxHelper.Warn(string.Format(GetResourceString("SqlServerNoLongerSupported"), ex.FriendlyVersionName));
                Utility.GoToKbUrl("inccQ");
                return false;
            }
        }

        private static bool CheckDatabaseConnectionString()
        {
            // A connection string is built only when none is stored; an existing one is used as it
            // is.
            if (string.IsNullOrEmpty(ApplicationSettings.DatabaseConnectionString))
            {
                string databaseName;

                try
                {
                    // A failure to get the database name is logged and stops start-up.
                    databaseName = ApplicationSettings.GetDatabaseName(null, null);
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex.Message);
                    return false;
                }

                string connStr;

                // LocalDB uses integrated security; otherwise a named instance on the local
                // machine with a SQL login is used.
                if (LocalDbManager.IsLocalDbInstalled())
                {
                    connStr =
                        "Data Source=(localdb)\\{1}; Initial Catalog={0}; Integrated Security=True";
                }
                else
                {
                    connStr =
                        "Data Source=.\\{1}; Initial Catalog={0}; User ID=sa; Password=YOUR_SA_PASSWORD";
                }

                // {0} takes the database name and {1} the instance name, so with LocalDB the
                // source becomes (localdb)\EWAYSQL and the catalog the database name.
                connStr = String.Format(connStr, databaseName, "EWAYSQL");

                SqlServerStarter sqlStarter = new SqlServerStarter(connStr);

                // The string is stored only if the server was already running or could be started.
                if (sqlStarter.IsStartRequired() && !sqlStarter.Start())
                {
                    return false;
                }

                // Store it
                ApplicationSettings.DatabaseConnectionString = connStr;

                // With a new connection string the database structure and synchronization flags
                // are both reset to false.
                ApplicationSettings.DatabaseStructureCreated = false;
                ApplicationSettings.Synchronized = false;
            }
            return true;
        }

        private static bool CheckSqlServer()
        {
            // Checked on every start, including with a stored connection string; failure shows an
            // error message.
            SqlServerStarter sqlStarter = new SqlServerStarter(ApplicationSettings.DatabaseConnectionString);

            if (sqlStarter.IsStartRequired() && !sqlStarter.Start())
            {
                MessageBoxHelper.Error(GetResourceString("MESSAGE_UNABLE_TO_START_SQL"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Close the application if the progress is not complete
        /// </summary>
        internal static void Close()
        {
            // Locks on the form so concurrent Close calls do not overlap; the timer is disposed
            // without waiting, giving up after one second if a tick holds the lock.
            lock (_mainForm)
            {
                DisposeInitializationTimer(false);

                if (_mainForm.IsDisposed)
                {
                    return;
                }

                // BeginInvoke queues the close on the GUI thread and returns immediately.
                _mainForm.BeginInvoke(new MethodInvoker(_mainForm.Close));
            }
        }

        public static void OnInitializationDone()
        {
            // The tick acts on this flag only after at least three seconds and on animation frame
            // 1.
            _stopIconTimer = true;
        }

        public static void FinalizeInitialization()
        {
            // When called from the tick it runs on a thread-pool thread while _timerLock is held.
            _initialized = true;

            SetState(GetResourceString("MESSAGE_FINALIZING_INITIALIZATION"));

            EnableOutlookToolbar();

            // Without auto start, the threads are not started here and the status is set to
            // connected instead.
            if (_autoStartSynchronization)
            {
                StartSynchronizationThread();
            }
            else
            {
                SetConnectionStatus(ConnectionStatusEnum.csConnected);
            }

            // The reminders engine starts on the GUI thread whether or not synchronization was
            // started.
            ExecuteActionInGuiThread(() => TasksRemindersManager.StartNotificationEngine(FormManager.Instance));
        }

        private static void EnableOutlookToolbar()
        {
            IntPtr outlookWindow = Utility.GetMainWindowHandle();

            // The message is sent only when Outlook's main window is in the foreground; otherwise
            // the method does nothing.
            if (APIWrapper.GetForegroundWindow() != outlookWindow)
            {
                return;
            }

            APIWrapper.SendMessage(outlookWindow, 0x6, new IntPtr(1), IntPtr.Zero);
        }

        #endregion
    }
}
