/*
 * Publishes the given types as singleton well-known objects over one IPC server channel on the
 * named port, and Stop removes that channel. Start and Stop share _isRegistered and _channel, so a
 * second Start does nothing until Stop has run.
 */
using System;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;

namespace jalsaRen.Core.Remoting
{
    public static class RemoteServer
    {
        #region Start

        private static bool _isRegistered = false;
        private static IpcServerChannel _channel = null;

        public static void Start(Type[] objectTypes, string portName)
        {
            if (_isRegistered)
                return;

            BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider() { TypeFilterLevel = TypeFilterLevel.Low };
            // The port name becomes the host part of the client URLs.
            _channel = new IpcServerChannel("ipc", portName, formatter);

            ChannelServices.RegisterChannel(_channel, false);
            // Each type is published under its short Name, and Singleton mode makes all clients
            // share one instance.
            foreach (Type i in objectTypes)
                RemotingConfiguration.RegisterWellKnownServiceType(i, i.Name, WellKnownObjectMode.Singleton);

            _isRegistered = true;
        }

        #endregion

        #region Stop

        public static void Stop()
        {
            if (!_isRegistered)
                return;

            ChannelServices.UnregisterChannel(_channel);
            _isRegistered = false;
            _channel = null;
        }

        #endregion
    }
}
