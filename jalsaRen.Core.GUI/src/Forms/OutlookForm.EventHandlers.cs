/*
 * Handles the ribbon and panel events of an item detail form. Layout buttons save, list, switch
 * and restore form layouts through ItemDetailContainer, which tracks CurrentLayoutGuid, and the
 * design menu is recreated after changes so it matches the stored layouts. The Categorize popup is
 * built from stored categories: each check item carries its category Guid in Tag, and two special
 * buttons carry string tags. View buttons switch between the general, custom fields and history
 * panels. The zoom editor and the rich edit view update each other, and the shared isZoomChanging
 * flag keeps either update from feeding back into the other.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraRichEdit.UI;
using DevExpress.XtraSplashScreen;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using MsOutlook = Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.GUI.Forms
{
	/// <summary>
	/// Defines general form for jalsaRen Delphi and jalsaRen Spark.
	/// </summary>
	public partial class OutlookForm : RibbonFormBase, IDataItemDetailForm
		, IResourcesProvider
		, ILinkableDataItemContainer
		, IOutlookDialog, IPrintableForm, IOutlookItemContainer
	{
		#region public nested enum ViewType

		/// <summary>
		/// Defines view types, supported in this form.
		/// </summary>
		public enum ViewType
		{
			General,
			CustomFields,
			History
		}

		#endregion

		#region Event handlers

		private void OnLayoutSaveButtonClick( object sender, ItemClickEventArgs e )
		{
			ItemDetailContainer.SaveLayout();
			RecreateDesignFormMenu();

			// The enabled state is refreshed only while the button is shown, and the button is
			// disabled when the saved current layout is already the active one.
			if ( barButtonLayoutSetAsActive.Visibility == BarItemVisibility.Always )
			{
				barButtonLayoutSetAsActive.Enabled = !ItemDetailContainer.IsLayoutActive( ItemDetailContainer.CurrentLayoutGuid );
			}

			SetCustomizeLayoutWindowTitle();
		}

		private void OnLayoutModifyListButtonClick( object sender, ItemClickEventArgs e )
		{
			using ( var listDialog = new ModifyListOfFormLayouts( ItemStore, FolderName ) )
			{
				listDialog.ShowDialog();
				// Unless the dialog closes with OK, the handler returns before the menu is rebuilt
				// or any layout is restored.
				if ( listDialog.DialogResult != DialogResult.OK )
				{
					return;
				}
			}

			RecreateDesignFormMenu();
			var layoutToRestoreItemGuid = ItemDetailContainer.GetLayoutItemGuid();
			// A layout is reloaded only when the container's chosen layout differs from the one on
			// display.
			if ( layoutToRestoreItemGuid != ItemDetailContainer.CurrentLayoutGuid )
			{
				GUI.Common.Design.DisplayWaitCursor( () =>
				{
					ItemDetailContainer.RestoreFormLayout( layoutToRestoreItemGuid );
				} );
			}
		}

		private void OnQuitDesignButtonClick( object sender, ItemClickEventArgs e )
		{
			ItemDetailContainer.QuitLayoutCustomization();
		}

		private void OnBarButtonLayoutItemClick( object sender, ItemClickEventArgs e )
		{
			if ( !( e.Item is BarCheckItem barButton ) )
			{
				throw new InvalidOperationException( "OnBarButtonLayoutItemClick can be raised only by BarCheckItem" );
			}

			// Tag is unboxed as a Guid, so a tag of any other type throws InvalidCastException.
			var newLayoutGuid = ( Guid )barButton.Tag;
			if ( ItemDetailContainer.CurrentLayoutGuid == newLayoutGuid )
			{
				//reset checked if click to currently selected item.
				barButton.Checked = true;
				return;
			}

			GUI.Common.Design.DisplayWaitCursor( () =>
			{
				ItemDetailContainer.RestoreFormLayout( newLayoutGuid );
				CustomizeLayout();
			} );

			// RestoreFormLayout can leave the current layout unchanged, and then the check this
			// click set on the item is cleared.
			if ( ItemDetailContainer.CurrentLayoutGuid != newLayoutGuid ) //if layout not restored
			{
				barButton.Checked = false;
			}
		}

		private void OnBeforePopupMenuCategorizePopup( object sender, CancelEventArgs e )
		{
			// A null result becomes an empty array, so the Contains checks below still work.
			Guid[] itemCategoryGuids = new jalsaRen.Core.Data.RelationsManager( itemStore ).GetRelatedItemIdentifiers( ItemGuid, "GROUP", "Groups" ) ?? new Guid[0];
			var cm = new CategoriesManager( itemStore, PermissionsManager );
			var categoriesList = cm.GetCategoriesList();

			// The menu is rebuilt only when the category count differs from the non-check item
			// count or a check item refers to a category that no longer exists; otherwise only
			// check states and permissions are refreshed in place.
			if ( ( categoriesList.Count != popupMenuCategorize.ItemLinks.Count - 2 ) || // -2 for special items "Add New Category..." and "Manage categories"
				( popupMenuCategorize.ItemLinks.OfType<BarCheckItemLink>().Any( x => !categoriesList.ContainsKey( ( Guid )x.Item.Tag ) ) ) )
			{
				// For example, 5 categories with 7 links (five check items plus the two special
				// buttons) are refreshed in place, while a sixth category gives 6 against 5 and
				// leads here. Existing items are reused by their Guid tag, so their click handler
				// is not attached a second time. Duplicate Guid tags would make ToDictionary
				// throw.
				var existedItems = popupMenuCategorize.ItemLinks.OfType<BarCheckItemLink>().ToDictionary( x => ( Guid )x.Item.Tag, y => y.Item );
				var addNewCategoryItem = popupMenuCategorize.ItemLinks.OfType<BarButtonItemLink>().SingleOrDefault( x => Equals( x.Item.Tag, "MENU_ITEM_ADD_NEW_CATEGORY" ) )?.Item;
				var manageCategoriesItem = popupMenuCategorize.ItemLinks.OfType<BarButtonItemLink>().SingleOrDefault( x => Equals( x.Item.Tag, "MENU_ITEM_MANAGE_CATEGORIES" ) )?.Item;

				popupMenuCategorize.ItemLinks.Clear();

				foreach ( var category in categoriesList.Values )
				{
					if ( !existedItems.TryGetValue( category.ItemGuid, out BarItem barItem ) )
					{
						// Only newly created items get their checked state from the item's current
						// categories.
						barItem = new BarCheckItem
						{
							Caption = category.CategoryName,
							Tag = category.ItemGuid,
							Checked = itemCategoryGuids.Contains( category.ItemGuid )
						};
						barItem.ItemClick += OnCategorizeMenuItemClick;
					}
					popupMenuCategorize.AddItem( barItem );
				}

				if ( addNewCategoryItem is null )
				{
					addNewCategoryItem = new BarButtonItem( Ribbon.Manager, ResourceManager.GetResourceString( "NewCategory" ), barButtonCategorize.ImageIndex )
					{
						Enabled = PermissionsManager.CanCreateItemsInModule( "Groups" ),
						Tag = "MENU_ITEM_ADD_NEW_CATEGORY"
					};
					addNewCategoryItem.ItemClick += OnAddNewCategoryMenuItemItemClick;
				}
				// Passing true starts a new group, which separates the special buttons from the
				// category items.
				popupMenuCategorize.ItemLinks.Add( addNewCategoryItem, true );

				if ( manageCategoriesItem is null )
				{
					manageCategoriesItem = new BarButtonItem( Ribbon.Manager, ResourceManager.GetResourceString( "MENU_ITEM_MANAGE_CATEGORIES" ), barButtonCategorize.ImageIndex )
					{
						Visibility = cm.CanEditOrDeleteCategories() ?
							BarItemVisibility.Always :
							BarItemVisibility.Never,
						Tag = "MENU_ITEM_MANAGE_CATEGORIES"
					};
					manageCategoriesItem.ItemClick += OnManageCategoriesMenuItemItemClick;
				}
				popupMenuCategorize.ItemLinks.Add( manageCategoriesItem );
			}
			else
			{
				// The menu already matches the categories, so each item's checked state and each
				// special button's permission state is updated without rebuilding.
				foreach ( BarItemLink menuItemLink in popupMenuCategorize.ItemLinks )
				{
					if ( menuItemLink.Item is BarCheckItem checkItem )
					{
						checkItem.Checked = itemCategoryGuids.Contains( ( Guid )checkItem.Tag );
					}
					else if ( menuItemLink.Item is BarButtonItem button )
					{
						if ( Equals( button.Tag, "MENU_ITEM_ADD_NEW_CATEGORY" ) )
						{
							button.Enabled = PermissionsManager.CanCreateItemsInModule( "Groups" );
						}
						if ( Equals( button.Tag, "MENU_ITEM_MANAGE_CATEGORIES" ) )
						{
							button.Visibility = cm.CanEditOrDeleteCategories() ?
							BarItemVisibility.Always :
							BarItemVisibility.Never;
						}
					}
				}
			}
		}

		private void OnCategorizeMenuItemClick( object sender, ItemClickEventArgs e )
		{
			// Tag holds the category Guid set when the menu was built.
			var categoryGuid = ( Guid )e.Item.Tag;
			var categorizationHelper = new CategorizationHelper( ItemStore, PermissionsManager );
			// The third argument is the negation of the item's Checked state when the handler
			// runs.
			categorizationHelper.AddOrRemoveCategoryRelation( categoryGuid, DataItem, !( ( BarCheckItem )e.Item ).Checked );
		}

		private void OnAddNewCategoryMenuItemItemClick( object sender, ItemClickEventArgs e )
		{
			// A new category is created through the general link-with-new path, using the same
			// "Groups" module and "GROUP" relation that are used to read the item's categories.
			OnLinkWithNew( sender, new LinkEventArgs( this, "Groups", "GROUP", null ) );
		}

		private void OnManageCategoriesMenuItemItemClick( object sender, ItemClickEventArgs e )
		{
			using ( var dialog = new jalsaRenManageCategoriesDialog( itemStore ) )
			{
				dialog.ShowDialog();
			}
		}

		private void OnViewRelatedButtonItemClick( object sender, ItemClickEventArgs e )
		{
			var buttonClicked = ( BarButtonItem )e.Item;

			//if clicked on button currently selected
			switch ( buttonClicked.Name )
			{
				// A click on the view that is already shown keeps its button pressed and does
				// nothing more. General counts as shown when neither of the other panels is
				// visible.
				case nameof( barButtonGeneral ) when !pnlCustomFields.Visible && !pnlHistory.Visible:
				case nameof( barButtonCustomFields ) when pnlCustomFields.Visible:
					buttonClicked.Down = true;
					return;
				case nameof( barButtonHistory ) when pnlHistory.Visible:
					buttonClicked.Down = true;
					return;
				// Any other click on these three buttons goes on to switch the view, and any other
				// button name throws.
				case nameof( barButtonGeneral ):
				case nameof( barButtonCustomFields ):
				case nameof( barButtonHistory ):
					break;
				default:
					throw new InvalidOperationException( $"{buttonClicked.Name} is unsupported barButton" );
			}

			// History can be shown only when CanShowItemHistory allows it. Otherwise the button is
			// released, a message is shown, and the view stays as it is.
			if ( buttonClicked.Name == nameof( barButtonHistory ) && !this.CanShowItemHistory() )
			{
				buttonClicked.Down = false;
				MessageBoxHelper.Inform( ResourceManager.GetResourceString( "ItemHistoryIsAvailableOnlineOnly" ), MessageBoxButtons.OK );
				return;
			}

			// After this step exactly one of the three view buttons is pressed.
			new[] { barButtonGeneral, barButtonCustomFields, barButtonHistory }
				.ForEach( barButton => barButton.Down = barButton.Name == buttonClicked.Name );

			// Each view button's Tag holds its ViewType value.
			ChangeView( ( ViewType )buttonClicked.Tag );
		}

		private void btnExport_Click( object sender, System.EventArgs e )
		{
			historyDataGrid.ExportToXlsx();
		}
		#endregion

		private void barEditItemZoom_EditValueChanged( object sender, System.EventArgs e )
		{
			// Setting ZoomFactor raises ZoomChanged, and setting EditValue raises
			// EditValueChanged. The flag stops each handler from reacting to the other's update.
			if ( isZoomChanging )
				return;

			// The editor holds a percentage. For example, 150 gives a zoom factor of 1.5 and the
			// caption "150%".
			var val = Convert.ToInt32( barEditItemZoom.EditValue );
			isZoomChanging = true;
			try
			{
				richEditBarController.RichEditControl.ActiveView.ZoomFactor = val / 100f;
				barEditItemZoom.Caption = $"{val}%";
			}
			finally
			{
				// The flag is reset even if applying the zoom throws, so that later zoom changes
				// are not ignored.
				isZoomChanging = false;
			}
		}

		private void richEditControl_ZoomChanged( object sender, System.EventArgs e )
		{
			if ( isZoomChanging )
				return;

			UpdateZoomBar();
		}

		private void UpdateZoomBar()
		{
			// The factor is turned back into a rounded percentage, so 1.234 becomes 123.4 and then
			// 123.
			int val = ( int )Math.Round( richEditBarController.RichEditControl.ActiveView.ZoomFactor * 100 );
			isZoomChanging = true;
			try
			{
				barEditItemZoom.EditValue = val;
				barEditItemZoom.Caption = $"{val}%";
			}
			finally
			{
				isZoomChanging = false;
			}
		}

		private void btnCloseInfo_Click( object sender, System.EventArgs e )
		{
			HideWindowNotification();
		}

		private void OnApplicationVisualStyleToggleCheckedChanged( object sender, System.EventArgs e )
		{
			// Only an explicit false selects Classic; any other edit value, including null,
			// selects Modern.
			this.ChangeApplicationVisualStyle( Equals( barToggleSwitchApplicationVisualStyle.EditValue, false ) ? ApplicationVisualStyle.Classic : ApplicationVisualStyle.Modern );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// The designer's components container is disposed only on explicit disposal, and the
			// base class then disposes the rest.
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
