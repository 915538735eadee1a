using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Settings.UserSettingsPage;

namespace jalsaRen.Core.Settings
{
	/// <summary>
	/// The user settings, created by name by <c>jalsaRen.Core.SettingsLoader</c> and
	/// <c>jalsaRen.Core.Proxy.Settings</c>: shows the settings dialog with every page found in the
	/// page assemblies beside this one, ordered by <see cref="IUserSettingsPage.PageOrder"/>.
	/// </summary>
	public class Settings : IDisposable
	{
		private const string PAGE_ASSEMBLIES = "jalsaRen.Core.Settings.Pages.*.dll";

		private IUserLicenseLocalItemStore itemStore;

		private SettingsDialog dialog;

		public void ShowDialog()
		{
			Dispose();
			itemStore = CreateItemStore();
			dialog = new SettingsDialog(itemStore, LoadPages());
			dialog.ShowDialog();
		}

		public void Dispose()
		{
			dialog?.Dispose();
			dialog = null;
			itemStore?.Dispose();
			itemStore = null;
		}

		/// <summary>
		/// Null when the local database cannot be opened: the pages that need it are then shown greyed out.
		/// </summary>
		private static IUserLicenseLocalItemStore CreateItemStore()
		{
			try
			{
				return DataStorage.CreateCachedItemStore();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to open the local database for the settings", ex);
				return null;
			}
		}

		/// <summary>
		/// Creates one instance of each page class; a page that fails to load is logged and left out.
		/// </summary>
		private static List<IUserSettingsPage> LoadPages()
		{
			var pages = new List<IUserSettingsPage>();
			string folder = Path.GetDirectoryName(typeof(Settings).Assembly.Location);
			foreach (string file in Directory.GetFiles(folder, PAGE_ASSEMBLIES))
			{
				try
				{
					Assembly pageAssembly = Assembly.Load(AssemblyName.GetAssemblyName(file));
					foreach (Type type in pageAssembly.GetExportedTypes().Where(IsPageType))
					{
						pages.Add((IUserSettingsPage)Activator.CreateInstance(type));
					}
				}
				catch (Exception ex)
				{
					Logger.LogError("Unable to load settings page from assembly '" + Path.GetFileName(file) + "'", ex);
				}
			}
			return pages.OrderBy(p => p.PageOrder).ToList();
		}

		private static bool IsPageType(Type type)
		{
			return type.IsClass && !type.IsAbstract && typeof(IUserSettingsPage).IsAssignableFrom(type) && typeof(Control).IsAssignableFrom(type);
		}
	}
}
