/*
 * A remotable entry point that raises the static NewNotification event, unless other notifications
 * are switched off in settings.
 */
using System;
using System.Xml.Serialization;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting.Interfaces;

namespace jalsaRen.Core.Remoting
{
	[ XmlRoot( ElementName = "Notificator", Namespace = "jalsaRen.Remotable" ) ]
	public class Notificator : MarshalByRefObject, IRemotable, INotificator
	{
		public static event NotificationEvent NewNotification;

		private Notificator()
		{
		}

		public void ShowNotification( string text, NotifyInfoFlags flag, bool wait = true )
		{
			if( ApplicationSettings.ShowOtherNotifications == false )
				return;

			// With wait true, handlers run on the calling thread before return. Otherwise
			// BeginInvoke runs them asynchronously, and the call returns at once.
			if( wait )
			{
				NewNotification?.Invoke( text, flag, null );
			}
			else
			{
				NewNotification?.BeginInvoke( text, flag, null, null, null );
			}
		}

		public bool Ping()
		{
			return true;
		}
	}
}
