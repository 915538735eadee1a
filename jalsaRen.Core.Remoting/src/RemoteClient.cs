/*
 * Maps the given types to remote objects on a named IPC port over a client channel, so that
 * creating them in this process yields proxies to the server. Register does its setup once per
 * process, guarded by a lock, and skips the setup when this process already publishes well-known
 * service types.
 */
using jalsaRen.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;

namespace jalsaRen.Core.Remoting
{
    public sealed class RemoteClient
    {
        private static readonly Object _syncLock = new object();
        private static bool _initialized = false;
        private const string IPC_CHANNEL_NAME = "jalsaRen_Ipc_Channel";
        private RemoteClient()
        { }

        private static bool IsRegisteredJalsaRenIpcChannel(IChannel channel)
        {
            if (channel == null)
                return false;

            return channel.ChannelName == IPC_CHANNEL_NAME;
        }

        public static void Register(Type[] types, string portName)
        {
            // The flag is checked once outside the lock to skip locking, then again inside it so
            // that only the first of several racing callers does the setup.
            if (_initialized)
                return;

            lock (_syncLock)
            {
                if (!_initialized)
                {
                    // A process that already publishes service types gets no client setup, and
                    // _initialized stays false in that case.
                    if (!RemotingConfiguration.GetRegisteredWellKnownServiceTypes().IsEmpty())
                        return;

                    // The channel is looked up by its fixed name first, because registering a
                    // second channel with the same name throws.
                    IChannel serverChannel = new List<IChannel>(ChannelServices.RegisteredChannels).Find(IsRegisteredJalsaRenIpcChannel);
                    // The binary formatter is the default one, named here because Mono's IPC client channel fails on a null provider.
                    if (serverChannel == null)
                        ChannelServices.RegisterChannel(new IpcClientChannel(IPC_CHANNEL_NAME, new BinaryClientFormatterSinkProvider()), false);

                    var registered = RemotingConfiguration.GetRegisteredWellKnownClientTypes();
                    foreach (Type type in types)
                    {
                        if (!registered.Any(x => x.TypeName == type.FullName))
                            RemotingConfiguration.RegisterWellKnownClientType(type, string.Format("ipc://{1}/{0}", type.Name, portName));
                    }

                    _initialized = true;
                }
            }
        }
    }
}
