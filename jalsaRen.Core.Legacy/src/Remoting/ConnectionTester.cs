/*
 * A remotable object whose Ping answers true only inside the add-in application domain and throws
 * InvalidOperationException elsewhere.
 */
using System;
using System.Xml.Serialization;
using jalsaRen.Core.Remoting.Interfaces;

namespace jalsaRen.Core.Remoting
{
	[ XmlRoot( ElementName = "ConnectionTester", Namespace = "jalsaRen.Remotable" ) ]
	class ConnectionTester : MarshalByRefObject, IRemotable
	{
		private ConnectionTester()
		{	}

		public bool Ping()
		{
			if( Utility.IsInsideAddinAppDomain() == false )
				throw new InvalidOperationException( "Remoting has not been yet initialized" );
			else
				return true;
		}
	}
}
