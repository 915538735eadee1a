namespace jalsaRen.Core.Data
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.Interfaces;

    #endregion

    /// <summary>
    ///   The complex structure that represents the Item structure.
    /// </summary>
    [Serializable]
    public class OutlookItem : ItemIdentificator, IPermissionItem, IDataItem
    {
        #region Fields

        /// <summary>
        /// Only written through IsChanged, so it stays false until ListenChanges has been called;
        /// changes made before that are never recorded.
        /// </summary>
        private bool isChanged;

        /// <summary>
        ///   Track changes of the OutlookItem
        /// </summary>
        private bool isListenChanges;

        #endregion

        #region Fields

        /// <summary>
        ///   Array storing columns definitions and values
        /// </summary>
        protected readonly Dictionary<string, ItemField> fields;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Creates item with empty list of Columns
        /// </summary>
        /// <param name="capacity">Capacity of the internal Hashtable</param>
        protected OutlookItem(int capacity = 0)
        {
            // The capacity only pre-sizes the dictionary. The loaders pass the row's column count
            // to avoid rehashing while fields are added.
            this.fields = new Dictionary<string, ItemField>(capacity);
        }

        /// <summary>
        ///   Instanteates new item with the empty list of columns and generated Global Unique ID.
        /// </summary>
        /// <param name="folderName">Folder Name</param>
        public OutlookItem(string folderName)
            : this(CreateNewGuid(), folderName)
        {
        }

        /// <summary>
        ///   Instanteates new item with the empty list of columns.
        /// </summary>
        /// <param name="itemGuid">A specific Item ID (GUID)</param>
        /// <param name="folderName">Folder Name</param>
        /// <param name="capacity">Capacity of the internal Hashtable</param>
        public OutlookItem(Guid itemGuid, string folderName, int capacity = 0)
            : this(capacity)
        {
            // A folder name is required because copy, merge and relation conversion all compare
            // folder names.
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            // The item GUID is held outside the fields dictionary. The indexer maps "ItemID" and
            // "ItemGUID" to it and refuses to set them.
            ItemGuid = itemGuid;
            FolderName = folderName;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///   is fake item
        /// </summary>
        public bool IsFakeItem { get; private set; }

        /// <summary>
        /// Alias kept for older callers. It reads and writes FolderName directly.
        /// </summary>
        [Obsolete("Use FolderName instead")]
        public string ParentID
        {
            get
            {
                return this.FolderName;
            }
            set
            {
                this.FolderName = value;
            }
        }

        /// <summary>
        ///   It is necessary for the SOAP to function properly
        /// </summary>
        [XmlIgnore]
        public string FileAs
        {
            get
            {
                return this.GetString("FileAs");
            }

            set
            {
                this.SetString("FileAs", value);
            }
        }

        /// <summary>
        /// Item Version
        /// </summary>
        [XmlIgnore]
        public int ItemVersion
        {
            get
            {
                // Convert.ToInt32(null) yields 0, so a missing or null ItemVersion field throws
                // here instead of returning 0.
                var result = Convert.ToInt32(this["ItemVersion"]);
                if (result <= 0)
                {
                    throw new InvalidOperationException("ItemVersion has to be bigger than zero");
                }

                return result;
            }
            set
            {
                // Versions start at 1. LoadItemsFromDataSet fills in 1 when a row has no version,
                // so this getter does not throw on loaded items.
                if (value <= 0)
                {
                    throw new InvalidOperationException("ItemVersion has to be bigger than zero");
                }

                this.SetInteger("ItemVersion", value);
            }
        }

        /// <summary>
        /// Item created
        /// </summary>
        public DateTimeOffset ItemCreated
        {
            get
            {
                return this.GetDateTimeOffset("ItemCreated").Value;
            }

            set
            {
                this.SetDateTimeOffset("ItemCreated", value);
            }
        }

        /// <summary>
        /// Item Changed
        /// </summary>
        public DateTimeOffset ItemChanged
        {
            get
            {
                return this.GetDateTimeOffset("ItemChanged").Value;
            }

            set
            {
                this.SetDateTimeOffset("ItemChanged", value);
            }
        }

        /// <summary>
        /// User, who created the Item
        /// </summary>
        public Guid CreatedByGuid
        {
            get
            {
                return this.GetGuid("CreatedByGUID").Value;
            }

            set
            {
                this.SetGuid("CreatedByGUID", value);
            }
        }

        /// <summary>
        /// User, who modified the Item
        /// </summary>
        public Guid ModifiedByGuid
        {
            get
            {
                return this.GetGuid("ModifiedByGUID").Value;
            }

            set
            {
                this.SetGuid("ModifiedByGUID", value);
            }
        }

        /// <summary>
        /// User, who owns the Item
        /// </summary>
        public Guid OwnerGuid
        {
            get
            {
                return this.GetGuid("OwnerGUID").Value;
            }

            set
            {
                this.SetGuid("OwnerGUID", value);
            }
        }

        /// <summary>
        /// Item State
        /// </summary>
        [XmlIgnore]
        public ItemState ItemState
        {
            get
            {
                // A missing field converts to 0 and throws, so only items with a stored positive
                // state can be read.
                var result = Convert.ToInt32(this["ItemState"]);
                if (result <= 0)
                {
                    throw new InvalidOperationException("ItemState has to be bigger than zero");
                }

                return (ItemState)result;
            }
        }

        /// <summary>
        ///   The enumerator for Column Names.
        /// </summary>
        public IEnumerable<string> ColumnNames
        {
            get
            {
                return this.fields.Keys;
            }
        }

        /// <summary>
        ///   Indexer in C# which provides access to items via their specific ID.
        /// </summary>
        /// <param name="fieldName">Specific ID of an item.</param>
        public object this[string fieldName]
        {
            get
            {
                return this.GetFieldValue(fieldName);
            }

            set
            {
                // The GUID can only be set in the constructor or through ChangeItemGuid. Allowing
                // it here would let the value drift from the field map.
                if (IsItemGuidColumn(fieldName))
                {
                    throw new InvalidOperationException("Set ItemID in Constructor only!");
                }

                // The type is null, so a value for a field not yet defined fixes the field's type
                // from the value's runtime type. Assigning null to an undefined field throws.
                this.SetFieldValue(fieldName, null, value);
            }
        }

        /// <summary>
        ///   Gets if the item has been changed (including requested caching)
        /// </summary>
        public bool IsChanged
        {
            get
            {
                // Reading IsChanged without ListenChanges throws. Callers must opt in, so "false"
                // is never mistaken for "not tracked".
                if (!this.isListenChanges)
                {
                    throw new InvalidOperationException("Item does not listen to changes");
                }

                return this.isChanged;
            }

            private set
            {
                // When not listening, set requests are silently dropped. This keeps construction
                // and loading from marking the item changed.
                if (!this.isListenChanges)
                {
                    return;
                }

                this.isChanged = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Createss fake item (preferredFolderName vs ownerGuid shortcut)
        /// </summary>
        /// <param name="preferredFolderName">
        /// The preferred folder name.
        /// </param>
        /// <param name="ownerGuid">
        /// The owner guid.
        /// </param>
        /// <returns>
        /// The <see cref="OutlookItem"/>.
        /// </returns>
        public static OutlookItem CreateFakeItem(string preferredFolderName = null, Guid? ownerGuid = null)
        {
            // When no folder is given, the fake item defaults to "Contacts".
            return CreateFakeItem(CreateNewGuid(), preferredFolderName ?? "Contacts", ownerGuid);
        }

        /// <summary>
        ///   Creates new fake Item.
        /// </summary>
        /// <param name="itemGuid">
        /// The item Guid.
        /// </param>
        /// <param name="folderName">
        /// Outlook folder name.</param>
        /// <param name="ownerGuid">
        /// The owner guid.</param>
        /// <returns>
        /// The <see cref="OutlookItem"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// folderName is null or empty
        /// </exception>
        /// <remarks>
        /// The fake item can provide simmilar functionality as the real one, but cannot be saved into jalsaRen.
        /// </remarks>
        public static OutlookItem CreateFakeItem(Guid itemGuid, string folderName, Guid? ownerGuid = null)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            // IsFakeItem can only be set here. ConvertToLegacyRelation checks it so the converted
            // item stays fake too.
            var item = new OutlookItem(itemGuid, folderName) { IsFakeItem = true };
            // OwnerGuid is set only when supplied. Otherwise the fake item has no OwnerGUID field,
            // and the OwnerGuid getters throw.
            if(ownerGuid != null)
                item.OwnerGuid = ownerGuid.GetValueOrDefault();
            return item;
        }

        /// <summary>
        ///   Starts tracking Item changes
        /// </summary>
        public void ListenChanges()
        {
            if (this.isListenChanges)
            {
                throw new InvalidOperationException("Item already listens to changes");
            }

            // If isChanged is already true this throws, so tracking always starts from an
            // unchanged state.
            if (this.isChanged)
            {
                throw new InvalidOperationException("Item is already changed");
            }

            this.isListenChanges = true;
        }

        /// <summary>
        ///   Retrieves requested column information.
        /// </summary>
        /// <param name="fieldName">
        ///   The name of information being requested.
        /// </param>
        /// <returns>
        ///   It returns value of the desired column.
        /// </returns>
        protected virtual object GetFieldValue(string fieldName)
        {
            // "ItemID" and "ItemGUID" are answered from ItemGuid even though they are never stored
            // in the fields map.
            if (this.IsItemGuidColumn(fieldName))
            {
                return this.ItemGuid;
            }

            ItemField result;
            if (!this.fields.TryGetValue(fieldName, out result))
            {
                // isn't field unset or not existed - return null
                return null;
            }

            // An undefined field and a field holding null both read as null. Use ContainsField to
            // tell them apart.
            return result == null ? null : result.Value;
        }

        /// <summary>
        ///   Sets the needed column information.
        /// </summary>
        /// <param name="fieldName">
        ///   Name of the column, that information has to be stored.
        /// </param>
        /// <param name="fieldValue">
        ///   The field value.
        /// </param>
        public void SetFieldValue(string fieldName, ItemField fieldValue)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            if (fieldValue == null)
            {
                throw new ArgumentNullException("fieldValue");
            }

            // Forwards the field's type as well as its value, so a null value can still define a
            // new field.
            this.SetFieldValue(fieldName, fieldValue.Type, fieldValue.Value);
        }

        /// <summary>
        ///   Sets the needed column information.
        /// </summary>
        /// <param name="fieldName">
        ///   Name of the column, that information has to be stored.
        /// </param>
        /// <param name="itemType">
        ///   Data type of the information being stored. This parameter can be null if itemValue is supplied.
        /// </param>
        /// <param name="itemValue">
        ///   The actual information being stored.
        /// </param>
        public virtual void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            // Null is the only empty marker stored in fields. Rejecting DBNull keeps
            // IsNullOrEmptyOrDefault checks and equality comparisons consistent.
            if (ReferenceEquals(itemValue, DBNull.Value))
            {
                throw new ArgumentException("DBNull.Value is not supported, use null instead", "itemValue");
            }

            ItemField temp;
            // An existing field keeps its original type. New values are converted to that type,
            // not the other way round. For example, an int stored into a byte field is converted
            // to byte.
            if (this.fields.TryGetValue(fieldName, out temp))
            {
                // Changing fields
                if (itemValue != null && itemValue.GetType() != temp.Type)
                {
                    try
                    {
                        // A null value skips conversion and simply clears the field.
                        itemValue = itemValue.ChangeType(temp.Type);
                    }
                    catch (Exception ex)
                    {
                        throw new InvalidOperationException(
                            string.Format(
                                "Unable to change type of the field '{0}' to '{1}' (new value = '{2}', previous value = '{3}')",
                                fieldName,
                                itemValue.GetType(),
                                itemValue,
                                this[fieldName] ?? "NULL"),
                            ex);
                    }
                }

                // Equals is used so that re-setting the same value does not mark the item changed
                // or raise OwnerChanged.
                if (!Equals(temp.Value, itemValue))
                {
                    temp.Value = itemValue;
                    this.IsChanged = true;
                    // OwnerChanged fires only when an existing OwnerGUID field changes value.
                    // Defining the field for the first time does not raise it.
                    if (fieldName == "OwnerGUID")
                        this.OwnerChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            else
            {
                // Defining fields
                if (itemType == null && itemValue == null)
                {
                    // With neither a type nor a value there is nothing to give the new field a
                    // type.
                    throw new ArgumentNullException(
                        "itemType",
                        "Parameter cannot be null when the field '" + fieldName + "' is not part of the OutlookItem and value is null");
                }

                // A newly defined field always marks the item changed, even when its value is
                // null.
                this.fields.Add(fieldName, new ItemField(itemType ?? itemValue.GetType(), itemValue));
                this.IsChanged = true;
            }
        }

        /// <summary>
        /// Sets the needed fields to empty state.
        /// </summary>
        /// <param name="fieldName">
        ///   Name of the column, that information has to be stored.
        /// </param>
        /// <param name="itemType">
        ///   Data type of the information being stored.
        /// </param>
        public void AddEmptyField(string fieldName, Type itemType)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            // With no value, this defines a typed field holding null. If the field already exists,
            // its value is set to null.
            this.SetFieldValue(fieldName, itemType);
        }

        public bool TryGetField(string fieldName, out ItemField itemField)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            itemField = this.GetField(fieldName);

            return itemField != null;
        }

        /// <summary>
        /// Gets named field
        /// </summary>
        /// <param name="fieldName">
        ///   Name of the column
        /// </param>
        /// <returns>
        ///     Existing field or null
        /// </returns>
        public ItemField GetField(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            // Returns null for unknown names. Unlike GetFieldValue, it does not map "ItemID" or
            // "ItemGUID" to ItemGuid.
            return this.fields.ContainsKey(fieldName) ? this.fields[fieldName] : null;
        }

        /// <summary>
        ///   Gets if the field is read only.
        /// </summary>
        /// <param name="fieldName">
        ///   Name of the column
        /// </param>
        /// <returns>
        ///   true if the field is read only, false otherwise (also when the field is not defined).
        /// </returns>
        public virtual bool IsFieldReadOnly(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            // The identifier columns are never reported as read-only, although the indexer refuses
            // to set them.
            if (this.IsItemGuidColumn(fieldName))
            {
                return false;
            }

            ItemField result;
            if (!this.fields.TryGetValue(fieldName, out result))
            {
                return false;
            }

            return result.IsReadOnly;
        }

        /// <summary>
        ///   Removes the field with the given name.
        /// </summary>
        /// <param name="fieldName">
        ///   Name of the column
        /// </param>
        public void RemoveField(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            // Removing an undefined field does nothing, and it does not mark the item changed.
            this.fields.Remove(fieldName);
        }

        /// <summary>
        ///   Set the field to read only
        /// </summary>
        /// <param name="fieldName">
        ///   Name of the column
        /// </param>
        /// <exception cref="ArgumentException">OutlookItem doesn't contain the definition of the field</exception>
        public void SetFieldReadOnly(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            ItemField fieldInfo;
            if (!this.fields.TryGetValue(fieldName, out fieldInfo))
            {
                throw new ArgumentException("Field '" + fieldName + "' not defined", "fieldName");
            }

            fieldInfo.IsReadOnly = true;
        }

        /// <summary>
        ///   Gets if a field with the given name exists.
        /// </summary>
        /// <param name="fieldName">
        ///   Name of the column
        /// </param>
        /// <returns>
        ///   true if field is defined, false otherwise.
        /// </returns>
        public bool ContainsField(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            // The identifier columns always count as present even though ColumnNames does not list
            // them.
            if (this.IsItemGuidColumn(fieldName))
            {
                return true;
            }

            return this.ColumnNames.Contains(fieldName);
        }

        /// <summary>
        ///   Copies the item into the newly created instance of OutlookItem
        /// </summary>
        /// <returns>
        ///   The <see cref="OutlookItem" />.
        /// </returns>
        public virtual OutlookItem Copy()
        {
            // Subclasses override CreateItemForCopy so that Copy returns their own type.
            var resultItem = this.CreateItemForCopy();
            this.CopyTo(resultItem);
            return resultItem;
        }

        public OutlookItem CreateFakeItemWithSameGuid()
        {
            // Gives a fake item with the same GUID and folder but no fields and no OwnerGUID.
            return CreateFakeItem(this.ItemGuid, this.FolderName);
        }

        /// <summary>
        ///   Creates the instance the item is copied into.
        /// </summary>
        /// <returns>
        ///   The <see cref="OutlookItem" />.
        /// </returns>
        protected virtual OutlookItem CreateItemForCopy()
        {
            return new OutlookItem(this.ItemGuid, this.FolderName);
        }

        /// <summary>
        ///   Copies the item to the provided target.
        /// </summary>
        /// <param name="targetItem">
        ///   The target item. The FolderName must be the same as of this instance
        /// </param>
        /// <exception cref="ArgumentNullException">targetItem is null</exception>
        /// <exception cref="InvalidOperationException">Target item has different FolderName.</exception>
        public virtual void CopyTo(OutlookItem targetItem)
        {
            if (targetItem == null)
            {
                throw new ArgumentNullException("targetItem");
            }

            // Copying between structurally identical folders is allowed, such as Relations and
            // UnifiedRelations.
            if (!AreFoldersStructuralyIdentical(this.FolderName, targetItem.FolderName))
            {
                throw new InvalidOperationException(
                    "The target item has different FolderName. It's only possible to copy into an item with the same FolderName as the source has.");
            }

            // The target's fields are replaced by new ItemField instances. Read-only flags on the
            // target are therefore lost, and values are not shared with the source.
            targetItem.fields.Clear();
            foreach (var name in this.ColumnNames)
            {
                var tempValue = this.fields[name];
                // Going through SetFieldValue marks the target changed when it is listening.
                targetItem.SetFieldValue(name, tempValue.Type, tempValue.Value);
            }
        }

        /// <summary>
        ///   Merges data from the source item into this item. Doesn't overwrite existing fields.
        /// </summary>
        /// <param name="sourceItem">
        /// Item with data source
        /// </param>
        /// <param name="considerEmptyAndDefaultAsSet">Consider values that are empty or default as set.</param>
        /// <exception cref="ArgumentNullException">sourceItem is null</exception>
        /// <exception cref="ArgumentException">sourceItem has different FolderName.</exception>
        public void MergeWith(OutlookItem sourceItem, bool considerEmptyAndDefaultAsSet = false)
        {
            if (sourceItem == null)
            {
                throw new ArgumentNullException("sourceItem");
            }

            // Unlike CopyTo, this needs exact folder-name equality. Relations and UnifiedRelations
            // cannot be merged.
            if (sourceItem.FolderName != this.FolderName)
            {
                throw new ArgumentException("The source item has different FolderName.", "sourceItem");
            }

            // Only fields not already set here are taken. With considerEmptyAndDefaultAsSet false,
            // an empty string or a default value counts as unset and is overwritten.
            foreach (var name in sourceItem.ColumnNames.Where(name => !this.IsValueSet(name, considerEmptyAndDefaultAsSet)))
            {
                var sourceField = sourceItem.fields[name];
                this.SetFieldValue(name, sourceField.Type, sourceField.Value);
            }
        }

        /// <summary>
        ///   Gets if the value is set (the column exists and is not either null or DBNull.Value)
        /// </summary>
        /// <param name="fieldName">
        ///   Name of the column whose data needs to be set.
        /// </param>
        /// <param name="considerEmptyAndDefaultAsSet">Consider values that are empty or default as set.</param>
        /// <returns>
        ///   <c>true</c> if contains the field, below field is empty
        /// </returns>
        /// <exception cref="ArgumentNullException">fieldName is null</exception>
        public virtual bool IsValueSet(string fieldName, bool considerEmptyAndDefaultAsSet = false)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            // If the column name does not exists return false.
            var foundField = this.GetField(fieldName);
            // DBNull is checked for values that bypassed SetFieldValue, which rejects it.
            if (foundField == null || foundField.Value == null || foundField.Value == DBNull.Value)
            {
                return false;
            }

            // if forcing to consider empty or default values as assigned, just return true
            if (considerEmptyAndDefaultAsSet)
            {
                return true;
            }

            // True if the good is not default value or empty string for strings
            return !foundField.Value.IsNullOrEmptyOrDefault();
        }

        /// <summary>
        ///   This function changes Item GUID in the current instance of OutlookItem.
        /// </summary>
        /// <param name="itemGuid">
        /// New Unique ID for the current instance of OutlookItem.
        /// </param>
        public void ChangeItemGuid(Guid itemGuid)
        {
            // The only way to change the GUID after construction. The change is not recorded in
            // IsChanged.
            this.ItemGuid = itemGuid;
        }

        public void LoadCopyItemInfo(IEnumerable<CopyItemInfo> copyItemInfo)
        {
            // Each entry goes through SetFieldValue, so an existing field converts the value to
            // its own type.
            foreach (var info in copyItemInfo)
            {
                this.SetFieldValue(info.ItemName, info.ItemType, info.ItemValue);
            }
        }

        /// <summary>
        /// Converts current instance of unified relation into old relation
        /// </summary>
        /// <returns>Instance of the old relation item with the data of the current instance</returns>
        /// <exception cref="InvalidOperationException">Unable to convert if the current instance is not a unified relation</exception>
        public OutlookItem ConvertToLegacyRelation()
        {
            if (this.FolderName != "UnifiedRelations")
            {
                throw new InvalidOperationException("This method can be called only on UnifiedRelations");
            }

            OutlookItem result;

            // keep the fakeness of the item
            if (this.IsFakeItem)
            {
                // The target folder is "Relations". CopyTo accepts it because
                // AreFoldersStructuralyIdentical treats it as matching "UnifiedRelations".
                result = OutlookItem.CreateFakeItem(this.ItemGuid, "Relations");
            }
            else
            {
                result = new OutlookItem(this.ItemGuid, "Relations");
            }


            this.CopyTo(result);
            return result;
        }

        public void SwapRelation()
        {
            if (this.FolderName != "Relations" && this.FolderName != "UnifiedRelations")
            {
                throw new InvalidOperationException("This method can be called only on Relations");
            }

            // The relation fields must exist with values, because .Value on an empty result throws
            // before anything is swapped.
            var relOGuid1 = this.GetGuid("ItemGUID1").Value;
            var relOGuid2 = this.GetGuid("ItemGUID2").Value;

            int relType1 = this.GetByte("ObjectTypeID1").Value;
            int relType2 = this.GetByte("ObjectTypeID2").Value;


            // All four reads happen before any write, so the swap cannot see a half-updated item.
            this["ItemGUID1"] = relOGuid2;
            this["ItemGUID2"] = relOGuid1;
            this["ObjectTypeID1"] = relType2;
            this["ObjectTypeID2"] = relType1;

            // ParentToChild (1) and ChildToParent (2) change places; Bidirectional (0) stays.
            this["Direction"] = (3 - this.GetByte("Direction").Value) % 3;
        }

        /// <summary>
        ///   Loads data from datarow
        /// </summary>
        /// <param name="dataRow">
        /// Data row to be loaded
        /// </param>
        /// <param name="itemGuidFieldName">Name of the Item GUID field in the <see cref="dataRow"/>.</param>
        /// <returns>
        ///   Instance of <see cref="OutlookItem" /> initialized with data from the datarow.
        /// </returns>
        public static OutlookItem LoadItemFromDataRow(DataRow dataRow, string itemGuidFieldName = "ItemID")
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException("dataRow");;
            }

            // The folder name defaults to the DataTable's name, so the table must be named after
            // the folder.
            return LoadItemFromDataRow(dataRow, itemGuidFieldName, dataRow.Table.TableName);
        }

        /// <summary>
        ///   Loads data from datarow
        /// </summary>
        /// <param name="dataRow">
        /// Data row to be loaded
        /// </param>
        /// <param name="itemGuidFieldName">
        /// Name of the Item GUID field in the <see cref="dataRow"/>.
        /// </param>
        /// <param name="tableName">
        /// Folder Name
        /// </param>
        /// <returns>
        ///   Instance of <see cref="OutlookItem" /> initialized with data from the datarow.
        /// </returns>
        public static OutlookItem LoadItemFromDataRow(DataRow dataRow, string itemGuidFieldName, string tableName)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException("dataRow");;
            }

            if (string.IsNullOrEmpty(itemGuidFieldName))
            {
                throw new ArgumentNullException("itemGuidFieldName");
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName");
            }

            // Every column of the row's table is loaded.
            var columns = dataRow.Table.Columns.AsEnumerable().Select(col => col.ColumnName);
            return OutlookItem.LoadItemFromDataRow(dataRow, itemGuidFieldName, tableName, columns);
        }

        /// <summary>
        /// Only columns the store defines for the folder are loaded. Columns of the row outside
        /// that set are skipped.
        /// </summary>
        public static OutlookItem LoadItemFromDataRow(DataRow dataRow, string itemGuidFieldName, string tableName, IItemStore itemStore)
        {
            var columns = itemStore.GetFields(tableName);
            var columnNames = new List<string>(columns.Length);
            Array.ForEach(columns, definition => columnNames.Add(definition.ColumnName));
            return LoadItemFromDataRow(dataRow, itemGuidFieldName, tableName, columnNames);
        }

        public static OutlookItem LoadItemFromDataRow(DataRow dataRow, string itemGuidFieldName, string tableName, IEnumerable<string> columns)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException("dataRow");;
            }

            if (itemGuidFieldName == null)
            {
                throw new ArgumentNullException("itemGuidFieldName");
            }

            // The ID column must exist with a value, because it becomes the item GUID and is cast
            // directly to Guid.
            if (!dataRow.Table.Columns.Contains(itemGuidFieldName))
            {
                throw new ArgumentException("ID column '" + itemGuidFieldName + "' is not present.");
            }

            if (dataRow.IsNull(itemGuidFieldName))
            {
                throw new ArgumentException("ID column '" + itemGuidFieldName + "' cannot be null.");
            }

            // Built with the non-tracking constructor, so loading never marks the item changed
            // unless the caller later calls ListenChanges.
            var resultingItem = new OutlookItem((Guid)dataRow[itemGuidFieldName], tableName, dataRow.Table.Columns.Count);
            foreach (var colName in columns)
            {
                // The ID column is skipped because it is stored as ItemGuid. Requested columns
                // missing from the row are ignored.
                if (!colName.Equals(itemGuidFieldName) && dataRow.Table.Columns.Contains(colName))
                {
                    // we don't need to process the Item ID column
                    var column = dataRow.Table.Columns[colName];
                    if (dataRow[colName] == null || dataRow[colName] == DBNull.Value)
                    {
                        // A null cell still defines the field with the column's type, so later
                        // writes convert to that type.
                        resultingItem.AddEmptyField(colName, column.DataType);
                    }
                    else
                    {
                        // The first write defines the field with the cell's runtime type.
                        resultingItem[colName] = dataRow[colName];
                    }
                }
            }

            return resultingItem;
        }

        /// <summary>
        /// Creates a collection of <see cref="OutlookItem"/> based on rows from <paramref name="dataSet"/>
        /// </summary>
        /// <param name="dataSet">Source dataset</param>
        /// <param name="itemGuidFieldName">Name of the Item GUID field in the dataset.</param>
        /// <param name="folderName">Name of the folder</param>
        /// <param name="excludeServerColumns">If set to true, columns whose name starts with the Server_ string are ignored.</param>
        /// <returns>
        /// Collection of the OutlookItems
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// dataSet is null
        /// </exception>
        /// <exception cref="ArgumentException">dataSet contains no tables.</exception>
        public static OutlookItem[] LoadItemsFromDataSet(
            DataSet dataSet, string itemGuidFieldName, string folderName, bool excludeServerColumns)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet");;
            }

            if (!dataSet.DataSetHasTables())
            {
                throw new ArgumentException("The dataset contains no tables.", "dataSet");
            }

            // Only the first table is read. Any other tables in the dataset are ignored.
            var returnItems = new OutlookItem[dataSet.Tables[0].Rows.Count];

            var columnNames = dataSet.Tables[0].Columns.AsEnumerable().Select(col => col.ColumnName);
            if (excludeServerColumns)
            {
                columnNames = columnNames.Where(columnName => !columnName.StartsWith("Server_"));
            }

            // The column list is built once, so the LINQ filter is not re-evaluated for every row.
            columnNames = columnNames.ToArray();

            for (int cn = 0; cn < returnItems.Length; cn++)
            {
                var dataRow = dataSet.Tables[0].Rows[cn];
                returnItems[cn] = LoadItemFromDataRow(dataRow, itemGuidFieldName, folderName, columnNames);

                // Rows without a version get 1, because the ItemVersion getter throws for a
                // missing or zero version.
                if (returnItems[cn]["ItemVersion"] == null)
                {
                    returnItems[cn]["ItemVersion"] = 1;
                }
            }

            return returnItems;
        }

        /// <summary>
        ///   Creates new Global Unique ID.
        /// </summary>
        public static Guid CreateNewGuid()
        {
            Guid result;
            // A sequential UUID is used where available. On a nonzero status, or where the
            // platform has no rpcrt4 (Mono), it falls back to a random GUID, so a value is always returned.
            try
            {
                if (UuidCreateSequential(out result) != 0)
                {
                    return Guid.NewGuid();
                }
            }
            catch (DllNotFoundException)
            {
                return Guid.NewGuid();
            }

            return result;
        }

        public static implicit operator ItemVersion(OutlookItem item)
        {
            // Throws if ItemVersion or ItemState is missing or not positive, or if the item is
            // null.
            return new ItemVersion(
                item.ItemGuid, item.FolderName, item.ItemVersion, (ItemState)Convert.ToInt32(item["ItemState"]));
        }

        #endregion

        #region Methods

        private bool IsItemGuidColumn(string fieldName)
        {
            // The comparison is case-sensitive, so "itemid" is treated as an ordinary field.
            return fieldName.Equals("ItemID") || fieldName.Equals("ItemGUID");
        }

        /// <summary>
        /// Gets whether folders have the same structure (contain the same columns). Some folders share the same structure despite of their different names.
        /// </summary>
        /// <param name="folderName1">First folder name</param>
        /// <param name="folderName2">Second folder name</param>
        /// <returns>True if folders have the same structure</returns>
        public static bool AreFoldersStructuralyIdentical(string folderName1, string folderName2)
        {
            // The check is symmetric. Only the two listed pairs count as matching across different
            // names.
            if (folderName1 == folderName2)
            {
                return true;
            }

            // Relations is a subset of UnifiedRelations (even though they have the same structure). Allow comparison of both
            if (folderName1 == "UnifiedRelations" && folderName2 == "Relations" ||
                folderName2 == "UnifiedRelations" && folderName1 == "Relations")
            {
                return true;
            }

            // GoodsInCart is a subset of Goods. Allow comparison of both
            if (folderName1 == "Goods" && folderName2 == "GoodsInCart" ||
                folderName2 == "Goods" && folderName1 == "GoodsInCart")
            {
                return true;
            }

            return false;
        }

        /// <summary>Creates a new sequential UUID.</summary>
        /// <returns>The new sequential UUID.</returns>
        /// <param name="guid">A UUID.</param>
        [DllImport("rpcrt4.dll", SetLastError = true)]
        private static extern int UuidCreateSequential(out Guid guid);

        #endregion

        // Raised when the owner of the item changes
        public event EventHandler OwnerChanged;
        Guid IPermissionItem.OwnerGuid
        {
            get
            {
                // Unboxing to Guid? accepts both a boxed Guid and null. Any other stored type
                // throws InvalidCastException.
                var result = (Guid?)this["OwnerGUID"];
                if (result == null)
                {
                    throw new InvalidOperationException("OwnerGUID cannot be null");
                }

                return result.GetValueOrDefault();
            }
        }

        bool IPermissionItem.IsRelation
        {
            get
            {
                // Only "UnifiedRelations" counts as a relation here, not "Relations".
                return FolderName == "UnifiedRelations";
            }
        }

        RelationInfo IPermissionItem.GetRelationInfo()
        {
            // The casts throw if any of these four fields is missing or null.
            return new RelationInfo((Guid)this["ItemGUID1"], (Guid)this["ItemGUID2"], Convert.ToByte(this["ObjectTypeID1"]), Convert.ToByte(this["ObjectTypeID2"]));
        }
    }
}
