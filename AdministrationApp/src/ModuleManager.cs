/*
 * Finds the page assemblies in the administration app folder by file name pattern and loads each
 * one. From each assembly it creates a module from one type, passes it the admin interface, and
 * collects the modules into the Modules array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using jalsaRen.Core;
using jalsaRen.Core.Administration.AdministrationPage;

namespace AdministrationApp
{
	public class ModuleManager
	{
		public AdministrationModule[] Modules { get; private set; }

		public ModuleManager(IAdministrationInterface adminInterface)
		{
			var moduleList = new List<AdministrationModule>();

			string path = Path.Combine(Settings.AdministrationAppPath);

			var dirInfo = new DirectoryInfo(path);
			// Only DLLs whose names match this pattern are treated as page assemblies.
			foreach (FileInfo fi in dirInfo.GetFiles("jalsaRen.Core.Administration.Pages.*.dll"))
			{
				try
				{
					Assembly pageAssembly = Assembly.Load(AssemblyName.GetAssemblyName(fi.FullName));
					if (pageAssembly == null)
					{
						Logger.LogDebug(string.Format("Unable to load '{0}' assembly", fi));
						return;
					}

					foreach (Type type in pageAssembly.GetTypes())
					{
						// The interface is matched by its full name string, so the type only needs
						// to implement an interface with that exact name.
						if (type.GetInterface("jalsaRen.Core.Administration.AdministrationPage.IAdministrationModule") != null)
						{
							var module = pageAssembly.CreateInstance(type.FullName) as AdministrationModule;
							module.Load(pageAssembly, adminInterface);
							moduleList.Add(module);
							// Only the first matching type in each assembly becomes a module.
							break;
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure for one file stops the whole constructor, and the error names
					// that file.
					throw new ApplicationException("Unable to load page from assembly '" + fi.Name + "'.", ex);
				}
			}

			Modules = moduleList.ToArray();
		}
	}
}
