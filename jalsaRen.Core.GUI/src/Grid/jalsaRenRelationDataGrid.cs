/*
 * Shows, on an item's window, the items linked to it through one relation. InitGrid must run
 * first: it stores the parent window and the relation and then builds the grid, whose data
 * provider is created from both. Rows come either from the module that owns the related table or
 * from the provider's related-items data set, while the row count always comes from the provider.
 * Deletion and the link menu entries are passed on to the relation helper and to the parent
 * window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.Utils.Menu;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Grid
{
	/// <summary>
	/// Grid on a tab of an item's window that lists the items related to that item through one
	/// relation; deleting a row removes the relation, not the related item.
	/// </summary>
	public class jalsaRenRelationDataGrid : OutlookFolderGridBase<RelatedGridDataProvider>, IGridTabPageDataGrid
	{
		/// <summary>
		/// Raised whenever the base grid reports a changed row count.
		/// </summary>
		public event EventHandler RowsCountChanged;

		/// <summary>
		/// Raised only for hyperlink clicks the base handling left unhandled.
		/// </summary>
		public event EventHandler<HyperlinkItemColumnEventArgs> HyperlinkColumnClick;

		/// <summary>
		/// The window of the item whose relations are listed.
		/// </summary>
		public IRelationGridParent RelationGridParent { get; private set; }

		/// <summary>
		/// The relation whose items are listed.
		/// </summary>
		public RelationItem Relation { get; private set; }

		/// <summary>
		/// User views are not offered, and all relation grids store their layout under the same sub
		/// key.
		/// </summary>
		public override bool IsUserViewsSupported => false;

		public override string LayoutStorageSubKey => "RelationGrid";

		/// <summary>
		/// Resource keys of the removal prompts and the progress text, worded for relations.
		/// </summary>
		protected override string SingleItemRemoveMessageKey => "SINGLE_RELATION_REMOVE";

		protected override string MoreItemsRemoveMessageKey => "MORE_RELATIONS_REMOVE";

		protected override string DeletingMessageKey => "DELETING_RELATIONS_TEXT";

		/// <summary>
		/// The parent and the relation are set before the grid is built, because the data provider
		/// is created from them.
		/// </summary>
		public void InitGrid(IUserLicenseLocalItemStore itemStore, IRelationGridParent relationGridParent, RelationItem relation, TableView tableView)
		{
			// The store is checked here because it is only passed on, not stored by this class.
			if (itemStore == null)
			{
				throw new ArgumentNullException(nameof(itemStore));
			}

			RelationGridParent = relationGridParent ?? throw new ArgumentNullException(nameof(relationGridParent));
			Relation = relation ?? throw new ArgumentNullException(nameof(relation));
			// A null table view falls back to the view of the relation's table, looked up in the
			// store.
			InitGridInternal(itemStore, tableView ?? GetTableView(relation.TableName, itemStore), true);
		}

		public override void LoadData()
		{
			// Both load methods share LoadDataInternal and differ only in the first flag.
			LoadDataInternal(false, false);
		}

		public override void LoadDataAsync()
		{
			LoadDataInternal(true, false);
		}

		public void GetDataForPrint(out List<KeyValuePair<string, string>> visibleColumns, out object[][] rows)
		{
			dataGrid.GetDataForPrint(out visibleColumns, out rows);
		}

		public void HideCustomizationForm()
		{
			gridView.HideCustomization();
		}

		/// <summary>
		/// Sealed, so derived grids change the provider through OnCreateGridDataProvider instead.
		/// </summary>
		protected sealed override RelatedGridDataProvider CreateGridDataProvider(ILocalItemStore itemStore)
		{
			return OnCreateGridDataProvider(itemStore);
		}

		/// <summary>
		/// Creates the provider of the related items; a grid with its own data source overrides it.
		/// </summary>
		protected virtual RelatedGridDataProvider OnCreateGridDataProvider(ILocalItemStore itemStore)
		{
			// Reads RelationGridParent and Relation, so it fails if called before InitGrid has set
			// them.
			return new RelatedGridDataProvider(itemStore, TableView, RelationGridParent.ItemGuid, Relation);
		}

		protected override object ProvideDataInternal(DataLoadEventArgs args)
		{
			// Module-backed tables bypass the provider, and the module's result becomes the data
			// source unchanged.
			if (TableView.DataSourceType == DataSourceType.FromModule)
			{
				// The module of the relation's table gives the rows, asked as RelationsHelper asks it for their count.
				return Core.Modules.ModuleManager.GetSupportForFunctionality(Relation.TableName, "GetRelationDataSource", new System.Collections.Hashtable
				{
					{ "ItemStore", RelationGridParent.ItemStore }, { "ParentOutlookForm", RelationGridParent }, { "RelationItem", Relation }, { "TableView", TableView }
				});
			}

			DataSet relatedItems = GridDataProvider.GetRelatedItems();
			// A missing data set, or one without tables, gives no data source.
			if (relatedItems == null || !relatedItems.DataSetHasTables())
			{
				return null;
			}
			// Only the first table is shown, indexed by its _ID column.
			return new IndexedDataView(relatedItems.Tables[0], "_ID");
		}

		protected override int ProvideDataCountInternal()
		{
			return GridDataProvider.GetCountRelatedItems();
		}

		protected override void RowsCountChangedInternal()
		{
			RowsCountChanged?.Invoke(this, System.EventArgs.Empty);
		}

		protected override void GridViewHyperlinkColumnClickInternal(HyperlinkItemColumnEventArgs e)
		{
			base.GridViewHyperlinkColumnClickInternal(e);
			// Listeners hear of the click only when the base handling did not mark it handled.
			if (!e.Handled)
			{
				HyperlinkColumnClick?.Invoke(this, e);
			}
		}

		protected override bool DeleteItem(ILocalItemStore itemStore, string tableName, Guid itemGuid, ref List<Action> actionsOnAfterDeleteItem)
		{
			// Removes the link to the row's item through the helper, which may queue follow-up
			// actions in the list.
			return RelationBasedDataGridHelper.DeleteRelation(itemStore, TableView.DataSourceType, Relation, tableName, itemGuid, RelationGridParent, ref actionsOnAfterDeleteItem);
		}

		/// <summary>
		/// Relations may be removed only from a saved item whose window is editable.
		/// </summary>
		protected virtual bool IsDeleteMenuItemEnabled()
		{
			// All three must hold. For a parent item not yet created, the entry stays disabled
			// even if the relation allows removal.
			return RelationGridParent.DataItemCreated && jalsaRen.Core.GUI.Extensions.IDataItemContainerExtensions.IsEditable(RelationGridParent) && Relation.RemoveRelation;
		}

		protected override bool IsDeleteMenuItemEnabled(string folderName)
		{
			// Both the relation rule and the base rule for the folder must allow deletion.
			return IsDeleteMenuItemEnabled() && base.IsDeleteMenuItemEnabled(folderName);
		}

		protected override void NewMenuItemClick(object sender, System.EventArgs e)
		{
			// Passes linking to the parent window with the relation's table, its relation type for
			// new links and its filter.
			RelationGridParent.OnLinkWithNew(this, new LinkEventArgs(RelationGridParent, Relation.TableName, Relation.AddNewRelationRelationType, Relation.Filter));
		}

		protected override void ExistingMenuItemClick(object sender, System.EventArgs e)
		{
			// Same as NewMenuItemClick, but with the relation type for linking existing items.
			RelationGridParent.OnLinkWithExisting(this, new LinkEventArgs(RelationGridParent, Relation.TableName, Relation.AddExistRelationRelationType, Relation.Filter));
		}

		protected override void RemoveMenuItemClick(object sender, System.EventArgs e)
		{
			DeleteSelectedItems();
		}

		#region Context menu

		public override DXMenuItem CreateExistingMenuItem() => new DXMenuItem(GetCaption("MI_AddExistLink"));

		public override DXMenuItem CreateNewMenuItem() => new DXMenuItem(GetCaption("MI_AddNewLink")) { Enabled = IsNewItemAllowed };

		/// <summary>
		/// Entries this grid does not offer are returned as null: project, import, synchronization
		/// toggle, calendar and report entries.
		/// </summary>
		public override DXMenuItem CreateOpenProjectMenuItem() => null;

		public override DXMenuItem CreateRemoveMenuItem()
		{
			return new DXMenuItem(GetCaption("MENU_ITEM_DELETE"))
			{
				Image = ResourceManager.Instance.GetIconAsBitmap("Delete", IconSizes.Size16)
			};
		}

		public override DXMenuItem CreateSaveToDiskMenuItem() => new DXMenuItem(GetCaption("MENU_ITEM_SAVETODISC"));

		public override DXSubMenuItem CreateImportMenuItem() => null;

		public override DXMenuItem CreateImport2OutlookMenuItem() => null;

		public override DXMenuItem CreateOpenSynchronizedItemInOutlookMenuItem()
		{
			// The Outlook entry is created only for tables that synchronize with Outlook, and it
			// has no caption.
			return ItemBaseHelper.IsFolderSynchronizableWithOutlook(TableName) ? new DXMenuItem() : null;
		}

		public override DXMenuCheckItem CreateSynchronizeWithOutlookMenuItem() => null;

		public override DXMenuItem CreateOpenIneWayMenuItem() => new DXMenuItem(GetCaption("MENU_ITEM_OPEN_IN_JALSAREN"));

		public override DXMenuItem CreateExtendedNewMenuItem() => null;

		/// <summary>
		/// An empty check item, created in every case.
		/// </summary>
		public override DXMenuCheckItem CreateToggleItemsOfflineStateMenuItem() => new DXMenuCheckItem();

		public override DXMenuItem CreateSendCalendarInvitationMenuItem() => null;

		public override DXSubMenuItem CreateConvertCalendarMenuItem() => null;

		public override DXMenuItem CreateRefreshMenuItem()
		{
			return new DXMenuItem(GetCaption("MENU_REFRESH"))
			{
				Image = ResourceManager.Instance.GetIconAsBitmap("Refresh", IconSizes.Size16)
			};
		}

		public override DXSubMenuItem CreateReportsMenuItem() => null;

		#endregion Context menu
	}
}
