/*
 * Runs the agent executable with -d and checks that the defragment-indexes command reaches
 * FormManager's NotifyCommand event, with the test process registering the remoting server in the
 * add-in's place. The handler records the command and releases a wait handle. In finally the
 * handler is removed and the server stopped, whatever the outcome.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Remoting;
using Xunit;

namespace Programs.Tests
{
    public class AgentTests
    {
        [Fact]
        public void DefragmentationRequestReachesTheAddinOverRemoting()
        {
            // The test plays the add-in's part: it serves FormManager over remoting as the add-in does.
            RemoteCommands? received = null;
            var done = new ManualResetEventSlim();
            NotifyCommandDelegate handler = (command, parameters) => { received = command; done.Set(); return null; };
            FormManager.NotifyCommand += handler;
            new Configurator().RegisterServer();
            try
            {
                var exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(AgentTests).Assembly.CodeBase).LocalPath), "jalsaRenAgent.exe");
                var unix = Environment.OSVersion.Platform == PlatformID.Unix;
                // On Unix the executable is started through mono, with its quoted path as mono's
                // first argument.
                using (var agent = Process.Start(new ProcessStartInfo(unix ? "mono" : exe, (unix ? "\"" + exe + "\" " : "") + "-d") { UseShellExecute = false }))
                {
                    // The agent must exit within 60 seconds; the notification is then awaited for
                    // up to 5 more seconds, because the handler may run on another thread.
                    Assert.True(agent.WaitForExit(60000));
                }

                Assert.True(done.Wait(5000));
                Assert.Equal(RemoteCommands.DefragmentIndexes, received);
            }
            finally
            {
                FormManager.NotifyCommand -= handler;
                RemoteServer.Stop();
            }
        }
    }
}
