using System.Collections.Generic;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;

namespace jalsaRen.Core.GUI.Helpers.Profile
{
	/// <summary>
	/// Entry of the item picture's context menu in the item window, taken over from a picture
	/// command of the form's photo box (load, save, cut, copy, paste, delete).
	/// </summary>
	public class ProfilePictureMenuItemDescriptor : MenuItemDescriptor
	{
		/// <summary>
		/// The picture commands offered in the item window.
		/// </summary>
		internal static readonly HashSet<StringId> supportedMenuItemTags = new HashSet<StringId>
		{
			StringId.PictureEditMenuLoad,
			StringId.PictureEditMenuSave,
			StringId.PictureEditMenuCut,
			StringId.PictureEditMenuCopy,
			StringId.PictureEditMenuPaste,
			StringId.PictureEditMenuDelete
		};

		private readonly jalsaRenPhotoBox photoBox;
		private readonly DXMenuItem menuItem;

		public ProfilePictureMenuItemDescriptor(jalsaRenPhotoBox photoBox, DXMenuItem menuItem)
			: base(menuItem.GenerateClickEvent)
		{
			this.photoBox = photoBox;
			this.menuItem = menuItem;
			Caption = menuItem.Caption;
		}

		/// <summary>
		/// Reads the command's state again, e.g. after the picture changed.
		/// </summary>
		public void Refresh()
		{
			RaisePropertyChanged(nameof(Enabled));
			RaisePropertyChanged(nameof(Visibility));
		}

		protected override bool IsEnabled() => menuItem.Enabled && photoBox.IsEditable;

		protected override System.Windows.Visibility GetVisibility() => menuItem.Visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
	}
}
