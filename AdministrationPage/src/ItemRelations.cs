/*
 * Caches which pairs of items are already related, and creates or deletes relations through the
 * web service connection. The constructor searches two tables for item IDs and joins each set into
 * a quoted, comma-separated list. It then loads the Relations rows whose ItemGUID1 is in the first
 * list and ItemGUID2 is in the second, and stores each pair as the two IDs joined together.
 * IsRelation answers only from that cache, so relations added or removed later through
 * CreateRelation or DeleteRelation do not show up until a new instance is built.
 */
using System;
using System.Text;
using jalsaRen.Core.GUI.Forms;
using System.Collections.Specialized;
using jalsaRen.Core.DataInterface;
using System.Windows.Forms;

namespace AdministrationPage
{
    public class ItemRelations
    {
        /// <summary>
        /// Kept from the constructor; DeleteRelation and CreateRelation both use it.
        /// </summary>
        private jalsaRenWSManagementStore connection;
        /// <summary>
        /// Each key is ItemGUID1 followed directly by ItemGUID2, and values are always null, so
        /// only key presence matters; StringDictionary compares keys case-insensitively.
        /// </summary>
        private StringDictionary relations;
        /// <summary>
        /// Load various type predefined relations
        /// </summary>
        /// <param name="connection">connection provides access to the jalsaRen web service</param> 
        /// <param name="searchRelationsForTable">value returned by GetSearchRelationsForTable in different modules</param> 
        public ItemRelations(jalsaRenWSManagementStore connection, string searchRelationsForTable, string searchReletionsForTable1)
        {
            try
            {
                this.connection = connection;

                relations = new StringDictionary();

                OutlookItem[] tn = null;
                OutlookItem[] tn1 = null;

                // If either search throws, the constructor returns with an empty cache and shows
                // no error, so IsRelation then returns false for every pair.
                try
                {
                    tn = connection.SearchItems(new string[] { "ItemGUID" }, null, searchRelationsForTable);
                    tn1 = connection.SearchItems(new string[] { "ItemGUID" }, null, searchReletionsForTable1);
                }
                catch (Exception)
                {
                    return;
                }

                StringBuilder testrelations = new StringBuilder();
                if (tn != null && tn.Length > 0)
                {
                    foreach (OutlookItem uniTable in tn)
                    {
                        if (testrelations.Length > 0)
                            testrelations.Append(", ");

                        // Example: IDs a and b become the list 'a', 'b', ready for the IN clause
                        // below.
                        testrelations.Append("'" + uniTable.ItemID + "'");
                    }
                }

                StringBuilder testrelations1 = new StringBuilder();

                // Relations are loaded only when the second search returned items; if it returned
                // null or nothing, the cache stays empty.
                if (tn1 != null && tn1.Length > 0)
                {
                    foreach (OutlookItem uniTable in tn1)
                    {
                        if (testrelations1.Length > 0)
                            testrelations1.Append(", ");

                        testrelations1.Append("'" + uniTable.ItemID + "'");
                    }
                    if (testrelations1.Length == 0)
                        return;

                    // Load all exist relations
                    OutlookItem[] items = new OutlookItem[0];
                    // When the first list is empty, items stays an empty array and nothing is
                    // cached.
                    if (testrelations.Length > 0 && testrelations1.Length > 0)
                    {
                        items = connection.SearchItems(new string[] { "ItemGUID", "ItemVersion", "ItemGUID1", "ItemGUID2" },
                            string.Format("ItemGUID1 IN ({0}) AND ItemGUID2 IN ({1})", testrelations.ToString(), testrelations1.ToString()),
                            "Relations");
                    }
                    foreach (OutlookItem item in items)
                    {
                        try
                        {
                            // Example: GUID1 x1 and GUID2 y2 give the key x1y2.
                            // StringDictionary.Add throws on a key that is already present, and
                            // the empty catch skips it, so each pair is stored once.
                            relations.Add(item["ItemGUID1"].ToString() + item["ItemGUID2"].ToString(), null);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is reported through ErrorForm instead of being thrown, and the
                // cache keeps whatever was added so far.
                ErrorForm.DumpException(null, "Cannot load user-group relations.", ex);
            }
        }
        /// <summary>
        /// delete selected predefined relations
        /// </summary>
        /// <param name="ItemGUID1">identificator selected item</param>
        /// <param name="ItemGUID2">identificator selected item 2</param>
        public void DeleteRelation(string ItemGUID1, string ItemGUID2)
        {
            // Matches the pair in either order, so a relation stored as (B, A) is also removed by
            // DeleteRelation(A, B).
            string filterQuery = string.Format(@"(ItemGUID1 = '{0}' AND ItemGUID2 = '{1}') OR (ItemGUID1 = '{1}' AND ItemGUID2 = '{0}')", 
                EscapeValue(ItemGUID1), EscapeValue(ItemGUID2));

            // Every matching row goes to RemoveRelations; the cached relations are not updated.
            jalsaRen.Core.RelationsManager.RemoveRelations(connection, connection.SearchItems(filterQuery, "Relations"));
        }

        private static string EscapeValue(string value)
        {
            // Doubles each single quote so the value stays inside its quoted filter literal, e.g.
            // a'b becomes a''b; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// create new relation
        /// </summary>
        /// <param name="ItemGUID1">identificator selected item</param>
        /// <param name="ItemGUID2">identificator selected item 2</param>
        /// <param name="RelationType">type of new relation</param>
        /// <param name="ItemType1">object type selected item 1</param>
        /// <param name="ItemType2">object type selected item 2</param>
        public void CreateRelation(string ItemGUID1, string ItemGUID2, string RelationType, string ItemType1, string ItemType2)
        {
            // A null argument of any kind raises ArgumentNullException before the service is
            // contacted.
            if (ItemGUID1 == null || ItemGUID2 == null || RelationType == null || ItemType1 == null || ItemType2 == null)
                throw new System.ArgumentNullException();

            ObjectTypeItem[] objTypes = connection.GetObjectTypes();
            byte type1 = 0;
            byte type2 = 0;

            // Scans every object type to match folder names; a name with no match leaves its type
            // id at 0, and if several types share a name, the last one wins.
            foreach (ObjectTypeItem obj in objTypes)
            {
                if (obj.FolderName == ItemType1)
                    type1 = obj.Id;
                if (obj.FolderName == ItemType2)
                    type2 = obj.Id;
            }          

            jalsaRen.Core.Data.Relation relation = new jalsaRen.Core.Data.Relation(connection, ItemGUID1, ItemGUID2, type1, type2);
            relation.RelationType = RelationType;        
            // The relation is saved with the current connection user's ID.
            relation.UserId = connection.UserItem.ItemID;
            relation.SaveRelation();
        }
        /// <summary>
        /// test if is relation between the selected item 
        /// </summary>
        /// <param name="ItemGUID1">identificator selected item</param>
        /// <param name="ItemGUID2">identificator selected item 2</param>
        public bool IsRelation(string ItemGUID1, string ItemGUID2)
        {

            // Checks both orders, so IsRelation(A, B) and IsRelation(B, A) always agree.
            return relations.ContainsKey(ItemGUID1 + ItemGUID2) || relations.ContainsKey(ItemGUID2 + ItemGUID1);
        }
    }
}
