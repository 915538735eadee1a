/*
 * Looks up a localized string in an assembly's embedded resources and falls back to the input text
 * when no translation is found.
 */
using System;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;


namespace jalsaRen.Core
{
 public class LangResource
 {
  /// <summary>
  /// Get Localized String.
  /// </summary>
  /// <param name="translate">String to translate</param>
  /// <param name="assembly">Assembly containing resx file</param>
  /// <returns> Translated string or origingal string.</returns>
  public static string GetResourceString(Assembly assembly, string translate)
  {
   if (translate == null || translate.Length == 0)
   {
    return translate;
   }

   // The base name is the assembly's simple name plus .Resource, and a new ResourceManager is
   // built on every call.
   System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(assembly.GetName().Name + ".Resource", assembly);

   // The current thread's UI culture picks the language, with CurrentCulture as the fallback.
   CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

   if (culture == null)
   {
    culture = CultureInfo.CurrentCulture;
   }

   if (resourceManager != null)
   {
    // An unknown key returns the input string itself.
    return resourceManager.GetString(translate, culture) ?? translate;
   }

   return translate;
  }

 }
}
