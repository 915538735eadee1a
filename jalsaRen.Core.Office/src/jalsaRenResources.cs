/*
 * Static helpers that fetch localized strings, module table definitions and embedded text
 * resources. Module strings are cached under a lock in a hashtable keyed by folder and key; other
 * translations go to StaticCachedResourceStringManager for a chosen assembly. Table definition
 * calls pass straight to ModuleManager, and the two embedded-resource readers differ in how they
 * name the resource and handle a missing one.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Office
{
	[ComVisible(false)]
	public static class jalsaRenResources
	{
		private static readonly Hashtable asmStrings = new Hashtable();
		/// <summary>
		/// Keys have the form folder + "/" + translate; values are whatever ModuleManager returned.
		/// </summary>
		private static readonly Hashtable modStrings = new Hashtable();



		public static string GetModuleResourceString(string folder, string translate)
		{
			// The lock covers the ModuleManager call too, so concurrent callers wait even for
			// other keys.
			lock (modStrings)
			{
				// Example: folder "Contacts" and key "Title" give "Contacts/Title". Contains tests
				// the key, so a null result is cached and not fetched again.
				string res = folder + "/" + translate;
				if (modStrings.Contains(res))
					return (string)modStrings[res];
				else
				{
					string m = ModuleManager.GetModuleResourceString(folder, translate);
					modStrings[res] = m;
					return m;
				}
			}
		}

		public static TableDefinition GetModuleTableDefinition(IUserLicenseLocalItemStore itemStore, string folder)
		{
			return ModuleManager.GetTableDefinition(itemStore, folder, null);
		}

		public static TableDefinition GetModuleTableDefinitionByModuleName(IUserLicenseLocalItemStore itemStore, string moduleName)
		{
			return ModuleManager.GetTableDefinitionByModuleName(itemStore, moduleName);
		}

		public static string LoadXmlResourcesAsText(string resourceName)
		{
			Assembly thisApp = typeof(jalsaRenResources).Assembly;
			// The name is used as given, with no namespace prefix; a missing resource yields a
			// null stream, which StreamReader rejects with ArgumentNullException.
			using (StreamReader reader = new StreamReader(thisApp.GetManifestResourceStream(resourceName)))
			{
				return reader.ReadToEnd();
			}
		}
		public static string LoadStringFromResource(Type type, string resourceName)
		{
			try
			{
				// Load the embedded xml data file.
				using (Stream aStream = type.Assembly.GetManifestResourceStream(type.Namespace + "." + resourceName))
				{
					// The looked-up name is the type's namespace plus resourceName, e.g. namespace
					// A.B and "view.xml" give "A.B.view.xml".
					if (aStream == null)
					{
						throw new NullReferenceException("Cannot find the view resource " + resourceName);
					}

					using (StreamReader reader = new StreamReader(aStream))
					{
						return reader.ReadToEnd();
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a missing resource, is reported through ErrorForm and
				// null is returned, so callers must handle null.
				ErrorForm.DumpException(null, "Failed to load string from resource in jalsaRenOutlokAddin", ex);
				return null;
			}
		}

		public static string Translate(Type type, string translateKey)
		{
			Assembly assembly = type.Assembly;
			return StaticCachedResourceStringManager.GetResourceString(assembly, translateKey);
		}

		public static string Translate(string translateKey)
		{
			// GetExecutingAssembly returns the assembly holding this class, not the caller's.
			Assembly assembly = Assembly.GetExecutingAssembly();
			return StaticCachedResourceStringManager.GetResourceString(assembly, translateKey);
		}

		public static string Translate(Assembly assembly, string translateKey)
		{
			return StaticCachedResourceStringManager.GetResourceString(assembly, translateKey);
		}
	}
}
