/*
 * Sets up .NET Remoting for the three remotable types, either as server or as client, at
 * ApplicationSettings.RemotingAddress.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Remoting
{
  public class Configurator : MarshalByRefObject
  {
    public void RegisterServer()
    {
      const int TRY_COUNTER_LIMIT = 3;

      // Up to three start attempts. After each of the first two RemotingExceptions, a new dynamic
      // port is chosen; the third is rethrown. Other exceptions propagate at once.
      for (int tryCounter = 1; tryCounter <= TRY_COUNTER_LIMIT; tryCounter++)
      {
        try
        {
          RemoteServer.Start(new Type[] { typeof( FormManager ),
                                          typeof( ConnectionTester ),
                                          typeof( Notificator )}, ApplicationSettings.RemotingAddress);
          break;
        }
        catch (RemotingException)
        {
          if (tryCounter != TRY_COUNTER_LIMIT)
          {
            ApplicationSettings.RemotingPort = ApplicationSettings.GetDynamicPort();
          }
          else
          {
            throw;
          }
        }
      }
    }

    public void RegisterClient()
    {
			Logger.LogDebug( "Registering remoting client" );
			// The type list must match the one the server registers in RegisterServer.
			RemoteClient.Register(new Type[] { typeof( FormManager ),
																				 typeof( ConnectionTester ),
				                                 typeof( Notificator ) }, ApplicationSettings.RemotingAddress );
			Logger.LogDebug( "Remoting client successfully registered" );
		}
  }

}
