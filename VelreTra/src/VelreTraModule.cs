/*
 * Serves the marketing list table, whose entries link a marketing item to respondents, to the rest
 * of the application through named requests. GetSupportForFunctionality and ExecuteFunctionality
 * dispatch on a name to private handlers, and each handler reads its inputs from a Hashtable under
 * string keys such as "ParentOutlookForm", "ItemStore", "ItemId" and "FolderName". The handlers
 * list and count a marketing item's entries, open or print the respondents behind selected
 * entries, delete or detach entries when a related item is removed, and copy data for new items.
 * Menu handlers disable edit and delete items once a campaign of the Emailkampanecz kind has been
 * sent. The relation grid built here routes clicks on its "ResponsesCount" column to a Journal tab
 * filtered to that respondent's campaign responses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Menu;
using VelreTra.Controls;
using VelreTra.Helpers;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.FormsCommon.Helpers;
using jalsaRen.Core.FormsCommon.Interfaces;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Filtering;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Resources;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;
using ColumnFilterInfo = DevExpress.XtraGrid.Columns.ColumnFilterInfo;
using CopyItemInfo = jalsaRen.Core.Data.CopyItemInfo;
using CopyItemRelationInfo = jalsaRen.Core.Data.CopyItemRelationInfo;
using ResourceManager = jalsaRen.Resources.ResourceManager;

namespace VelreTra
{
    /// <summary>
    /// Provides container for Relation module functionality.
    /// </summary>
    public partial class VelreTraModule : FormModuleBase, IFormModule, IModule
    {
        #region Static members

        /// <summary>
        /// Returned as this same array instance for GetSupportedAdditionalFieldTypes requests.
        /// Arrays are mutable, so a caller that changes an element changes what every later caller
        /// receives; callers must treat it as read-only.
        /// </summary>
        private static readonly AdditionalFieldType[] supportedAdditionalFieldsTypes = new[]
                                                                                       {
                                                                                           AdditionalFieldType.TextBox,
                                                                                           AdditionalFieldType.MemoBox,
                                                                                           AdditionalFieldType.NumericBox,
                                                                                           AdditionalFieldType.DateEdit,
                                                                                           AdditionalFieldType.DateEdit,
                                                                                           AdditionalFieldType.CheckBox,
                                                                                           AdditionalFieldType.ComboBox,
                                                                                           AdditionalFieldType.NumericBox
                                                                                       };

        #endregion

        #region Overrides of Module

        /// <summary>
        /// Creates module info. Has to be implemented in derived class.
        /// </summary>
        /// <returns></returns>
        protected override ModuleInformation CreateModuleInformation()
        {
            // The module's folder is the MarketingList table, and it names MarketingList.xml as
            // its table definition file.
            return new ModuleInformation { Folder = jalsaRen.Core.Constants.Tables.MarketingList, Name = "VelreTra", TableDefinitionFileName = "MarketingList.xml" };
        }

        #endregion

        #region Overrides of FormModuleBase

        /// <summary>
        /// This method should be implemented by inherited modules to create custom related grids.
        /// </summary>
        /// <returns>
        /// An instance of the <see cref="jalsaRenRelationDataGrid"/> which is used to display custom related items,
        /// or null if un-related grid should be created.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "We need to check data item CLR type only.")]
        protected override jalsaRenRelationDataGrid CreateRelationGridInternal(IDataItemDetailForm parentForm, RelationItem relationItem, TableView tableView)
        {
            // The grid needs the marketing-specific container, so a parent form whose container
            // lacks IMarketingItemDetailContainer makes this throw InvalidOperationException with
            // no message.
            var marketingForm = parentForm.ItemDetailContainer as IMarketingItemDetailContainer;
            if (marketingForm == null)
            {
                throw new InvalidOperationException();
            }

            var grid = new MarketingListRelationGrid(marketingForm);
            // Only hyperlink clicks on the "ResponsesCount" column are taken over here; for any
            // other column the handler returns early and leaves e.Handled false, so the grid's
            // default handling goes ahead.
            grid.HyperlinkColumnClick += (sender, e) =>
            {
                if (e.ColumnDefinition.ColumnName != "ResponsesCount")
                {
                    return;
                }

                // e.ItemGuid is nullable, and reading .Value on a click that carries no item GUID
                // throws InvalidOperationException.
                e.Handled = true;
                ShowCampaignResponses(parentForm, e.ItemGuid.Value);
            };

            return grid;
        }

        #endregion

        #region Overrides of OutlookModule

        /// <summary>
        /// Get module supported functionality
        /// </summary>
        /// <param name="name">Name of provided functionality</param>
        /// <param name="parameters">Any parameters to be passed to the method (each method could have own set of expected parameters)</param>
        /// <returns>Method expected result</returns>
        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // Unknown names fall out of the switch and get null back, as do RemoveRelatedItems
            // requests, which produce no result.
            switch (name)
            {
                case jalsaRen.Core.Constants.GetSupportForFunctionalityNames.GetRelationDataSource:
                    return GetRelationDataSource(parameters);
                case jalsaRen.Core.Constants.GetSupportForFunctionalityNames.GetRelatedRecordsCount:
                    return GetRelatedRecordsCount(parameters);
                case jalsaRen.Core.Constants.GetSupportForFunctionalityNames.CreateNewMenuItem:
                    return CreateNewMenuItem(parameters);
                case jalsaRen.Core.Constants.GetSupportForFunctionalityNames.OnExtendedNewItemCreated:
                    return OnExtendedNewItemCreated(parameters);
                case jalsaRen.Core.Constants.GetSupportForFunctionalityNames.RemoveRelatedItems:
                    // RemoveRelatedItems returns nothing, so this request breaks out of the switch
                    // and the caller receives null.
                    RemoveRelatedItems(parameters);
                    break;
                case jalsaRen.Core.Constants.GetSupportForFunctionalityNames.CanRemoveRelationItem:
                    // No key checks here: a missing "ItemId" returns null from the Hashtable, and
                    // unboxing null to Guid throws NullReferenceException. A missing "ItemStore"
                    // becomes a null store, and CanRemoveRelationItem rejects that with
                    // ArgumentNullException.
                    return CanRemoveRelationItem((IUserLicenseLocalItemStore)parameters["ItemStore"], (Guid)parameters["ItemId"]);
                case jalsaRen.Core.Constants.GetSupportForFunctionalityNames.CanEnableRemoveMenuItem:
                    return CanEnableRemoveMenuItem(parameters);
                case jalsaRen.Core.Constants.GetSupportForFunctionalityNames.ShowMarketingListDialog:
                    // The only branch that validates its parameters before use; the other branches
                    // assume the caller has supplied the keys they read.
                    if (parameters == null)
                    {
                        throw new ArgumentNullException("parameters");
                    }
                    if (!parameters.ContainsKey("ParentOutlookForm"))
                    {
                        throw new ArgumentException("ParentOutlookForm not specified", "parameters");
                    }

                    IDataItemDetailForm parentForm = parameters["ParentOutlookForm"] as IDataItemDetailForm;
                    if (parentForm == null)
                    {
                        throw new ArgumentException("ParentOutlookForm has to be MarketingForm", "parameters");
                    }

                    IMarketingItemDetailContainer parentContainer = parentForm.ItemDetailContainer as IMarketingItemDetailContainer;
                    if (parentContainer == null)
                    {
                        throw new InvalidOperationException(
                            "ItemDetailContainer of Marketing form has to implement IMarketingItemDetailContainer interface");
                    }

                    // The dialog is built from the parent form's form manager and item store plus
                    // the marketing container checked above.
                    return new VelreTraForm(parentForm.FormManager, parentForm.ItemStore, parentContainer);
                case jalsaRen.Core.Constants.GetSupportForFunctionalityNames.GetSupportedAdditionalFieldTypes:
                    // Hands out the shared static array, not a copy.
                    return supportedAdditionalFieldsTypes;
            }

            return null;
        }

        /// <summary>
        /// Execute provided functionality
        /// </summary>
        /// <param name="name">Name of provided functionality<see cref="ModuleSupportedFunctionality"/></param>
        /// <param name="parameters">Any parameters to be passed to the method (each method could have own set of expected parameters)<see cref="ModuleSupportedFunctionality"/></param>
        /// <returns>Method expected result <see cref="ModuleSupportedFunctionality"/></returns>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            // Unknown names are reported as not handled by returning false.
            switch (name)
            {
                case jalsaRen.Core.Constants.ExecuteFunctionalityNames.OpenItems:
                    return OpenItems(parameters);
                case jalsaRen.Core.Constants.ExecuteFunctionalityNames.PrintItems:
                    return PrintItems(parameters);
                case jalsaRen.Core.Constants.ExecuteFunctionalityNames.SetInCellContextMenuState:
                    return SetInCellContextMenuState(parameters);
                case jalsaRen.Core.Constants.ExecuteFunctionalityNames.SetMenuItemState:
                    return SetMenuItemState(parameters);
            }

            return false;
        }

        #endregion

        #region Overrides of OutlookContainerBase

        /// <summary>
        /// Creates new outlook form. Must be implemented in derived module.
        /// </summary>
        /// <param name="itemStore">Item store, which can be used by dialog.</param>
        /// <param name="formManager">Reference to form manager.</param>
        /// <param name="parameters">Hashtable of additional parameters (e.g. can used for relations).</param>
        /// <param name="itemGuid">Item guid. Null value means for new item form.</param>
        /// <param name="isPrintOnly">when true, form is opened only for printing (in applicable modules)</param>
        /// <returns>
        /// Instance of the <see cref="T:jalsaRen.Core.GUI.Forms.OutlookForm"/> class.
        /// </returns>
        public new OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            // Declared with new rather than override, so a call through a FormModuleBase reference
            // reaches the base implementation; only calls through this type reach this throw.
            throw new NotImplementedException("Create marketing list module form should be handled in custom relation data grid.");
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds the grid's rows: the parent form supplies the item store and marketing GUID, and
        /// the table view shapes the query. Neither value is null-checked, so a missing
        /// "ParentOutlookForm" fails with NullReferenceException.
        /// </summary>
        private IndexedDataView GetRelationDataSource(Hashtable parameters)
        {
            var parentForm = parameters["ParentOutlookForm"] as IRelationGridParent;
            var tableView = parameters["TableView"] as TableView;

            GridDataProvider gridDataProvider = new GridDataProvider(parentForm.ItemStore, tableView, false);

            // CreateFilter limits the listing to entries of the parent marketing item that are not
            // in the removed state.
            var res = gridDataProvider.ListFolder(jalsaRen.Core.Constants.Tables.MarketingList, null, true, CreateFilter(parentForm));

            // An empty result set yields null rather than an empty view, so callers must handle
            // null.
            if (!res.DataSetHasTables())
            {
                return null;
            }
            // Rows are indexed by their "_ID" column.
            return new IndexedDataView(res.Tables[0], "_ID");
        }

        /// <summary>
        /// Uses the same filter as GetRelationDataSource, so the count agrees with the number of
        /// rows the grid lists.
        /// </summary>
        private int? GetRelatedRecordsCount(Hashtable parameters)
        {
            var relationForm = parameters["ParentOutlookForm"] as IRelationGridParent;
            return relationForm.ItemStore.CountItems(CreateFilter(relationForm), jalsaRen.Core.Constants.Tables.MarketingList);
        }

        /// <summary>
        /// Prints the respondents behind the selected entries, not the entries themselves. The
        /// method returns false for null parameters, a parent that is not a relation grid parent,
        /// or parameters that TryGetRespondents rejects.
        /// </summary>
        private bool PrintItems(Hashtable parameters)
        {
            if (parameters == null)
            {
                return false;
            }

            var parentForm = parameters["ParentOutlookForm"] as IRelationGridParent;

            if (parentForm == null)
            {
                return false;
            }

            List<OutlookItem> respondents;
            if (!TryGetRespondents(parameters, out respondents))
            {
                return false;
            }

            var printItems = new List<ItemIdentificator>();
            // Each respondent is identified by its own GUID and folder name. If no selected entry
            // resolves to a respondent, the list stays empty and PrintRecords is still called,
            // with an empty array.
            respondents.ForEach(x => printItems.Add(new ItemIdentificator(x.ItemGuid, x.FolderName)));

            parentForm.FormManager.PrintRecords(parentForm, printItems.ToArray());
            return true;
        }

        /// <summary>
        /// Opens a detail form for each respondent behind the selected entries and subscribes to
        /// that form's AfterSaved event. When the respondent is saved, the subscription copies
        /// respondent fields back into the matching marketing list entry.
        /// </summary>
        private bool OpenItems(Hashtable parameters)
        {
            if (parameters == null)
            {
                return false;
            }

            object parentForm = parameters["ParentOutlookForm"];
            var relationParent = parentForm as IRelationGridParent;
            if (relationParent == null)
            {
                return false;
            }

            List<OutlookItem> respondents;
            if (!TryGetRespondents(parameters, out respondents))
            {
                return false;
            }

            respondents.ForEach(x =>
                                    {
                                        // The opened form is cast to IRelationGridParent for the
                                        // event and to ILinkableDataItemContainer for its folder
                                        // and GUID; a form lacking either interface makes the cast
                                        // throw InvalidCastException.
                                        IDataItemDetailForm form = relationParent.FormManager.OpenRecord(x.ItemGuid, x.FolderName, true);

                                        ((IRelationGridParent)form).AfterSaved += (sender, e) =>
                                        {
                                            // Runs after every save of the respondent form, so the
                                            // entry is looked up again on each save rather than
                                            // captured once.
                                            IUserLicenseLocalItemStore itemStore = form.ItemStore;

                                            // The participant column depends on the respondent's
                                            // folder, because contacts, leads and companies are
                                            // linked through different columns.
                                            string participantColumnName = MarketingListHelper.GetParticipantColumnName(((ILinkableDataItemContainer)form).FolderName);

                                            // Only the column name is formatted into the filter
                                            // text; both GUIDs are passed as query parameters.
                                            // Example: a contact respondent filters on its
                                            // participant column equal to the form's GUID and
                                            // MarketingGUID equal to the parent marketing item's
                                            // GUID.
                                            string filter =
                                                string.Format("[MarketingGUID] = @MarketingGUID AND [{0}] = @RespondentItemId", participantColumnName);

                                            OutlookItem[] items = itemStore.SearchItems(filter, jalsaRen.Core.Constants.Tables.MarketingList,
                                                                                        new[]
                                                                                        {
                                                                                            new DbQueryParameter(
                                                                                                "@MarketingGUID",
                                                                                                ((ILinkableDataItemContainer)
                                                                                                 relationParent).ItemGuid),
                                                                                            new DbQueryParameter(
                                                                                                "@RespondentItemId",
                                                                                                ((ILinkableDataItemContainer)
                                                                                                 form).ItemGuid)
                                                                                        }, null);

                                            // A respondent that is not in this marketing item's
                                            // list has nothing to update.
                                            if (items.IsEmpty())
                                            {
                                                return;
                                            }

                                            // A marketing item may hold each participant at most
                                            // once; a second match makes the save handler throw
                                            // rather than pick one.
                                            if (items.Length > 1)
                                            {
                                                throw new InvalidOperationException(
                                                    string.Format("More related MarketingList items found with Participant ItemId '{0}'",
                                                                  ((ILinkableDataItemContainer)form).ItemGuid));
                                            }

                                            OutlookItem relatedMarketingListItem = items.Single();

                                            // Builds the field-to-value map from the item just
                                            // saved (e.OutlookItem), not from the stale entry.
                                            var helper = new CopyRespondentHelper(itemStore, e.OutlookItem);
                                            Dictionary<string, object> copyFields = helper.GetCopyRespondentFields();

                                            // Without edit permission on the entry the copy is
                                            // skipped silently, and the respondent's own save is
                                            // unaffected.
                                            if (!PermissionsManager.Create(itemStore)
                                                                   .RequestModulePermission(ModulePermission.mpEdit,
                                                                                            relatedMarketingListItem))
                                            {
                                                return;
                                            }

                                            var controlPermissions = new ControlPermissions(itemStore);

                                            // Fields the user may not edit keep their current
                                            // values in the entry, while the editable ones are
                                            // overwritten.
                                            foreach (KeyValuePair<string, object> copyField in copyFields)
                                            {
                                                if (controlPermissions.IsFieldEditable(relatedMarketingListItem, copyField.Key, false))
                                                {
                                                    relatedMarketingListItem[copyField.Key] =
                                                        copyField.Value;
                                                }
                                            }

                                            // One save after all fields are copied, and it runs
                                            // even when no field was editable.
                                            itemStore.SaveItem(relatedMarketingListItem);
                                        };
                                    });
            return true;
        }

        /// <summary>
        /// A null store throws ArgumentNullException. A GUID with no marketing list entry returns
        /// false. Otherwise the result is whether the user holds delete permission on that entry.
        /// </summary>
        private static bool CanRemoveRelationItem(IUserLicenseLocalItemStore itemStore, Guid itemGuid)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            OutlookItem marketingListItem = itemStore.LoadItem(itemGuid, jalsaRen.Core.Constants.Tables.MarketingList);
            if (marketingListItem == null)
            {
                return false;
            }

            return PermissionsManager.Create(itemStore)
                                 .RequestModulePermission(ModulePermission.mpDelete, marketingListItem);
        }

        /// <summary>
        /// Keeps marketing list entries consistent when a related item is removed: entries of a
        /// removed marketing item are deleted, and entries pointing at a removed contact, lead or
        /// company have that link column cleared. Other folder names fall through the switch and
        /// change nothing.
        /// </summary>
        private static void RemoveRelatedItems(Hashtable parameters)
        {
            var itemStore = parameters["ItemStore"] as IUserLicenseLocalItemStore;
            var folderName = (string)parameters["FolderName"];
            // The casts assume "FolderName" holds a string and "ItemId" a boxed Guid; a missing
            // "ItemId" throws NullReferenceException on unboxing.
            var itemId = (Guid)parameters["ItemId"];
            DbQueryParameter[] filterParameters;
            OutlookItem[] marketingListItems;

            switch (folderName)
            {
                case jalsaRen.Core.Constants.Tables.Marketing:
                    filterParameters = new[] { new DbQueryParameter("@MarketingGUID", itemId) };
                    marketingListItems = itemStore.SearchItems("MarketingGUID = @MarketingGUID", jalsaRen.Core.Constants.Tables.MarketingList, filterParameters, null);

                    if (marketingListItems.IsEmpty())
                    {
                        return;
                    }

                    // Permission is checked per entry inside the loop, so the loop stops at the
                    // first entry the user may not delete and throws. Entries handled before that
                    // point have already had DeleteItemWithRelations called on them.
                    PermissionsManager permissionsManager = PermissionsManager.Create(itemStore);
                    foreach (OutlookItem marketingListItem in marketingListItems)
                    {
                        if (!permissionsManager.RequestModulePermission(ModulePermission.mpDelete, marketingListItem))
                        {
                            throw new RemoveRelatedItemsForbiddenException(itemId, jalsaRen.Core.Constants.Tables.Marketing);
                        }

                        itemStore.DeleteItemWithRelations(marketingListItem.ItemGuid, marketingListItem.FolderName);
                    }

                    break;

                case jalsaRen.Core.Constants.Tables.Contacts:
                case jalsaRen.Core.Constants.Tables.Leads:
                case jalsaRen.Core.Constants.Tables.Companies:
                    // Only the link column matching the removed item's folder is cleared. Example:
                    // a removed lead clears "LeadGUID" and leaves "ContactGUID" and "CompanyGUID"
                    // alone.
                    var fieldNamesToBeCleared = new string[1];
                    switch (folderName)
                    {
                        case jalsaRen.Core.Constants.Tables.Contacts:
                            fieldNamesToBeCleared[0] = "ContactGUID";
                            break;

                        case jalsaRen.Core.Constants.Tables.Leads:
                            fieldNamesToBeCleared[0] = "LeadGUID";
                            break;

                        case jalsaRen.Core.Constants.Tables.Companies:
                            fieldNamesToBeCleared[0] = "CompanyGUID";
                            break;

                        // The outer case labels admit only the three folders handled above, so
                        // each of them finds its column.
                        default:
                            throw new NotImplementedException("Unsupported item type '" + folderName + "'");
                    }

                    // Hands ItemManager the removed item's id, the marketing list table and the
                    // single column to clear.
                    ItemManager.ClearColumnValues(itemStore, itemId, jalsaRen.Core.Constants.Tables.MarketingList, fieldNamesToBeCleared);

                    break;
            }
        }

        /// <summary>
        /// Returns the "edit marketing list" menu item, creating it only if no item with the same
        /// localized caption is already in the menu. Repeated calls therefore return the existing
        /// item instead of adding duplicates.
        /// </summary>
        private object CreateNewMenuItem(Hashtable parameters)
        {
            var contextMenu = (GridViewMenu)parameters["ContextMenu"];

            var marketingForm = (IRelationGridParent)parameters["ParentOutlookForm"];

            string caption = GetResourceString("MENU_ITEM_EDIT_MARKETING_LIST");

            foreach (DXMenuItem menuItem in contextMenu.Items)
            {
                // Matches on the localized caption, while the new item's Tag holds the resource
                // key; SetMenuItemState matches on that Tag.
                if (menuItem.Caption == caption) return menuItem;
            }
            var menuItemClick = new DXMenuItem(caption);

            menuItemClick.Image = ResourceManager.Instance.GetIconAsBitmap(jalsaRen.Core.Constants.Tables.MarketingList, IconSizes.Size16);

            menuItemClick.Tag = "MENU_ITEM_EDIT_MARKETING_LIST";

            // Inserted at index 0, so the item appears first in the context menu.
            contextMenu.Items.Insert(0, menuItemClick);

            return menuItemClick;
        }

        /// <summary>
        /// Remove is allowed unless the parent marketing item is an Emailkampanecz campaign that
        /// has already been sent. A missing "ParentOutlookForm" throws NullReferenceException here.
        /// </summary>
        private bool CanEnableRemoveMenuItem(Hashtable parameters)
        {
            var itemStore = parameters["ItemStore"] as ILocalItemStore;
            var marketingForm = parameters["ParentOutlookForm"] as IRelationGridParent;

            return !IsEmailkampaneczCampaignInSentState(itemStore, marketingForm.DataItem);
        }

        /// <summary>
        /// Only ever disables the edit item and never re-enables it. The method returns false just
        /// for untagged items and true otherwise, whether or not anything changed.
        /// </summary>
        private bool SetMenuItemState(Hashtable parameters)
        {
            var itemStore = parameters["ItemStore"] as ILocalItemStore;
            var marketingForm = parameters["ParentOutlookForm"] as IRelationGridParent;
            DXMenuItem menuItem = parameters["MenuItem"] as DXMenuItem;

            if (menuItem.Tag == null)
            {
                return false;
            }

            // Assumes every non-null Tag is a string; a Tag of another type makes this cast throw
            // InvalidCastException.
            if (((string)menuItem.Tag == "MENU_ITEM_EDIT_MARKETING_LIST"))
            {
                if(IsEmailkampaneczCampaignInSentState(itemStore, marketingForm.DataItem))
                {
                    menuItem.Enabled = false;
                }
            }

            return true;
        }

        /// <summary>
        /// The grid view's in-cell menu of the selected list entries: as <see cref="CanEnableRemoveMenuItem"/>
        /// says, entries of a sent campaign are not removed.
        /// </summary>
        private bool SetInCellContextMenuState(Hashtable parameters)
        {
            // Entries are loaded lazily in selection order, and FirstOrDefault stops at the first
            // GUID that loads. That entry's campaign decides the menu state for the whole
            // selection, and if none loads the menu is left untouched and false is returned.
            var itemStore = (ILocalItemStore)parameters["ItemStore"];
            OutlookItem entry = ((IEnumerable<Guid>)parameters["SelectedItemsIdentifiers"])
                .Select(x => itemStore.LoadItem(x, jalsaRen.Core.Constants.Tables.MarketingList)).FirstOrDefault(x => x != null);
            if (entry == null)
            {
                return false;
            }

            // Assumes the entry's MarketingGUID holds a Guid; unboxing a null value here throws.
            OutlookItem campaignMarketing = itemStore.LoadItem((Guid)entry["MarketingGUID"], jalsaRen.Core.Constants.Tables.Marketing);
            bool sent = IsEmailkampaneczCampaignInSentState(itemStore, campaignMarketing);
            foreach (DXMenuItem menuItem in ((GridViewMenu)parameters["ContextMenu"]).Items)
            {
                // The static Equals tolerates a null Tag and compares strings by value. Delete is
                // only disabled here and never re-enabled.
                if (sent && Equals(menuItem.Tag, "MENU_ITEM_DELETE"))
                {
                    menuItem.Enabled = false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the filter text with the marketing item's GUID quoted inline and the removed
        /// state as its numeric value. Example: a form with GUID g yields "MarketingGUID = 'g' AND
        /// ItemState &lt;&gt; n", where n is the integer of ItemState.isRemoved.
        /// </summary>
        private static string CreateFilter(IRelationGridParent form)
        {
            return $"MarketingGUID = '{form.ItemGuid}' AND ItemState <> {(int)ItemState.isRemoved}";
        }

        /// <summary>
        /// itemGuid identifies the clicked marketing list entry, which is resolved to its
        /// respondent; an entry without a respondent shows nothing.
        /// </summary>
        private void ShowCampaignResponses(IDataItemDetailForm parentForm, Guid itemGuid)
        {
            OutlookItem respondent = MarketingListHelper.GetRespondent(parentForm.ItemStore, itemGuid);

            if (respondent is null)
            {
                return;
            }

            // Selects Journal items that carry a campaign response type and are related both to
            // this marketing item and, through any respondent relation type, to the respondent.
            // Relations in the removed state are excluded on both joins.
            string sql = $@"
                SELECT
                    Response.ItemID
                FROM
                    Journal Response
                    INNER JOIN Relations ResponseMarketingRelations ON Response.ItemID = ResponseMarketingRelations.ItemGUID1 AND ResponseMarketingRelations.RelationTypeID = {(int)jalsaRen.Core.Enums.RelationType.MARKETING}
                    INNER JOIN Relations ResponseRespondentRelations ON Response.ItemID = ResponseRespondentRelations.ItemGUID1 AND ResponseRespondentRelations.RelationTypeID IN ({MarketingListHelper.GetRespondentRelationTypeIdsFilter()})
		        WHERE
                    Response.EmailCampaignResponseType IS NOT NULL
			        AND ResponseMarketingRelations.ItemGUID2 = @MarketingGUID 
                    AND ResponseRespondentRelations.ItemGUID2 = @RespondentGUID
                    AND	ResponseMarketingRelations.ItemState <> {(int)ItemState.isRemoved} 
                    AND ResponseRespondentRelations.ItemState <> {(int)ItemState.isRemoved}";

            DbQueryParameter[] parameters = new[]
            {
                new DbQueryParameter("@MarketingGUID", parentForm.ItemGuid),
                new DbQueryParameter("@RespondentGUID", respondent.ItemGuid)
            };

            DataSet responsesDataSet = parentForm.ItemStore.SearchItemsIntoDataSet(sql, parameters);

            // Collects the matching Journal item ids; if there are none, the Journal tab is not
            // opened at all.
            List<Guid> itemGuids = GenericDataSetUtility<Guid>.GetValuesFromDataSet(responsesDataSet, "ItemID");

            if (itemGuids.IsEmpty())
            {
                return;
            }

            // The ItemID column filter restricts the Journal tab to exactly these responses and is
            // captioned with the respondent's FileAs.
            Dictionary<string, ColumnFilterInfo> filterColumns = new Dictionary<string, ColumnFilterInfo>
                                                                 {
                                                                     {
                                                                         "ItemID",
                                                                         new ItemIdentifierFilterBuilder()
                                                                             .BuildResponsesOfContactFilter(respondent.FileAs, itemGuids.ToArray())
                                                                     }
                                                                 };

            parentForm.ActivateTab(jalsaRen.Core.Constants.Tables.Journal, filterColumns);
        }

        /// <summary>
        /// Supplies copy instructions for a new item created from a marketing list entry. The
        /// method returns null when parameters are missing, the entry does not load, or it has no
        /// respondent. Otherwise the Hashtable holds the "CopyRelationsInfo" and "CopyItemInfo"
        /// arrays.
        /// </summary>
        private Hashtable OnExtendedNewItemCreated(Hashtable parameters)
        {
            if (!CheckOnExtendedNewItemCreatedParameters(parameters))
            {
                return null;
            }

            string newItemFolder = parameters["NewItemFolder"].ToString();

            var itemStore = (ILocalItemStore)parameters["ItemStore"];

            var marketingListGuid = (Guid)parameters["ItemId"];

            OutlookItem marketingListItem = itemStore.LoadItem(marketingListGuid, jalsaRen.Core.Constants.Tables.MarketingList);

            OutlookItem respondent = GetRespondent(itemStore, marketingListGuid);

            if (marketingListItem == null || respondent == null)
            {
                return null;
            }

            // Unlike ShowCampaignResponses, this query does not join on the marketing item. It
            // collects every non-removed Journal item of the response type that is related to the
            // respondent through a respondent relation type.
            string sql = $@"
                SELECT Journal.ItemID
                FROM Journal
	                INNER JOIN Relations
		                ON ItemGUID1 = Journal.ItemID
		                AND ItemGUID2 = @RespondentGUID
		                AND RelationTypeID IN ({MarketingListHelper.GetRespondentRelationTypeIdsFilter()})
                WHERE Journal.TypeEn = @ResponseTypeGUID
	                AND Journal.ItemState <> {(int)ItemState.isRemoved}
	                AND Relations.ItemState <> {(int)ItemState.isRemoved}";

            // The response type is passed as a GUID that JournalHelper looks up from the store
            // rather than a fixed value.
            DbQueryParameter[] parameters2 = new[]
                                            {
                                                new DbQueryParameter("@RespondentGUID", respondent.ItemGuid),
                                                new DbQueryParameter("@ResponseTypeGUID", JournalHelper.GetResponseJournalTypeGuid(itemStore))
                                            };

            DataSet responsesDataSet = itemStore.SearchItemsIntoDataSet(sql, parameters2);

            Guid[] responseIds = responsesDataSet
                .GetDataTable()
                .Select()
                .Select(x => (Guid)x["ItemID"])
                .ToArray();

            // The helper receives the entry's marketing GUID, the respondent, the response ids and
            // the target folder, and fills both output lists used below.
            var newRelatedItemHelper = new RespondentToNewItemHelper(itemStore, (Guid)marketingListItem["MarketingGUID"], respondent, responseIds, newItemFolder);

            List<CopyItemRelationInfo> copyRelationsInfos;

            List<CopyItemInfo> copyItemInfos;
            newRelatedItemHelper.GetNewItemInfo(out copyItemInfos, out copyRelationsInfos);

            return new Hashtable { { "CopyRelationsInfo", copyRelationsInfos.ToArray() }, { "CopyItemInfo", copyItemInfos.ToArray() } };
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This method is called internaly from methods that validate this parameter.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This method is called internaly from methods that validate this parameter.")]
        private OutlookItem GetRespondent(ILocalItemStore itemStore, Guid marketingGuid)
        {
            return MarketingListHelper.GetRespondent(itemStore, marketingGuid);
        }

        /// <summary>
        /// All four keys must be present; a null table counts as invalid. Presence alone is
        /// checked, so null values under these keys still pass.
        /// </summary>
        private bool CheckOnExtendedNewItemCreatedParameters(Hashtable param)
        {
            if (param == null || !param.ContainsKey("FolderName") || !param.ContainsKey("ItemId") || !param.ContainsKey("NewItemFolder") || !param.ContainsKey("ItemStore"))
            {
                return false;
            }

            return true;
        }

        private static string GetResourceString(string resourceKey)
        {
            // Looks the key up in this module's own assembly resources, through a static cache.
            return StaticCachedResourceStringManager.GetResourceString(typeof(VelreTraModule).Assembly, resourceKey);
        }

        /// <summary>
        /// Succeeds only when the identifiers, folder and store keys are present and "FolderName"
        /// is the marketing list table. Identifiers from other folders and entries with no
        /// respondent are skipped, so the method can succeed with an empty list. A null table
        /// throws NullReferenceException, which is why both callers check for null first.
        /// </summary>
        private bool TryGetRespondents(Hashtable parameters, out List<OutlookItem> respondents)
        {
            respondents = null;

            if (!parameters.Contains("ItemIdentificators") || !parameters.Contains("FolderName") || !parameters.Contains("ItemStore"))
            {
                return false;
            }

            if ((string)parameters["FolderName"] != jalsaRen.Core.Constants.Tables.MarketingList)
            {
                return false;
            }

            var items = (IList<ItemIdentificator>)parameters["ItemIdentificators"];
            var itemStore = (ILocalItemStore)parameters["ItemStore"];

            respondents = new List<OutlookItem>();
            foreach (var item in items)
            {
                if (item.FolderName != jalsaRen.Core.Constants.Tables.MarketingList)
                {
                    continue;
                }
                
                OutlookItem respondent = GetRespondent(itemStore, item.ItemGuid);
                
                if (respondent != null)
                {
                    respondents.Add(respondent);
                }
            }

            return true;
        }

        /// <summary>
        /// Campaigns that are not of the Emailkampanecz kind never count as sent, so their menu
        /// items stay enabled.
        /// </summary>
        private bool IsEmailkampaneczCampaignInSentState(ILocalItemStore itemStore, OutlookItem campaignMarketing)
        {
            if (!MarketingHelper.IsEmailkampaneczCampaign(campaignMarketing, itemStore))
            {
                return false;
            }

            return MarketingHelper.IsEmailkampaneczCampaignSent(campaignMarketing, itemStore);
        }

        #endregion

        #region IFormModule Members

        /// <summary>
        /// Gets either the classic or modern item detail layer as an instance of godule container base.
        /// </summary>
        /// <param name="layoutType">Type of the layout.</param>
        /// <returns></returns>
        ItemDetailContainerBase IFormModule.GetItemDetailContainer(LayoutTypes layoutType)
        {
            // The explicit interface implementation simply forwards to the base class's choice of
            // layout layer.
            return base.GetItemDetailContainer(layoutType);
        }

        /// <summary>
        /// Gets object which contains module information for currently loaded module.
        /// </summary>
        /// <value>The module information.</value>
        ModuleInformation IModule.ModuleInformation
        {
            get { return ModuleInformation; }
        }

        #endregion

        #region Abstract members implementation

        /// <summary>
        /// Reading any of these three properties throws NotImplementedException.
        /// </summary>
        protected override string CopyItemRulesResourceName
        {
            get { throw new NotImplementedException(); }
        }

        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer
        {
            get { throw new NotImplementedException(); }
        }

        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
