/*
 * Links one Outlook item to every stored item whose named field equals a given value.
 * CreateRelationsWithItem searches the local item store under a parent for matching items that are
 * not pending, and passes each match to CreateRelation. CreateRelation builds a UniqueRelation,
 * sets its user and type, and saves it. A caller can pass a StringDictionary that is shared across
 * calls as a skip list: IDs already in it are skipped, and each newly related ID is added.
 */
using System;

using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.MSSQLDataInterface;
using System.Collections.Specialized;

namespace jalsaRen.Core
{
    public static class RelationsUtility
    {
        /// <summary>
        /// Null required arguments throw before the try block. After that, it returns false for a
        /// null field value, for no matches, or for any thrown exception. Otherwise it returns
        /// true, even if every match was skipped.
        /// </summary>
        public static bool CreateRelationsWithItem(OutlookItem item1, ILocalItemStore itemStore, string item2FieldValue, string items2FieldNameToSearch, string items2Parent, string userId, StringDictionary doNotCreateRelationWith)
        {
            if(item1 == null)
            {
                throw new ArgumentNullException("item1");
            }
            if(itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if(items2Parent == null)
            {
                throw new ArgumentNullException("items2Parent");
            }
            if(items2FieldNameToSearch == null)
            {
                throw new ArgumentNullException("items2FieldNameToSearch");
            }
            if(item2FieldValue == null)
            {
                return false;
            }
            try
            {
                // Single quotes in the value are doubled so it stays one string literal, so O'Neil
                // becomes 'O''Neil'. Pending items are left out by comparing ItemState with the
                // enum's integer value.
                ItemVersion[] versions = itemStore.SearchItemsIdentifiers("[" + items2FieldNameToSearch + "] = '" + item2FieldValue.Replace("'", "''") + "' AND ItemState <> " + (int)jalsaRen.Core.Data.ItemState.Pending, items2Parent);
                if(versions == null || versions.Length < 1)
                {
                    return false;
                }
                foreach (jalsaRen.Core.DataInterface.ItemVersion item2 in versions)
                {
                    if (doNotCreateRelationWith == null || !doNotCreateRelationWith.ContainsKey(item2.ItemID))
                    {
                        CreateRelation(item1.ItemID, item1.ParentID, item2.ItemID, items2Parent, null, itemStore, userId);
                        // Recording the ID blocks a second relation to the same item, whether the
                        // search returns it twice or a later call reuses the dictionary.
                        if (doNotCreateRelationWith != null)
                        {
                            doNotCreateRelationWith.Add(item2.ItemID, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Relations saved before the exception stay saved, so a false result can follow
                // partial work.
                Logger.LogEntry("RelationsUtility::CreateRelationsWithItem->" + ex.Message, LogEntryType.leWarning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Null userId is passed through unchanged. A null relationType becomes GENERAL.
        /// </summary>
        public static Relation CreateRelation(string item1Id, string item1Parent, string item2Id, string item2Parent, string relationType, ILocalItemStore itemStore, string userId)
        {
            if (item1Id == null)
            {
                throw new ArgumentNullException("item1Id");
            }
            if (item2Id == null)
            {
                throw new ArgumentNullException("item2Id");
            }
            if (item1Parent == null)
            {
                throw new ArgumentNullException("item1Parent");
            }
            if (item2Parent == null)
            {
                throw new ArgumentNullException("item2Parent");
            }
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if(relationType == null)
            {
                relationType = "GENERAL";
            }
            UniqueRelation rel = new UniqueRelation(itemStore, item1Id, item2Id, item1Parent, item2Parent);
            rel.UserId = userId;
            rel.RelationType = relationType;
            // Both properties are set before saving so they are stored with the relation.
            rel.SaveRelation();
            return rel;
        }
    }
}
