/*
 * Remoting contract that shows a notification text with a flag, waiting by default.
 */
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Remoting.Interfaces
{
    public interface INotificator
    {
        void ShowNotification(string text, NotifyInfoFlags flag, bool wait = true);
    }
}
