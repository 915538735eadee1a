// Stand-in for the Windows Service Control Manager's custom-command channel (not a real SCM): mono-service
// starts and stops services but cannot send them custom commands, and Mono's ServiceController does not
// implement ExecuteCommand. Two uses:
//   mono-service -d:DIR -l:LOCK ServiceControl.exe <service.exe>   runs the service under mono-service and
//                                                                  takes custom commands for it
//   mono ServiceControl.exe <service name> <command>               sends a custom command (128-255)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

internal static class ServiceControl
{
    private static Delegate _monoServiceLoop;

    private static int Main(string[] args)
    {
        if (args.Length == 1 && args[0].EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            return Host(Path.GetFullPath(args[0]));

        int command;
        if (args.Length != 2 || !int.TryParse(args[1], out command))
        {
            Console.Error.WriteLine("Usage: ServiceControl.exe <service.exe> (under mono-service) | ServiceControl.exe <service name> <command>");
            return 2;
        }

        try
        {
            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, int.Parse(File.ReadAllText(PortFile(args[0]))));
                var stream = client.GetStream();
                var writer = new StreamWriter(stream) { AutoFlush = true };
                writer.WriteLine(command);
                Console.WriteLine(new StreamReader(stream).ReadLine());
            }
            return 0;
        }
        catch (Exception ex) when (ex is IOException || ex is SocketException)
        {
            Console.Error.WriteLine("Service '{0}' is not running: {1}", args[0], ex.Message);
            return 1;
        }
    }

    private static string PortFile(string serviceName)
    {
        return Path.Combine(Path.GetTempPath(), serviceName + ".command-port");
    }

    /// <summary>
    /// Runs the service's own entry point; its ServiceBase.Run call reaches OnRun first, which opens
    /// the command channel and then hands the services to mono-service's loop.
    /// </summary>
    private static int Host(string serviceAssemblyPath)
    {
        FieldInfo runService = typeof(ServiceBase).GetField("RunService", BindingFlags.Static | BindingFlags.NonPublic);
        _monoServiceLoop = (Delegate)runService.GetValue(null);
        if (_monoServiceLoop == null)
            throw new InvalidOperationException("Start this host under mono-service");
        runService.SetValue(null, Delegate.CreateDelegate(runService.FieldType, typeof(ServiceControl).GetMethod(nameof(OnRun), BindingFlags.Static | BindingFlags.NonPublic)));

        MethodInfo entryPoint = Assembly.LoadFrom(serviceAssemblyPath).EntryPoint;
        object result = entryPoint.Invoke(null, entryPoint.GetParameters().Length == 0 ? null : new object[] { new string[0] });
        return result is int code ? code : 0;
    }

    private static void OnRun(ServiceBase[] services)
    {
        foreach (ServiceBase service in services)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            File.WriteAllText(PortFile(service.ServiceName), ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            new Thread(() => Listen(listener, service)) { IsBackground = true }.Start();
        }

        _monoServiceLoop.DynamicInvoke(new object[] { services });
    }

    private static void Listen(TcpListener listener, ServiceBase service)
    {
        MethodInfo onCustomCommand = typeof(ServiceBase).GetMethod("OnCustomCommand", BindingFlags.Instance | BindingFlags.NonPublic);
        while (true)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                var stream = client.GetStream();
                int command = int.Parse(new StreamReader(stream).ReadLine());
                onCustomCommand.Invoke(service, new object[] { command });
                new StreamWriter(stream) { AutoFlush = true }.WriteLine("Command {0} sent to {1}", command, service.ServiceName);
            }
        }
    }
}
