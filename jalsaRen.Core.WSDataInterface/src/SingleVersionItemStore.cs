/*
 * Serves read-only item arrays built from a database description that the constructor loads once.
 * SearchItems picks a builder by folder name, and each builder turns one part of that description
 * into OutlookItem objects: a version field, the created and changed compulsory fields, then
 * fields specific to the kind. Flows refer to their owning model through model item IDs, which
 * GetWFModels records in _modelIDs, so GetFlows calls GetWFModels first when those IDs are still
 * missing. GetFields and GetObjectTypes read the table descriptions directly, and most other store
 * operations throw.
 */
using System;
using jalsaRen.Core.DataInterface;
using System.Data;
using System.Collections.Generic;
using System.Threading;

namespace jalsaRen.Core.WSDataInterface
{
    public class SingleVersionItemStore : IRemoteItemStore
    {
        /// <summary>
        /// Assigned only in the constructor; every item builder, GetFields and GetObjectTypes read
        /// from this one instance.
        /// </summary>
        DatabaseDescriptor descriptor;
        /// <summary>
        /// Item IDs of the model items, in the same order as descriptor.WFModels; null until
        /// GetWFModels first runs on this instance, and replaced on each later run.
        /// </summary>
        string[] _modelIDs;
        /// <summary>
        /// Only stored and returned through AbortEvent; no method shown here waits on it.
        /// </summary>
        ManualResetEvent abortEvent;

        /// <summary>
        /// Object constructor.
        /// </summary>
        public SingleVersionItemStore()
        {            
            // Load takes no arguments, so the source of the description is decided inside
            // DatabaseDescriptor; if it throws, the store is never constructed.
            descriptor = DatabaseDescriptor.Load();
        }

        public ItemVersion[] GetChangedItemsIdentifiers(long lastChange, ref long newLastChangeId)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public ItemVersion[] GetRemovedItemsIdentifiers(long lastChange, ref long newLastChangeId)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public long GetItemsLastChange(out DateTime lastChange)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ReserveRemoveItem(string itemId, string folderName)
        {
            throw new NotImplementedException();
        }

