/*
 * Stores and reads settings as values under a fixed key in the current user's registry hive, with
 * typed readers that fall back to defaults when a value is absent.
 */
using System;
using Microsoft.Win32;

namespace jalsaRen.Core.Administration.AdministrationPage
{
  public static class RegistryUtility
  {
    private const string registryPath = @"Software\Memos\jalsaRenAdministration\";

    public static void CreateRegistryValue(string valueName, object value)
    {
      // Opens the key writable and creates it on first use.
      RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath, true);

      if (key == null)
        key = Registry.CurrentUser.CreateSubKey(registryPath);

      key.SetValue(valueName, value);
    }

    public static object ReadRegistryValue(string valueName)
    {
      RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath);

      if (key == null)
        return null;

      if (key.GetValue(valueName) != null)
        return key.GetValue(valueName);

      return null;
    }

    public static bool ReadRegistryBoolean(string value)
    {
      object regObj = ReadRegistryValue(value);

      if (regObj != null)
      {
        bool TempBool;
        // A stored value that is not true or false reads as false, the same as a missing one.
        Boolean.TryParse(regObj.ToString(), out TempBool);
        return TempBool;
      }

      return false;
    }

    /// <summary>
    /// Returns -1 when the value or key is missing, but 0 when a value exists and does not parse as
    /// an int, e.g. the string abc.
    /// </summary>
    public static int ReadRegistryInt(string value)
    {
      object regObj = ReadRegistryValue(value);

      if (regObj != null)
      {
        int TempInt;
        Int32.TryParse(regObj.ToString(), out TempInt);
        return TempInt;
      }

      return -1;
    }
  }
}
