/*
 * Looks up localized strings in this assembly's "<assembly name>.Resource" resources for the
 * current UI culture.
 */
using System;
using System.Reflection;
using System.Resources;

namespace jalsaRen.Core.DocumentStub
{
	public abstract class ResourceManager
	{
		public static string GetResourceString(string TranslateKey)
		{
			try
			{
				// A missing key makes GetString return null; only an exception logs the error and
				// returns the key itself.
				System.Resources.ResourceManager rm = new System.Resources.ResourceManager(Assembly.GetExecutingAssembly().GetName().Name + ".Resource", Assembly.GetExecutingAssembly());
				return rm.GetString(TranslateKey, ApplicationSettings.CurrentUICulture);
			}
			catch (Exception ex)
			{
				Logger.LogError("Cannot load form resource string '" + TranslateKey + "'", ex);
				return TranslateKey;
			}
		}
	}
}
