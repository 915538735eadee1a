/*
 * Chooses the application's visual style from the registry: if an Office 12.0 Outlook install path
 * is recorded, Office 2007 skins are registered and applied, otherwise the Office 2003 style with
 * the current XP theme colors is used.
 */
using System;
using Microsoft.Win32;
using Office.Windows.Controls;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace jalsaRen.Core
{
 public static class Design	
 {

  public static void SetCurrentStyle()
  {
   // A registry read failure propagates as an exception instead of falling back to the XP branch.
   if (IsOffice2007Installed())
   {
    Office2007.RegisterOfficeSkins();
    LookAndFeel.CurrentOffice2007Scheme = Office2007.CurrentTheme;
    LookAndFeel.CurrentStyle = Style.Office2007;
    UserLookAndFeel.Default.SetSkinStyle(Office2007.GetOfficeSkinName(LookAndFeel.CurrentOffice2007Scheme));

    SkinManager.EnableFormSkinsIfNotVista();
   }
   else
   {
    LookAndFeel.CurrentXpTheme = XPThemeColors.CurrentTheme;
    LookAndFeel.CurrentStyle = Style.Office2003;
    UserLookAndFeel.Default.SetWindowsXPStyle();
   }
  }

  private static bool IsOffice2007Installed()
  {
   RegistryKey key = null;
   try
   {
    key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\Outlook\InstallRoot", false);
    if (key == null)
    {
     return false;
    }

    // A key without a Path value counts as not installed.
    if (key.GetValue("Path") == null)
    {
     return false;
    }

    return true;
   }
   catch (Exception ex)
   {
    throw new Exception(string.Format("Cannot read Outlook version from the registry."), ex);
   }
   finally
   {
    // Runs on every exit, including both early returns.
    if (key != null)
    {
     key.Close();
    }
   }
  }
 }
}
