/*
 * Holds an immutable balloon notification: required text, an icon flag defaulting to Error, an
 * optional callback and a connection-notification flag, all set once by the constructor.
 */
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.CachedDataInterface
{
    public class BaloonNotification
    {
        public NotifyInfoFlags Icon { get; } = NotifyInfoFlags.Error;

        public BaloonNotification(string text,
            NotifyInfoFlags icon = NotifyInfoFlags.Error,
            Action callBack = null, bool isConnectionNotification = false)
        {
            // An empty string also raises ArgumentNullException, so whitespace-only text is the
            // only blank text accepted.
            if (string.IsNullOrEmpty(text)) throw new ArgumentNullException(nameof(text));
            Text = text;
            Icon = icon;
            Callback = callBack;
            IsConnectionNotification = isConnectionNotification;
        }

        public string Text { get; }

        public Action Callback { get; }

        public bool IsConnectionNotification { get; }
    }
}
