/*
 * Configures log4net for setup from the embedded Setup.config resource and sets the Outlook and
 * Windows versions as global properties that log layouts can use.
 */
using log4net;
using log4net.Config;
using System;
using System.Reflection;

namespace jalsaRen.Core.Setup
{
    public static class SetupLogConfigurator
    {
        public static void Configure()
        {
            XmlConfigurator.Configure(typeof(SetupLogConfigurator).Assembly.GetManifestResourceStream("jalsaRen.Core.Setup.Setup.config"));
            GlobalContext.Properties["outlookVersion"] = OfficeUtils.GetOutlookVersion();
            GlobalContext.Properties["windowsVersion"] = Environment.OSVersion.VersionString;
        }
    }
}
