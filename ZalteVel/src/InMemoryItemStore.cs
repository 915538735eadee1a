/*
 * Keeps one relation's child rows (a one-table DataSet), pending relation additions and deletions,
 * and item-copy records in memory over a parent item store, so a cart can be edited and then
 * written out in one batch. For the relation's own table, reads look at the in-memory rows first.
 * Saves and deletes for "GoodsInCart", "UnifiedRelations" and "ItemCopyRelations" are captured in
 * memory, while other folders go straight to the parent. Most other members just forward to the
 * parent. ChildItems stays null until SetResultForGetRelatedItems runs; SaveItemsFromMemory,
 * SaveRelationsFromMemory and SaveItemCopyRelationsFromMemory later persist the captured state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using RelationsManager = jalsaRen.Core.Data.RelationsManager;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.SynchronizationSettings;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.GUI;
using IItemStore = jalsaRen.Core.Interfaces.IItemStore;

namespace ZalteVel
{
  public class InMemoryItemStore : ItemStoreBase, IUserLicenseLocalItemStore, IOutlookItemStore, IOutlookAutoSaveItemStore
  {
    #region Const

    /// <summary>
    /// SaveItemIntoRow writes the item's GUID into this column when the table has it, and into
    /// ItemID otherwise.
    /// </summary>
    private const string ITEM_GUID = "ItemGUID";
    /// <summary>
    /// Every in-memory lookup, and the deletion pass of SaveItemsFromMemory, identifies child rows
    /// by this column.
    /// </summary>
    private const string ITEM_ID   = "ItemID";

    #endregion

    #region Data members

    /// <summary>
    /// Backing store for persistence and for every query this class doesn't answer from memory; the
    /// constructor rejects null.
    /// </summary>
    private readonly IUserLicenseLocalItemStore parentStore;
    /// <summary>
    /// Pending relations not yet written. SaveRelation removes a relation from relationsDeleted,
    /// and RemoveRelation only adds to relationsDeleted when the relation wasn't pending here, so a
    /// relation sits in at most one of the two sets. Membership follows Relation's equality.
    /// </summary>
    private readonly HashSet<Relation>          relationsAdded   = new HashSet<Relation>();
    private readonly HashSet<Relation>          relationsDeleted = new HashSet<Relation>();
    /// <summary>
    /// Records saved to the "ItemCopyRelations" folder, held until SaveItemCopyRelationsFromMemory
    /// writes them.
    /// </summary>
    private readonly HashSet<OutlookItem>       itemCopyRelations = new HashSet<OutlookItem>();
    /// <summary>
    /// Set by SetResultForGetRelatedItems and used as the second folder of the relation created for
    /// each newly added row.
    /// </summary>
    private          string                     parentFolderName;
    private          string                     relationType;

    #endregion

    #region Properties

    public RelationItem Relation { get; private set; }

    public DataSet ChildItems { get; private set; }

    public Guid ParentItemGuid { get; private set; }

    public TableView TableView { get; private set; }

    /// <summary>
    /// SetResultForGetRelatedItems checks that the DataSet has exactly one table, so index 0 is the
    /// whole child set.
    /// </summary>
    protected DataTable ChildItemsTable
    {
      get { return ChildItems.Tables[0]; }
    }

    public int RowsCount
    {
      // Counts only rows for which IsRowAccessible holds, the same filter the search and lookup
      // members apply.
      get { return ChildItemsTable == null ? 0 : ChildItemsTable.Rows.OfType<DataRow>().Count(r => r.IsRowAccessible()); }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Both arguments are required. ChildItems is still unset afterwards, so members that read
    /// ChildItemsTable need SetResultForGetRelatedItems first.
    /// </summary>
    public InMemoryItemStore(IUserLicenseLocalItemStore parentStore, RelationItem relation)
    {
      if(parentStore == null)
        throw new ArgumentNullException("parentStore");
      if(relation == null)
        throw new ArgumentNullException("relation");

      this.parentStore = parentStore;
      Relation = relation;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// All arguments except parentItemGuid are checked, so Guid.Empty is accepted as the parent.
    /// </summary>
    public void SetResultForGetRelatedItems(DataSet result, Guid parentItemGuid, string parentFolderName, string relationType, RelationItem relation, TableView tableView)
    {
      if(result == null)
        throw new ArgumentNullException("result");
      if(result.Tables.Count != 1)
        throw new InvalidOperationException("The result must have exactly one table");
      if(string.IsNullOrEmpty(parentFolderName))
        throw new ArgumentNullException("parentFolderName");
      if(string.IsNullOrEmpty(relationType))
        throw new ArgumentNullException("relationType");
      if(relation == null)
        throw new ArgumentNullException("relation");
      if(tableView == null)
        throw new ArgumentNullException("tableView");

      ChildItems = result;
      ParentItemGuid = parentItemGuid;
      this.parentFolderName = parentFolderName;
      this.relationType = relationType;
      Relation = relation;
      TableView = tableView;
      // Marks every loaded row Unchanged. The Added, ModifiedCurrent and Deleted views in
      // SaveItemsFromMemory and the HasChanges check then see only edits made after loading.
      // Without it, rows arriving in an Added state would be saved again as new items.
      ChildItemsTable.AcceptChanges();
    }

    /// <summary>
    /// A relation already pending addition is ignored.
    /// </summary>
    public void SaveRelation(Relation relation)
    {
      if(relationsAdded.Contains(relation))
        return;

      relationsAdded.Add(relation);
      // For additional-field relation types, the related item's FileAs is mirrored into the child
      // row's column named by the lowercased relation type. For example, type "PROJECT" writes
      // column "project" on the row whose ItemID equals ItemGuid1.
      if(AdditionalFieldsManager.IsAdditionalFieldRelationType(relation.RelationType))
      {
        var row = ChildItemsTable.Rows.OfType<DataRow>().Where(x => x.IsRowAccessible() && x.GetGuid(ITEM_ID) == relation.ItemGuid1).FirstOrDefault();
        if(row != null)
          row[relation.RelationType.ToLower()] = parentStore.LoadItem(relation.ItemGuid2, relation.FolderName2)?.FileAs;
      }

      // Saving a relation cancels any pending deletion of the same relation.
      if(relationsDeleted.Contains(relation))
        relationsDeleted.Remove(relation);
    }

    public void RemoveRelation(jalsaRenSingleRelationTextBox control, OutlookItem item)
    {
      // InMemoryRelationsManager reads through this store, so the lookup sees unsaved rows.
      // Nothing happens when no related item is found.
      var relatedItem = new InMemoryRelationsManager(this).GetSingleRelatedItem(item.ItemGuid, control.TableName, control.RelationType);
      if(relatedItem == null)
        return;

      // The relation to remove is rebuilt with the current user as owner and then passed to
      // RemoveRelation(Relation).
      var userGuid = PermissionsManager.Create(this.parentStore).UserGuid;
      var relation = new UniqueRelation(
        item.ItemGuid,
        relatedItem.ItemGuid,
        item.FolderName,
        relatedItem.FolderName,
        userGuid,
        control.RelationType
        );
      RemoveRelation(relation);
    }

    public void RemoveRelations(jalsaRenMultiObjectLookup control, OutlookItem item)
    {
      var relationsManager = new InMemoryRelationsManager(this);
      // Removes the item's relations of the control's type in each table the control lists.
      foreach(string table in control.DataTables)
      {
        relationsManager.RemoveAllRelations(item.ItemGuid, control.RelationType, table);
      }
    }

    public void RemoveRelation(Relation relation)
    {
      // A null relation is ignored.
      if(relation == null)
        return;

      // A relation that was only pending addition is dropped and never reaches the database. Any
      // other relation is queued for deletion.
      if(!relationsAdded.Remove(relation))
        relationsDeleted.Add(relation);

      // Clears the column that SaveRelation filled for additional-field types on the row whose
      // ItemID equals ItemGuid1.
      if(AdditionalFieldsManager.IsAdditionalFieldRelationType(relation.RelationType))
      {
        var row = ChildItemsTable.Rows.OfType<DataRow>().Where(x => x.IsRowAccessible() && x.GetGuid(ITEM_ID) == relation.ItemGuid1).FirstOrDefault();
        if(row != null)
          row[relation.RelationType.ToLower()] = DBNull.Value;
      }
    }

    /// <summary>
    /// The work runs through TransactionRepeater on the parent store. The lambda returns false as
    /// soon as one save fails. Later rows are then left unprocessed and AcceptChanges isn't
    /// reached, so the table keeps its pending changes.
    /// </summary>
    public bool SaveItemsFromMemory()
    {
      var repeater = new TransactionRepeater(this.parentStore);
      return repeater.RunInTransaction(
        () =>
          {
            // This local shadows the field of the same name. Deletions use the relation's table,
            // while new relations below use the field through this.parentFolderName.
            var parentFolderName = this.Relation.TableName;
            var dataTable        = this.ChildItemsTable;

            // Additions are processed by JoinedToGUID and HierarchyInSet ascending, deletions by
            // the same keys descending. The table needs both columns for these sorts. In a
            // Deleted-state view each DataRowView reads the row's original values, which is why a
            // deleted row's ItemID is still readable below.
            var deleted = new DataView(dataTable, null, "JoinedToGUID DESC, HierarchyInSet DESC", DataViewRowState.Deleted);
            var existing = new DataView(dataTable, null, null, DataViewRowState.ModifiedCurrent);
            var added = new DataView(dataTable, null, "JoinedToGUID ASC, HierarchyInSet ASC", DataViewRowState.Added);

            var permissionsManager = PermissionsManager.Create(this.parentStore);

            // New rows get both created and changed compulsory fields. Each is then linked to
            // ParentItemGuid by a relation owned by the row's OwnerGUID, which must hold a Guid
            // for the cast.
            foreach (DataRowView dataRowView in added)
            {
              var newItem = OutlookItem.LoadItemFromDataRow(dataRowView.Row, ITEM_ID, Relation.TableName, this.parentStore);
              ItemManager.SetChangedItemCompulsoryFields(newItem, permissionsManager.UserGuid);
              ItemManager.SetCreatedItemCompulsoryFields(newItem, permissionsManager.UserGuid);

              if (!this.SaveItemToParentStore(newItem, dataRowView.Row))
                return false;

              var relation = new Relation(newItem.ItemGuid, this.ParentItemGuid, this.Relation.TableName, this.parentFolderName, (Guid)newItem["OwnerGUID"], this.relationType);
              relation.SaveRelation(this.parentStore);
            }

            // Modified rows only get the changed compulsory fields; their creation data is left as
            // stored.
            foreach (DataRowView dataRowView in existing)
            {
              var existItem = OutlookItem.LoadItemFromDataRow(dataRowView.Row, ITEM_ID, Relation.TableName, this.parentStore);
              ItemManager.SetChangedItemCompulsoryFields(existItem, permissionsManager.UserGuid);

              if (!this.SaveItemToParentStore(existItem, dataRowView.Row))
                return false;
            }

            foreach (DataRowView dataRowView in deleted)
            {
              // ItemID may hold a string or a Guid. A string goes through the Guid constructor,
              // which throws on text that isn't a GUID.
              object id = dataRowView[ITEM_ID];
              if(!(id is string) && !(id is Guid))
              {
                throw new InvalidOperationException(string.Format("ItemId type is not recognized, something went wrong. ItemId='{0}'", id));
              }

              Guid? guid = null;
              if(id is string)
                guid = new Guid((string)id);
              else if(id is Guid)
                guid = (Guid)id;

              // The item is deleted with its relations, then its relation items are loaded and
              // removed again through RelationsManager.
              this.parentStore.DeleteItemWithRelations(guid.Value, parentFolderName);
              var relationsManager = new RelationsManager(this.parentStore);
              var relations        = relationsManager.GetRelationItems(guid.Value, true);
              relationsManager.RemoveRelations(relations);
            }

            // Runs only after every row succeeded. Deleted rows leave the table and the rest
            // become Unchanged, so a second call saves nothing twice.
            dataTable.AcceptChanges();
            return true;
          });
    }

    /// <summary>
    /// On success the store's new ItemVersion is copied into the row, so the next save of that row
    /// carries the current version.
    /// </summary>
    private bool SaveItemToParentStore(OutlookItem item, DataRow row)
    {
      try
      {
        if (this.parentStore.SaveItem(item))
        {
          row["ItemVersion"] = item["ItemVersion"];
          return true;
        }
      }
      catch(ItemConflictException)
      {
        // On a version conflict the stored version is loaded, copied onto the item, and the save
        // is retried. Every further conflict repeats this reload and retry.
        var itemFromDb = this.parentStore.LoadItem(item.ItemGuid, item.FolderName);

        item["ItemVersion"] = itemFromDb.ItemVersion;
	      return SaveItemToParentStore(item, row);
      }
      return false;
    }

    /// <summary>
    /// Deletions are written before additions. The result only reports whether every removal
    /// succeeded: one failure makes it false, but the loop continues and additions don't affect it.
    /// </summary>
    public bool SaveRelationsFromMemory()
    {
      var sucessfulyRemoved = true;

      foreach (Relation item in this.relationsDeleted)
      {
        sucessfulyRemoved &= item.RemoveRelation(this.parentStore);
      }

      foreach (Relation item in this.relationsAdded)
      {
        item.SaveRelation(this.parentStore);
      }

      // Each distinct lead or project that lost a PROJECT relation from a GoodsInCart item gets
      // one queued job.
      var leadsAndProjects = relationsDeleted.Where(x => x.RelationType == "PROJECT" && x.FolderName1 == "GoodsInCart")
        .Select(x => new ItemIdentificator(x.ItemGuid2, x.FolderName2)).Distinct();

      foreach(var leadOrProject in leadsAndProjects)
      {
        OnAfterProjectRelationRemoved(leadOrProject);
      }

      // Both sets are cleared even when a removal failed.
      relationsAdded.Clear();
      relationsDeleted.Clear();
      return sucessfulyRemoved;
    }

    /// <summary>
    /// A record is saved only if it isn't stored yet and both its CopyFrom and CopyTo items exist
    /// under its object type. Records failing either existence check are skipped and then discarded
    /// by the Clear. The first failed save returns false before clearing, so every record is kept.
    /// </summary>
    public  bool SaveItemCopyRelationsFromMemory()
    {
      foreach (var item in itemCopyRelations)
      {
        var copyFromGuid = item.GetGuid("CopyFrom").Value;
        var copyToGuid = item.GetGuid("CopyTo").Value;
        var copyObjectType = ObjectTypeItem.ObjectTypeName(parentStore, item.GetByte("ObjectTypeID").Value);

        if (
          !parentStore.ItemExists(item)
          && parentStore.ItemExists(copyFromGuid, copyObjectType)
          && parentStore.ItemExists(copyToGuid, copyObjectType)
          && !parentStore.SaveItem(item))
        {
          return false;
        }
      }
      itemCopyRelations.Clear();
      return true;
    }

    /// <summary>
    /// Queues the job with LeadGUID filled when the folder is "Leads" and ProjectGUID when it is
    /// "Projects". For any other folder both are null. ItemChanged is local time.
    /// </summary>
    private void OnAfterProjectRelationRemoved(ItemIdentificator leadOrProject)
    {
      var userRests = new[] 
      {
        new DbQueryParameter("@LeadGUID", leadOrProject.FolderName == "Leads" ? leadOrProject.ItemGuid : (Guid?)null), 
        new DbQueryParameter("@ProjectGUID", leadOrProject.FolderName == "Projects" ? leadOrProject.ItemGuid : (Guid?)null),
        new DbQueryParameter("@ItemChanged", DateTime.Now),
      };

      parentStore.InsertIntoQueuedJobs("jalsaRenSPLocal_SumarizeCartsPricesOnProjectsAndLeads", userRests);
    }

    #endregion

    #region Search methods

    /// <summary>
    /// Lazy iterator, so the view is built and read only when enumerated. A DataView shows current
    /// rows by default, so deleted rows never appear. Rows failing IsRowAccessible are skipped
    /// before the filter runs. A null sort keeps table order.
    /// </summary>
    public IEnumerable<DataRow> SearchInMemoryStore(Func<DataRow, bool> filter, string sort = null)
    {
      var dv = new DataView(ChildItemsTable);
      dv.Sort = sort;
      foreach(DataRowView item in dv)
      {
        var row = item.Row;
        if(row.IsRowAccessible() && filter(row))
          yield return row;
      }
    }

    /// <summary>
    /// Lazy over the live set. Adding or removing relations while enumerating makes the HashSet
    /// enumerator throw InvalidOperationException.
    /// </summary>
    public IEnumerable<Relation> SearchInMemoryAddedRelations(Func<Relation, bool> filter)
    {
      foreach(var relation in relationsAdded)
      {
        if(filter(relation))
          yield return relation;
      }
    }

    public IEnumerable<Relation> SearchInMemoryDeletedRelations(Func<Relation, bool> filter)
    {
      foreach(var relation in relationsDeleted)
      {
        if(filter(relation))
          yield return relation;
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Pending relations count as changes before the table is checked. Pending item-copy records
    /// are not counted.
    /// </summary>
    public bool HasChanges
    {
      get
      {
        if(relationsAdded.Count > 0 || relationsDeleted.Count > 0)
          return true;

        DataTable changes = ChildItemsTable.GetChanges();
        return changes != null && changes.Rows.Count > 0;
      }
    }

    #endregion

    #region Implementation of ILocalItemStore

    public string ConnectionString { get { return parentStore.ConnectionString; } }

    /// <summary>
    /// Always false for this store.
    /// </summary>
    public bool OutlookAutoSave { 
      get { 
        return false; 
      } 
    }

    /// <summary>
    /// The related item and the existing-relation check both come from the parent store, so this
    /// check doesn't see pending in-memory relations. SaveRelation still ignores a relation already
    /// pending.
    /// </summary>
    public void SaveItemRelations(jalsaRenSingleRelationTextBox control, Guid goodsItemGuid, OutlookItem goodsInCartItem)
    {
      var userGuid = jalsaRen.Core.Data.PermissionsManager.Create(this.parentStore).UserGuid;
      var relatedItem = this.parentStore.LoadItem(goodsItemGuid, control.TableName);

      var exists = this.parentStore.IsRelationPresent(
        goodsInCartItem.ItemGuid,
        relatedItem.ItemGuid,
        control.RelationType);

      if (!exists)
      {
        var relation = new UniqueRelation(
        goodsInCartItem.ItemGuid,
        relatedItem.ItemGuid,
        goodsInCartItem.FolderName,
        relatedItem.FolderName,
        userGuid,
        control.RelationType
        );

        this.SaveRelation(relation);
      }
    }

    /// <summary>
    /// SelectedItemGuid.Value throws when the control has no selection. The owner comes from the
    /// related item's OwnerGUID.
    /// </summary>
    public void SaveItemRelations(jalsaRenMultiObjectLookup control, OutlookItem relatedItem, string relationType)
    {
      var relation = new Relation(
        relatedItem.ItemGuid,
        control.SelectedItemGuid.Value,
        relatedItem.FolderName,
        control.SelectedItemFolderName,
        (Guid)relatedItem["OwnerGUID"],
        relationType
        );  
      this.SaveRelation(relation);
    }

    /// <summary>
    /// Copies only the fields the table has a column for, storing null values as DBNull. Always
    /// returns true.
    /// </summary>
    public bool SaveItemIntoRow(OutlookItem item, DataRow row)
    {
      var dataTable = row.Table;
      foreach (var column in item.ColumnNames)
      {
        if (dataTable.Columns.Contains(column))
        {
          row[column] = item[column] ?? DBNull.Value;
        }
      }

      // The table must have a Project column, which is cleared when the item lacks that field.
      if (!item.ContainsField("Project"))
      {
        row["Project"] = DBNull.Value;
      }

      if (dataTable.Columns.Contains(ITEM_GUID))
      {
        row[ITEM_GUID] = item.ItemGuid;
      }
      else
      {
        row[ITEM_ID] = item.ItemGuid;
      }
      return true;
    }

    #endregion

    #region Delegated operations

    #region IOutlookItemStore

    public override Guid UserGuid
    {
      get { return parentStore.UserGuid; }
    }

    public override bool IsClientDatabase
    {
      get { return parentStore.IsClientDatabase; }
    }

    #endregion

    public UserLicenseHelper UserLicenseHelper
    {
      get
      {
        return this.parentStore.UserLicenseHelper;
      }
    }

    public override LicenseKeyManager GetLicenseKeyManager()
    {
      return parentStore.GetLicenseKeyManager();
    }

    /// <summary>
    /// Routes by folder. Cart items become new rows, relations are queued, copy records are held,
    /// and anything else is saved directly by the parent.
    /// </summary>
    public override bool SaveItem(OutlookItem item)
    {
      DataTable    itemTable;
      switch (item.FolderName)
      {
        case "GoodsInCart":
          itemTable = ChildItems.Tables[0];
          // Always appends a new Added row; it doesn't look for an existing row with the same ID.
          var newRow = itemTable.NewRow();
          if (SaveItemIntoRow(item, newRow))
          {
            itemTable.Rows.Add(newRow);
            return true;
          }
          return false;
        case "UnifiedRelations":
          // Relations that GetRelationFromOutlookItem maps to null are skipped, yet the save still
          // reports true.
          var relation = GetRelationFromOutlookItem(item);
          if (relation != null)
          {
            SaveRelation(relation);
          }
          return true;
       case "ItemCopyRelations":
            itemCopyRelations.Add(item);
            return true;
      }
     
      return parentStore.SaveItem(item);
    }

    /// <summary>
    /// When side 2 is GoodsInCart, the sides are swapped so the cart item becomes ItemGuid1, the
    /// side SaveRelation matches against rows. For example, types "Projects" and "GoodsInCart" give
    /// Relation(ItemGUID2, ItemGUID1, "GoodsInCart", "Projects", …). When only side 1 is
    /// GoodsInCart the result is null, and relations without a cart side throw.
    /// </summary>
    private Relation GetRelationFromOutlookItem(OutlookItem item)
    {
      var cartType = ObjectTypeItem.ObjectTypeName(this, item.GetByte("ObjectTypeID1").Value);
      if (ObjectTypeItem.ObjectTypeName(this, item.GetByte("ObjectTypeID2").Value) == "GoodsInCart")
      {
        return new Relation(
          item.GetGuid("ItemGUID2").Value,
          item.GetGuid("ItemGUID1").Value,
          ObjectTypeItem.ObjectTypeName(this, item.GetByte("ObjectTypeID2").Value),
          cartType,
          item.GetGuid("OwnerGUID").Value,
          item.GetString("RelationType")
          );
      }

      if (cartType != "GoodsInCart")
      {
        throw new InvalidOperationException("Only relations with GoodsInCart should be saved using InMemoryItemStore");
      }

      return null;
    }

    public override bool SaveItems(OutlookItem[] items)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Inside the relation's table the first accessible in-memory row wins. A row deleted in memory
    /// isn't found, so the call falls through to the parent store.
    /// </summary>
    public override OutlookItem LoadItem(Guid itemGuid, string tableName)
    {
      if (tableName == this.Relation.TableName)
      {
        var foundItems = new List<DataRow>(SearchInMemoryStore(x => x.GetGuid(ITEM_ID) == itemGuid));
        if (foundItems.Count != 0)
        {
          return OutlookItem.LoadItemFromDataRow(foundItems[0], ITEM_ID, tableName, parentStore);
        }
      }

      return parentStore.LoadItem(itemGuid, tableName);
    }

    /// <summary>
    /// Inside the relation's table only memory is searched. GUIDs without an in-memory row are
    /// skipped rather than looked up in the parent, so the array may be shorter than the input; it
    /// follows input order.
    /// </summary>
    public override OutlookItem[] LoadItems(Guid[] itemGuids, string tableName, string orderBy = null)
    {
      if (itemGuids == null)
        throw new ArgumentNullException("itemGuids");

      if (tableName == this.Relation.TableName)
      {
        var items = new List<OutlookItem>();
        foreach (var searchedGuid in itemGuids)
        {
          var guid = searchedGuid;
          var foundItem = SearchInMemoryStore(x => x.GetGuid(ITEM_ID).Equals(guid)).FirstOrDefault();
          if (foundItem != null)
          {
            var item = OutlookItem.LoadItemFromDataRow(foundItem, ITEM_ID, tableName, parentStore);
            items.Add(item);
          }
        }
        return items.ToArray();
      }
      else
      {
        return parentStore.LoadItems(itemGuids, tableName, orderBy);
      }
    }

    /// <summary>
    /// Deleting a cart item also drops pending added relations that touch it. Row.Delete removes an
    /// Added row outright and marks any other row Deleted, so SaveItemsFromMemory later deletes it
    /// from the database.
    /// </summary>
    public override void DeleteItem(Guid itemGuid, string folderName)
    {
      switch (folderName)
      {
        case "GoodsInCart":
          relationsAdded.RemoveWhere(t => t.ItemGuid1 == itemGuid || t.ItemGuid2 == itemGuid);
          foreach (var row in SearchInMemoryStore(x => x.GetGuid(ITEM_ID).Equals(itemGuid)))
          {
            row.Delete();
          }
          return;
        case "UnifiedRelations":
          // The relation item is loaded through LoadItem, then converted back to a Relation and
          // removed like any other pending relation.
          var relation = LoadItem(itemGuid, folderName);
          var relationOutOfOutlookItem = GetRelationFromOutlookItem(relation);
          if (relationOutOfOutlookItem != null)
          {
            this.RemoveRelation(relationOutOfOutlookItem);
          }
          return;
      }

      parentStore.DeleteItemWithRelations(itemGuid, folderName);
    }

    /// <summary>
    /// These search overloads forward unchanged, so their results don't include unsaved rows or
    /// relations.
    /// </summary>
    public override OutlookItem[] SearchItems(string filterCondition, string folderName)
    {
        return this.parentStore.SearchItems(filterCondition, folderName);
    }

    public override OutlookItem[] SearchItems(string filterCondition, string tableName, string orderBy)
    {
        return this.parentStore.SearchItems(filterCondition, tableName, orderBy);
    }

    public override OutlookItem[] SearchItems(string filterCondition, string tableName, IEnumerable<DbQueryParameter> queryParemeters, string orderBy)
    {
        return this.parentStore.SearchItems(filterCondition, tableName, queryParemeters, orderBy);
    }

    public override DataSet SearchItemsIntoDataSet(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null, string[] fields = null)
    {
        return this.parentStore.SearchItemsIntoDataSet(filterCondition, folderName, queryParameters, orderBy,
            fields);
    }

    #region IItemStore
    public override ItemVersion[] SearchItemsIdentifiers(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null)
    {
        return this.parentStore.SearchItemsIdentifiers(filterCondition, folderName, queryParameters, orderBy);
    }

    /// <summary>
    /// This member and the procedure and function calls below run directly on the parent store.
    /// </summary>
    public override object ExecuteScalar(string procedureName, object[] parameters)
    {
        return this.parentStore.ExecuteScalar(procedureName, parameters);
    }
    #endregion

    #region ILocalItemStore
    public int ExecuteNonQuery<TOutputParameter>(string procedureName, object[] parameters, out TOutputParameter returnValue)
    {
      return this.parentStore.ExecuteNonQuery(procedureName, parameters, out returnValue);
    }

    public override DataSet ExecuteProcedure(string procedureName, object[] parameters)
    {
        return this.parentStore.ExecuteProcedure(procedureName, parameters);
    }

    public override object ExecuteScalarValuedFunction(string functionName, object[] parameters)
    {
        return this.parentStore.ExecuteScalarValuedFunction(functionName, parameters);
    }

    public override DataSet ExecuteTableValuedFunction(string functionName, object[] parameters)
    {
        return this.parentStore.ExecuteTableValuedFunction(functionName, parameters);
    }

    public void InsertIntoQueuedJobs(string procedureName, DbQueryParameter[] procedureParameters = null)
    {
      parentStore.InsertIntoQueuedJobs(procedureName, procedureParameters);
    }

    public void RemoveProcedureFromQueuedJobs(string procedureName)
    {
      parentStore.RemoveProcedureFromQueuedJobs(procedureName);
    }
    #endregion

    /// <summary>
    /// Setting the event writes through, so it also changes the parent store's abort event.
    /// </summary>
    public override System.Threading.ManualResetEvent AbortEvent
    {
        get
        {
            return this.parentStore.AbortEvent;
        }
        set
        {
            this.parentStore.AbortEvent = value;
        }
    }

    public override string[] GetFolderList()
    {
        return this.parentStore.GetFolderList();
    }

    public override DatabaseColumn[] GetFields(string folderName)
    {
        return this.parentStore.GetFields(folderName);
    }

    public override ObjectTypeItem[] GetObjectTypes()
    {
        return this.parentStore.GetObjectTypes();
    }

    /// <summary>
    /// All IsRelationPresent overloads check only the parent store, not pending in-memory
    /// relations.
    /// </summary>
    public override bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection = false)
    {
        return this.parentStore.IsRelationPresent(itemGuid1, itemGuid2, relationType, differDirection);
    }

    public override bool IsRelationPresent(Guid itemGuid, int objectTypeId1, int objectTypeId2, string relationType)
    {
        return this.parentStore.IsRelationPresent(itemGuid, objectTypeId1, objectTypeId2, relationType);
    }

    public bool IsRelationPresent(Guid itemGuid, string folderName1, string folderName2, string relationType)
    {
        return parentStore.IsRelationPresent(itemGuid, folderName1, folderName2, relationType);
    }

    public override bool IsRelationPresent(Guid itemGuid, string relationType)
    {
        return this.parentStore.IsRelationPresent(itemGuid, relationType);
    }

    public override bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, bool differDirection = false)
    {
        return this.parentStore.IsRelationPresent(itemGuid1, itemGuid2, differDirection);
    }

    /// <summary>
    /// Transactions are the parent's own; this wrapper keeps no transaction state.
    /// </summary>
    public void CommitTransaction(Guid transactionId)
    {
        this.parentStore.CommitTransaction(transactionId);
    }

    public void RollbackTransaction(Guid transactionId)
    {
        this.parentStore.RollbackTransaction(transactionId);
    }

    public bool ActiveTransaction
    {
        get
        {
            return this.parentStore.ActiveTransaction;
        }
    }

    public int CommandTimeout
    {
        get
        {
            return this.parentStore.CommandTimeout;
        }
    }

    public Guid TryBeginTransaction(bool allowBulkInsert = false)
    {
        return this.parentStore.TryBeginTransaction(allowBulkInsert);
    }

    public void EnableConstraints(bool enable)
    {
        this.parentStore.EnableConstraints(enable);
    }

    /// <summary>
    /// Not supported on this store.
    /// </summary>
    public void DefragmentIndexes()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// The setter changes the parent store's setting, not a copy.
    /// </summary>
    public bool ThrowExceptionForNonexistingColumn
    {
        get
        {
            return this.parentStore.ThrowExceptionForNonexistingColumn;
        }

        set
        {
            this.parentStore.ThrowExceptionForNonexistingColumn = value;
        }
    }

    public void CreateTable(string tableName)
    {
        this.parentStore.CreateTable(tableName);
    }

    public override int CountItems(string query, string folderName, IEnumerable<DbQueryParameter> usedQueryParameters = null)
    {
      // Shorter option - for getting out for details related to edited item, whether it is open... Related to permissions editing.
      if (query == "[ItemID] = @ItemGUID AND [ItemState] <> 3" && folderName == "GoodsInCart")
      {
        // The shortcut needs exactly one parameter holding a Guid. Single throws on a null, empty
        // or longer sequence, and the cast throws on other types.
        var searchedGuid = (Guid)usedQueryParameters.Single().Value;

        // DataTable.Rows also enumerates deleted rows, unlike a DataView, so Deleted rows are
        // excluded here. A match returns 1 without querying; otherwise the parent counts.
        if (ChildItemsTable.Rows.AsEnumerable().
          Where(x => x.IsRowAccessible() && x.GetGuid(ITEM_ID) == searchedGuid).
          Any(x => x.RowState != DataRowState.Deleted))
        {
          return 1;
        }
      }
      return parentStore.CountItems(query, folderName, usedQueryParameters);
    }

    /// <summary>
    /// Raw SQL runs against the parent's database and ignores in-memory state.
    /// </summary>
    public DataSet SearchItemsIntoDataSet(string sqlQuery)
    {
        return this.parentStore.SearchItemsIntoDataSet(sqlQuery);
    }

    public DataSet SearchItemsIntoDataSet(string sqlQuery, IEnumerable<DbQueryParameter> queryParameters)
    {
        return this.parentStore.SearchItemsIntoDataSet(sqlQuery, queryParameters);
    }

    public void CreateObjectTypes(ObjectTypeItem[] objectTypes)
    {
        this.parentStore.CreateObjectTypes(objectTypes);
    }

    public void CreateCoreSqlObjects()
    {
        this.parentStore.CreateCoreSqlObjects();
    }

    public string[] CreateColumns(string folderName, DatabaseColumn[] columns)
    {
        return this.parentStore.CreateColumns(folderName, columns);
    }

    public string[] RemoveColumns(string localTableId, DatabaseColumn[] remoteColumns)
    {
        return this.parentStore.RemoveColumns(localTableId, remoteColumns);
    }

    public void DoPostDatabaseCreateSteps(SynchronizationItem[] synchronizationItems)
    {
        this.parentStore.DoPostDatabaseCreateSteps(synchronizationItems);
    }

    public void CreateGroupListFunction(string tableName)
    {
        this.parentStore.CreateGroupListFunction(tableName);
    }

    public void ImportData(DataSet data)
    {
        this.parentStore.ImportData(data);
    }

    public ItemChangeRecord PickFirstChangedItemIdentifier(DateTimeOffset till)
    {
        return this.parentStore.PickFirstChangedItemIdentifier(till);
    }

    public void UpdateItemChanges(ItemVersion item, bool removed, string clientVersion = null)
    {
        this.parentStore.UpdateItemChanges(item, removed, clientVersion);
    }

    /// <summary>
    /// Forwards by casting the parent to IOutlookItemStore, which its declared type doesn't
    /// guarantee; a parent lacking that interface makes the cast throw InvalidCastException.
    /// </summary>
    public void ExecuteSaveToOutlookTriggers(OutlookItem diItem, IOutlookApplication application)
    {
      if (this.parentStore != null)
      {
        ((IOutlookItemStore)this.parentStore).ExecuteSaveToOutlookTriggers(diItem, application);
      }
    }

    public void UpdateCachedColumns(string folder)
    {
        this.parentStore.UpdateCachedColumns(folder);
    }

    public void CreateCommonFolderProcedures(string tableName)
    {
        this.parentStore.CreateCommonFolderProcedures(tableName);
    }

    public void CloseActiveConnection()
    {
        this.parentStore.CloseActiveConnection();
    }

    /// <summary>
    /// The parent's connection and transaction objects are handed out unchanged.
    /// </summary>
    public System.Data.IDbConnection Connection
    {
        get
        {
            return this.parentStore.Connection;
        }
    }

    public System.Data.IDbTransaction Transaction
    {
        get
        {
            return this.parentStore.Transaction;
        }
    }

    public string TranslateFolderNameToTableName(string folderName)
    {
        return this.parentStore.TranslateFolderNameToTableName(folderName);
    }

    public bool IsSystemColumn(string columnName)
    {
        return this.parentStore.IsSystemColumn(columnName);
    }

    public void RegisterCancellationToken(System.Threading.CancellationToken commandCancellationToken)
    {
        this.parentStore.RegisterCancellationToken(commandCancellationToken);
    }


    public void UnregisterCancellationToken()
    {
        this.parentStore.UnregisterCancellationToken();
    }

    #region IClientVersionAwareItemStore

    /// <summary>
    /// All three overloads forward to the parent, which decides what store the action receives.
    /// </summary>
    public void ExecuteWithClientVersion(string clientVersion, Action<IUserLicenseLocalItemStore> action)
    {
        this.parentStore.ExecuteWithClientVersion(clientVersion, action);
    }

    public void ExecuteWithClientVersion(string clientVersion, Action<ILocalItemStore> action)
    {
        this.parentStore.ExecuteWithClientVersion(clientVersion, action);
    }

    public void ExecuteWithClientVersion(string clientVersion, Action<IItemStore> action)
    {
        this.parentStore.ExecuteWithClientVersion(clientVersion, action);
    }
    #endregion

    #region IUserLicenseLocalItemStore
    public string UserName
    {
        get
        {
            return this.parentStore.UserName;
        }
    }
    #endregion

    #region IUserLicenseItemStore

    /// <summary>
    /// Forwarded from the parent store, like UserName above.
    /// </summary>
    public override string WebServiceAddress
    {
        get
        {
            return this.parentStore.WebServiceAddress;
        }
    }
    #endregion
    #endregion
  }
}
