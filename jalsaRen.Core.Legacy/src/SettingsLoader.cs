/*
 * Shows a settings dialog from a separately loaded assembly through reflection: the static
 * constructor loads the assembly once from the application base directory, and ShowDialog creates
 * the settings object, calls its ShowDialog and then its Dispose.
 */
using System;
using System.IO;
using System.Reflection;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Data;

namespace jalsaRen.Core
{
    public class SettingsLoader
    {
        private const string SETTING_ASSEMBLY = "jalsaRen.Core.Settings.dll";
        private static readonly Assembly settingsAssembly;

        static SettingsLoader()
        {
            // If the file is missing or invalid, the first use of this class fails with
            // TypeInitializationException.
            settingsAssembly = Assembly.Load(AssemblyName.GetAssemblyName(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SETTING_ASSEMBLY)));
        }

        public void ShowDialog()
        {
            object settings = settingsAssembly.CreateInstance("jalsaRen.Core.Settings.Settings");
            try
            {
                settingsAssembly.GetType("jalsaRen.Core.Settings.Settings").GetMethod("ShowDialog").Invoke(settings, null);
            }
            finally
            {
                // Placed in finally so Dispose runs even when the dialog throws.
                settingsAssembly.GetType("jalsaRen.Core.Settings.Settings").GetMethod("Dispose").Invoke(settings, null);
            }
        }
    }
}
