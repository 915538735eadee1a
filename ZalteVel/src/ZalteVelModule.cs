/*
 * Manages carts: it describes the cart folder, its table definition and the related goods-in-cart
 * module, and answers named requests from the host through GetSupportForFunctionality and
 * ExecuteFunctionality by passing them to private handlers. Each goods row is its own record,
 * joined to its cart by a GOODSINCART relation, while a CART relation links the cart to its lead
 * or project; most handlers walk these relations through RelationsManager or direct searches.
 * Copying and merging carts duplicate the goods rows and their relations under new identifiers,
 * then renumber ranks and recompute totals. UpdateCartFieldValues derives VAT, profit and
 * converted currency amounts, and it calls UpdatePurchaseExpenses first so that profit uses the
 * new purchase sum. Handlers bound to an open form work on the detail container's in-memory item
 * store, not the database store.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Resources;
using ZalteVel;
using ZalteVel.Controls;
using ZalteVel.Controls.Grids;
using ZalteVel.Controls.Grids.DataProviders;
using ZalteVel.Layout;
using ZalteVel.Utils;
using ZalteVel.ValidationRules;
using ClassicItemDetailContainer = ZalteVel.Layout.ClassicItemDetailContainer;
using ModernItemDetailContainer = ZalteVel.Layout.ModernItemDetailContainer;
using ItemDetailContainerBase = jalsaRen.Core.GUI.Base.ItemDetailContainerBase;
using File = System.IO.File;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;
using RelationType = jalsaRen.Core.Enums.RelationType;
using ResourceManager = jalsaRen.Core.GUI.ResourceManager;
using ItemManager = jalsaRen.Core.ItemManager;

namespace ZalteVel
{
    /// <summary>
    /// Module implementing the Carts functionality
    /// </summary>
    public class ZalteVelModule : FormModuleBase, IFormModule
    {
        /// <summary>
        /// Configures the module information
        /// </summary>
        /// <returns></returns>
        protected override ModuleInformation CreateModuleInformation()
        {
            // The returned information ties the module to the Carts folder, the Carts.xml table
            // definition and the GoodsInCart related module; the folder value is read back through
            // ModuleInformation.Folder when related records are counted.
            ModuleInformation itemInformation = new ModuleInformation();
            itemInformation.Folder = "Carts";
            itemInformation.Name = "ZalteVel";
            itemInformation.TableDefinitionFileName = "Carts.xml";
            itemInformation.RelatedModules = new string[] { "GoodsInCart" };
            itemInformation.HelpUrlShortCode = "HFVpo";
            return itemInformation;
        }

        /// <summary>
        /// Sends a named request to its handler, reading arguments from the hashtable by fixed
        /// keys; an unknown name yields null rather than an error. Guid arguments are unboxed with
        /// a cast, so a missing ItemId or SelectedItemId key throws instead of passing an empty
        /// Guid.
        /// </summary>
        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            switch (name)
            {
                case "GetRelationDataSource":
                    return GetRelationDataSource(parameters["ParentOutlookForm"] as IDataItemDetailForm);
                case "CanRemoveRelationItem":
                    return CanRemoveGoodsFromCart(parameters["ParentOutlookForm"] as IDataItemDetailForm, (Guid)parameters["ItemId"]);
                case "RemoveRelationItem":
                    return RemoveGoodsFromCart(parameters["ParentOutlookForm"] as IDataItemDetailForm, (Guid)parameters["SelectedItemId"]);
                case "ItemCopy":
                    return ItemCopy(parameters);
                case "ItemsMerge":
                    return ItemsMerge(parameters);
                case "GetRelationGridTabIcon":
                    // Chooses a 16-pixel icon for the three goods-related relation views; any
                    // other view name gets null.
                    RelationItem relationItem = parameters["RelationItem"] as RelationItem;
                    switch (relationItem.TableViewName)
                    {
                        case "CartsCompaniesView":
                            return new ImageWrapper(ResourceManager.Instance.GetIconAsBitmap("Companies", IconSizes.Size16));
                        case "CartsProjectsView":
                            return new ImageWrapper(ResourceManager.Instance.GetIconAsBitmap("Projects", IconSizes.Size16));
                        case "CartsLeadsView":
                            return new ImageWrapper(ResourceManager.Instance.GetIconAsBitmap("Leads", IconSizes.Size16));
                        default:
                            return null;
                    }
                case "GetRelatedRecordsCount":
                    IRelationGridParent form = parameters["ParentOutlookForm"] as IRelationGridParent;
                    TableView tableView = parameters["TableView"] as TableView;
                    // Counts records of the requested object type that are linked to the goods of
                    // this cart; both the object type and the relation types are derived from the
                    // view name by GoodsRelatedCartRelationDataGridBase.
                    GoodsRelatedCartGridDataProvider gridDataProvider = new GoodsRelatedCartGridDataProvider(form.ItemStore, tableView);
                    return gridDataProvider.GetCountGoodsRelatedItems(form.ItemGuid, ModuleInformation.Folder, GoodsRelatedCartRelationDataGridBase.GetObjectTypeByTableViewName(tableView.Name), GoodsRelatedCartRelationDataGridBase.GetRelationTypes(tableView.Name));
                case "GetRelationGridTableDefinition":
                    return GetRelationGridTableDefinition(
                        parameters["ItemStore"] as IUserLicenseLocalItemStore,
                        parameters["ParentOutlookForm"] as IRelationGridParent,
                        parameters["RelationItem"] as RelationItem);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a table definition with one view for a relation grid: it clones the named view
        /// from the related module's definition, prefixes the captions of that view's own columns
        /// with the module caption, and appends the columns of the object type mapped from the view
        /// name. When the view name maps to no object type, the original definition is returned
        /// unchanged.
        /// </summary>
        private TableDefinition GetRelationGridTableDefinition(IUserLicenseLocalItemStore itemStore, IRelationGridParent form, RelationItem relationItem)
        {
            TableDefinition originalTableDefinition = form.FormManager.GetTableDefinitionByModuleName(
                itemStore,
                PermissionsManager.Create(itemStore),
                itemStore.UserLicenseHelper,
                relationItem.ProjectName
            );
            // The view is cloned so that the caption prefixes and added columns below change only
            // this copy, not the definition held by the form manager.
            TableView originalTableView = (TableView)originalTableDefinition[relationItem.TableViewName].Clone();
            string include = GoodsRelatedCartRelationDataGridBase.GetObjectTypeByTableViewName(relationItem.TableViewName);

            if (include == null || originalTableView == null)
            {
                return originalTableDefinition;
            }

            string caption = ModuleManager.GetModuleResourceString(relationItem.TableName, "ITEM_OUTLOOK_CAPTION");
            AddCaptionPrefixToAllColumnInTableView(originalTableView, caption);

            // This check keeps repeated calls from appending the same related columns twice.
            if (!originalTableView.IsRelatedTableDefinitionAlreadyAdded(include))
            {
                TableDefinition relatedTableDefinition = ModuleManager.GetTableDefinition(itemStore, include);
                
                originalTableView.UnionWithColumnsFromAnotherTableDefinition(relatedTableDefinition, true);
            }

            // The returned definition carries only the adjusted view, so the grid sees no other
            // views of the module.
            return new TableDefinition(
                originalTableDefinition.TableName,
                new List<TableView>() { originalTableView },
                null
            );
        }

        /// <summary>
        /// Prefixes the caption of each column that belongs to the view's own table; for example,
        /// prefix "P" turns caption "Name" into "P: Name". Columns merged in from another
        /// definition keep their captions, so they can be told apart from the native ones.
        /// </summary>
        private void AddCaptionPrefixToAllColumnInTableView(TableView tableView, string columnCaptionPrefix)
        {
            foreach (string columnName in tableView.GetAllColumnNames(null))
            {
                TableColumn column = tableView.GetColumn(columnName);

                if (!column.IsColumnFromAnotherTableDefinition)
                {
                    column.Caption = columnCaptionPrefix + ": " + column.Caption;
                }
            }
        }

        /// <summary>
        /// Runs a named action and reports a boolean. Names other than the two handled here return
        /// false, and ItemRemoved reports true once its jobs are queued.
        /// </summary>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            switch (name)
            {
                case "IsSetActiveAllowed":
                    return IsSetActiveAllowed((IUserLicenseLocalItemStore)parameters["ItemStore"], (Guid)parameters["CartId"]);
                case "ItemRemoved":
                    OnItemRemoved(parameters["ItemStore"] as ILocalItemStore, (Guid)parameters["ItemId"]);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Controls whether it is possible to set the cart as active
        /// </summary>
        /// <param name="itemStore">item store</param>
        /// <param name="goodsInCart">goods in the cart</param>
        /// <param name="cartGuid">cart guid</param>
        /// <param name="superiorItemGuid">superior item guid</param>
        /// <returns></returns>
        public static bool IsSetActiveAllowed(IUserLicenseLocalItemStore itemStore, OutlookItem[] goodsInCart, Guid cartGuid, Guid superiorItemGuid)
        {
            // A cart with no goods cannot clash with any other active cart, so activation is
            // allowed.
            if (goodsInCart.IsEmpty())
            {
                return true;
            }

            bool allow = false;

            // Each goods item is checked by its Code against other active carts of the same lead
            // or project, and the loop stops at the first clash, so the result is true only when
            // no item clashes. For example, with items A and B where B's code already appears in
            // another active cart, allow becomes false at B and the method returns false.
            foreach (OutlookItem goodsInCartItem in goodsInCart)
            {
                allow = !GoodsItemInMultipleActiveCartsForSameLeadRule.TryFindAnotherActiveCart(itemStore, cartGuid, (string)goodsInCartItem["Code"], superiorItemGuid);
                if (!allow)
                {
                    break;
                }
            }

            return allow;
        }        

        /// <summary>
        /// Creates the cart detail form, passing through an optional existing item identifier and
        /// the print-only flag.
        /// </summary>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return new ZalteVelForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }

        public override jalsaRenGridTabPage CreateGridTabPage(IUserLicenseLocalItemStore itemStore, IRelationGridParent relationGridParent, RelationItem relationItem)
        {
            // Only the view that lists carts under a project or lead gets the cart-specific tab
            // page; all other views use the base tab page.
            if (relationItem.TableViewName == "ProjectsOrLeadsCartsView")
            {
                return new CartGridTabPage(itemStore, relationGridParent, relationItem);
            }
            return base.CreateGridTabPage(itemStore, relationGridParent, relationItem);
        }

        protected override jalsaRenRelationDataGrid CreateRelationGridInternal(IDataItemDetailForm parentForm, RelationItem relationItem, TableView tableView)
        {
            // Maps each cart relation view to its grid class; views not listed here fall through
            // to the base implementation.
            switch (relationItem.TableViewName)
            {
                case "CartsCompaniesView":
                    return new GoodsRelatedCompaniesCartRelationDataGrid();
                case "CartsProjectsView":
                    return new GoodsRelatedProjectsCartRelationDataGrid();
                case "CartsLeadsView":
                    return new GoodsRelatedLeadsCartRelationDataGrid();
                case "ProjectsOrLeadsCartsView":
                    return new CartRelationDataGrid();
            }

            return base.CreateRelationGridInternal(parentForm, relationItem, tableView);
        }

        /// <summary>
        /// Supplies the goods-in-cart rows for the open cart form from the container's in-memory
        /// item store, so unsaved edits to the goods appear in the grid. The view is widened to all
        /// goods-in-cart columns, the query result is stored back in the in-memory store, and the
        /// rows are wrapped in a view indexed by ItemID. Returns null when the query gives no
        /// tables; a missing table definition or view throws.
        /// </summary>
        private IndexedDataView GetRelationDataSource(IDataItemDetailForm form)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }

            // The cast requires the form's detail container to be this module's layout container
            // base; any other container type throws InvalidCastException.
            var container = ((ZalteVel.Layout.ItemDetailContainerBase)form.ItemDetailContainer).ItemContainerWithInMemoryChildItems;
            RelationItem relationItem = container.RelationItem;
            TableDefinition originalTableDefinition = container.FormManager.GetTableDefinitionByModuleName(
                form.ItemStore,
                form.PermissionsManager,
                form.ItemStore.UserLicenseHelper,
                relationItem.ProjectName
            );

            if (originalTableDefinition == null)
            {
                throw new InvalidOperationException("Cannot find table definition for module name " + relationItem.ProjectName + ".");
            }
            
            TableView originalTableView = originalTableDefinition[relationItem.TableViewName];

            if (originalTableView == null)
            {
                throw new NullReferenceException("TableView can't be null.");
            }
            // Selects all columns of Goods In Cart
            TableView transformedTableView = originalTableView.ConvertToAllColumnsTableView();

            DataSet dataSet = new RelatedGridDataProvider(container.InMemoryItemStore, transformedTableView, form.ItemGuid, container.RelationItem).GetRelatedItems();

            // No result table means there is nothing to show, and the caller receives null instead
            // of an empty view.
            if (!dataSet.DataSetHasTables())
            {
                return null;
            }

            DataTable resultTable = dataSet.GetDataTable();
            if (resultTable.Columns.Contains("ItemID"))
            {
                // Setting Unique adds a unique constraint, so duplicate item identifiers in the
                // result throw here rather than producing repeated grid rows; it also matches the
                // ItemID key of the indexed view below.
                resultTable.Columns["ItemID"].Unique = true;
            }

            // Records this result in the in-memory store under the cart and its GOODSINCART
            // relation, together with the original view, not the widened one.
            container.InMemoryItemStore.SetResultForGetRelatedItems(dataSet, form.ItemGuid, container.ParentItem.FolderName, "GOODSINCART", container.RelationItem, originalTableView);

            return new IndexedDataView(dataSet.Tables[0], "ItemID");
        }

        /// <summary>
        /// Handles copying a cart. After checking that the three required keys exist, it links the
        /// new cart to the lead or project above the original cart, then duplicates the goods in
        /// the cart. Returns true whenever no exception is thrown.
        /// </summary>
        protected object ItemCopy(System.Collections.Hashtable parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            if (parameters.Contains("ItemStore") == false)
            {
                throw new ArgumentException("ItemStore not specified", "parameters");
            }

            if (parameters.Contains("OriginalItemId") == false)
            {
                throw new ArgumentException("OriginalItemId not specified", "parameters");
            }

            if (parameters.Contains("NewItemId") == false)
            {
                throw new ArgumentException("NewItemId not specified", "parameters");
            }

            var itemStore = parameters["ItemStore"] as ILocalItemStore;
            Guid originalCartItemGuid = (Guid)parameters["OriginalItemId"];
            Guid newCartItemGuid = (Guid)parameters["NewItemId"];

            // When the lead has already been converted to a project, the returned superior is that
            // project, so the copy is attached to the project instead of the lead.
            ItemIdentificator leadOrProjectItem = GetCartSuperiorItem(itemStore, originalCartItemGuid);

            if (leadOrProjectItem != null)
            {
                // The new cart gets its own CART relation, created under the store's current user.
                new Relation(newCartItemGuid, leadOrProjectItem.ItemGuid, "Carts", leadOrProjectItem.FolderName, itemStore.UserGuid, "CART").SaveRelation(itemStore);
            }

            CopyGoodsInCartFromCart(itemStore, originalCartItemGuid, newCartItemGuid);

            return true;
        }

        /// <summary>
        /// Handles merging carts into newItem. The goods of each listed source cart are copied into
        /// it, ranks are renumbered, then the goods count, totals and currency fields are
        /// recomputed, and the item is saved if anything changed. Returns false when the currency
        /// helper has cancelled the event arguments; the merged goods stay in place in that case.
        /// </summary>
        protected object ItemsMerge(System.Collections.Hashtable parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            if (parameters.Contains("ItemStore") == false)
            {
                throw new ArgumentException("ItemStore not specified", "parameters");
            }

            if (parameters.Contains("OutlookItem") == false)
            {
                throw new ArgumentException("OutlookItem not specified", "parameters");
            }

            ILocalItemStore itemStore = (ILocalItemStore)parameters["ItemStore"];
            OutlookItem newItem = (OutlookItem)parameters["OutlookItem"];
            IList<ItemIdentificator> itemIdentificators = parameters["ItemIdentificators"] as IList<ItemIdentificator>;

            // ItemIdentificators is not part of the key checks above, but it is required here: a
            // missing key or an empty list ends in ArgumentNullException.
            if (itemIdentificators.IsEmpty())
            {
                throw new ArgumentNullException("ItemIdentificators");
            }

            foreach (ItemIdentificator itemIdentificator in itemIdentificators)
            {
                // Each source cart's goods are appended after the ranks already present in the
                // merged cart, because CopyGoodsInCartFromCart starts from the current maximum
                // rank.
                CopyGoodsInCartFromCart(itemStore, itemIdentificator.ItemGuid, newItem.ItemGuid);
            }

            // Renumbers the appended goods into one continuous sequence and rebuilds child
            // positions before the totals are read.
            FixRanksAndItemsCount(itemStore, newItem.ItemGuid);

            // Change listening is switched on before the field updates below; IsChanged is checked
            // afterwards to decide whether to save.
            newItem.ListenChanges();
            DataTable goodsInCartTable = new RelationsManager(itemStore).GetRelatedItems(newItem.ItemGuid, "GoodsInCart", "GOODSINCART").GetDataTable();
            newItem.SetInteger("GoodsInCartCount", goodsInCartTable.Rows.Count);
            // PriceTotal is summed with VAT and PriceTotalExcludingVAT without it, both over the
            // same related rows; ForPayment then starts equal to the full total.
            newItem.SetDecimal("PriceTotal", CartPriceControlsHelper.GetSumPrice(goodsInCartTable, true));
            newItem.SetDecimal("PriceTotalExcludingVAT", CartPriceControlsHelper.GetSumPrice(goodsInCartTable, false));
            newItem.SetDecimal("ForPayment", newItem.GetDecimal("PriceTotal"));

            var cancelEventArgs = new CancelEventArgs();
            // The currency work runs inside the error helper, which receives the cancel arguments.
            // The superior's currency is looked up only when the cart has a lead or project;
            // otherwise the parent-currency fields are cleared.
            new CurrencyConvertErrorHelper(itemStore).NotifyOnError(cancelEventArgs, currencyExchangeRateHelper =>
            {
                ItemIdentificator leadOrProjectItem = GetCartSuperiorItem(itemStore, newItem.ItemGuid);
                Guid? currencyGuid = null;
                    
                if (leadOrProjectItem != null)
                {
                    currencyGuid = currencyExchangeRateHelper.GetItemCurrency(leadOrProjectItem);
                }

                // isNewItem is false, so PurchaseExpenses is rewritten only when the recomputed
                // sum differs from the stored one.
                UpdateCartFieldValues(currencyExchangeRateHelper, newItem, goodsInCartTable, currencyGuid, false);
            });
            
            if (newItem.IsChanged)
            {
                newItem.Save(itemStore);
            }

            return !cancelEventArgs.Cancel;
        }

        /// <summary>
        /// Returns false for a locked form without loading anything; otherwise the container
        /// decides, given the goods item loaded from the in-memory store.
        /// </summary>
        private object CanRemoveGoodsFromCart(IDataItemDetailForm form, Guid itemGuid)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }

            if (form.IsFormLocked)
            {
                return false;
            }

            var container = ((ZalteVel.Layout.ItemDetailContainerBase)form.ItemDetailContainer).ItemContainerWithInMemoryChildItems;
            OutlookItem goodsInCartItemtem = container.InMemoryItemStore.LoadItem(itemGuid, "GoodsInCart");

            return container.CanRemoveGoodsInCartItem(goodsInCartItemtem);
        }

        /// <summary>
        /// Removes a goods item from the open cart in the in-memory store, updates the prices of
        /// its parent good and notifies the container. Returns false when the item is not in that
        /// store.
        /// </summary>
        private bool RemoveGoodsFromCart(IDataItemDetailForm form, Guid itemGuid)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }
            
            var container = ((ZalteVel.Layout.ItemDetailContainerBase)form.ItemDetailContainer).ItemContainerWithInMemoryChildItems;
            var itemStore = container.InMemoryItemStore;
            OutlookItem itemToRemove= itemStore.LoadItem(itemGuid, "GoodsInCart");

            if (itemToRemove == null)
            {
                return false;
            }

            // The edits are wrapped in BeginEditData and EndEditData, and the finally block ends
            // edit mode even when a step throws.
            container.BeginEditData();
            try
            {
                GoodsItemHelper.RemoveGoodsFromItemStore(itemStore, container.ItemGuid, itemGuid);
                // The removed item was loaded before removal, so its data can still be used to
                // update the parent good's prices.
                GoodsItemHelper.UpdatePricesOfParentGood(itemStore, new RowItem(itemToRemove), container.GetSuperiorItemIdentificator());
                container.OnGoodsInCartItemRemoved(itemGuid);
                return true;
            }
            finally
            {
                container.EndEditData();
            }
        }

        /// <summary>
        /// Loads the cart's goods and its CART superior from the store. A cart linked to no lead or
        /// project may always become active; otherwise the goods check in the static overload
        /// decides.
        /// </summary>
        private bool IsSetActiveAllowed(IUserLicenseLocalItemStore itemStore, Guid cartGuid)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            RelationsManager relationManager = new RelationsManager(itemStore);
            OutlookItem[] goodsInCart = relationManager.GetRelatedItems(cartGuid, "GoodsInCart", "GOODSINCART").ConvertDataSetToOutlookItems(itemStore, "GoodsInCart");
            Guid? leadOrProjectItemGuid = relationManager.GetSingleRelatedItemGuid(cartGuid, "CART");

            if (leadOrProjectItemGuid == null)
            {
                return true;
            }

            return IsSetActiveAllowed(itemStore, goodsInCart, cartGuid, leadOrProjectItemGuid.Value);
        }

        /// <summary>
        /// Reacts to the removal of a cart by queuing one price-summarising job for each distinct
        /// lead or project linked to it by a CART relation, passing that item and the current time.
        /// </summary>
        private void OnItemRemoved(ILocalItemStore itemStore, Guid itemGuid)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            // Local iterator that yields the item at the far end of each CART relation between the
            // removed cart and a lead or project; the relation may store the cart on either side.
            // Because it is an iterator, its query runs only when the loop below enumerates it.
            IEnumerable<ItemIdentificator> GetRelatedLeadsAndProjects()
            {
                DbQueryParameter[] parameters = new[]
                {
                    new DbQueryParameter("@ItemGUID", itemGuid),
                    new DbQueryParameter("@LeadsObjectTypeID", ObjectTypeItem.ObjectTypeId(itemStore, "Leads")),
                    new DbQueryParameter("@ProjectsObjectTypeID", ObjectTypeItem.ObjectTypeId(itemStore, "Projects")),
                };

                // The filter matches the cart on side 1 with a lead or project on side 2, or the
                // reverse, and limits the relation type to CART; only the four identifier and type
                // columns are fetched.
                DataSet relationsDs = itemStore.SearchItemsIntoDataSet(
                    "(ItemGUID1 = @ItemGUID AND ObjectTypeID2 IN (@LeadsObjectTypeID, @ProjectsObjectTypeID) OR " +
                    "ItemGUID2 = @ItemGUID AND ObjectTypeID1 IN (@LeadsObjectTypeID, @ProjectsObjectTypeID)) " +
                    $"AND RelationTypeID = {(byte)RelationType.CART}",
                    "Relations",
                    parameters,
                    fields: new[] { "ItemGUID1", "ItemGUID2", "ObjectTypeID1", "ObjectTypeID2" }
                );

                if (relationsDs.DataSetHasData())
                {
                    foreach (DataRow relationRow in relationsDs.GetDataTable().Rows)
                    {
                        // Picks the other side of the relation: if the cart is ItemGUID1, the
                        // related item is in the columns ending in 2, otherwise in those ending in
                        // 1.
                        string joinedItemSuffixWithRelation = Equals(relationRow["ItemGUID1"], itemGuid) ? "2" : "1";

                        Guid itemGuid2 = relationRow.GetGuid("ItemGUID" + joinedItemSuffixWithRelation).Value;
                        string folderName2 = ObjectTypeItem.GetObjectTypeItem(itemStore, relationRow.GetByte("ObjectTypeID" + joinedItemSuffixWithRelation).Value).FolderName;

                        yield return new ItemIdentificator(itemGuid2, folderName2);
                    }
                }
            }

            // Distinct drops repeated identificators as judged by ItemIdentificator equality, so a
            // lead or project linked more than once gets a single job.
            foreach (ItemIdentificator relatedItem in GetRelatedLeadsAndProjects().Distinct())
            {
                string bindingParamName;
                // The parameter name depends on whether the related item is a lead or a project;
                // any other folder throws NotImplementedException.
                switch (relatedItem.FolderName)
                {
                    case "Leads":
                        bindingParamName = "@LeadGUID";
                        break;
                    case "Projects":
                        bindingParamName = "@ProjectGUID";
                        break;
                    default:
                        throw new NotImplementedException();
                }

                DbQueryParameter[] dbResource = new[] {
                    new DbQueryParameter(bindingParamName, relatedItem.ItemGuid),
                    new DbQueryParameter("@ItemChanged", DateTime.Now)
                };

                itemStore.InsertIntoQueuedJobs("jalsaRenSPLocal_SumarizeCartsPricesOnProjectsAndLeads", dbResource);
            }
        }

        /// <summary>
        /// Derives a cart's dependent money fields from its stored totals and goods rows. VAT is
        /// the difference of the two totals, PurchaseExpenses is refreshed first, and profit is the
        /// net total minus purchase expenses. Each amount is converted to the default currency and,
        /// when a parent currency is given, to that currency, each at its own change date. For
        /// example, totals of 121 and 100 with purchase expenses of 60 give VAT 21 and profit 40.
        /// </summary>
        internal static void UpdateCartFieldValues(CurrencyExchangeRateHelper currencyHelper, OutlookItem cartItem, DataTable goodsInCartDataTable, Guid? parentCurrencyGuid, bool isNewItem)
        {
            // Missing totals count as zero, so a cart without prices gets zero VAT and a profit
            // equal to minus the purchase expenses.
            decimal priceTotal = cartItem.GetDecimal("PriceTotal") ?? 0;
            decimal priceTotalExcludingVAT = cartItem.GetDecimal("PriceTotalExcludingVAT") ?? 0;
            decimal vatValue = priceTotal - priceTotalExcludingVAT;

            cartItem.SetDecimal("VAT", vatValue);
            // This must run before PurchaseExpenses is read below; otherwise profit would use the
            // old value.
            UpdatePurchaseExpenses(currencyHelper, cartItem, goodsInCartDataTable, isNewItem);

            decimal purchaseExpenses = cartItem.GetDecimal("PurchaseExpenses") ?? 0;
            decimal profit = priceTotalExcludingVAT - purchaseExpenses;

            // ProfitChanged is stamped only when profit is new or differs, so the conversion date
            // for profit stays at the time it last changed.
            if (cartItem["Profit"] == null || cartItem.GetDecimal("Profit") != profit)
            {
                cartItem["ProfitChanged"] = DateTime.Now;
                cartItem["Profit"] = profit;
            }

            // The cart currency must be set; a missing CurrencyEn throws on Value.
            Guid currencyGuid = cartItem.GetGuid("CurrencyEn").Value;
            // Each conversion uses the date its amount last changed, with DateTime.Now passed as
            // the fallback; VAT and the net total share the PriceTotalChanged date.
            DateTime priceTotalCurrencyChangedDate = cartItem.GetDateTime("PriceTotalChanged", DateTime.Now).Value;
            DateTime purchaseExpensesCurrencyChangedDate = cartItem.GetDateTime("PurchaseExpensesChanged", DateTime.Now).Value;
            DateTime profitChangedDate = cartItem.GetDateTime("ProfitChanged", DateTime.Now).Value;

            cartItem.SetDecimal("PriceTotalDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(priceTotal, currencyGuid, priceTotalCurrencyChangedDate));
            cartItem.SetDecimal("PriceTotalExcludingVATDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(priceTotalExcludingVAT, currencyGuid, priceTotalCurrencyChangedDate));
            cartItem.SetDecimal("VATDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(vatValue, currencyGuid, priceTotalCurrencyChangedDate));
            cartItem.SetDecimal("PurchaseExpensesDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(purchaseExpenses, currencyGuid, purchaseExpensesCurrencyChangedDate));
            cartItem.SetDecimal("ProfitDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(profit, currencyGuid, profitChangedDate));

            // Without a parent currency the parent-currency fields are cleared, so values left
            // from an earlier parent do not remain.
            if (parentCurrencyGuid != null)
            {
                cartItem.SetDecimal("PriceTotalParentCurrency", currencyHelper.ConvertToCurrency(priceTotal, currencyGuid, parentCurrencyGuid.Value, priceTotalCurrencyChangedDate));
                cartItem.SetDecimal("PriceTotalExcludingVATParentCurrency", currencyHelper.ConvertToCurrency(priceTotalExcludingVAT, currencyGuid, parentCurrencyGuid.Value, priceTotalCurrencyChangedDate));
                cartItem.SetDecimal("VATParentCurrency", currencyHelper.ConvertToCurrency(vatValue, currencyGuid, parentCurrencyGuid.Value, priceTotalCurrencyChangedDate));
                cartItem.SetDecimal("PurchaseExpensesParentCurrency", currencyHelper.ConvertToCurrency(purchaseExpenses, currencyGuid, parentCurrencyGuid.Value, purchaseExpensesCurrencyChangedDate));
                cartItem.SetDecimal("ProfitParentCurrency", currencyHelper.ConvertToCurrency(profit, currencyGuid, parentCurrencyGuid.Value, profitChangedDate));
            }
            else
            {
                cartItem.SetDecimal("PriceTotalParentCurrency", null);
                cartItem.SetDecimal("PriceTotalExcludingVATParentCurrency", null);
                cartItem.SetDecimal("VATParentCurrency", null);
                cartItem.SetDecimal("PurchaseExpensesParentCurrency", null);
                cartItem.SetDecimal("ProfitParentCurrency", null);
            }

            #region Paid and ForPayment

            // Paid and ForPayment are converted only while Paid is editable, and both use the
            // PaidChanged date.
            if (!cartItem.IsFieldReadOnly("Paid"))
            {
                // Paid and For payment calculation
                decimal? paid = (decimal?)cartItem["Paid"];
                DateTime paidCurrencyChangedDate = cartItem.GetDateTime("PaidChanged", DateTime.Now).Value;
                decimal? forPayment = (decimal?)cartItem["ForPayment"];

                // Convert values to default currency
                cartItem.SetDecimal("PaidDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(paid, currencyGuid, paidCurrencyChangedDate));
                cartItem.SetDecimal("ForPaymentDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(forPayment, currencyGuid, paidCurrencyChangedDate));

                if (parentCurrencyGuid != null)
                {
                    // Convert values to parent's currency
                    cartItem.SetDecimal("PaidParentCurrency", currencyHelper.ConvertToCurrency(paid, currencyGuid, parentCurrencyGuid.Value, paidCurrencyChangedDate));
                    cartItem.SetDecimal("ForPaymentParentCurrency", currencyHelper.ConvertToCurrency(forPayment, currencyGuid, parentCurrencyGuid.Value, paidCurrencyChangedDate));
                }
                else
                {
                    cartItem.SetDecimal("PaidParentCurrency", null);
                    cartItem.SetDecimal("ForPaymentParentCurrency", null);
                }
            }
            #endregion Paid and ForPayment
        }

        /// <summary>
        /// Recomputes PurchaseExpenses as the sum of the purchase totals of the goods rows that are
        /// accessible and included in the cart price, each converted into the cart currency;
        /// IncludeInCartPrice defaults to true when absent. The field and its change date are
        /// written only when the sum differs or the cart is new, which keeps the conversion date of
        /// an unchanged amount.
        /// </summary>
        private static void UpdatePurchaseExpenses(CurrencyExchangeRateHelper currencyHelper, OutlookItem cartItem, DataTable goodsInCartDataTable, bool isNewItem)
        {
            decimal purchasePrice = 0;

            // An empty table leaves the sum at zero, and null conversions also count as zero.
            if (!goodsInCartDataTable.Rows.IsEmpty())
                purchasePrice = goodsInCartDataTable.Rows
                    .Cast<DataRow>()
                    .Where(x => x.IsRowAccessible() && x.GetBoolean("IncludeInCartPrice", true).Value)
                    .Select(x => CalculatePurchaseTotalPrice(currencyHelper, cartItem, x))
                    .Sum(x => x ?? 0m);

            //PurchaseExpenses
            decimal purchaseExpenses = (cartItem.GetDecimal("PurchaseExpenses") ?? 0);

            //First make a change to PurchaseExpenses
            if (purchaseExpenses != purchasePrice || isNewItem)
            {
                cartItem["PurchaseExpensesChanged"] = DateTime.Now;
                cartItem["PurchaseExpenses"] = purchasePrice;
            }
        }

        /// <summary>
        /// Converts one goods row's purchase total from the row's purchase currency to the cart
        /// currency at the row's purchase-price change date. A missing total converts as zero,
        /// while a missing date or currency throws on Value.
        /// </summary>
        private static decimal? CalculatePurchaseTotalPrice(CurrencyExchangeRateHelper currencyHelper, OutlookItem cartItem, DataRow row)
        {
            var purchasePriceChanged = row.GetDateTime("PurchasePriceChanged").Value;
            var currency = cartItem.GetGuid("CurrencyEn").Value;
            var purchaseCurrency = row.GetGuid("PurchaseCurrencyEn").Value;
            var purchasePrice = row.GetDecimal("PurchasePriceTotal") ?? 0;

            return currencyHelper.ConvertToCurrency(purchasePrice, purchaseCurrency, currency, purchasePriceChanged);
        }

        /// <summary>
        /// Names the embedded resource that holds the rules used when a cart item is copied.
        /// </summary>
        protected override string CopyItemRulesResourceName
        {
            get
            {
                return "ZalteVel.CopyItemRules.xml";
            }
        }

        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer
        {
            // Each read creates a new container instance.
            get { return new ClassicItemDetailContainer(); }
        }

        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
        {
            get { return new ModernItemDetailContainer(); }
        }

        /// <summary>
        /// Duplicates every goods-in-cart record of the original cart, together with the relations
        /// that start from those records, giving each copy a new identifier and pointing the copies
        /// at the new cart. Copies are appended after the goods already in the target cart by
        /// offsetting their ranks.
        /// </summary>
        private void CopyGoodsInCartFromCart(ILocalItemStore itemStore, Guid originalCartItemGuid, Guid newCartItemGuid)
        {
            RelationsManager relationManager = new RelationsManager(itemStore);
            Dictionary<Guid, Guid> originalToNewItemIdentifiersCollection = new Dictionary<Guid, Guid>();
            List<OutlookItem> goodsInCartRelations = new List<OutlookItem>();

            // Mapping the original cart to the new one lets the GOODSINCART relations, which point
            // from each goods item to the cart, be redirected to the new cart when their ends are
            // remapped.
            originalToNewItemIdentifiersCollection.Add(originalCartItemGuid, newCartItemGuid);

            // dataset of goods in cart
            const string sort = "GoodsInCart.JoinedToGUID ASC, GoodsInCart.ParentGUID ASC, GoodsInCart.Rank ASC";
            // The goods are read in joined-to, parent and rank order, and they are saved later in
            // that same order.
            DataSet goodsInCartDataSet = relationManager.GetRelatedItems(originalCartItemGuid, "GoodsInCart", "GOODSINCART", null, sort);

            OutlookItem[] goodsInCart = goodsInCartDataSet.ConvertDataSetToOutlookItems(itemStore, "GoodsInCart");

            // A null conversion result means there is nothing to copy.
            if (goodsInCart == null)
            {
                return;
            }

            // create a new item identifier for all copied items (goods)
            Array.ForEach(goodsInCart, x => originalToNewItemIdentifiersCollection.Add((Guid)x["ItemID"], OutlookItem.CreateNewGuid()));
            int objTypeGoodsItemInCart = ObjectTypeItem.ObjectTypeId(itemStore, "GoodsInCart");
            int objTypeGoodsItem = ObjectTypeItem.ObjectTypeId(itemStore, "Goods");
            CurrencyExchangeRateHelper currencyHelper = new CurrencyExchangeRateHelper(itemStore, true);
            Guid defaultCurrencyIdentifier = currencyHelper.GetDefaultCurrencyIdentifier();

            foreach (OutlookItem goodsInCartItem in goodsInCart)
            {
                goodsInCartItem["ItemVersion"] = null;              // the item version will be added by the item manager automatically
                // The copies get fresh created and changed fields for the current user.
                ItemManager.SetCreatedItemCompulsoryFields(goodsInCartItem, itemStore.UserGuid);
                ItemManager.SetChangedItemCompulsoryFields(goodsInCartItem, itemStore.UserGuid);

                // Relations
                DbQueryParameter[] parameters = new DbQueryParameter[]
                {
                    new DbQueryParameter("@GoodsInCartGUID", goodsInCartItem.ItemGuid)
                };

                // Collects every relation whose first side is this goods item, including its
                // GOODSINCART link to the cart; these relations are rewritten and saved after the
                // goods.
                OutlookItem[] relations = itemStore.SearchItems("[ItemGUID1] = @GoodsInCartGUID", "Relations", parameters);

                if (!relations.IsEmpty())
                {
                    goodsInCartRelations.AddRange(relations);
                }
            }

            // The highest live rank already in the target cart, or 0 when it has no goods; when
            // copying into a new cart, this keeps the original ranks.
            int currentRank = GetMaxGoodsInCartRank(itemStore, newCartItemGuid);

            // Performs the writes: it remaps relation ends through the identifier map, saves each
            // goods copy under its new identifier, then saves the relations as new records. Ends
            // that are not in the map, such as a linked catalog good, keep their original
            // identifier.
            void CreateNewRelations(Dictionary<Guid, Guid> originalToNewItemIdentifiersCollection, int currentRank)
            {
                // relations

                foreach (OutlookItem relation in goodsInCartRelations)
                {
                    Guid originalItemGuid = relation.GetGuid("ItemGUID1").Value;
                    if (originalToNewItemIdentifiersCollection.ContainsKey(originalItemGuid))
                    {
                        relation["ItemGUID1"] = originalToNewItemIdentifiersCollection[originalItemGuid];
                    }

                    originalItemGuid = relation.GetGuid("ItemGUID2").Value;
                    if (originalToNewItemIdentifiersCollection.ContainsKey(originalItemGuid))
                    {
                        relation["ItemGUID2"] = originalToNewItemIdentifiersCollection[originalItemGuid];
                    }
                }

                // goods in a cart
                foreach (OutlookItem goodsItemInCart in goodsInCart)
                {
                    goodsItemInCart.ChangeItemGuid(originalToNewItemIdentifiersCollection[goodsItemInCart.ItemGuid]);

                    // Parent and joined-to references are rewritten, so hierarchies and joins
                    // inside the copy point to the copied goods instead of the originals.
                    Guid? parentGoodsItemItem = goodsItemInCart.GetGuid("ParentGUID");
                    if (parentGoodsItemItem != null)
                    {
                        goodsItemInCart["ParentGUID"] = originalToNewItemIdentifiersCollection[parentGoodsItemItem.Value];
                    }

                    Guid? relatedGoodsItemInCart = goodsItemInCart.GetGuid("JoinedToGUID");
                    if (relatedGoodsItemInCart != null)
                    {
                        goodsItemInCart["JoinedToGUID"] = originalToNewItemIdentifiersCollection[relatedGoodsItemInCart.Value];
                    }

                    // Offsets ranks so that copies follow the existing goods: with a maximum rank
                    // of 3 in the target, copies ranked 1 and 2 become 4 and 5.
                    if (currentRank != 0)
                    {
                        goodsItemInCart.SetInteger("Rank", goodsItemInCart.GetInteger("Rank", 0) + currentRank);
                    }

                    itemStore.SaveItem(goodsItemInCart);
                }

                Guid relationID;

                // relations

                foreach (OutlookItem item in goodsInCartRelations)
                {
                    string relationType = Convert.ToString(item["RelationType"]);

                    relationID = item.GetGuid("ItemGUID1").Value;
                    ItemIdentificator itemIdentification1 = new ItemIdentificator(relationID, ObjectTypeItem.GetObjectTypeItem(itemStore, item.GetByte("ObjectTypeID1").Value).FolderName);

                    relationID = item.GetGuid("ItemGUID2").Value;
                    ItemIdentificator itemIdentification2 = new ItemIdentificator(relationID, ObjectTypeItem.GetObjectTypeItem(itemStore, item.GetByte("ObjectTypeID2").Value).FolderName);

                    // Each relation is rebuilt from the remapped identifiers, the object type
                    // names of both sides and the original relation type, and is created under the
                    // store's current user.
                    UniqueRelation outlookItem = new UniqueRelation(
                        itemIdentification1.ItemGuid,
                        itemIdentification2.ItemGuid,
                        ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(item["ObjectTypeID1"])),
                        ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(item["ObjectTypeID2"])),
                        itemStore.UserGuid,
                        relationType
                    );

                    outlookItem.SaveRelation(itemStore);
                }
            }

            CreateNewRelations(originalToNewItemIdentifiersCollection, currentRank);
        }

        /// <summary>
        /// Returns the lead or project linked to the cart by a CART relation, or null; a lead that
        /// has already been converted to a project is replaced by that project.
        /// </summary>
        private ItemIdentificator GetCartSuperiorItem(ILocalItemStore itemStore, Guid cartItemIdentifier)
        {
            ItemIdentificator leadOrProject = new RelationsManager(itemStore).GetSingleRelatedItemIdentificator(cartItemIdentifier, "CART");
            if (leadOrProject != null && leadOrProject.FolderName == "Leads")
            {
                leadOrProject = GetProjectConvertedFromLeadItemIdentificator(itemStore, leadOrProject) ?? leadOrProject;
            }

            return leadOrProject;
        }

        private ItemIdentificator GetProjectConvertedFromLeadItemIdentificator(ILocalItemStore itemStore, ItemIdentificator leadSuperiorItem)
        {
            Guid? projectGuid = new LeadsHelper(itemStore).GetConvertedProject(leadSuperiorItem.ItemGuid);

            return projectGuid != null ? new ItemIdentificator(projectGuid.Value, "Projects") : null;
        }

        /// <summary>
        /// Finds the highest Rank among goods linked to the cart by GOODSINCART relations, skipping
        /// removed goods and removed relations; a cart with no such goods yields 0.
        /// </summary>
        private int GetMaxGoodsInCartRank(ILocalItemStore itemStore, Guid cartItemGuid)
        {
            DbQueryParameter[] parameters = new[] {
                new DbQueryParameter("@CartItemGUID", cartItemGuid)
            };

            DataRow result = itemStore.SearchItemsIntoDataSet(
                $@"SELECT MAX(Rank) Rank FROM GoodsInCart " +
                $@"INNER JOIN Relations ON GoodsInCart.ItemID = Relations.ItemGUID1 AND Relations.RelationTypeID = {(byte)RelationType.GOODSINCART} " +
                $@"WHERE Relations.ItemGUID2 = @CartItemGUID " +
                $@"AND GoodsInCart.ItemState <> {(byte)ItemState.isRemoved} " +
                $@"AND Relations.ItemState <> {(byte)ItemState.isRemoved}",
                parameters
            ).GetFirstRow();

            return result.GetInteger("Rank") ?? 0;
        }

        /// <summary>
        /// Renumbers a cart's goods to ranks 1, 2, 3 and so on in their current rank order, and
        /// gives each child its position under the most recent good that has no parent.
        /// </summary>
        private void FixRanksAndItemsCount(ILocalItemStore itemStore, Guid cartItemGuid)
        {
            OutlookItem[] goodsInCartItems = new RelationsManager(itemStore).GetRelatedItemsAsOutlookItems(cartItemGuid, "GoodsInCart", "GOODSINCART", null, "Rank ASC, ParentGUID DESC");

            if (goodsInCartItems.IsEmpty())
            {
                return;
            }

            int currentRank = 1;
            int currentItems = 1;
            OutlookItem currentParent = null;

            foreach (OutlookItem outlookItem in goodsInCartItems)
            {
                outlookItem.ListenChanges();
                Guid? joinedToGuid = outlookItem.GetGuid("ParentGUID");

                // A good with no ParentGUID starts a new group: it becomes the current parent and
                // the child counter restarts at 1.
                if (joinedToGuid == null)
                {
                    currentItems = 1;
                    currentParent = outlookItem;
                }
                else
                {
                    // Each child sets the parent's ChildItemsCount to its own position, so after
                    // the last child the count equals the number of children; for example,
                    // children C1 and C2 under P get positions 1 and 2 and leave P with a count of
                    // 2.
                    currentParent["ChildItemsCount"] = currentItems;
                    outlookItem["HierarchyInSet"] = GoodsItemHelper.CreateHierarchyStringForChildGood(currentParent, currentItems);

                    currentItems++;
                }

                // Ranks are assigned in loop order, so the result has no gaps, whatever the stored
                // ranks were.
                outlookItem["Rank"] = currentRank;
                currentRank++;

                // finally, save item if changed
                if (outlookItem.IsChanged)
                {
                    itemStore.SaveItem(outlookItem);
                }
            }
        }
    }
}
