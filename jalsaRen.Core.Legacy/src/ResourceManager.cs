/*
 * Looks up localized strings in an assembly's embedded resources, using a base name that ends in
 * .Resource.
 */
using jalsaRen.Core.Enums;
using System;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Globalization;

using jalsaRen.Core.Remoting;

namespace jalsaRen.Core
{
    public sealed class ResourceManager
    {

        /// <summary>
        /// The base name comes from the assembly's simple name. If the resources cannot be found or
        /// loaded, the exception is logged as a warning and the key itself is returned. If the
        /// resources exist but lack the key, GetString returns null, and that null is passed back.
        /// </summary>
        public static string GetResourceString(Assembly assembly, string translateKey)
        {
			try {
				System.Resources.ResourceManager resource = new System.Resources.ResourceManager(assembly.GetName().Name + ".Resource", assembly);
				return resource.GetString(translateKey, ApplicationSettings.CurrentUICulture);
			} catch (Exception ex) {
				Logger.LogEntry("Cannot load resource string " + translateKey + "\n" + ex.ToString(), LogEntryType.leWarning);
			}
			return translateKey;
        }
        
        /// <summary>
        /// Null or empty keys come back unchanged. The base name uses the given namespace, the
        /// culture is the thread's UI culture, and exceptions are not caught here.
        /// </summary>
        public static string GetResourceString(Assembly assembly, string nameSpace, string translate)
        {
			if (translate == null || translate.Length == 0)
				return translate;

			System.Resources.ResourceManager resource = new System.Resources.ResourceManager(nameSpace + ".Resource", assembly);
			CultureInfo info = Thread.CurrentThread.CurrentUICulture;
			if (info == null)
				info = CultureInfo.CurrentCulture;
			if (resource != null) 
				return resource.GetString(translate, info);				
			return translate;
        }
    }
}
