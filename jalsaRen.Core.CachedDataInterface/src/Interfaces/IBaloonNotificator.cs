namespace jalsaRen.Core.CachedDataInterface.Interfaces
{
    /// <summary>
    /// Represent method to call for showing baloon notification.
    /// </summary>
    public interface IBaloonNotificator
    {
        /// <summary>
        /// Shows the ballon notification.
        /// </summary>
        /// <param name="ballonNotification">The ballon notification.</param>
        /// <param name="force">if set to <c>true</c> [force].</param>
        void ShowBallonNotification(BaloonNotification ballonNotification, bool force = false);
    }
}
