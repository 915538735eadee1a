using System;
using System.Reflection;
using System.IO;

namespace jalsaRen.Core.Helpers
{
	/// <summary>
	/// Provides functionality to resolve assemblies
	/// </summary>
	public class InMemoryAssemblyResolver : MarshalByRefObject
	{
		#region Constructor

		/// <summary>
		/// Runs once per AppDomain, before the type is first used. Inside Visual Studio it does
		/// nothing, so no handler is attached and no serializer assemblies are loaded there.
		/// </summary>
		static InMemoryAssemblyResolver()
		{
			if (!Utility.IsInsideVisualStudio())
			{
				// Handle resolve events by anyone
				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_FakeAssemblyResolve);
				// The handler is attached first so that resolve requests raised by these loads can
				// be answered. An assembly already loaded with an exactly matching full name is
				// used. GetAssemblyName reads only the name, and Load then binds by that full
				// name.
				Assembly.Load(AssemblyName.GetAssemblyName(Path.Combine(ApplicationSettings.InstallPath, "jalsaRen.Shared.XmlSerializers.dll")).FullName);
				Assembly.Load(AssemblyName.GetAssemblyName(Path.Combine(ApplicationSettings.InstallPath, "jalsaRen.Core.XmlSerializers.dll")).FullName);
			}
		}

        #endregion

        #region Private methods

		/// <summary>
		/// Resolves assemblies
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="args">Import info</param>
		/// <returns>Assembly</returns>
		private static Assembly CurrentDomain_FakeAssemblyResolve(Object sender, ResolveEventArgs args)
		{
			// Loop through all assemblies
			foreach (Assembly currentAssembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				// Check for match
				if (currentAssembly.FullName.Equals(args.Name))
				{
					// Return assmbly
					return currentAssembly;
				}
			}

			// Nope
			return null;
		}

		#endregion
	}
}
