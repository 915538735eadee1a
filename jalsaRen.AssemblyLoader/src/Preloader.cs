/*
 * Preloads a fixed set of library and application assemblies into the current AppDomain for a
 * given host process, reading the installation directory from the local-machine registry once at
 * construction. During PreloadAssemblies a resolve handler maps each failed name lookup to a DLL
 * file in that directory. Afterwards that handler is swapped for one that only returns assemblies
 * already loaded, matched by full name, and the finalizer detaches this second handler.
 */
using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Resources;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace jalsaRen.AssemblyLoader
{
	[Guid("90133EEF-E17F-4f70-AF2A-20B466813DBE")]
	[ProgId("jalsaRenOutlookClient.Preloader")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Preloader : IPreloader
	{
		#region Constants

		/// <summary>
		/// Opened read-only under HKEY_LOCAL_MACHINE; its InstallPath value supplies the directory.
		/// </summary>
		public const string REGISTRY_KEY = "Software\\Memos\\jalsaRen Outlook Client";

		/// <summary>
		/// Full strong names, so Assembly.Load binds only to these exact versions and public key
		/// tokens.
		/// </summary>
		public const string DX_DATA        = "DevExpress.Data.v7.1, Version=7.1.4.0, Culture=neutral, PublicKeyToken=79868b8147b5eae4";
		public const string DX_OFFICESKINS = "DevExpress.OfficeSkins.v7.1, Version=7.1.4.0, Culture=neutral, PublicKeyToken=95fc6c5621878f0a";
		public const string DX_UTILS       = "DevExpress.Utils.v7.1, Version=7.1.4.0, Culture=neutral, PublicKeyToken=79868b8147b5eae4";
		public const string DX_XTRABARS    = "DevExpress.XtraBars.v7.1, Version=7.1.4.0, Culture=neutral, PublicKeyToken=79868b8147b5eae4";
		public const string DX_XTRAEDITORS = "DevExpress.XtraEditors.v7.1, Version=7.1.4.0, Culture=neutral, PublicKeyToken=79868b8147b5eae4";
		public const string DX_XTRAGRID    = "DevExpress.XtraGrid.v7.1, Version=7.1.4.0, Culture=neutral, PublicKeyToken=79868b8147b5eae4";

		#endregion

		/// <summary>
		/// Null when the registry lookup fails, in which case PreloadAssemblies loads nothing.
		/// </summary>
		private readonly string path;

		public Preloader()
		{
			path = GetInstallationDirectory();
		}

		~Preloader()
		{
			// Removal works with a fresh delegate because delegates compare equal by target and
			// method.
			AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(this.CurrentDomain_FakAssemblyResolve);
		}

		public void PreloadAssemblies(TargetProcess process)
		{
			// Attached before loading so names the default probing cannot find are looked up in
			// the installation directory.
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
			try
			{
				if (path != null)
				{
					switch (process)
					{
						case TargetProcess.Outlook:
							PreloadOutlook();
							break;
						case TargetProcess.Word:
						// Excel shares Word's list; any other enum value loads nothing.
						case TargetProcess.Excel:
							PreloadWord();
							break;
					}
				}
			}
			finally
			{
				// Runs even if a load throws, so the directory handler does not outlive the
				// preload; the exception still propagates to the caller.
				AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(this.CurrentDomain_FakAssemblyResolve);
			}
		}

		/// <summary>
		/// Assemblies loaded from a file path sit in a separate load context, so a later bind by
		/// name can miss them; this returns the matching already-loaded assembly, or null to let
		/// resolution fail.
		/// </summary>
		private Assembly CurrentDomain_FakAssemblyResolve(object sender, ResolveEventArgs args)
		{
			Assembly[] appAssemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly assm in appAssemblies)
			{
				if (assm.FullName.Equals(args.Name))
				{
					return assm;
				}
			}

			return null;
		}

		private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			// Keeps the simple name before the first comma, e.g. "jalsaRen.Core, Version=..."
			// becomes jalsaRen.Core.dll under path.
			string dllName = args.Name.Substring(0, args.Name.IndexOf(",")) + ".dll";

			return Assembly.LoadFrom(path + @"\" + dllName);
		}

		private void PreloadOutlook()
		{
			Assembly.Load(DX_DATA);
			Assembly.Load(DX_OFFICESKINS);
			Assembly.Load(DX_UTILS);
			Assembly.Load(DX_XTRABARS);
			Assembly.Load(DX_XTRAEDITORS);
			Assembly.Load(DX_XTRAGRID);


			// GetAssemblyName reads the identity from the file without loading it, so the full
			// name can be bound; a missing file throws and skips the remaining loads.
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.CachedDataInterface.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.DataInterface.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.MSSQLDataInterface.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.OutlookAccess.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.OutlookSynchronization.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.Remoting.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.XmlSerializers.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Shared.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.GUI.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\Office.Windows.Controls.dll").FullName);
		}

		private void PreloadWord()
		{
			// A shorter subset than the Outlook list: three library assemblies and seven
			// application ones.
			Assembly.Load(DX_DATA);
			Assembly.Load(DX_UTILS);
			Assembly.Load(DX_XTRAEDITORS);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.CachedDataInterface.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.DataInterface.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.Remoting.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Shared.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.GUI.dll").FullName);
			Assembly.Load(AssemblyName.GetAssemblyName(path + @"\jalsaRen.Core.OutlookAccess.dll").FullName);
		}

		/// <summary>
		/// Yeild installation directory
		/// </summary>
		private string GetInstallationDirectory()
		{
			// Open registry key where app installation location is recorded
			RegistryKey inRegistryKey = null;

			try
			{
				// OpenSubKey yields null for a missing key, so GetValue then throws and the catch
				// returns null; any other read error also returns null.
				inRegistryKey = Registry.LocalMachine.OpenSubKey(REGISTRY_KEY, false);

				object installDir = inRegistryKey.GetValue("InstallPath");
				if (installDir != null)
				{
					return installDir.ToString();
				}
				else
				{
					return null;
				}
			}
			catch (Exception)
			{
				return null;
			}
			finally
			{
				// Closed on every path, including the early returns.
				if (inRegistryKey != null)
				{
					inRegistryKey.Close();
				}
			}
		}
	}
}
