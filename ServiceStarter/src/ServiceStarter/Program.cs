/*
 * Runs the service named by the single command-line argument through ServiceWrapper and reports
 * the outcome as the exit code: 0 when RunService returns true, 1 when false, and -1 after any
 * exception, including a wrong argument count, is logged.
 */
using System;
using jalsaRen.Core;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.WmiWrapper;

namespace ServiceStarter
{
    class Program
    {
        /// <summary>
        /// Runs before Main, so the domain setup is done before arguments are checked.
        /// </summary>
        static Program()
        {
            new DomainSetupHelper().SetUp(true, true);
        }

        [STAThread]
        [LoaderOptimization(LoaderOptimization.MultiDomain)]
        static void Main(string[] args)
        {
            try
            {
                // Zero or two arguments both throw here, and the catch turns that into exit code
                // -1.
                if (args.Length != 1)
                    throw new InvalidOperationException($"Invalid arguments '{string.Join(", ", args)}'");

                var serviceName = args[0];
                var service = new ServiceWrapper(serviceName);
                var result = service.RunService(0);

                if (result)
                    Environment.Exit(0);
                else
                    Environment.Exit(1);
            }
            catch (Exception e)
            {
                Logger.LogError("Unhandled exception", e);
                Environment.Exit(-1);
            }
        }
    }
}
