using System;
using System.Reflection;
using log4net;
using log4net.Config;

namespace jalsaRen.Core.GUI.Common.Helpers
{
    /// <summary>
    /// Sets up log4net for a program or an application domain and adds the Outlook and Windows
    /// versions as global properties for the log layouts.
    /// </summary>
    public static class LogConfigurator
    {
        /// <summary>
        /// Takes the settings from the program's configuration file.
        /// </summary>
        public static void Configure()
        {
            XmlConfigurator.Configure();
            SetGlobalProperties();
        }

        /// <summary>
        /// Takes the settings from a resource embedded in the assembly; without that resource, from the
        /// program's configuration file.
        /// </summary>
        public static void Configure(Assembly assembly, string resourceName)
        {
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    XmlConfigurator.Configure();
                }
                else
                {
                    XmlConfigurator.Configure(stream);
                }
            }

            SetGlobalProperties();
        }

        private static void SetGlobalProperties()
        {
            GlobalContext.Properties["outlookVersion"] = OfficeUtils.GetOutlookVersion();
            GlobalContext.Properties["windowsVersion"] = Environment.OSVersion.VersionString;
        }
    }
}
