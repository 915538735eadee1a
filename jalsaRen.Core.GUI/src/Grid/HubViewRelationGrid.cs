/*
 * Shows the items linked to a parent form's item in a hub grid and lets the user link new or
 * existing items to it or remove links. InitGrid stores the parent and the configured relation
 * items, and the data provider, the context menu and the delete checks all read them afterward.
 * Each time the out-of-cell menu is built, two link submenus are rebuilt from the relation items,
 * and each menu refresh enables or hides them based on the parent's state. Deleting is checked per
 * selected table by the relation helper, which also records whether a mandatory/optional rule
 * blocked it. RemoveMenuItemClick reads that record when the removal actually runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using System.Drawing;
using DevExpress.Utils.Menu;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Grid.Data;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Grid
{
    /// <summary>
    /// Grid for viewing/adding/deleting hub view relations.
    /// </summary>
    public class HubViewRelationGrid : HubViewGrid, IGridTabPageDataGrid
    {
        #region Events

        /// <summary>
        /// Raised from RowsCountChangedInternal with empty arguments.
        /// </summary>
        public event EventHandler RowsCountChanged;
        /// <summary>
        /// Raised only for columns whose LinkType is Custom, and a subscriber must set Handled or
        /// the click throws.
        /// </summary>
        public event EventHandler<HyperlinkItemColumnEventArgs> HyperlinkColumnClick;

        #endregion

        #region Members

        /// <summary>
        /// Rebuilt each time the out-of-cell menu is created and read by SetMenuItemStateInternal
        /// to enable or hide the link commands; both stay null until the first menu is built.
        /// </summary>
        private DXSubMenuItem linkWithNewSubMenuItem;
        private DXSubMenuItem linkWithExistingSubMenuItem;

        /// <summary>
        /// Both are set once in InitGrid and dereferenced by nearly every override, so the grid
        /// must be initialized before any menu, key or data provider code runs.
        /// </summary>
        private IRelationGridParent relationGridParent;
        private RelationItems relationItems;
        /// <summary>
        /// Written by the parameterless IsDeleteMenuItemEnabled and read by RemoveMenuItemClick, so
        /// it holds the outcome of the most recent enablement check.
        /// </summary>
        private bool isDeleteItemBlockedByMandatoryOptionalRule;

        #endregion

        #region Protected Properties

        /// <summary>
        /// Resource keys for the relation-specific wording of the remove confirmations and the
        /// deleting text.
        /// </summary>
        protected override string SingleItemRemoveMessageKey
        {
            get { return "SINGLE_RELATION_REMOVE"; }
        }

        protected override string MoreItemsRemoveMessageKey
        {
            get { return "MORE_RELATIONS_REMOVE"; }
        }

        protected override string DeletingMessageKey
        {
            get { return "DELETING_RELATIONS_TEXT"; }
        }

        #endregion

        #region Protected Methods

        protected override HubViewGridDataProvider CreateGridDataProvider(ILocalItemStore itemStore)
        {
            // Builds the provider from the parent item's guid and the configured relation items,
            // so relationGridParent and relationItems must already be set.
            return new HubViewGridDataProvider(this, relationGridParent.ItemGuid, relationItems.Items);
        }

        #endregion

        #region Public Methods

        public void InitGrid(IUserLicenseLocalItemStore itemStore, IRelationGridParent relationGridParent, RelationItems relationItems, BarManager barManager = null)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (relationGridParent == null)
            {
                throw new ArgumentNullException("relationGridParent");
            }

            if (relationItems == null)
            {
                throw new ArgumentNullException("relationItems");
            }

            // An explicitly passed bar manager wins; otherwise the menu manager is looked up from
            // the parent.
            MenuManager = barManager ?? GetMenuManager(relationGridParent);

            // Fields are assigned before base.InitGrid so they are in place for
            // CreateGridDataProvider and the menu code.
            this.relationGridParent = relationGridParent;

            this.relationItems = relationItems;
            base.InitGrid(itemStore, null);
        }

        public void GetDataForPrint(out List<KeyValuePair<string, string>> visibleColumns, out object[][] rows)
        {
            dataGrid.GetDataForPrint(out visibleColumns, out rows);
        }

        public void HideCustomizationForm()
        {
            gridView.HideCustomization();
        }

        #endregion

        #region Private Methods

        protected override void RowsCountChangedInternal()
        {
            RowsCountChanged?.Invoke(this, System.EventArgs.Empty);
        }

        protected override void OnGridViewKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Selected rows are loaded first because the delete check reads each selected
                // row's table name.
                EnsureSelectedRowsAreLoaded();
                // The Delete key uses the same gate as the menu item, and this call also refreshes
                // the mandatory/optional flag that RemoveMenuItemClick reads next.
                if (!IsDeleteMenuItemEnabled())
                {
                    return;
                }

                RemoveMenuItemClick(this, e);
            }
        }

        protected override void OnSendMailMenuItemClick()
        {
            if (SelectedRowsCount == 0)
            {
                return;
            }

            // Superior-item folders whose module supplies a relation type for new mail get an
            // email addressed to the selected rows and linked to the parent with that relation
            // type; other folders fall back to the base behaviour.
            if (EmailsHelper.IsSuperiorItemFolder(relationGridParent.FolderName) && !string.IsNullOrEmpty((string)ModuleManager.GetSupportForFunctionality(relationGridParent.FolderName, "GetRelationTypeForNewMail")))
            {
                string emailAddresses = GetEmailAddresses(GetSelectedItemIdentificators());
                OutlookItemHelper.CreateOutlookEmail(ItemStore, emailAddresses, relationGridParent.ItemGuid, relationGridParent.FolderName, (string)ModuleManager.GetSupportForFunctionality(relationGridParent.FolderName, "GetRelationTypeForNewMail"));
            }
            else
            {
                base.OnSendMailMenuItemClick();
            }
        }

        protected override void RemoveMenuItemClick(object sender, System.EventArgs e)
        {
            // The flag comes from the last IsDeleteMenuItemEnabled call; when that check was
            // blocked by the mandatory/optional rule, removal goes ahead only if
            // CanRemoveOptionalRelation allows it.
            if (isDeleteItemBlockedByMandatoryOptionalRule && !CanRemoveOptionalRelation())
            {
                return;
            }

            base.RemoveMenuItemClick(sender, e);
        }

        protected override DialogResult ShowDeleteDialog(HashSet<ItemIdentificator> itemIdentificators, string message)
        {
            // The identificators are not listed; the user is asked with an exclamation icon and
            // the second button as the default.
            return MessageBoxHelper.Ask(this, message, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
        }

        protected override bool DeleteItem(ILocalItemStore itemStore, string tableName, Guid itemGuid, ref List<Action> actionsOnAfterDeleteItem)
        {
            // Looks up by the tableName parameter, and may yield null, which is passed through
            // unchecked.
            RelationItem relationItem = relationItems.Items.FirstOrDefault(x => x.TableName == tableName);
            return RelationBasedDataGridHelper.DeleteRelation(itemStore, TableView.DataSourceType, relationItem, tableName, itemGuid, relationGridParent, ref actionsOnAfterDeleteItem);
        }

        public override string LayoutStorageKey
        {
            get
            {
                // Layouts are stored per parent folder, so relation grids on forms of the same
                // folder share one saved layout.
                return relationGridParent.FolderName;
            }
        }

        protected override void GridViewHyperlinkColumnClickInternal(HyperlinkItemColumnEventArgs e)
        {
            // Custom links have no built-in action, so a subscriber must handle them; an unhandled
            // click, including one with no subscriber, throws.
            if (e.ColumnDefinition.LinkType == LinkTypes.Custom)
            {
                HyperlinkColumnClick?.Invoke(this, e);
                if (!e.Handled)
                {
                    throw new InvalidOperationException("HyperlinkColumnClick should be handled when table column LinkType is set to Custom");
                }
            }
            else
            {
                base.GridViewHyperlinkColumnClickInternal(e);
            }
        }

        protected override void SetMenuItemStateInternal(object sender, MenuItemEventArgs args)
        {
            DXMenuItem menuItem = args.MenuItem;

            string menuItemTag = (string)menuItem.Tag;

            // Reply, reply-all and forward are hidden as soon as any selected row belongs to a
            // table other than Emails; the &= can hide an item but never shows one again.
            if (menuItemTag == "MENU_ITEM_EMAIL_REPLY" || menuItemTag == "MENU_ITEM_EMAIL_REPLY_TO_ALL" || menuItemTag == "MENU_ITEM_EMAIL_FORWARD")
            {
                menuItem.Visible &= !GetSelectedDataRowHandles().Any(x => GetTableName(x) != "Emails");
            }

            base.SetMenuItemStateInternal(sender, args);

            // Items that the base marks as not state-able keep whatever the base set.
            if (!IsMenuItemSetMenuItemStateAble(menuItem))
            {
                return;
            }

            switch (menuItemTag)
            {
                case "MENU_ITEM_ADD_NEW_LINK":
                case "MENU_ITEM_ADD_EXISTING_LINK":

                    bool targetItemIsNew = menuItemTag == "MENU_ITEM_ADD_NEW_LINK";
                    DXSubMenuItem currentSubMenuItem = targetItemIsNew ? linkWithNewSubMenuItem : linkWithExistingSubMenuItem;

                    bool checkIfParentItemExistsOnAddRelationWithCheck;
                    // Classic style requires the parent item to exist before links can be added,
                    // Modern skips that check, and any other style throws.
                    switch (ApplicationSettings.ApplicationVisualStyle)
                    {
                        case ApplicationVisualStyle.Classic:
                            checkIfParentItemExistsOnAddRelationWithCheck = true;
                            break;
                        case ApplicationVisualStyle.Modern:
                            checkIfParentItemExistsOnAddRelationWithCheck = false;
                            break;
                        default:
                            throw new NotSupportedException();
                    }

                    // Example: in Modern style, with the parent not yet created but editable, two
                    // subitems and an unlocked form, the existence check is skipped and the item
                    // is enabled.
                    menuItem.Enabled = IsAddLinkWithItemEnabled(currentSubMenuItem, targetItemIsNew, checkIfParentItemExistsOnAddRelationWithCheck);
                    if (menuItem.Enabled)
                    {
                        // Subitems are refreshed only when the parent command is enabled.
                        RefreshSubMenuItems(currentSubMenuItem, targetItemIsNew, checkIfParentItemExistsOnAddRelationWithCheck);
                    }

                    // The command shows only while at least one subitem is still visible;
                    // RefreshSubMenuItems hides those whose module is not accessible.
                    menuItem.Visible = currentSubMenuItem.Items.Any(x => x.Visible);
                    break;
                case "MENU_ITEM_DELETE":
                    // This also updates isDeleteItemBlockedByMandatoryOptionalRule for a later
                    // RemoveMenuItemClick.
                    menuItem.Enabled = IsDeleteMenuItemEnabled();
                    break;
            }
        }

        protected override void CreateOutCellMenuInternal(object sender, ViewMenuEventArgs e)
        {
            base.CreateOutCellMenuInternal(sender, e);
            // Link submenus are added after the base menu is built so they can be inserted at its
            // top.
            CreateLinkWithNewAndLinkWithExistingMenuItems(e.Menu);
        }

        protected override void PrintMenuItemClick(string type)
        {
            // Prints the selected rows in the context of the parent form, whatever the type.
            PrintSelectedItems(relationGridParent);
        }

        protected override bool IsDeleteMenuItemEnabled(string folderName)
        {
            if (!base.IsDeleteMenuItemEnabled(folderName))
            {
                return false;
            }

            // GetRelationItem throws if the folder has no configured relation, instead of treating
            // the folder as non-removable.
            if (!GetRelationItem(folderName).RemoveRelation)
            {
                return false;
            }

            Hashtable args = new Hashtable
            {
                {"ItemStore", ItemStore},
                {"ParentOutlookForm", relationGridParent}
            };

            // The module hook may return null for no opinion, and only an explicit false disables
            // removal.
            object moduleEnabledMenuItemInDataGrid = ModuleManager.GetSupportForFunctionality(folderName, "CanEnableRemoveMenuItem", args);
            if (moduleEnabledMenuItemInDataGrid != null && !(bool)moduleEnabledMenuItemInDataGrid)
            {
                return false;
            }

            // Even when everything else allows it, links can be removed only once the parent item
            // exists and is editable.
            return relationGridParent.DataItemCreated && relationGridParent.IsEditable();
        }

        /// <summary>
        /// DataObjectWrapper drop isn't supported by HubViewRelationGrid, because for drop we should now about appropriate relations in advance.
        /// </summary>
        public override bool IsDropDataSupported(DataObjectWrapper data)
        {
            return false;
        }

        protected override bool CanDuplicateSelectedRecords()
        {
            if (SelectedRowsCount == 0)
            {
                return false;
            }

            // Each distinct folder in the selection is checked once; duplicating requires the
            // parent to accept a new relation of that type with the existence check on.
            foreach (string folderName in GetSelectedItemIdentificators().Select(x => x.FolderName).Distinct())
            {
                if (!relationGridParent.CanAddRelationsWith(GetRelationItem(folderName), true, true))
                {
                    return false;
                }
            }

            return base.CanDuplicateSelectedRecords();
        }

        protected override void OnSearchPanelPromptFolderFriendlyNameRequested(object sender, GenericEventArgs<string> args)
        {
            args.Argument = this.GetResourceString("Hub");
        }

        private RelationItem GetRelationItem(string folderName)
        {
            // Unlike the FirstOrDefault lookups elsewhere, a missing entry here is treated as a
            // configuration error.
            RelationItem relationItem = relationItems.Items.FirstOrDefault(x => x.TableName == folderName);

            if (relationItem == null)
            {
                throw new InvalidOperationException("RelationItem could not be found for table name = '" + folderName + "'");
            }

            return relationItem;
        }

        private void RefreshSubMenuItems(DXSubMenuItem menuItem, bool targetItemIsNew, bool checkIfParentItemExistsOnAddRelationWithCheck)
        {
            foreach (DXMenuItem subitem in menuItem.Items)
            {
                RelationItem relationItem = subitem.Tag as RelationItem;
                if (relationItem == null)
                {
                    throw new InvalidOperationException("Tag property value of RelationItem type expected");
                }

                // Modules the user may not access are hidden rather than disabled.
                if (!PermissionsManager.IsModuleAccessible(relationItem.TableName, false))
                {
                    subitem.Visible = false;
                    continue;
                }

                // The remaining subitems are enabled per relation by asking the parent.
                subitem.Enabled = relationGridParent.CanAddRelationsWith(relationItem, targetItemIsNew, checkIfParentItemExistsOnAddRelationWithCheck);
            }
        }

        private bool IsAddLinkWithItemEnabled(DXSubMenuItem subMenuItem, bool isNewItem, bool checkIfParentItemExistsOnAddRelationWithCheck)
        {
            bool dataItemCreated = relationGridParent.DataItemCreated;

            // The parent must already exist unless the check is off (Modern style). Then either
            // the global setting allows links on non-editable items or the parent is editable.
            // Finally the submenu needs at least one entry and the form must be unlocked; any
            // failure falls through to false.
            if (dataItemCreated || !checkIfParentItemExistsOnAddRelationWithCheck)
            {
                if (GlobalSettingsManager.AllowAddRelationsToNonEditableItems == AddRelationsToNonEditableItemsTypes.Allow || relationGridParent.IsEditable())
                {
                    if (subMenuItem.Items.Count > 0)
                    {
                        return !relationGridParent.IsFormLocked;
                    }
                }
            }

            return false;
        }

        protected override LinkWithNewDataProviderOutlookItemWrapper CreateLinkWithNewDataProviderOutlookItemWrapper(BusinessObject item)
        {
            return new LinkWithNewDataProviderOutlookItemWrapperWithParentContainer(item, relationGridParent, ItemStore);
        }

        private bool IsDeleteMenuItemEnabled()
        {
            // Reset first, so an empty selection leaves the flag false and returns true.
            isDeleteItemBlockedByMandatoryOptionalRule = false;

            // Selected rows are grouped by table so each relation's rules are checked once for all
            // of its rows.
            var groupedByFolderNameSelectedRowHandles = GetSelectedDataRowHandles()
                .Select(x => new { rowHandle = x, FolderName = GetTableName(x) })
                .GroupBy(x => x.FolderName);

            foreach (var group in groupedByFolderNameSelectedRowHandles)
            {
                string folderName = group.Key;
                RelationItem relationItem = relationItems.Items.FirstOrDefault(x => x.TableName == folderName);
                int[] folderNameRowHandles = group.Select(x => x.rowHandle).ToArray();
                // Each call overwrites the flag through out, so after the loop it reflects the
                // failing group, or the last group when all pass.
                if (!RelationBasedDataGridHelper.CanBeRelationDeleted(ItemStore, this, TableView, relationItem, relationGridParent, folderNameRowHandles, out isDeleteItemBlockedByMandatoryOptionalRule))
                {
                    return false;
                }
            }

            return true;
        }

        public override DXMenuItem CreateRemoveMenuItem()
        {
            DXMenuItem item = base.CreateRemoveMenuItem();

            if (item != null)
            {
                // The base item is reused, with the relation-specific caption.
                item.Caption = GetCaption("MENU_ITEM_REMOVE");
            }

            return item;
        }

        private void CreateLinkWithNewAndLinkWithExistingMenuItems(ViewMenu contextMenu)
        {
            // New submenu objects replace the previous fields on every build, and their tags match
            // the keys SetMenuItemStateInternal switches on.
            linkWithNewSubMenuItem = new DXSubMenuItem(ResourceManager.GetResourceString("MI_AddNewLink"))
            {
                Image = ResourceManager.Instance.GetIconAsBitmap("AddNewRelation", IconSizes.Size16),
                Tag = "MENU_ITEM_ADD_NEW_LINK",
            };

            linkWithExistingSubMenuItem = new DXSubMenuItem(ResourceManager.GetResourceString("MI_AddExistLink"))
            {
                Image = ResourceManager.Instance.GetIconAsBitmap("AddExistingRelation", IconSizes.Size16),
                Tag = "MENU_ITEM_ADD_EXISTING_LINK"
            };

            foreach (RelationItem relationItem in relationItems.Items)
            {
                // A relation gets entries only if its module is enabled and its folder is part of
                // the hub. AddNewRelation and AddExistRelation then pick the submenus it appears
                // in, so one relation can land in both or neither.
                bool isModuleIncludedInHub = ModulesSettings.Instance.IsEnabled(relationItem.TableName) && HubHelper.IsFolderIncludedInHub(relationItem.TableName);
                if (isModuleIncludedInHub)
                {
                    if (relationItem.AddNewRelation)
                    {
                        linkWithNewSubMenuItem.Items.Add(CreateLinkWithMenuItem(relationItem, true));
                    }

                    if (relationItem.AddExistRelation)
                    {
                        linkWithExistingSubMenuItem.Items.Add(CreateLinkWithMenuItem(relationItem, false));
                    }
                }
            }

            // Placed as the first two entries, ahead of the base menu items.
            contextMenu.Items.Insert(0, linkWithNewSubMenuItem);
            contextMenu.Items.Insert(1, linkWithExistingSubMenuItem);
        }

        private DXMenuItem CreateLinkWithMenuItem(RelationItem relationItem, bool targetItemIsNew)
        {
            EventHandler eventHandler = targetItemIsNew ? linkWithNewMenuItem_ItemClick : new EventHandler(linkWithExistingMenuItem_ItemClick);
            Bitmap itemImage = ResourceManager.GetModuleRelationImage(relationItem.TableName, targetItemIsNew);

            // Tag holds the RelationItem, which RefreshSubMenuItems and GetLinkEventArguments read
            // back from the clicked item.
            DXMenuItem menuItem = new DXMenuItem(ModuleManager.GetModuleResourceString(relationItem.TableName, "ITEM_OUTLOOK_CAPTION"), eventHandler, itemImage)
            {
                Tag = relationItem
            };
            return menuItem;
        }

        private void linkWithNewMenuItem_ItemClick(object sender, System.EventArgs e)
        {
            DXMenuItem linkWithNewMenuItem = sender as DXMenuItem;
            LinkEventArgs linkEventArgs = GetLinkEventArguments(linkWithNewMenuItem);

            // The parent performs the linking, and the ribbon and status bar are refreshed
            // afterwards to reflect the change.
            relationGridParent.OnLinkWithNew(linkWithNewMenuItem, linkEventArgs);
            relationGridParent.RefreshRibbonControlsAndStatusBar();
        }

        private void linkWithExistingMenuItem_ItemClick(object sender, System.EventArgs e)
        {
            DXMenuItem linkWithExistMenuItem = sender as DXMenuItem;
            // false selects the relation type configured for linking an existing item.
            LinkEventArgs linkEventArgs = GetLinkEventArguments(linkWithExistMenuItem, false);

            relationGridParent.OnLinkWithExisting(linkWithExistMenuItem, linkEventArgs);
            relationGridParent.RefreshRibbonControlsAndStatusBar();
        }

        private LinkEventArgs GetLinkEventArguments(DXMenuItem linkWithMenuItem, bool addRelationWithNewItem = true)
        {
            // A null sender or a non-RelationItem tag yields null arguments rather than an
            // exception, and that null is passed on to the parent.
            if (linkWithMenuItem == null)
            {
                return null;
            }

            RelationItem relationItem = linkWithMenuItem.Tag as RelationItem;
            if (relationItem == null)
            {
                return null;
            }

            // The same RelationItem can carry different relation types for the new-item and
            // existing-item link commands.
            string relationType = addRelationWithNewItem ? relationItem.AddNewRelationRelationType : relationItem.AddExistRelationRelationType;

            return new LinkEventArgs(relationGridParent, relationItem.TableName, relationType, relationItem.Filter);
        }

        #endregion

        #region IDataChangesDependentGrid Members

        string IGridTabPageDataGrid.Name
        {
            // Explicit interface member that forwards to the control's own Name.
            get { return Name; }
            set { Name = value; }
        }

        #endregion
    }
}
