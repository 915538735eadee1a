using System;

using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Synchronization
{
    /// <summary>
    /// Information about notification that has to be shown in the welcome screen.
    /// </summary>
    public class DialogNotification
    {
        /// <summary>
        /// The callback is optional and stays null when the page needs no follow-up action.
        /// </summary>
        internal DialogNotification(WelcomeScreenPages notificationType, Action notificationCallback = null)
        {
            this.WelcomeScreenPage = notificationType;
            this.Callback = notificationCallback;
        }

        /// <summary>
        /// The Welcome Screen notification type.
        /// </summary>
        public WelcomeScreenPages WelcomeScreenPage { get; }

        /// <summary>
        /// The notification callback.
        /// </summary>
        public Action Callback { get; }
    }
}
