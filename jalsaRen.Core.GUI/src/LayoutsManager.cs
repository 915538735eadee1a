using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// The form layouts of one module: the system layout (Guid.Empty) and the stored ones (table
	/// Layouts), which of them is active for all item types (the Default flag), and the layouts
	/// assigned to single item types (table LayoutsModels).
	/// </summary>
	public class LayoutsManager
	{
		private readonly IUserLicenseLocalItemStore itemStore;
		private readonly string folderName;
		private readonly byte objectTypeId;

		private List<LayoutItem> layouts;
		private LayoutModelItem[] layoutsModels;
		// Raised by ClearLayoutsCache/ClearLayoutsModelsCache (server changes): every manager drops what it loaded before.
		private static int layoutsVersion, layoutsModelsVersion;
		private int loadedLayoutsVersion, loadedLayoutsModelsVersion;

		public LayoutsManager(IUserLicenseLocalItemStore itemStore, string folderName)
		{
			this.itemStore = itemStore ?? throw new ArgumentNullException(nameof(itemStore));
			this.folderName = folderName ?? throw new ArgumentNullException(nameof(folderName));
			objectTypeId = ObjectTypeItem.ObjectTypeId(itemStore, folderName);
		}

		/// <summary>
		/// The system layout first, then the stored layouts of the module.
		/// </summary>
		public IEnumerable<LayoutItem> GetAvailableLayouts()
		{
			DropStaleCaches();
			if (layouts == null)
			{
				var storedLayouts = itemStore.SearchItems($"ObjectTypeID = @ObjectTypeID AND ItemState <> {(int)ItemState.Deleted}", "Layouts",
						new[] { new DbQueryParameter("@ObjectTypeID", objectTypeId) })
					.Select(x => new LayoutItem(x, itemStore))
					.ToList();

				var systemLayout = LayoutItem.GetSystemDefaultLayout(ResourceManager.GetResourceString("SystemLayout"));
				// The system layout is active only while no stored layout is marked as the default.
				systemLayout.IsDefault = !storedLayouts.Any(x => x.IsDefault);
				storedLayouts.Insert(0, systemLayout);
				layouts = storedLayouts;
			}
			return layouts;
		}

		public LayoutItem GetLayout(Guid layoutGuid)
		{
			return GetAvailableLayouts().FirstOrDefault(x => x.ItemGuid == layoutGuid)
				?? throw new InvalidOperationException($"Layout '{layoutGuid}' of folder '{folderName}' does not exist");
		}

		/// <summary>
		/// The layout assigned to the item type, or else the layout active for all types.
		/// </summary>
		public Guid GetActiveLayoutGuid(Guid? itemTypeGuid = null)
		{
			if (itemTypeGuid.HasValue)
			{
				var layoutModel = GetLayoutsModels(objectTypeId).FirstOrDefault(x => x.ItemTypeGuid == itemTypeGuid.Value);
				if (layoutModel != null && GetAvailableLayouts().Any(x => x.ItemGuid == layoutModel.LayoutGuid))
				{
					return layoutModel.LayoutGuid;
				}
			}
			return GetAvailableLayouts().First(x => x.IsDefault).ItemGuid;
		}

		public bool IsLayoutActive(Guid layoutGuid)
		{
			return GetActiveLayoutGuid() == layoutGuid;
		}

		/// <summary>
		/// Makes the layout the one for all item types; Guid.Empty returns to the system layout.
		/// </summary>
		public void SetActiveLayout(Guid layoutGuid)
		{
			foreach (LayoutItem layout in GetAvailableLayouts().Where(x => !x.IsSystem && x.IsDefault != (x.ItemGuid == layoutGuid)))
			{
				OutlookItem item = itemStore.LoadItem(layout.ItemGuid, "Layouts");
				item.SetBoolean("Default", layout.ItemGuid == layoutGuid);
				itemStore.SaveItem(item);
			}
			ResetLayoutsCache();
		}

		public IEnumerable<LayoutModelItem> GetLayoutsModels(byte objectTypeId)
		{
			if (objectTypeId != this.objectTypeId)
			{
				return LoadLayoutsModels(objectTypeId);
			}
			DropStaleCaches();
			return layoutsModels ?? (layoutsModels = LoadLayoutsModels(objectTypeId));
		}

		public void AssignLayoutToType(Guid itemTypeGuid, Guid layoutGuid)
		{
			var layoutModel = new OutlookItem("LayoutsModels");
			layoutModel.SetByte("ObjectTypeID", objectTypeId);
			layoutModel.SetGuid("LayoutGUID", layoutGuid);
			layoutModel.SetGuid("ItemTypeGUID", itemTypeGuid);
			itemStore.SaveItem(layoutModel);
			// The new record is added to the cache, so no reload is needed.
			if (layoutsModels != null)
			{
				layoutsModels = layoutsModels.Concat(new[] { new LayoutModelItem(layoutGuid, itemTypeGuid) }).ToArray();
			}
		}

		/// <summary>
		/// Saves the current layout of the form under the name; a stored layout of the same name is
		/// overwritten.
		/// </summary>
		public LayoutItem SaveLayout(jalsaRenOutlookFormLayoutControl layoutControl, string fileAs)
		{
			string definition;
			using (var stream = new MemoryStream())
			{
				layoutControl.SaveLayoutToStream(stream);
				definition = Encoding.UTF8.GetString(stream.ToArray());
			}

			LayoutItem existing = GetAvailableLayouts().FirstOrDefault(x => !x.IsSystem && string.Equals(x.FileAs, fileAs, StringComparison.CurrentCultureIgnoreCase));
			OutlookItem item = existing != null ? itemStore.LoadItem(existing.ItemGuid, "Layouts") : new OutlookItem("Layouts");
			if (existing == null)
			{
				item.SetByte("ObjectTypeID", objectTypeId);
				item.SetBoolean("Default", false);
				item.SetBoolean("System", false);
			}
			item.SetString("FileAs", fileAs);
			item.SetString("Definition", definition);
			itemStore.SaveItem(item);

			ResetLayoutsCache();
			return GetLayout(item.ItemGuid);
		}

		public void RestoreLayout(jalsaRenOutlookFormLayoutControl layoutControl, Guid layoutGuid)
		{
			using (Stream definition = GetLayout(layoutGuid).GetDefinition())
			{
				layoutControl.RestoreLayoutFromStream(definition);
			}
		}

		public static void ClearLayoutsCache() => System.Threading.Interlocked.Increment(ref layoutsVersion);

		public static void ClearLayoutsModelsCache() => System.Threading.Interlocked.Increment(ref layoutsModelsVersion);

		private void DropStaleCaches()
		{
			if (loadedLayoutsVersion != layoutsVersion) { layouts = null; loadedLayoutsVersion = layoutsVersion; }
			if (loadedLayoutsModelsVersion != layoutsModelsVersion) { layoutsModels = null; loadedLayoutsModelsVersion = layoutsModelsVersion; }
		}

		public void ResetLayoutsCache()
		{
			layouts = null;
		}

		public void ResetLayoutsModelsCache()
		{
			layoutsModels = null;
		}

		private LayoutModelItem[] LoadLayoutsModels(byte objectTypeId)
		{
			return itemStore.SearchItems($"ObjectTypeID = @ObjectTypeID AND ItemState <> {(int)ItemState.Deleted}", "LayoutsModels",
					new[] { new DbQueryParameter("@ObjectTypeID", objectTypeId) })
				.Select(x => new LayoutModelItem(x.GetGuid("LayoutGUID").Value, x.GetGuid("ItemTypeGUID").Value))
				.ToArray();
		}
	}
}
