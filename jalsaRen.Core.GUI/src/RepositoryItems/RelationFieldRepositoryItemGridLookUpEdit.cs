/*
 * Provides a grid lookup editor for a relation column. The repository item holds the item store,
 * table column, folder name, table view and optional unbound item, builds the popup columns when
 * it creates an editor, and passes that state to the nested editor control. The editor turns
 * string edit values into the unbound item's Guid, works out the selected row's table name from
 * the row object behind the data controller, and sends remote New and Edit commands for related
 * items. Callbacks from those forms refresh the XPInstantFeedbackSource data source, then update
 * the edit value or the display text cache.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Async.Helpers;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.Remoting;
using jalsaRen.Core;
using GridLookUpEditBase = jalsaRen.Core.GUI.Base.GridLookUpEditBase;

namespace jalsaRen.Core.GUI.RepositoryItems
{
    /// <summary>
    /// Repository item for relation columns. The public constructor and Assign both require the
    /// store, the column and a non-empty folder name, while the unbound item may be null.
    /// </summary>
    public class RelationFieldRepositoryItemGridLookUpEdit : jalsaRenRepositoryItemGridLookUpEdit
    {
        /// <summary>
        /// Editor control built by CreateEditor. It gets the same store, column, folder name and
        /// unbound item as its repository item and reaches back to it through the typed Properties
        /// property.
        /// </summary>
        private class RelationFieldGridLookUpEdit : GridLookUpEditBase
        {
            private readonly IUserLicenseLocalItemStore itemStore;
            private readonly TableColumn tableColumn;
            private readonly string folderName;

            /// <summary>
            /// A null store or column, or a null or empty folder name, throws
            /// ArgumentNullException; a null unbound item is allowed and disables string edit
            /// values.
            /// </summary>
            public RelationFieldGridLookUpEdit(IUserLicenseLocalItemStore itemStore, TableColumn tableColumn, string folderName, UnboundOutlookItem unboundItem = null)
                : base()
            {                
                if (itemStore == null)
                {
                    throw new ArgumentNullException("itemStore");
                }

                if (tableColumn == null)
                {
                    throw new ArgumentNullException("tableColumn");
                }

                if (string.IsNullOrEmpty(folderName))
                {
                    throw new ArgumentNullException("folderName");
                }

                this.itemStore = itemStore;
                this.tableColumn = tableColumn;
                this.folderName = folderName;
                UnboundItem = unboundItem;
            }

            #region Properties

            public override string EditorTypeName
            {
                get
                {
                    // The registration call runs on every read of this property, before the fixed
                    // editor name is returned.
                    EditorRegistrationHelper.Register(
                        "RelationFieldGridLookUpEdit",
                        typeof(RelationFieldGridLookUpEdit),
                        typeof(RelationFieldRepositoryItemGridLookUpEdit),
                        base.EditorTypeName);

                    return "RelationFieldGridLookUpEdit";
                }
            }

            public override object EditValue
            {
                get
                {
                    return base.EditValue;
                }
                // Non-string values, null and Guids among them, go straight to the base editor. A
                // string needs UnboundItem: the text becomes that item's display field and the
                // editor stores the item's Guid, not the text. For example, setting "abc" while
                // the display field holds "xyz" rewrites it to "abc" and stores
                // UnboundItem.ItemGuid.
                set
                {
                    var stringValue = value as string;
                    if (stringValue == null)
                    {
                        base.EditValue = value;
                        return;
                    }

                    if (UnboundItem == null)
                    {
                        throw new InvalidOperationException("UnboundItem has to be set when string value is about to being set");
                    }

                    if ((string)UnboundItem[DisplayMember] != stringValue)
                    {
                        UpdateUnboundItemDisplayText(stringValue);
                    }

                    base.EditValue = UnboundItem.ItemGuid;
                }
            }

            /// <summary>
            /// A Guid edit value defers to the base lookup, a non-empty string maps to the shared
            /// unbound identifier, and anything else, including an empty string, gives null.
            /// </summary>
            public override Guid? SelectedItemGuid
            {
                get
                {
                    var currentEditValue = EditValue;
                    if (Utility.IsGuid(currentEditValue))
                    {
                        return base.SelectedItemGuid;
                    }

                    var stringValue = currentEditValue as string;
                    if (stringValue != null && !string.IsNullOrEmpty(stringValue))
                    {
                        return UnboundOutlookItem.UnboundItemIdentifier;
                    }

                    return null;
                }
            }

            /// <summary>
            /// EditValue must be non-null and is cast to Guid, so any other value type fails the
            /// cast. The folder name is the table name that GetCurrentSelectedItemIdentificator
            /// reads from the row object.
            /// </summary>
            public override string SelectedItemFolderName
            {
                get
                {
                    if (EditValue == null)
                    {
                        throw new InvalidOperationException("EditValue has to be set.");
                    }

                    var selectedItemIdentificator = GetCurrentSelectedItemIdentificator((Guid)EditValue);
                    if (selectedItemIdentificator == null)
                    {
                        throw new InvalidOperationException("Folder name of selected item could not be obtained.");
                    }

                    return selectedItemIdentificator.FolderName;
                }
            }

            /// <summary>
            /// Hides the base Properties with a typed cast, giving access to GetRowKey,
            /// UpdateDetailButtonState and the data controller.
            /// </summary>
            private RelationFieldRepositoryItemGridLookUpEdit Properties
            {
                get { return (RelationFieldRepositoryItemGridLookUpEdit)base.Properties; }
            }

            #endregion

            #region Control interface implementation

            /// <summary>
            /// A string shows as itself. The unbound item's Guid shows its display field, or the
            /// search text when that field is null. Every other value uses the base cache.
            /// </summary>
            protected override string OnGetCachedDisplayText(object editValue)
            {
                var stringValue = editValue as string;
                if (stringValue != null)
                {
                    return stringValue;
                }

                if (UnboundItem != null && object.Equals(editValue, UnboundItem.ItemGuid))
                {
                    return UnboundItem.GetString(DisplayMember) ?? GetSearchText();
                }

                return base.OnGetCachedDisplayText(editValue);
            }

            protected override void OnEditValueChanging(ChangingEventArgs e)
            {
                base.OnEditValueChanging(e);
                if (e.Cancel)
                {
                    return;
                }

                // Matches when the unbound item is chosen again while already selected, as after
                // the setter rewrote its display text; IsModified is set so the text change still
                // counts as an edit even though the Guid did not change.
                if (object.Equals(e.NewValue, UnboundItem?.ItemGuid) && object.Equals(EditValue, e.NewValue))
                {
                    IsModified = true;
                }
            }

            /// <summary>
            /// Picks the target folder, which may open a dialog, and does nothing if that is
            /// cancelled. Under a wait cursor it then checks create permission and, when it is
            /// granted, sends the remote New command with prefilled fields and a callback. Without
            /// permission nothing happens.
            /// </summary>
            protected override void CreateNewRelatedItemForm(string controlValue)
            {
                // This local shadows the folderName field; it is the related module chosen for the
                // new item, not this editor's own folder.
                var folderName = GetNewItemFolderName(itemStore, tableColumn);
                if (folderName == null)
                {
                    return;
                }

                GUI.Common.Design.DisplayWaitCursor(() =>
                                         {
                                             if (PermissionsManager.Create(itemStore).CanCreateItemsInModule(folderName))
                                             {
                                                 var parameters = new Hashtable();

                                                 CopyItemInfo[] copyItemInfo;
                                                 CopyItemRelationInfo[] copyItemRelationInfo;
                                                 GetNewItemCopyInfo(itemStore, folderName, out copyItemInfo, out copyItemRelationInfo, controlValue);
                                                 OutlookItemContainerHelper.FillParametersFromInfoItems(copyItemInfo, copyItemRelationInfo, parameters);

                                                 parameters.Add("FolderName", folderName);
                                                 // Once the new item is saved,
                                                 // OnNewLinkedFormAfterSaved refreshes the list and
                                                 // selects that item.
                                                 parameters.Add("OnAfterSavedAction", new Action<FormEventArgs>(OnNewLinkedFormAfterSaved));

                                                 RemoteObjectCaller.ExecuteCommand(RemoteCommands.New, parameters);
                                             }
                                         });
            }

            /// <summary>
            /// BeginInvoke delays opening until the message loop runs, so the folder name and Guid
            /// are read when the lambda runs, not when OpenItem is called.
            /// </summary>
            protected override void OpenItem()
            {
                if (!SelectedItemGuid.HasValue)
                {
                    return;
                }

                BeginInvoke(
                    new MethodInvoker(
                        () =>
                        {
                            var parameters = new Hashtable {
                                {"FolderName", SelectedItemFolderName},
                                {"ItemId", SelectedItemGuid.Value},
                                { "OnAfterRemovedAction", new Action<FormEventArgs>(OnAfterRelatedItemRemoved)},
                                {"OnAfterSavedAction", new Action<FormEventArgs>(OnAfterRelatedItemSaved)}
                            };

                            GUI.Common.Design.DisplayWaitCursor(() => RemoteObjectCaller.ExecuteCommand(RemoteCommands.Edit, parameters));
                        })
                );
            }

            /// <summary>
            /// Relation copy info is always null. Copy info is null when no text is given;
            /// otherwise it is a single entry putting the text into the target table's default
            /// display field. For example, text "abc" and display field "Name" give
            /// CopyItemInfo("Name", "abc").
            /// </summary>
            private void GetNewItemCopyInfo(IUserLicenseLocalItemStore itemStore, string targetItemFolderName, out CopyItemInfo[] copyItemInfo, out CopyItemRelationInfo[] copyItemRelationInfo, string parentControlValue = null)
            {
                if (string.IsNullOrEmpty(targetItemFolderName))
                {
                    throw new ArgumentException("Parameter cannot be null or empty", "targetItemFolderName");
                }

                copyItemRelationInfo = null;

                if (string.IsNullOrEmpty(parentControlValue))
                {
                    copyItemInfo = null;
                    return;
                }

                var relatedDisplayFieldName = ModuleManager.GetTableDefinition(itemStore, targetItemFolderName, null).DefaultView.DisplayField;
                copyItemInfo = new[]
                {
                    new CopyItemInfo(relatedDisplayFieldName, parentControlValue)
                };
            }

            /// <summary>
            /// Exactly one related table is used directly. Zero or several open the choose-module
            /// dialog over the same keys, and cancelling returns null.
            /// </summary>
            private string GetNewItemFolderName(ILocalItemStore itemStore, TableColumn tableColumn)
            {
                var tablesWithRelations = tableColumn.GetRelatedTablesAndRelationTypesFromExpression(out var _);
                if (tablesWithRelations.Keys.Count == 1)
                {
                    return tablesWithRelations.Keys.Single();
                }

                using (var dialog = new jalsaRenChooseModuleDialog(itemStore, tablesWithRelations.Keys))
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return null;
                    }

                    return dialog.SelectedModule;
                }
            }

            /// <summary>
            /// With no identifier passed, the key of the current controller row is used, and that
            /// row must be loaded. The row object itself is looked up by EditValue, not by the
            /// identifier; the identifier only goes into the result.
            /// </summary>
            private ItemIdentificator GetCurrentSelectedItemIdentificator(Guid? itemIdentifier = null)
            {
                var dataController = Properties.DataController;
                if (itemIdentifier == null)
                {
                    var controllerRow = dataController.CurrentControllerRow;
                    if (!dataController.IsRowLoaded(controllerRow))
                    {
                        throw new InvalidOperationException("Row has to be loaded.");
                    }

                    itemIdentifier = (Guid)Properties.GetRowKey(controllerRow);
                    // Sleeps 200 ms and pumps messages with DoEvents until the data controller is
                    // no longer busy; no limit is set on how long this waits.
                    while (Properties.DataController.IsBusy)
                    {
                        System.Threading.Thread.Sleep(200);
                        Application.DoEvents();
                    }
                }

                var row = Properties.GetRowByKeyValue(EditValue);
                // Only rows wrapped in the thread-safe proxy are handled; any other row object, or
                // a null row, throws.
                var objectProxy = row as ReadonlyThreadSafeProxyForObjectFromAnotherThread;
                if (objectProxy == null)
                {
                    throw new InvalidOperationException("Row object of 'ReadonlyThreadSafeProxyForObjectFromAnotherThread' type is expected");
                }

                // The table name comes from a descriptor's ObjectType, or from a GeneratedObject's
                // SingleTableXPDataObjectClassInfo.SourceTableName; any other original row type
                // throws.
                var tableName = string.Empty;
                var descriptor = objectProxy.OriginalRow as jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors.IDatabaseObjectDescriptor;
                if (descriptor != null)
                {
                    tableName = descriptor.ObjectType;
                }
                else
                {
                    var dataObject = objectProxy.OriginalRow as jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors.GeneratedObject;
                    if (dataObject != null)
                    {
                        var classInfo = dataObject.ClassInfo as jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors.SingleTableXPDataObjectClassInfo;
                        if (classInfo == null)
                        {
                            throw new InvalidOperationException("Class info of 'SingleTableXPDataObjectClassInfo' type is expected.");
                        }

                        tableName = classInfo.SourceTableName;
                    }
                    else
                    {
                        throw new InvalidOperationException("Data object is of unsupported type.");
                    }
                }

                return new ItemIdentificator(itemIdentifier.Value, tableName);
            }

            /// <summary>
            /// The empty override means this editor runs no mandatory-value check at this point.
            /// </summary>
            protected override void ValidateMandatoryRule()
            {
            }

            private void OnNewLinkedFormAfterSaved(FormEventArgs arguments)
            {
                // The saved form can outlive the editor, so the callback stops once the editor is
                // disposing or disposed.
                if (Disposing || IsDisposed)
                {
                    return;
                }

                ((XPInstantFeedbackSource)Properties.DataSource).Refresh();
                // Refreshing the data source first puts the new row in the lookup before its Guid
                // is selected; a Guid passes straight through the EditValue setter.
                EditValue = arguments.OutlookItem.ItemGuid;
            }

            /// <summary>
            /// Refreshes the list and, when the saved item is the selected one, clears the display
            /// text cache so a changed display value is shown.
            /// </summary>
            private void OnAfterRelatedItemSaved(FormEventArgs arguments)
            {
                if (Disposing || IsDisposed)
                {
                    return;
                }

                ((XPInstantFeedbackSource)Properties.DataSource).Refresh();

                var itemGuid = arguments.OutlookItem.ItemGuid;
                if (object.Equals(itemGuid, EditValue))
                {
                    Properties.ResetDisplayTextCache(true);
                }
            }

            /// <summary>
            /// Refreshes the list. Only when the removed item was selected is the value cleared and
            /// the detail button turned off.
            /// </summary>
            private void OnAfterRelatedItemRemoved(FormEventArgs arguments)
            {
                if (Disposing || IsDisposed)
                {
                    return;
                }

                ((XPInstantFeedbackSource)Properties.DataSource).Refresh();

                var itemGuid = arguments.OutlookItem.ItemGuid;
                if (!object.Equals(itemGuid, EditValue))
                {
                    return;
                }

                SetEmptyEditValue();
                Properties.UpdateDetailButtonState(false);
            }

            #endregion Control interface implementation
        }

        /// <summary>
        /// These fields are not readonly so Assign can overwrite them; tableView is readonly and
        /// Assign never copies it.
        /// </summary>
        private IUserLicenseLocalItemStore itemStore;
        private TableColumn tableColumn;
        private string folderName;
        private readonly TableView tableView;
        private UnboundOutlookItem unboundItem;

        /// <summary>
        /// Chains to the private parameterless constructor, then checks its arguments.
        /// ShowAddAsText is on only when an unbound item is given, since typed text needs that
        /// item.
        /// </summary>
        public RelationFieldRepositoryItemGridLookUpEdit(IUserLicenseLocalItemStore itemStore, TableColumn tableColumn, string folderName, TableView tableView, UnboundOutlookItem unboundItem = null)
            : this()
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (tableColumn == null)
            {
                throw new ArgumentNullException("tableColumn");
            }

            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            if (tableView == null)
            {
                throw new ArgumentNullException("tableView");
            }

            this.itemStore = itemStore;
            this.tableColumn = tableColumn;
            this.folderName = folderName;
            this.tableView = tableView;
            this.unboundItem = unboundItem;
            ShowAddAsText = unboundItem != null;
        }

        private RelationFieldRepositoryItemGridLookUpEdit()
            : base()
        {
        }

        #region Properties

        public override string EditorTypeName
        {
            get
            {
                EditorRegistrationHelper.Register(
                    "RelationFieldGridLookUpEdit",
                    typeof(RelationFieldGridLookUpEdit),
                    typeof(RelationFieldRepositoryItemGridLookUpEdit),
                    base.EditorTypeName
                );

                return "RelationFieldGridLookUpEdit";
            }
        }

        private string LayoutFolderName
        {
            get { return folderName; }
        }

        /// <summary>
        /// Together with LayoutFolderName, forms the registry key for the saved popup layout; it is
        /// null when no column is set.
        /// </summary>
        private string LayoutKey
        {
            get { return tableColumn?.ColumnName; }
        }

        #endregion

        #region Control interface implementation

        /// <summary>
        /// Builds the popup columns first, which only happens while the view has none, then returns
        /// a new editor on each call with the same DisplayMember.
        /// </summary>
        public override BaseEdit CreateEditor()
        {
            CreatePopupViewColumns();
            return new RelationFieldGridLookUpEdit(itemStore, tableColumn, folderName, unboundItem)
            {
                DisplayMember = DisplayMember,
            };
        }

        /// <summary>
        /// The base Assign runs first and ShowAddAsText is copied before the checks, so a failed
        /// check leaves those parts already copied. The unbound item is copied even when null;
        /// tableView stays this instance's own.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);

            var className = item as RelationFieldRepositoryItemGridLookUpEdit;
            if (className == null)
            {
                throw new InvalidOperationException("Repository item has to be of RelationFieldRepositoryItemGridLookUpEdit type");
            }

            ShowAddAsText = className.ShowAddAsText;

            if (className.itemStore == null)
            {
                throw new InvalidOperationException("'itemStore' has to be set");
            }

            if (className.tableColumn == null)
            {
                throw new InvalidOperationException("'tableColumn' has to be set");
            }

            if (string.IsNullOrEmpty(className.folderName))
            {
                throw new InvalidOperationException("'folderName' has to be set");
            }

            this.itemStore = className.itemStore;
            this.tableColumn = className.tableColumn;
            this.folderName = className.folderName;
            this.unboundItem = className.unboundItem;
        }

        #endregion Control interface implementation

        /// <summary>
        /// Runs only when PopupView has no columns yet, so later CreateEditor calls reuse the first
        /// layout. A saved layout is restored only when both the folder name and the column name
        /// are non-empty.
        /// </summary>
        private void CreatePopupViewColumns()
        {
            if (PopupView.Columns.IsEmpty())
            {
                PopupView.BeginUpdate();
                PopupView.BeginLayoutRestore();

                try
                {
                    PopupView.CreateColumns(tableView, itemStore, 0, null, false);
                    if (!string.IsNullOrEmpty(LayoutFolderName) && !string.IsNullOrEmpty(LayoutKey))
                    {
                        PopupView.InitializeLookUpRegistryPath(LayoutFolderName, LayoutKey);
                        PopupView.RestoreLayoutFromRegistry();
                    }

                    // The popup width is the sum of visible column widths, capped at 750 before
                    // DPI scaling. For example, 300 + 300 + 200 = 800 is capped to 750, while 200
                    // + 150 gives 350.
                    var sumColumnWidth = PopupView.VisibleColumns.Sum(x => x.Width);
                    PopupFormWidth = DevExpressGuiHelper.GetDpiScaledSize(Math.Min(750, sumColumnWidth));
                }
                finally
                {
                    PopupView.EndUpdate();
                    PopupView.EndLayoutRestore();
                }
            }
        }

        /// <summary>
        /// Exposes the base class's key lookup so the nested editor can read the key of a
        /// controller row.
        /// </summary>
        internal object GetRowKey(int controllerRow)
        {
            return GetKeyValueByControllerRow(controllerRow);
        }

        /// <summary>
        /// Non-relation columns throw NotSupportedException. Otherwise it returns true if the user
        /// may create items in at least one related module, and false when there are no related
        /// tables.
        /// </summary>
        protected internal override bool CanCreateNewItem()
        {
            if (tableColumn.Type != Xml.TableDefinition.ColumnType.Relation)
            {
                throw new NotSupportedException();
            }

            bool _;
            var tablesWithRelations = tableColumn.GetRelatedTablesAndRelationTypesFromExpression(out _);
            var permissionsManager = PermissionsManager.Create(itemStore);
            return tablesWithRelations.Keys.Any(x => permissionsManager.CanCreateItemsInModule(x));
        }

        /// <summary>
        /// Creating new items is allowed only while the editor is enabled and not read-only.
        /// </summary>
        protected override bool IsCreateNewItemsAllowed()
        {
            return !ReadOnly && Enabled;
        }
    }
}
