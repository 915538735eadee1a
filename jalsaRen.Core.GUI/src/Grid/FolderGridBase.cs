using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;

namespace jalsaRen.Core.GUI.Grid
{
	/// <summary>
	/// Base of the grids that show the items of one module folder: holds the item store and the
	/// user's permissions, opens items and creates new ones, and declares the data loading, print
	/// and export commands that the hosting windows call.
	/// </summary>
	public abstract class FolderGridBase : GridUserControl
	{
		private IUserLicenseLocalItemStore itemStore;

		public abstract string TableName { get; }

		protected internal override IUserLicenseLocalItemStore ItemStore => itemStore;

		public PermissionsManager PermissionsManager { get; private set; }

		public ControlPermissions ControlPermissions { get; private set; }

		public GlobalSettingsManager GlobalSettingsManager { get; private set; }

		/// <summary>
		/// New items may be created when the user may create items in the grid's module.
		/// </summary>
		public override bool IsNewItemAllowed => PermissionsManager != null && PermissionsManager.CanCreateItemsInModule(TableName);

		public abstract void LoadData();

		public abstract void LoadDataAsync();

		public abstract void BulkPrint(bool waitOnData = true);

		public abstract void XmlExport();

		public abstract void XlsExport();

		public abstract void XlsTemplateExport();

		/// <summary>
		/// Opens an item of a module that has no window of its own.
		/// </summary>
		protected abstract void OpenItemInOutlook(ItemIdentificator itemIdentificator);

		protected void InitGridInternal(IUserLicenseLocalItemStore itemStore)
		{
			this.itemStore = itemStore ?? throw new System.ArgumentNullException(nameof(itemStore));
			PermissionsManager = PermissionsManager.Create(itemStore);
			ControlPermissions = new ControlPermissions(itemStore);
			GlobalSettingsManager = new GlobalSettingsManager(itemStore, PermissionsManager);
		}

		/// <summary>
		/// Opens the item in its module's window, or in Outlook when the module has no window and
		/// the window is not asked for.
		/// </summary>
		protected virtual void OpenItem(ItemIdentificator itemIdentificator, bool forceOpenDetail = false, bool forceOpenAttachment = false)
		{
			if (!forceOpenDetail && !ModuleManager.GetModuleInformation(itemIdentificator.FolderName).HasDetailWindow)
			{
				OpenItemInOutlook(itemIdentificator);
				return;
			}

			WindowManager.OpenWindow(itemIdentificator.FolderName, itemIdentificator.ItemGuid, forceOpenAttachment);
		}

		protected virtual void OpenItems(ItemIdentificator[] itemIdentificators, bool forceOpenDetail, bool forceOpenAttachment)
		{
			foreach (ItemIdentificator itemIdentificator in itemIdentificators)
			{
				OpenItem(itemIdentificator, forceOpenDetail, forceOpenAttachment);
			}
		}

		protected internal override void OnNewItemClicked()
		{
			WindowManager.NewWindow(TableName);
		}

		protected string GetCaption(string resourceKey)
		{
			return ResourceManager.GetResourceString(resourceKey);
		}

		/// <summary>
		/// The form the grid is placed on; a grid hosted outside a form (in Outlook) is its own owner.
		/// </summary>
		protected IWin32Window GetParentWindow()
		{
			return (IWin32Window)FindForm() ?? this;
		}
	}
}
