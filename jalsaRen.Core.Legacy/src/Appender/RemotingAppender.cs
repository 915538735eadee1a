/*
 * Extends log4net's remoting appender so that a secured TCP client channel is registered before
 * the base class sets up its remote sink. Its threshold check rejects every level, so log4net
 * drops each event before it reaches the buffer.
 */
using log4net.Appender;
using log4net.Core;
using System.Collections;
using System.Net.Security;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.Principal;

namespace jalsaRen.Core.Appender
{
    public class RemotingAppender : log4net.Appender.RemotingAppender
    {
        protected override bool IsAsSevereAsThreshold(Level level)
        {
            return false;
        }

        public override void ActivateOptions()
        {
            // The lookup by name keeps a second activation in the same application domain from
            // registering the same channel name again, which the remoting runtime rejects.
            if (ChannelServices.GetChannel("SecuredLoggingClient") == null)
            {
                var clientChannelProperties = new Hashtable
                {
                    {"name",               "SecuredLoggingClient"},
                    {"secure",             true},
                    {"protectionLevel",    ProtectionLevel.EncryptAndSign},
                    {"tokenImpersonationLevel", TokenImpersonationLevel.Identification},
                    {"useDefaultCredentials", false},
                    {"username", ""},
                    {"password", ""}
                };


                ChannelServices.RegisterChannel(new TcpClientChannel(clientChannelProperties, null), false);


            }

            base.ActivateOptions();
        }

    }
}