        public bool SaveItem(OutlookItem item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public OutlookItem LoadItem(string ItemID, string ParentID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public OutlookItem[] LoadItems(string[] itemIDs, string ParentID)
        {
            throw new Exception("The method or operation is not implemented.");            
        }

        public void DeleteItem(string ItemID, string ParentID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Finds items by a condition
        /// </summary>
        /// <param name="query">search condition for the item</param>
        /// <param name="ParentID">folder where to search in</param>
        /// <returns>array of found items</returns>
        public OutlookItem[] SearchItems(string query, string ParentID)
        {
            OutlookItem[] _returnItems = null;

            // Exact, case-sensitive match on the folder name; the query argument is never read.
            // Any other folder name, including null, matches no case and the method returns null
            // rather than an empty array.
            switch (ParentID)
            {
                case "EnumTypes":
                    _returnItems = GetEnumTypes();
                    break;
                case "EnumValues":
                    _returnItems = GetEnumValues();
                    break;
                case "SqlObjects":
                    _returnItems = GetSqlObjects();
                    break;
                case "Models":
                    _returnItems = GetWFModels();
                    break;
                case "Flows":
                    _returnItems = GetFlows();
                    break;
                case "Reports":
                    _returnItems = GetReports();
                    break;
            }

            return _returnItems;
        }

        /// <summary>
        /// Loads all db enum types.
        /// </summary>
        /// <returns>array of enum type items</returns>
        OutlookItem[] GetEnumTypes()
        {
            // One item per enum type, so an empty EnumTypes array yields an empty result.
            OutlookItem[] _returnItems = new OutlookItem[descriptor.EnumTypes.Length];
            for (int i = 0; i < _returnItems.Length; i++)
            {
                // The descriptor's ItemGUID becomes the item identifier, which is what EnumValues
                // items point back to through their EnumType field.
                _returnItems[i] = new OutlookItem(descriptor.EnumTypes[i].ItemGUID);
                _returnItems[i].ParentID = "EnumTypes";
                //Version
                _returnItems[i].AddField("ItemVersion", typeof(Int32), descriptor.EnumTypes[i].ItemVersion);
                // Created and changed compulsory fields are both set with the same fixed
                // identifier string, as in every builder here.
                ItemManager.SetCreatedItemCompulsoryFields(_returnItems[i], "38f18212-0540-4100-a0eb-5df51d30330f");
                ItemManager.SetChangedItemCompulsoryFields(_returnItems[i], "38f18212-0540-4100-a0eb-5df51d30330f");
                //Common fields
                ItemManager.SetItemCreatedTime(_returnItems[i]);
                // The enum name is stored twice, once as EnumName and again as the display value
                // FileAs.
                _returnItems[i].AddField("EnumName", typeof(String), descriptor.EnumTypes[i].EnumName);
                //Specific fields
                _returnItems[i].AddField("FileAs", typeof(String), descriptor.EnumTypes[i].EnumName);
            }
            return _returnItems;
        }

        /// <summary>
        /// Loads all db enum values from all enum tabeles.
        /// </summary>
        OutlookItem[] GetEnumValues()
        {
            // A list is used because the total is the sum of each type's value count; for example,
            // types with 3 and 4 values give 7 items, ordered by type and then by value.
            List<OutlookItem> _returnItems = new List<OutlookItem>();
            for (int i = 0; i < descriptor.EnumTypes.Length; i++)
            {
                for (int j = 0; j < descriptor.EnumTypes[i].EnumValues.Length; j++)
                {
                    OutlookItem item = new OutlookItem(descriptor.EnumTypes[i].EnumValues[j].ItemGUID);
                    item.ParentID = "EnumValues";

                    item.AddField("ItemVersion", typeof(Int32), descriptor.EnumTypes[i].EnumValues[j].ItemVersion);
                    // ItemState is added only for enum values, always with the value 1; no other
                    // builder adds this field.
                    item.AddField("ItemState", typeof(Int32), 1);
                    ItemManager.SetCreatedItemCompulsoryFields(item, "38f18212-0540-4100-a0eb-5df51d30330f");
                    ItemManager.SetChangedItemCompulsoryFields(item, "38f18212-0540-4100-a0eb-5df51d30330f");
                    ItemManager.SetItemCreatedTime(item);
                    item.AddField("FileAs", typeof(String), descriptor.EnumTypes[i].EnumValues[j].FileAs);
                    // Holds the owning enum type's ItemGUID as a string, so each value links to an
                    // item returned by GetEnumTypes.
                    item.AddField("EnumType", typeof(String), descriptor.EnumTypes[i].ItemGUID);
                    item.AddField("Rank", typeof(Int32), descriptor.EnumTypes[i].EnumValues[j].Rank);
                    // The per-language texts go into fields named "en" and "cs", copied from En
                    // and Cs.
                    item.AddField("en", typeof(String), descriptor.EnumTypes[i].EnumValues[j].En);
                    item.AddField("cs", typeof(String), descriptor.EnumTypes[i].EnumValues[j].Cs);
                    _returnItems.Add(item);
                }
            }
            return _returnItems.ToArray();
        }

        /// <summary>
        /// Makes outlook items for every object definition script.
        /// </summary>
        OutlookItem[] GetSqlObjects()
        {
            // One item per definition script, in descriptor order.
            OutlookItem[] _returnItems = new OutlookItem[descriptor.Scripts.Length];
            for (int i = 0; i < descriptor.Scripts.Length; i++)
            {
                _returnItems[i] = new OutlookItem(descriptor.Scripts[i].ItemGUID);
                _returnItems[i].ParentID = "SqlObjects";
                //Version
                _returnItems[i].AddField("ItemVersion", typeof(Int32), descriptor.Scripts[i].ItemVersion);
                ItemManager.SetCreatedItemCompulsoryFields(_returnItems[i], "38f18212-0540-4100-a0eb-5df51d30330f");
                ItemManager.SetChangedItemCompulsoryFields(_returnItems[i], "38f18212-0540-4100-a0eb-5df51d30330f");
                //Common
                ItemManager.SetItemCreatedTime(_returnItems[i]);
                //Specific
                _returnItems[i].AddField("Name", typeof(String), descriptor.Scripts[i].Name);
                // Type is added as int, and the script body comes from the descriptor's Value
                // property.
                _returnItems[i].AddField("Type", typeof(int), descriptor.Scripts[i].Type);
                _returnItems[i].AddField("Script", typeof(String), descriptor.Scripts[i].Value);
                _returnItems[i].AddField("FileAs", typeof(String), descriptor.Scripts[i].Name);
            }
            return _returnItems;
        }

        /// <summary>
        /// Loads all db models and makes items for them.
        /// </summary>
        OutlookItem[] GetWFModels()
        {
            OutlookItem[] items = new OutlookItem[descriptor.WFModels.Length];
            // Reallocated on every call and filled in the loop below; GetFlows depends on this
            // side effect, not on the returned items.
            _modelIDs = new string[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new OutlookItem(descriptor.WFModels[i].ItemGUID);
                items[i].ParentID = "Models";
                //Version
                items[i].AddField("ItemVersion", typeof(Int32), descriptor.WFModels[i].ItemVersion);
                // Unlike the other builders, model items get no SetItemCreatedTime call.
                ItemManager.SetCreatedItemCompulsoryFields(items[i], "38f18212-0540-4100-a0eb-5df51d30330f");
                ItemManager.SetChangedItemCompulsoryFields(items[i], "38f18212-0540-4100-a0eb-5df51d30330f");
                //Specific fields
                items[i].AddField("FileAs", typeof(String), descriptor.WFModels[i].FileAs);
                // Both GUID references go through AddGUIDField, so an empty or null reference
                // becomes a null-valued field instead of a parse error.
                AddGUIDField(items[i], "ParentType", descriptor.WFModels[i].ParentTypeGuid);
                AddGUIDField(items[i], "EnumTypeGUID", descriptor.WFModels[i].EnumTypeGuid);

                // Stored at the same index as the model, which lets GetFlows find a model's ID
                // from the model's position.
                _modelIDs[i] = items[i].ItemID;
            }
            return items;
        }

        /// <summary>
        /// Adds field with guid value.
        /// </summary>
        /// <param name="item">reference to outlook item</param>
        /// <param name="fieldName">field name</param>
        /// <param name="guid">Guid value</param>
        void AddGUIDField(OutlookItem item, string fieldName, string guid)
        {
            // Only null or empty strings are caught; any other text that isn't a valid GUID makes
            // the Guid constructor throw a FormatException. In both branches the field is always
            // added.
            if (!String.IsNullOrEmpty(guid))
            {
                item.AddField(fieldName, typeof(Guid), new Guid(guid));
            }
            else
            {
                item.AddField(fieldName, typeof(Guid), null);
            }
        }

        /// <summary>
        /// Loads all db workflow flows and creates items from them.
        /// </summary>
        OutlookItem[] GetFlows()
        {
            List<OutlookItem> _returnItems = new List<OutlookItem>();
            // Counts models, not flows: it grows once after all of a model's flows are built. With
            // model A holding 2 flows and model B holding 1, both A flows get _modelIDs[0] and B's
            // flow gets _modelIDs[1].
            int i = 0;
            // When the Models folder has not been searched on this instance yet, the model ids
            // are filled here first.
            if (_modelIDs == null)
            {
                // Only the side effect on _modelIDs is used; the returned model items are
                // discarded.
                GetWFModels();
            }
            // Indexing _modelIDs by position assumes WFModels has the same order and length as
            // when GetWFModels last ran on this instance.
            foreach (WFModel model in descriptor.WFModels)
            {
                foreach (Flow flow in model.Flows)
                {
                    OutlookItem item = new OutlookItem(flow.ItemGUID);
                    item.ParentID = "Flows";
                    //Version
                    item.AddField("ItemVersion", typeof(Int32), flow.ItemVersion);
                    ItemManager.SetCreatedItemCompulsoryFields(item, "38f18212-0540-4100-a0eb-5df51d30330f");
                    ItemManager.SetChangedItemCompulsoryFields(item, "38f18212-0540-4100-a0eb-5df51d30330f");
                    //Common fields
                    ItemManager.SetItemCreatedTime(item);
                    //Specific fields
                    item.AddField("ChildStatusGUID", typeof(Guid), new Guid(flow.ChildStatusGUID));
                    // ParentStatusGUID is added only when present, so a flow without one has no
                    // such field at all. ChildStatusGUID, above, is parsed without a check, so an
                    // empty value there throws.
                    if (!String.IsNullOrEmpty(flow.ParentStatusGUID))
                    {
                        item.AddField("ParentStatusGUID", typeof(Guid), new Guid(flow.ParentStatusGUID));
                    }
                    item.AddField("Roundtrip", typeof(Boolean), flow.Roundtrip);
                    // The model reference is parsed back into a Guid from the stored model item ID
                    // string.
                    item.AddField("ModelGUID", typeof(Guid), new Guid(_modelIDs[i]));
                    _returnItems.Add(item);
                }
                i++;
            }
            return _returnItems.ToArray();
        }

        /// <summary>
        /// Loads all Report definitions from database and makes items from them.
        /// </summary>
        OutlookItem[] GetReports()
        {
            // One item per report definition, in descriptor order.
            OutlookItem[] items = new OutlookItem[descriptor.Reports.Length];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new OutlookItem(descriptor.Reports[i].ItemGUID);
                items[i].ParentID = "Reports";
                //Version
                items[i].AddField("ItemVersion", typeof(Int32), descriptor.Reports[i].ItemVersion);
                ItemManager.SetCreatedItemCompulsoryFields(items[i], "38f18212-0540-4100-a0eb-5df51d30330f");
                ItemManager.SetChangedItemCompulsoryFields(items[i], "38f18212-0540-4100-a0eb-5df51d30330f");
                //Common fields
                ItemManager.SetItemCreatedTime(items[i]);
                //Specific fields
                items[i].AddField("FileAs", typeof(String), descriptor.Reports[i].FileAs);
                items[i].AddField("Name", typeof(String), descriptor.Reports[i].Name);

                // Category is left out entirely when empty, while Description and Definition are
                // always added, even when null or empty.
                if (!String.IsNullOrEmpty(descriptor.Reports[i].Category))
                {
                    items[i].AddField("Category", typeof(String), descriptor.Reports[i].Category);
                }
                items[i].AddField("Description", typeof(String), descriptor.Reports[i].Description);
                items[i].AddField("Definition", typeof(String), descriptor.Reports[i].Definition);
            }
            return items;
        }

        public DataSet SearchItemsIntoDataSet(string condition, string ParentID)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        public ItemVersion[] SearchItemsIdentifiers(string condition, string ParentID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// A plain stored value, null until a caller sets it.
        /// </summary>
        public ManualResetEvent AbortEvent
        {
            get
            {
                return abortEvent;
            }
            set
            {
                abortEvent = value;
            }
        }

        public string[] GetFolderList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Gets columns of tables which are defined by parent identifier.
        /// </summary>
        /// <param name="parentId">parent identifier</param>
        /// <returns>array of <see cref="DatabaseColumn"/> elements</returns>
        public DatabaseColumn[] GetFields(string parentId)
        {
            // 10 is only the initial capacity; the list grows as columns are added.
            List<DatabaseColumn> fields = new List<DatabaseColumn>(10);
            foreach (TableDescriptor tableDescr in descriptor.Tables)
            {
                // String.Equals is an ordinal, case-sensitive comparison; a null parentId matches
                // nothing, and a table with a null FolderName would throw here. When several
                // tables share the folder name, their columns are joined in table order, and an
                // unknown folder gives an empty array.
                if (tableDescr.FolderName.Equals(parentId))
                {
                    foreach (ColumnDescriptor colDescr in tableDescr.Columns)
                    {
                        // Each column is copied as its name and type only.
                        fields.Add(new DatabaseColumn(colDescr.ColumnName,colDescr.ColumnType));
                    }
                }
            }
            return fields.ToArray();
        }

        /// <summary>
        /// Returns all object types.
        /// </summary>
        /// <returns>array of <see cref="ObjectTypeItem"/></returns>
        public ObjectTypeItem[] GetObjectTypes()
        {
            // One entry per table, in descriptor order; tables sharing a folder name produce
            // separate entries and are not merged.
            List<ObjectTypeItem> objs = new List<ObjectTypeItem>(10);
            foreach (TableDescriptor tableDescr in descriptor.Tables)
            {
                ObjectTypeItem objType = new ObjectTypeItem();
                objType.FolderName = tableDescr.FolderName;
                objType.Id = tableDescr.Id;
                objs.Add(objType);
            }

            return objs.ToArray();
        }

        public bool IsRelationPresent(string itemId1, string itemId2, string relationType, int? direction)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Disposes current instance.
        /// </summary>
        public void Dispose()
        {
        }


        public bool IsRelationPresent(string itemId, int objectTypeId1, int objectTypeID2, string relationType,  int? direction)
        {
            throw new Exception("The method or operation is not implemented.");            
        }
    }
}
