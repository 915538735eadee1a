/*
 * A remotable entry point that forwards form commands to whoever subscribes to the static
 * NotifyCommand event.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Remoting.Interfaces;

namespace jalsaRen.Core.Remoting
{
	[ XmlRoot( ElementName = "FormManager", Namespace = "jalsaRen.Remotable" ) ]
	public class FormManager : MarshalByRefObject, IRemotable, IFormManager
	{
		public static event NotifyCommandDelegate NotifyCommand;

		private FormManager()
		{
		}

		public object ExecuteCommand( RemoteCommands command,
			Hashtable parameters )
		{
			// Returns null with no subscriber; with several, the last handler's result is
			// returned.
			return NotifyCommand?.Invoke( command, parameters );
		}

		public bool Ping()
		{
			return true;
		}
	}
}
