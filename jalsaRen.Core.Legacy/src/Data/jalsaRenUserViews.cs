/*
 * Keeps per-user grid view names in the plugin user settings under a path built from PATH, the
 * folder and the grid type. For example, folder "Contacts" with OutlookGrid gives
 * "\Layouts\Grid\Contacts\OutlookGrid\UserViews\Names\". Each view name is a setting key under
 * that path and its value is the view's order, written by SetViewNameOrder and read back by
 * GetUserViews. The latest chosen view is kept separately in registry settings and announced
 * through the static event. Each method creates its own PluginManager to reach these settings.
 */
using System;
using System.Data;

using jalsaRen.Core;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Data
{
	public static class jalsaRenUserViews
	{
		/// <summary>
		/// Root settings path that every user view path is built on.
		/// </summary>
		public const string PATH = "\\Layouts\\Grid\\";

		/// <summary>
		/// Latest view name changed
		/// </summary>
		/// <param name="latestView">Name of the latest view</param>
		/// <param name="path">Settings path</param>
		public delegate void LatestViewNameEventHandler(string latestView, string path);

		/// <summary>
		/// Specifies the type of the custom view grid
		/// </summary>
		public enum UserViewGridType
		{
			/// <summary>
			/// Outlook grid type
			/// </summary>
			OutlookGrid = 0,
			/// <summary>
			/// Relation data grid type
			/// </summary>
			RelationDataGrid = 1,
			/// <summary>
			/// Custom data grid type
			/// </summary>
			CustomDataGrid = 2
		}

		/// <summary>
		/// Latest view name changed event
		/// </summary>
		public static event LatestViewNameEventHandler OnLatestViewChanged;

		/// <summary>
		/// When no names are stored, this returns an empty array rather than null.
		/// </summary>
		public static string[] GetUserViewNames(string folder, UserViewGridType gridType)
		{
			PluginManager pm = new PluginManager();
			string[] names = pm.UserSettingsInterface.GetSettingsAt(UserViewNamesPath(folder, gridType));
			if (names == null)
			{
				return new string[] { };
			}

			return names;
		}

		public static DataTable GetUserViews(string folder, UserViewGridType gridType)
		{
			PluginManager pm = new PluginManager();
			ICategorizedSettings sm = pm.UserSettingsInterface;

			string path = UserViewNamesPath(folder, gridType);

			string[] names = sm.GetSettingsAt(path);
			// Unlike GetUserViewNames, this returns null when no names are stored.
			if (names == null)
				return null;

			DataTable dt = new DataTable("UserViews");
			dt.Columns.Add("Order", typeof(int));
			dt.Columns.Add("Name", typeof(string));

			DataRow r;
			foreach (string name in names)
			{
				r = dt.NewRow();
				r["Name"] = name;
				// A name with no stored order gets 0.
				r["Order"] = Convert.ToInt32(sm.GetSetting(name, path, 0));
				dt.Rows.Add(r);
			}

			return dt;
		}

		public static bool UserViewExists(string name, string folder, UserViewGridType gridType)
		{
			string[] names = GetUserViewNames(folder, gridType);
			if (names == null) { return false; }

			foreach (string n in names)
			{
				// Matching uses string equality, so it is case-sensitive.
				if (name == n) { return true; }
			}

			return false;
		}

		public static void SetLatestViewSetting(string viewName, string path)
		{
			PluginManager pm = new PluginManager();
			ICategorizedSettings settings = pm.RegistrySettingsInterface;
			// If nothing is stored, the default "None" is compared, so a view named "None" is
			// neither saved nor announced; the event fires only when the stored value actually
			// changes.
			if (((string)settings.GetSetting("LatestView", path, "None")) != viewName)
			{
				settings.SetSetting("LatestView", path, viewName);
				if (OnLatestViewChanged != null)
				{
					OnLatestViewChanged(viewName, path);
				}
			}
		}

		public static void ClearUserViewNames(string folder, UserViewGridType gridType)
		{
			PluginManager pm = new PluginManager();
			// Removes the entire Names path, meaning every view name together with its order.
			pm.UserSettingsInterface.RemovePath(UserViewNamesPath(folder, gridType));
		}

		public static void DeleteUserView(string viewName, string folder, UserViewGridType gridType)
		{
			// This is the view's own folder beside Names; the entry under the Names path is left
			// for ClearUserViewNames.
			string path = PATH + folder + "\\" + gridType.ToString() + "\\UserViews\\" + viewName + "\\";

			PluginManager pm = new PluginManager();
			pm.UserSettingsInterface.RemovePath(path);
		}

		public static void SetViewNameOrder(string viewName, int order, string folder, UserViewGridType gridType)
		{
			PluginManager manager = new PluginManager();
			manager.UserSettingsInterface.SetSetting(viewName, UserViewNamesPath(folder, gridType), order);
		}

		private static string UserViewNamesPath(string folder, UserViewGridType gridType)
		{
			return PATH + folder + "\\" + gridType.ToString() + "\\UserViews\\Names\\";
		}
	}
}
