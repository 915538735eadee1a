/*
 * Maps color schemes to the skin names passed to SetSkinStyle by the controls, and reads the
 * user's scheme choice from the current-user registry.
 */
namespace Office.Windows.Controls
{
  using System;
  using DevExpress.UserSkins;
  using Microsoft.Win32;

  public class Office2007
  {
    public static Office2007Schemes CurrentTheme
    {
      get
      {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\12.0\Common");
        // A missing key or Theme value yields Blue; a value that names no Office2007Schemes member
        // makes Enum.Parse throw.
        if (key != null)
        {
          object value = key.GetValue("Theme");
          if (value != null)
          {
            return (Office2007Schemes)Enum.Parse(typeof(Office2007Schemes), value.ToString());
          }

          key.Close();
        }

        return Office2007Schemes.Blue;
      }
    }

    /// <summary>
    /// Only Black, Blue and Silver have skin names; any other value throws ArgumentException.
    /// </summary>
    public static string GetOfficeSkinName(Office2007Schemes scheme)
    {
      switch (scheme)
      {
        case Office2007Schemes.Black:
          return "Office 2007 Black";
        case Office2007Schemes.Blue:
          return "Office 2007 Blue";
        case Office2007Schemes.Silver:
          return "Office 2007 Silver";
        default:
          throw new ArgumentException(string.Format("Office 2007 scheme {0} is not implemented.", scheme));
      }
    }

    public static void RegisterOfficeSkins()
    {
      OfficeSkins.Register();
    }
  }
}
