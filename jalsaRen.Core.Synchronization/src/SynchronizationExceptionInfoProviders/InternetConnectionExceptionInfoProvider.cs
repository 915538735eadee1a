/*
 * Reports lost connectivity as a warning with an informational balloon. IsHandled accepts an
 * InternetConnectionException, or any exception at all while the wininet check says the machine is
 * offline, so this provider can claim errors of other types.
 */
using System.Runtime.InteropServices;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    internal class InternetConnectionExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool SetLastErrorEncountered
        {
            get { return false; }
        }

        public override bool IsHandled(System.Exception exception)
        {
            return exception is InternetConnectionException || !IsConnectedToInternet();
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            LogEntryType = Enums.LogEntryType.Information;
            StatusText = GetLastSynchronizedText();
            StatusIcon = ConnectionStatusEnum.Warning;
            BallonNotification = new BaloonNotification(GetText("MESSAGE_INTERNET_CONNECTION_PROBLEM"), NotifyInfoFlags.Info);
        }

        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        /// <summary>
        /// Returns the result of InternetGetConnectedState; a false result means wininet reports no
        /// connection. The out description flags are read into a local and then discarded.
        /// </summary>
        private static bool IsConnectedToInternet()
        {
            try
            {
                int localDescription;
                return InternetGetConnectedState(out localDescription, 0);
            }
            catch 
            { 
                return true; // in case of exception returning TRUE protects program from being in offline mode incorrectly
            }
        }
    }
}
