/*
 * Adds the goods-in-cart grid's context menu, its enabled-state rules, and price and currency work
 * over the cart rows held in the in-memory store. The in-cell menu handler builds tagged items,
 * and DataGrid_SetMenuItemState later maps each tag to a check (lock state, selection shape,
 * permissions) that enables or disables it. GetGoodsItemsPrices derives prices for every
 * accessible row by layering catalog, customer-discount and set-membership values. Edits to rows,
 * such as combining a loose item into a set or refreshing currencies, run between BeginEditData
 * and EndEditData so the grid sees one batch of changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using ZalteVel.Controls;
using ZalteVel.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Resources;

namespace ZalteVel
{
	public partial class ItemContainerWithInMemoryChildItems : jalsaRen.Core.GUI.Common.Editors.UserControl
	{
		#region Private and protected members
		/// <summary>
		/// Tags link the menu items built in DataGrid_CreateInCellMenu and CreatePasteMenuItem to
		/// the matching cases in DataGrid_SetMenuItemState, so a tag changed in one place must be
		/// changed in the other.
		/// </summary>
		private const string TagMenuItemOpen = "MENU_ITEM_OPEN";
		private const string TagMenuItemEdit = "MENU_ITEM_EDIT";
		private const string TagMenuItemMerge = "MENU_ITEM_MERGE";
		private const string TagMenuItemCombine = "MENU_ITEM_COMBINE";
		private const string TagMenuItemCopy = "MENU_ITEM_COPY";
		private const string TagMenuItemPaste = "MENU_ITEM_PASTE";
		private const string TagMenuItemMoveUp = "MENU_ITEM_MOVE_UP";
		private const string TagMenuItemMoveDown = "MENU_ITEM_MOVE_DOWN";
		#endregion

		#region Public members

		/// <summary>
		/// Builds one price record per accessible cart row, keyed by the row's primary key;
		/// Dictionary.Add throws if a key repeats.
		/// </summary>
		internal Dictionary<Guid, GoodItemPrices> GetGoodsItemsPrices(Guid? customerGuid)
		{
			Dictionary<Guid, GoodItemPrices> goodPrices = new();
			foreach (DataRow goodsInCartRow in InMemoryItemStore.ChildItems.GetDataTable().Rows)
			{
				if (!goodsInCartRow.IsRowAccessible())
				{
					continue;
				}

				// The row's own values are the defaults and stay in use when no related goods item
				// is found or the list price is marked as customized; the .Value reads require the
				// key, currency and price columns to be filled.
				Guid goodsItemGuid = goodsInCartRow.GetGuid(InMemoryItemStore.GetPrimaryKeyColumnName()).Value;
				ItemIdentificator goodIdentificator = new InMemoryRelationsManager(InMemoryItemStore).GetSingleRelatedItemIdentificator(goodsItemGuid, "GOODSINFO", "Goods");
				Guid? discountItemGuid = null;
				decimal listPrice = goodsInCartRow.GetDecimal("ListPrice", 0).Value;
				decimal? salePrice = null;
				decimal discount = 0;
				Guid saleCurrencyEn = goodsInCartRow.GetGuid("SaleCurrencyEn").Value;
				// The parent currency starts as the row's sale currency and changes only when a
				// customer discount applies.
				Guid parentCurrencyEn = goodsInCartRow.GetGuid("SaleCurrencyEn").Value;
				decimal purchasePrice = goodsInCartRow.GetDecimal("PurchasePrice", 0).Value;
				Guid purchaseCurrencyEn = goodsInCartRow.GetGuid("PurchaseCurrencyEn").Value;
				if (goodIdentificator is not null)
				{
					OutlookItem goodItem = InMemoryItemStore.LoadItem(goodIdentificator);
					discountItemGuid = goodItem?.ItemGuid;
					if (goodItem is not null)
					{
						// Catalog prices replace the row's stored ones only for rows whose list
						// price was not customized.
						if (!goodsInCartRow.GetBoolean("ListPriceCustomized", false).Value)
						{
							listPrice = goodItem.GetDecimal("SalePrice", 0).Value;
							saleCurrencyEn = goodItem.GetGuid("SaleCurrencyEn").Value;
							purchasePrice = goodItem.GetDecimal("PurchasePrice", 0).Value;
							purchaseCurrencyEn = goodItem.GetGuid("PurchaseCurrencyEn").Value;
							OutlookItem goodsInSet = null;
							Guid? joinedToGuid = goodsInCartRow.GetGuid("JoinedToGUID");
							if (joinedToGuid.HasValue)
							{
								// A row joined to another cart row may be a member of a set; the
								// GoodsInSet record for that parent/child goods pair carries a
								// set-specific price.
								ItemIdentificator parentGoods = new InMemoryRelationsManager(InMemoryItemStore).GetSingleRelatedItemIdentificator(joinedToGuid.Value, "GOODSINFO", "Goods");
								if (parentGoods is not null)
								{
									var parameters = new[] { new DbQueryParameter("@ChildGUID", goodIdentificator.ItemGuid), new DbQueryParameter("@ParentGUID", parentGoods.ItemGuid) };
									goodsInSet = InMemoryItemStore.SearchItems("ParentGUID = @ParentGUID AND ChildGUID = @ChildGUID", "GoodsInSet", parameters, null).FirstOrDefault();
								}
							}

							// The customer discount overrides list price, sale price, discount and
							// both currencies; it is applied before the set price so that a set
							// price, when present, still wins.
							if (customerGuid.HasValue)
							{
								DataRow goodsDiscount = GoodsItemHelper.GetGoodsDiscounts(ParentItemStore, customerGuid.Value, goodIdentificator.ItemGuid);
								if (goodsDiscount is not null)
								{
									decimal priceWithDiscount;
									GoodsItemHelper.GetSalePriceAndDiscount(InMemoryItemStore, goodsDiscount, out listPrice, out priceWithDiscount, out discount, out parentCurrencyEn);
									saleCurrencyEn = parentCurrencyEn;
									salePrice = priceWithDiscount;
								}
							}

							// Example: list price 100 and a set price of 80 give a sale price of
							// 80, and the discount is recomputed from those two numbers by
							// ComputeDiscount. A set price of 0 keeps the earlier currency.
							if (goodsInSet is not null)
							{
								if (goodsInSet.GetDecimal("Price").HasValue)
								{
									salePrice = goodsInSet.GetDecimal("Price").Value;

									if (salePrice != 0)
									{
										saleCurrencyEn = goodsInSet.GetGuid("CurrencyEn").Value;
									}

									discount = GoodsItemHelper.ComputeDiscount(ItemStore, listPrice, salePrice.Value);
								}
							}
						}
					}
				}

				goodPrices.Add(goodsItemGuid, new GoodItemPrices(discountItemGuid, listPrice, salePrice, discount, saleCurrencyEn, parentCurrencyEn, purchasePrice, purchaseCurrencyEn));
			}

			return goodPrices;
		}

		/// <summary>
		/// Recomputes the parent currency for each accessible cart row, updates the dependent
		/// currency fields, then writes the item back into the same DataRow.
		/// </summary>
		public void UpdateGoodsInCartParentCurrencyAndOtherPrices()
		{
			BeginEditData();
			try
			{
				foreach (DataRow goodsInCartRow in InMemoryItemStore.ChildItems.GetDataTable().Rows)
				{
					if (!goodsInCartRow.IsRowAccessible())
					{
						continue;
					}

					OutlookItem goodsInCart = OutlookItem.LoadItemFromDataRow(goodsInCartRow, InMemoryItemStore.GetPrimaryKeyColumnName(), "GoodsInCart");
					Guid? parentCurrencyGuid = GoodsItemHelper.GetParentCurrencyOfGoodsInCart(InMemoryItemStore, goodsInCart.ItemGuid, GetSuperiorItemIdentificator());
					GoodsItemHelper.UpdateOtherCurrencyFields(InMemoryItemStore, goodsInCart, parentCurrencyGuid);
					goodsInCart["ParentCurrencyEn"] = parentCurrencyGuid;
					InMemoryItemStore.SaveItemIntoRow(goodsInCart, goodsInCartRow);
				}
			}
			finally
			{
				// Runs in finally so the edit batch is closed even when a row update throws.
				EndEditData();
			}
		}
		#endregion

		#region Private and protected methods
		/// <summary>
		/// Resolve whether to allow delete member of the set in the cart
		/// </summary>
		/// <returns>Returns false if the cart contains more than one item and the item is not editable</returns>
		private bool CanDeleteGoodFromCart()
		{
			// An editable item may always be deleted; otherwise deletion is allowed only when the
			// cart is empty or holds one row.
			if (ItemEditable) return true;

			if (!InMemoryItemStore.ChildItems.DataSetHasData()
				|| InMemoryItemStore.ChildItems.Tables[0].Rows.Count <= 1)
				return true;

			return false;
		}

		/// <summary>
		/// It determines wheter GoodInCart is new item or an existing one
		/// </summary>
		private bool IsGoodInCartNewItem(OutlookItem good)
		{
			// A missing ItemVersion counts as 0, so such an item is treated as new.
			int itemVersion = good.GetInteger("ItemVersion", 0).GetValueOrDefault();
			return itemVersion == 0;
		}

		private void DataGrid_DataGridDataUpdated(object sender, EventArgs e)
		{
			OnGoodsInCartUpdated();
		}

		/// <summary>
		/// Handles <see cref="OutlookFolderGridBase{DataProviderType}.SetMenuItemState"/> event.
		/// </summary>
		private void DataGrid_SetMenuItemState(object sender, MenuItemEventArgs e)
		{
			// Copy and Open ignore the lock because they do not change the cart; every other item
			// is disabled while this control or the parent detail form is locked.
			var formState = !this.isLocked && !ParentItemDetailForm.IsFormLocked;
			var tag = e.MenuItem.Tag as string;
			switch (tag)
			{
				case TagMenuItemOpen:
					e.MenuItem.Enabled = GetOpenItemsMenuItemEnabledState();
					break;
				case TagMenuItemEdit:
					e.MenuItem.Enabled = formState && IsFocusedGoodsInCartEditable();
					break;
				case TagMenuItemMerge:
					e.MenuItem.Enabled = formState && GetMergeMenuItemState();
					break;
				case TagMenuItemCombine:
					e.MenuItem.Enabled = formState && GetCombineMenuItemState();
					break;
				case TagMenuItemMoveUp:
					e.MenuItem.Enabled = formState && IsMoveItemUpPossible();
					break;
				case TagMenuItemMoveDown:
					e.MenuItem.Enabled = formState && IsMoveItemDownPossible();
					break;
				case TagMenuItemCopy:
					e.MenuItem.Enabled = CanCopySelectedItems();
					break;
				case TagMenuItemPaste:
					// Paste also follows the add button's state and needs text on the clipboard.
					e.MenuItem.Enabled = formState && btnAddItem.Enabled && Clipboard.ContainsText();
					break;
			}
		}

		/// <summary>
		/// Determines whether the selection contains an item that is not a member of a set.
		/// </summary>
		private bool CanCopySelectedItems()
		{
			if (!DataGrid.CanExportSelectedRows())
			{
				return false;
			}

			DataRow[] selectedRows = DataGrid.GetSelectedDataRows();
			if (selectedRows is null)
			{
				return false;
			}

			// Copy is enabled when at least one selected row has no ParentGUID, that is, is not a
			// set member.
			return selectedRows.Where(x => !x.GetGuid("ParentGUID").HasValue).Any();
		}

		/// <summary>
		/// Gets enabled state of the membership goods remove menu item.
		/// </summary>
		/// <seealso cref="GetMergeMenuItemState"/>
		private bool GetRemoveMenuItemState()
		{
			// Every selected row must pass the removal check; an empty selection disables the
			// item.
			var selectedRows = DataGrid.GetSelectedDataRows();
			if (selectedRows.IsEmpty())
			{
				return false;
			}

			foreach (var row in selectedRows)
			{
				var goodsInCartItem = OutlookItem.LoadItemFromDataRow(row, InMemoryItemStore.GetPrimaryKeyColumnName(), "GoodsInCart", ItemStore);
				if (!CanRemoveGoodsInCartItem(goodsInCartItem))
				{
					return false;
				}
			}

			return true;
		}

		protected internal bool CanRemoveGoodsInCartItem(OutlookItem goodsInCartItem)
		{
			if (goodsInCartItem is null)
			{
				return false;
			}

			// Removal needs both the cart-level rule from CanDeleteGoodFromCart and delete
			// permission on the specific item.
			if (!CanDeleteGoodFromCart())
			{
				return false;
			}

			return this.permissionsManager.RequestModulePermission(ModulePermission.mpDelete, goodsInCartItem);
		}

		private bool IsFocusedGoodsInCartEditable()
		{
			// Editing works on the focused item only, so it is offered just when exactly one row
			// is selected.
			if (DataGrid.SelectedRowsCount != 1)
			{
				return false;
			}

			return IsGoodsInCartEditable(GetFocusedItem());
		}

		private bool IsGoodsInCartEditable(OutlookItem goodsInCartItem)
		{
			if (goodsInCartItem == null)
			{
				return false;
			}

			return this.permissionsManager.RequestModulePermission(ModulePermission.mpEdit, goodsInCartItem);
		}

		/// <summary>
		/// Gets enabled state of the open items menu item.
		/// </summary>
		private bool GetOpenItemsMenuItemEnabledState()
		{
			var selectedItemIdentifiers = DataGrid.GetSelectedItemIdentifiers();
			if (selectedItemIdentifiers.IsEmpty())
			{
				return false;
			}

			// Uses the persistent item store rather than the in-memory one; every selected row
			// must resolve to a goods item that the user may view.
			var relationsManager = new RelationsManager(ItemStore);

			foreach (var itemIdentifier in selectedItemIdentifiers)
			{
				var good = relationsManager.GetSingleRelatedItem(itemIdentifier, "Goods", "GOODSINFO");
				if (good is null)
				{
					return false;
				}

				if (!this.permissionsManager.RequestModulePermission(ModulePermission.mpView, good))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets enabled state of the membership goods merge menu item.
		/// </summary>
		/// <seealso cref="GetRemoveMenuItemState"/>
		private bool GetMergeMenuItemState()
		{
			// Calls the same routine the merge handler uses, discarding its output, so the menu
			// state and the action follow one rule.
			bool result = GetItemsToMerge(out _);
			return result;
		}

		/// <summary>
		/// Gets enabled state of the membership goods combine menu item.
		/// </summary>
		/// <seealso cref="GetRemoveMenuItemState"/>
		private bool GetCombineMenuItemState()
		{
			// Reuses GetItemsToCombine so the menu state matches what CombineMenuItem_Click will
			// accept.
			bool result = GetItemsToCombine(out _, out _);
			return result;
		}

		private OutlookItem GetFocusedItem()
		{
			DataRow row = DataGrid.GetFocusedDataRow();
			if (row == null)
			{
				return null;
			}

			// Returns null when no row is focused, which callers such as IsGoodsInCartEditable
			// treat as not editable.
			return OutlookItem.LoadItemFromDataRow(row, this.InMemoryItemStore.GetPrimaryKeyColumnName(), "GoodsInCart", ItemStore);
		}

		private DXMenuItem CreatePasteMenuItem()
		{
			// Shared by both grid menus so Paste has the same text, icon, Ctrl+V shortcut and tag
			// wherever it appears.
			return new DXMenuItem(this.GetResourceString("MENU_ITEM_PASTE"), new EventHandler(PasteMenuItem_Click), ResourceManager.Instance.GetIconAsBitmap("Paste", IconSizes.Size16))
			{
				Tag = TagMenuItemPaste, Shortcut = Shortcut.CtrlV
			};
		}

		#region Grid menu item handlers

		private void DataGrid_CreateOutCellMenu(object sender, ViewMenuEventArgs e)
		{
			// Single throws unless the menu holds exactly one bulk-print item, which gets a
			// separator before Paste is put at the top.
			var pasteMenuItem = CreatePasteMenuItem();
			((DXSubMenuItem)e.Menu).Items.Where(x => (string)x.Tag == "MENU_ITEM_BULKPRINT").Single().BeginGroup = true;
			((DXSubMenuItem)e.Menu).Items.Insert(0, pasteMenuItem);
		}

		private void DataGrid_CreateInCellMenu(object sender, ViewMenuEventArgs e)
		{
			var resourceManager = ResourceManager.Instance;

			// Copy and Move up set BeginGroup, so separators split the menu into edit actions,
			// clipboard actions and ordering actions.
			var copyMenuItem = new DXMenuItem(
				this.GetResourceString("MENU_ITEM_COPY"),
				new EventHandler(CopyMenuItem_Click),
				resourceManager.GetIconAsBitmap("Copy", IconSizes.Size16))
			{
				BeginGroup = true,
				Tag = TagMenuItemCopy,
				Shortcut = Shortcut.CtrlC
			};

			var pasteMenuItem = CreatePasteMenuItem();

			// Items are inserted at index 0 in reverse, giving the final order Open, Edit, Merge,
			// Combine, Copy, Paste, Move up, Move down ahead of the grid's own items.
			var openMenuItem = new DXMenuItem(
				this.GetResourceString("MENU_ITEM_OPEN"),
				new EventHandler(OpenMenuItem_Click))
			{
				Tag = TagMenuItemOpen
			};

			var editMenuItem = new DXMenuItem(
				this.GetResourceString("MENU_ITEM_EDIT"),
				new EventHandler(EditMenuItem_Click),
				resourceManager.GetIconAsBitmap("Edit", IconSizes.Size16))
			{
				Tag = TagMenuItemEdit
			};

			var mergeMenuItem = new DXMenuItem(
				this.GetResourceString("MENU_ITEM_MERGE"),
				new EventHandler(MergeMenuItem_Click))
			{
				Tag = TagMenuItemMerge
			};

			var combineMenuItem = new DXMenuItem(
				this.GetResourceString("MENU_ITEM_COMBINE"),
				new EventHandler(CombineMenuItem_Click))
			{
				Tag = TagMenuItemCombine
			};

			var moveUpMenuItem = new DXMenuItem(
				this.GetResourceString("MENU_ITEM_MOVE_UP"),
				new EventHandler(MoveUpMenuItem_Click))
			{
				BeginGroup = true,
				Tag = TagMenuItemMoveUp,
				Shortcut = (Shortcut)(Keys.Alt | Keys.Shift | Keys.Up)
			};

			var moveDownMenuItem = new DXMenuItem(
				this.GetResourceString("MENU_ITEM_MOVE_DOWN"),
				new EventHandler(MoveDownMenuItem_Click))
			{
				Tag = TagMenuItemMoveDown,
				Shortcut = (Shortcut)(Keys.Alt | Keys.Shift | Keys.Down)
			};

			((DXSubMenuItem)e.Menu).Items.Insert(0, moveDownMenuItem);
			((DXSubMenuItem)e.Menu).Items.Insert(0, moveUpMenuItem);
			((DXSubMenuItem)e.Menu).Items.Insert(0, pasteMenuItem);
			((DXSubMenuItem)e.Menu).Items.Insert(0, copyMenuItem);
			((DXSubMenuItem)e.Menu).Items.Insert(0, combineMenuItem);
			((DXSubMenuItem)e.Menu).Items.Insert(0, mergeMenuItem);
			((DXSubMenuItem)e.Menu).Items.Insert(0, editMenuItem);
			((DXSubMenuItem)e.Menu).Items.Insert(0, openMenuItem);
		}

		private void CombineMenuItem_Click(object sender, System.EventArgs e)
		{
			// The whole combine runs as one edit batch; the early return still passes through
			// finally.
			BeginEditData();
			try
			{
				RowItem rowItemSet = null;
				RowItem rowItemItem = null;

				if (!GetItemsToCombine(out rowItemSet, out rowItemItem))
				{
					return;
				}

				// Read before the item joins the set, so the set's quantity state before the
				// combine decides whether the set discount is copied later.
				bool isSetQuantityEqualOnWholeSet = GoodsItemHelper.IsQuantityEqualOnWholeSet(InMemoryItemStore, rowItemSet);
				decimal quantity;

				// Looks for a member of the set with the same Code as the loose item, which
				// decides between adding a new member and adding to an existing one.
				DataRow existingGoodsInCartRow = GoodsItemHelper.GetChildGood(InMemoryItemStore, rowItemSet, Convert.ToString(rowItemItem["Code"]));

				if (existingGoodsInCartRow is null)
				{
					//valid child item does not exist - we need to insert new logical record
					var rankCounter = Convert.ToInt32(rowItemSet["ChildItemsCount"]) + 1;
					// Example: a set with ChildItemsCount 3 makes the loose row its fourth member
					// with rank 4 and stores 4 back as the count.
					GoodsItemHelper.SetGoodFromSetSpecificInformation(rowItemSet, rowItemItem, rankCounter);
					rowItemSet["ChildItemsCount"] = rankCounter;
					// The item's quantity is taken as its total quantity, as in the branch below.
					quantity = Convert.ToDecimal(rowItemItem["Quantity"]);
				}
				else
				{
					//valid child item exists - update its quantity, relations and delete second record
					quantity = Convert.ToDecimal(rowItemItem["Quantity"]) + Convert.ToDecimal(existingGoodsInCartRow["Quantity"]);
					// Example: an existing member with quantity 2 and a loose row with quantity 3
					// end as one member with quantity 5; the loose row is deleted and later steps
					// work on the existing member's row.
					this.InMemoryItemStore.DeleteItem(rowItemItem.ItemGuid, "GoodsInCart");
					rowItemItem = new RowItem(existingGoodsInCartRow, "GoodsInCart");
				}

				// Only an undiscounted member takes the set's discount, with its sale price
				// recomputed from its list price.
				if (Convert.ToDecimal(rowItemItem["Discount"]) == 0 && isSetQuantityEqualOnWholeSet)
				{
					decimal setDiscount = Convert.ToDecimal(rowItemSet["Discount"]);
					decimal itemPrice = Convert.ToDecimal(rowItemItem["ListPrice"]);

					rowItemItem["Discount"] = setDiscount;
					rowItemItem["SalePrice"] = GoodsItemHelper.ComputePrice(ItemStore, itemPrice, setDiscount);
				}

				// Quantity is set before the parent's prices are recalculated, so the parent
				// totals include the merged amount.
				GoodsItemHelper.UpdateGoodItemQuantity(ItemStore, rowItemItem, quantity);
				
				GoodsItemHelper.UpdatePricesOfParentGood(InMemoryItemStore, rowItemItem, GetSuperiorItemIdentificator());

				// Re-numbers ranks and child counts after a possible deletion, then notifies
				// listeners and clears the selection, which no longer matches the changed rows.
				FixRanksAndItemsCount();

				OnGoodsInCartUpdated();

				this.DataGrid.ClearSelection();
			}
			finally
			{
				EndEditData();
			}
		}

		/// <summary>
		/// Gets state of the grid items if could be combined.
		/// </summary>
		private bool GetItemsToCombine(out RowItem set, out RowItem item)
		{
			// Outputs are null whenever false is returned, and the caller then does nothing.
			set = null;
			item = null;

			// Exactly one set parent and one loose row (not a set member) must be selected; one
			// row, two sets, two loose rows or a set member with a set all leave an output null.
			DataRow[] rows = DataGrid.GetSelectedDataRows();
			if (rows.IsEmpty())
			{
				return false;
			}

			if (rows.Length > 2)
			{
				return false; //we want 2 rows to make a combine
			}

			foreach (DataRow row in rows)
			{
				var itemRow = new RowItem(row, "GoodsInCart");
				if (GoodsItemHelper.IsSetParentItem(itemRow))
				{
					set = itemRow;
				}
				else if (!GoodsItemHelper.IsFromSetItem(itemRow))
				{
					item = itemRow;
				}
			}

			if (set is null || item is null)
				return false;

			// A loose item with VAT included cannot join a set.
			if (item.GetBoolean("VATIncluded", false).Value)
				return false;

			// Both rows must be editable for the user, checked on items loaded from the in-memory
			// store.
			var setOutlookItem = InMemoryItemStore.LoadItem(set);
			if (!IsGoodsInCartEditable(setOutlookItem))
			{
				return false;
			}

			var itemOutlookItem = InMemoryItemStore.LoadItem(item);
			if (!IsGoodsInCartEditable(itemOutlookItem))
			{
				return false;
			}

			return true;
		}
		#endregion Grid menu item handlers
		#endregion
	}
}
