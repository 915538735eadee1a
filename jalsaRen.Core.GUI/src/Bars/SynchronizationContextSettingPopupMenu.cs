/*
 * A DevExpress popup-menu adapter that installs a WindowsFormsSynchronizationContext before a menu
 * click is handled. It also maps licence-restricting menu items to restricting bar items. If any
 * top-level item is restricting, it builds a FunctionalityRestrictingPopupMenu. Sub menus that
 * hold restricting items become FunctionalityRestrictingBarSubItem, and restricting plain or check
 * items become their restricting bar counterparts. AssignProperties copies the shared item
 * properties by calling the base class's non-public method through reflection.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Utils;
using jalsaRen.Core.GUI.Bars.Menu;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Interfaces;

namespace jalsaRen.Core.GUI.Bars
{
	public class SynchronizationContextSettingPopupMenu : DXPopupXtraMenu
	{
		public SynchronizationContextSettingPopupMenu(DevExpress.XtraBars.BarManager manager, DXPopupMenu menu)
			: base(manager, menu) {}

		protected override void OnBarMenuClick(object sender, ItemClickEventArgs e)
		{
			// Replaces any other context on the current thread, or a missing one, before the base
			// handles the click.
			if (SynchronizationContext.Current is not WindowsFormsSynchronizationContext)
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			base.OnBarMenuClick(sender, e);
		}

		protected override PopupMenuBase CreatePopupMenuCore(DevExpress.XtraBars.BarManager manager)
		{
			if (Menu.Items.Any(item => item is IFunctionalityRestrictingElement) == false)
				return base.CreatePopupMenuCore(manager);
	
			// Copies the caption, caption visibility and multi-column settings from the source
			// menu, and turns off the quick access toolbar menu.
			var popupMenu = new FunctionalityRestrictingPopupMenu(manager)
			                	{
			                		AllowRibbonQATMenu = false,
			                		MenuCaption = Menu.Caption,
			                		ShowCaption = Menu.ShowCaption,
			                		MultiColumn = Menu.MultiColumn
			                	};
			popupMenu.OptionsMultiColumn.Assign(Menu.OptionsMultiColumn);
			// On close, the generated bars menu is destroyed, and this adapter disposes itself
			// when AllowAutoDestroy is set.
			popupMenu.CloseUp +=
				(sender, e) =>
					{
						DestroyBarsMenu();
						if (AllowAutoDestroy)
							Dispose();
					};

			return popupMenu;
		}

		protected override BarItem CreateMenuItem(DXMenuItem item)
		{
			// Only the two restricting menu item classes are handled; any other restricting type
			// throws NotImplementedException.
			if (item is IFunctionalityRestrictingElement && item is not FunctionalityRestrictingMenuItem && item is not FunctionalityRestrictingMenuCheckItem)
				throw new NotImplementedException();

			return base.CreateMenuItem(item);
		}


		protected override BarItem CreateSubItem(DXMenuItem item)
		{
			if (item is DXSubMenuItem submenuItem && submenuItem.Items.Any( x => x is IFunctionalityRestrictingElement))
			{
				BarSubItem subItem = new FunctionalityRestrictingBarSubItem(Manager, true);
				AssignProperties(item, subItem);
				// Raised before the items are read, so items that its handlers add are included in
				// the conversion.
				submenuItem.GenerateBeforePopupEvent();
				var subItems = CreateMenuItems(submenuItem.Items);
				// A null or empty result leaves the sub item with no children.
				if (subItems != null && subItems.Length != 0)
				{
					subItem.AddItems(subItems);
					UpdateBeginGroup(submenuItem.Items, subItem.ItemLinks);
				}
				return subItem;
			}

			return base.CreateSubItem(item);
		}

		protected override BarButtonItem CreateButtonItem(DXMenuItem item)
		{
			if (item is FunctionalityRestrictingMenuItem restrictingItem)
			{
				var button = new FunctionalityRestrictingBarButtonItem(Manager, true)
				             	{
				             		RestrictedByFunctionality = restrictingItem.RestrictedByFunctionality,
				             		CloseSubMenuOnClick = item.CloseMenuOnClick,
				             		CloseOwnerMenuOnlyOnClick = item.CloseOwnerMenuOnlyOnClick
				             	};
				AssignProperties(item, button);
				return button;
			}
			return base.CreateButtonItem(item);
		}

		protected override BarItem CreateCheckItem(DXMenuItem item)
		{
			if (item is FunctionalityRestrictingMenuCheckItem checkItem)
			{
				var barItem = new FunctionalityRestrictingBarCheckItem(Manager)
				              	{
				              		Checked =  checkItem.Checked,
									RestrictedByFunctionality = checkItem.RestrictedByFunctionality,
									CloseSubMenuOnClick = item.CloseMenuOnClick,
									CloseOwnerMenuOnlyOnClick = item.CloseOwnerMenuOnlyOnClick
								};
				// Forwards the bar item's item-count requests to the menu item's own handlers, so
				// both apply the same limit.
				barItem.CountRestrictionLimitedItems += checkItem.GetCountItemsHandler();
				AssignProperties(item, barItem);
				return barItem;
			}
			return base.CreateCheckItem(item);
		}

		private void AssignProperties(DXMenuItem item, BarItem barItem)
		{
			// Uses reflection to reach the base class's non-public AssignProperties overload that
			// takes a DXMenuItem and a BarItem.
			ReflectionHelper.CallNonPublicMethod(this,
				typeof(DXPopupXtraMenu), "AssignProperties", new object[] { item, barItem },
				new Type[] { typeof(DXMenuItem), typeof(BarItem) });
		}
	}
}
