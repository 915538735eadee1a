/*
 * Caches the relations between items of two tables, answers whether two items are related, and
 * creates or deletes relations in the store. The constructor reads the ItemGUIDs of both tables
 * and queries the Relations table for rows linking an item of the first table (ItemGUID1) to one
 * of the second (ItemGUID2). Each row is stored as a string key made of both GUIDs followed by the
 * relation type. IsRelation consults only this cache, which CreateRelation and DeleteRelation do
 * not update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.AdministrationPage
{
  public class ItemRelations
  {
    private jalsaRenWSManagementStore connection;
    /// <summary>
    /// Keys are guid1 + guid2 + relationType, with GUIDs in the default 36-character hyphenated
    /// form.
    /// </summary>
    private List<string> relations;

    public ItemRelations(jalsaRenWSManagementStore connection, string searchRelationsForTable, string searchReletionsForTable1)
    {
      this.connection = connection;
      relations = new List<string>(60);

      OutlookItem[] itemsArray = null;
      OutlookItem[] relationsArray = null;

      // If either lookup throws, the constructor returns with an empty cache, so every IsRelation
      // call answers false.
      try
      {
        itemsArray = connection.SearchItems(new[] {"ItemGUID"}, null, searchRelationsForTable, null, null);
        relationsArray = connection.SearchItems(new[] {"ItemGUID"}, null, searchReletionsForTable1, null, null);
      }
      catch (Exception)
      {
        return;
      }

      // Builds a quoted, comma-separated list for the IN clause, e.g. 'a', 'b' for two items.
      StringBuilder itemsBuilder = new StringBuilder();
      if (itemsArray != null && itemsArray.Length > 0)
      {
        foreach (OutlookItem item in itemsArray)
        {
          if (itemsBuilder.Length > 0)
            itemsBuilder.Append(", ");
          itemsBuilder.AppendFormat("'{0}'", item.ItemGuid);
        }
      }

      StringBuilder relationsBuilder = new StringBuilder();
      if (relationsArray != null && relationsArray.Length > 0)
      {
        foreach (OutlookItem item in relationsArray)
        {
          if (relationsBuilder.Length > 0)
            relationsBuilder.Append(", ");
          relationsBuilder.AppendFormat("'{0}'", item.ItemGuid);
        }
      }

      // With no items in the second table there is nothing to match, so the cache stays empty.
      if (relationsBuilder.Length == 0)
        return;

      OutlookItem[] relItems = new OutlookItem[0];
      if (itemsBuilder.Length > 0 && relationsBuilder.Length > 0)
        relItems = connection.SearchItems(new[] {"ItemGUID", "ItemGUID1", "ItemGUID2", "RelationType"},
            string.Format("ItemGUID1 IN ({0}) AND ItemGUID2 IN ({1})", itemsBuilder, relationsBuilder),
            "Relations", null, null);

      if (!relItems.IsEmpty())
      {
        foreach (OutlookItem ui_RelationsItem in relItems)
        {
          Guid itemGuid1 = (Guid) ui_RelationsItem["ItemGUID1"];
          Guid itemGuid2 = (Guid) ui_RelationsItem["ItemGUID2"];
          string relationType = (string) ui_RelationsItem["RelationType"];

          // A pair already cached in either direction with the same type is not added again.
          if (IsRelation(itemGuid1, itemGuid2, relationType) == false)
            relations.Add(itemGuid1.ToString() + itemGuid2.ToString() + relationType);
        }
      }
    }

    public void DeleteRelation(Guid ItemGuid1, Guid ItemGuid2)
    {
      // Matches the pair in both directions, so a relation stored as B to A is removed as well.
      string whereString = string.Format("(ItemGUID1 = '{0}' AND ItemGUID2 = '{1}') OR (ItemGUID1 = '{2}' AND ItemGUID2 = '{3}')", ItemGuid1, ItemGuid2, ItemGuid2, ItemGuid1);

      var relationManager = new Data.RelationsManager(connection);
      relationManager.RemoveRelations(connection.SearchItems(whereString, "Relations"));
    }

      public void CreateRelation(Guid itemGuid1, Guid itemGuid2, string relationType, string itemType1, string itemType2)
      {
          if (string.IsNullOrEmpty(relationType))
          {
              throw new ArgumentNullException(nameof(relationType));
          }

          if (string.IsNullOrEmpty(itemType1))
          {
              throw new ArgumentNullException(nameof(itemType1));
          }

          if (string.IsNullOrEmpty(itemType2))
          {
              throw new ArgumentNullException(nameof(itemType2));
          }

          Guid managerGuid = connection.UserItem.ItemGuid;

          var relation = new Relation(itemGuid1, itemGuid2, itemType1, itemType2, managerGuid, relationType);
          relation.SaveRelation(connection);
      }

      /// <summary>
      /// Matches by key prefix in either direction and ignores the relation type: a cached key G1 +
      /// G2 + Parent makes both IsRelation(G1, G2) and IsRelation(G2, G1) true.
      /// </summary>
      public bool IsRelation(Guid ItemGuid1, Guid ItemGuid2)
      {
          return (Array.Exists(relations.ToArray(), key => { return key.StartsWith(ItemGuid1.ToString() + ItemGuid2) || key.StartsWith(ItemGuid2.ToString() + ItemGuid1); }));
      }

      public bool IsRelation(Guid ItemGuid1, Guid ItemGuid2, string relationType)
      {
          return relations.Contains(ItemGuid1.ToString() + ItemGuid2 + relationType) || relations.Contains(ItemGuid2.ToString() + ItemGuid1 + relationType);
      }
  }
}
