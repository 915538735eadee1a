/*
 * Holds the common state and helpers for the synchronization exception providers. A caller asks
 * IsHandled whether a provider claims an exception, then calls Process, which writes the public
 * properties that describe how to report it: status text and icon, whether and how to notify, and
 * the log level. SetLastErrorEncountered tells whether the failure counts as an error. Reset, run
 * by the constructor, sets the failure defaults, and any property a Process call leaves untouched
 * keeps its earlier value.
 */
using System;
using System.Reflection;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;


namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal abstract class SynchronizationExceptionInfoProviderBase
    {
        /// <summary>
        /// Defaults to true; providers for expected or recoverable conditions override it to return
        /// false.
        /// </summary>
        public virtual bool SetLastErrorEncountered { get; } = true;

        protected SynchronizationExceptionInfoProviderBase()
        {
            Reset();
        }

        public void Reset()
        {
            StatusText = GetText("SYNCHRONIZATION_FAILED");
            StatusIcon = ConnectionStatusEnum.Error;
            ShowNotification = true;
            ForceNotification = false;
            BallonNotification = null;
            DialogNotification = null;
            LogEntryType = Enums.LogEntryType.Error;
        }

        public string StatusText { get; protected set; }
        public ConnectionStatusEnum StatusIcon { get; protected set; }
        public bool ShowNotification { get; protected set; }
        public bool ForceNotification { get; protected set; }
        public BaloonNotification BallonNotification { get; protected set; }
        public DialogNotification DialogNotification { get; protected set; }
        public Enums.LogEntryType LogEntryType { get; protected set; }

        public abstract bool IsHandled(Exception exception);

        public abstract void Process(SynchronizeThread synchronizeThread, bool isUpload, Exception exception);

        protected string GetText(string resourceKey)
        {
            return StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(SynchronizationExceptionInfoProvider)), resourceKey);
        }

        protected string GetWaitingForOtherOperationsText()
        {
            return GetText("MESSAGE_WAITING_FOR_OTHER_OPERATIONS");
        }

        /// <summary>
        /// With LastSynchronized at zero, the plain failure text is returned. Otherwise the
        /// MESSAGE_ITEMS_LAST_UPDATED template gets the time, the yesterday text or the date as its
        /// first argument.
        /// </summary>
        protected string GetLastSynchronizedText()
        {
            if (ApplicationSettings.LastSynchronized == 0)
            {
                return GetText("SYNCHRONIZATION_FAILED");
            }

            string lastUpdateStatusTemplate = GetText("MESSAGE_ITEMS_LAST_UPDATED");
            string lastUpdatedTimeOrDateText = GetLastUpdatedTimeOrDateText();

            return string.Format(lastUpdateStatusTemplate, lastUpdatedTimeOrDateText);
        }

        private string GetLastUpdatedTimeOrDateText()
        {
            var today = DateTime.Today;
            // LastSynchronized is read as ticks. Example: a sync at 23:50 the day before makes
            // Date plus one day equal today, giving the yesterday text, while a sync two days ago
            // falls through to the short date.
            var lastSynchronized = new DateTime(ApplicationSettings.LastSynchronized);

            if (today == lastSynchronized.Date)
            {
                return lastSynchronized.ToShortTimeString();
            }
            else if (today == lastSynchronized.Date.AddDays(1))
            {
                return GetText("MESSAGE_YESTERDAY");
            }
            else
            {
                return lastSynchronized.ToShortDateString();
            }
        }

        protected Action GetLaunchAdministrationCallBack(ILocalItemStore localStore, string initialPage = null)
        {
            // Builds a deferred action that opens the administration portal at initialPage, for
            // use as a balloon click callback.
            return new Action(() => GUI.Helpers.AdminAppHelper.StartAdministrationPortal(initialPage));
        }
    }
}
