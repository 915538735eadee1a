using System.Drawing;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// The GUI's access to resources: system strings from the shared resource assembly, and icons
	/// and images from jalsaRen.Resources.
	/// </summary>
	public static class ResourceManager
	{
		public static jalsaRen.Resources.ResourceManager Instance => jalsaRen.Resources.ResourceManager.Instance;

		public static string GetResourceString(string translateKey)
		{
			return StaticCachedResourceStringManager.GetSharedResourceString(translateKey);
		}

		public static Icon GetModuleIcon(string folderName)
		{
			return jalsaRen.Resources.ResourceManager.GetModuleIcon(folderName);
		}

		public static Bitmap GetModuleRelationImage(string folderName, bool isNew)
		{
			return jalsaRen.Resources.ResourceManager.GetModuleRelationImage(folderName, isNew);
		}

		/// <summary>
		/// Caption of the "add new link" command for one related module, e.g. "Add new link - Contact".
		/// </summary>
		public static string GetAddNewRelationText(string tableName)
		{
			return GetResourceString("MI_AddNewLink") + " - " + ModuleManager.GetModuleResourceString(tableName, "ITEM_OUTLOOK_CAPTION");
		}

		public static string GetAddExistingRelationText(string tableName)
		{
			return GetResourceString("MI_AddExistLink") + " - " + ModuleManager.GetModuleResourceString(tableName, "ITEM_OUTLOOK_CAPTION");
		}
	}
}
