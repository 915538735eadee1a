/*
 * Stores and reads values under one fixed key in the current user's registry. Writes create the
 * key when it is missing and report failures through ErrorForm instead of throwing. Reads return
 * null for a missing key or value, and the typed readers turn that into false or -1.
 */
using System;
using jalsaRen.Core.GUI.Forms;
using Microsoft.Win32;

namespace AdministrationPage
{
    public static class RegistryUtility
    {
        private const string registryPath = @"Software\Memos\jalsaRenAdministration\";

        public static void CreateRegistryValue(string valueName, object value)
        {
            try
            {
                // Opens the key for writing; if it is absent, CreateSubKey makes it along with any
                // missing parent keys.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(registryPath);
                }

                key.SetValue(valueName, value);
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null, "Cannot write to registry.", ex);
            }
        }

        public static object ReadRegistryValue(string valueName)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath);

            if (key == null)
                return null; // Not found

            if (key.GetValue(valueName) != null)
            {
                return key.GetValue(valueName);
            }

            return null; // Not found
        }

        public static bool ReadRegistryBoolean(string value)
        {
            object oVal = ReadRegistryValue(value);
            if (oVal != null)
            {
                bool result = false;
                // TryParse accepts only True or False, ignoring case; any other text leaves false.
                bool.TryParse(oVal.ToString(), out result);
                return result;
            }

            return false;
        }

        public static int ReadRegistryInt(string value)
        {
            object oVal = ReadRegistryValue(value);
            if (oVal != null)
            {
                int result = -1;
                // TryParse sets result to 0 when parsing fails, so non-numeric text yields 0; -1
                // comes back only when the value is missing.
                int.TryParse(oVal.ToString(), out result);
                return result;
            }

            return -1;
        }
    }
}
