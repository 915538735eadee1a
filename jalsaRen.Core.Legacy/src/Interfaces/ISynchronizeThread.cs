/*
 * Declares a disposable synchronization worker with a settable StopThreadEvent, a
 * connection-settings check and three synchronize entry points. Listeners subscribe to state,
 * notification, data, item and connection-status events.
 */
using System.Threading;

namespace jalsaRen.Core.Interfaces
{
	/// <summary>
	/// Summary description for ISynchronizeThread.
	/// </summary>
	public interface ISynchronizeThread : System.IDisposable
	{
		ManualResetEvent StopThreadEvent{get; set;}
		bool IsConnectionSettingValid();
		void SynchronizeNow();
		void SynchronizeAll();
		void Synchronize();
		event StateChangeEvent StateChanged;
		event NotificationEvent NewNotification;
		event System.EventHandler DataChanged;
		event ItemChangedDelegate ItemChanged;

        event ConnectionStatusEvent ConnectionStatusChanged;

        event SynchronizationNotificationEventDelegate SynchronizationNotificationEvent;
	}

    public delegate void SynchronizationNotificationEventDelegate(SynchronizationNotificationType notification);
    /// <summary>
    /// Values carried by SynchronizationNotificationEvent, marking where a SynchronizeAll run
    /// begins and finishes and where a synchronization finishes.
    /// </summary>
    public enum SynchronizationNotificationType
    {
        SynchronizeAllBegins,
        SynchronizeAllFinished,
        SynchronizeFinished
    }
}
