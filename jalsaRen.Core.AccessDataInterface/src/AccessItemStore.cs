/*
 * Keeps items in an Access database through OLE DB, with one table per folder and each row keyed
 * by an ItemID GUID. The constructor opens a single connection that every command reuses, so calls
 * belong between construction and Close or Dispose. SaveItem adds any field the folder's table
 * lacks with ALTER TABLE, then counts rows with the item's ID to choose between UPDATE and INSERT.
 * The search methods build a SELECT over a bracket-quoted table name, fill a DataSet and turn its
 * rows back into OutlookItem objects or version records. ImportData joins these paths by creating
 * a table for each DataTable and passing every row through SaveItem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Xml.SynchronizationSettings;
using IDbConnection = System.Data.IDbConnection;
using IDbTransaction = System.Data.IDbTransaction;

namespace jalsaRen.Core.AccessDataInterface
{
    /// <summary>
    /// This is a class which provides information about data stored in an Access database.
    /// </summary>
    public class AccessItemStore : MarshalByRefObject, IUserLicenseLocalItemStore
    {
        #region Fields

        /// <summary>
        /// The one connection shared by every command in the class. The constructor opens it, and
        /// Close sets it to null, after which nothing here can run another command.
        /// </summary>
        private OleDbConnection oleConnection;
        /// <summary>
        /// Format template for a folder table with the default columns. {0} receives a name already
        /// quoted by QuoteIdentifier, and ItemID is the primary key, which is what lets SaveItem
        /// expect a count of 0 or 1.
        /// </summary>
        private const string tableDefinition = "CREATE TABLE {0} (ItemID GUID PRIMARY KEY, ItemVersion INTEGER, ItemState INTEGER, OwnerGUID GUID, CreatedByGUID GUID, ModifiedByGUID GUID, ItemCreated DATETIME, ItemChanged DATETIME);";

        /// <summary>
        /// Cache behind UserGuid. It stays null until the first read, then keeps the looked-up
        /// value for the life of the instance.
        /// </summary>
        private Guid? userGuid = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Basic constructor which opens the database used for saving of Outlook Items.
        /// </summary>
        /// <param name="databasePath">The path of the database file where Outlook Items will be stored.</param>
        public AccessItemStore(string databasePath)
        {
            // Assigned first because ConnectionString reads DatabasePath when the connection is
            // built below.
            DatabasePath = databasePath;

            // CreateDatabase is called only when no file exists at the path, and it runs before
            // any connection is attempted.
            if (!File.Exists(databasePath))
            {
                CreateDatabase();
            }

            // Opening here means a failure to open surfaces from the constructor, and every later
            // method can assume a connection that was opened once.
            oleConnection = new OleDbConnection(ConnectionString);
            oleConnection.Open();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Access database file path.
        /// </summary>
        public string DatabasePath { get; }

        public System.Threading.ManualResetEvent AbortEvent
        {
          get;
          set;
        }
        #endregion

        #region IItemStore Members

        public void EnableConstraints(bool enable)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads always return false and the setter discards its value, so callers cannot switch
        /// this behaviour on for this store.
        /// </summary>
        public bool ThrowExceptionForNonexistingColumn
        {
            get { return false; }
            set { }
        }

        #endregion

        private void CreateDatabase()
        {
        }

        #region Properties

        /// <summary>
        /// Gets the connection string for this Access database.
        /// </summary>
        public string ConnectionString
        {
            // Rebuilt from DatabasePath on every read rather than stored, so it always reflects
            // the path given to the constructor.
            get { return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + DatabasePath + ";Jet OLEDB:Engine Type=5;Jet OLEDB:Database Password=DATABASE_PASSWORD"; }
        }

        #endregion

        #region IItemStore Members

        /// <summary>
        /// Creates a new table with a specified name in the database.
        /// This table contains all the items which have the same parent folder.
        /// </summary>
        /// <param name="tableName"></param>
        public void CreateTable(string tableName)
        {
            // Requests the default column set from tableDefinition. If a table with this name
            // already exists, the private overload does nothing and the existing columns stay as
            // they are.
            CreateTable(tableName, true, columns: null);
        }

        /// <summary>
        /// Deletes an item from the database.
        /// </summary>
        /// <param name="itemGuid">
        /// The guid of the item which should be deleted.
        /// </param>
        /// <param name="folderName">
        /// The name of the table which holds the item
        /// </param>
        public void DeleteItemWithRelations(Guid itemGuid, string folderName)
        {
            // Only the item's own row is removed. The whole deletion is passed to DeleteItem, and
            // no other table is touched here.
            DeleteItem(itemGuid, folderName);
        }

        public void DeleteItem(Guid itemGuid, string folderName)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = oleConnection;
                // The GUID is written in Guid.ToString's default form, without braces, inside a
                // quoted literal. A GUID that matches no row deletes nothing and raises no error.
                cmd.CommandText = string.Format("DELETE FROM {0} WHERE ItemID = '{1}'", QuoteIdentifier(folderName), itemGuid);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Any failure, including a table name that QuoteIdentifier rejects, is rethrown as
                // a StoreException with the original exception kept as the inner one.
                throw new StoreException(string.Format("Cannot delete an item (ItemID={0}) from table {1}.", itemGuid,
                                                            folderName), ex);
            }
        }

        /// <summary>
        /// Saves an item to the database.
        /// </summary>
        /// <param name="item">
        /// A <see cref="OutlookItem"/>.
        /// </param>
        /// <returns>
        /// <value>true</value> if the operation was successful.
        /// </returns>
        public bool SaveItem(OutlookItem item)
        {
            // The null check and the folder check sit outside the try, so both of their exceptions
            // reach the caller without being wrapped.
            if (item == null)
            {
                throw new NullReferenceException("Cannot save nullable item.");
            }
            if (item.FolderName == null || item.FolderName.Length == 0)
            {
                throw new StoreException(string.Format("Item (ID={0}) has no parent specified.", item.ItemGuid));
            }

            try
            {
                // insert a new item to the database
                OleDbCommand cmd = new OleDbCommand();
                // One command object serves the ALTER, CREATE INDEX, COUNT and final UPDATE or
                // INSERT statements. Parameters are added only after the COUNT has run, so the
                // count executes with an empty parameter list.
                cmd.Connection = oleConnection;
                
                // get the column list
                string columnNames = null;
                // The restriction array is catalog, schema and table, so only this folder's
                // columns come back. The list is read once, before any columns are added in the
                // loop below.
                DataTable columnList = oleConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, item.FolderName });

                // add any new columns to database 
                foreach (string colName in item.ColumnNames)
                {
                    bool colExists = false;
                    // The ItemField describes the field, and its Type decides the column type. A
                    // column is added only when both this descriptor exists and the database lacks
                    // the column.
                    ItemField colValue = item.GetField(colName);

                    // check if the colName already exists in the database
                    foreach (DataRow dr in columnList.Rows)
                    {
                        // The comparison ignores case, so a field whose name differs from an
                        // existing column only by letter case is not added a second time.
                        if (string.Compare(dr["COLUMN_NAME"].ToString(), colName, true) == 0)
                        {
                            colExists = true;
                            break;
                        }
                    }

                    // if column not present in database, then add it
                    if (!colExists && colValue != null)
                    {
                        System.Type propType = colValue.Type;

                        string columnType;
                        // Maps the field's declared type name to an Access column type. For
                        // example, an Int16 field becomes INTEGER and a Decimal field becomes
                        // DOUBLE.
                        switch (propType.ToString())
                        {
                            case "System.Byte":
                                columnType = "BYTE";
                                break;
                            case "System.Int16":
                            case "System.Int32":
                            case "System.Int64":
                                columnType = "INTEGER";
                                break;
                            case "System.Double":
                            case "System.Decimal":
                                columnType = "DOUBLE";
                                break;
                            case "System.DateTime":
                                columnType = "DATETIME";
                                break;
                            case "System.Boolean":
                                columnType = "BIT";
                                break;
                            case "System.Guid":
                                columnType = "GUID";
                                break;
                            default:
                                // The fallback for unlisted types depends on the field name, and
                                // EndsWith here is case-sensitive. For example, "OwnerID" and
                                // "ParentGUID" become GUID columns, "RelationType" becomes TEXT
                                // (255), and "Body" or "Ownerid" become MEMO.
                                if (colName.EndsWith("ID") || colName.EndsWith("GUID") || colName.EndsWith("En"))
                                {
                                    columnType = "GUID";
                                }
                                else if (colName == "RelationType")
                                {
                                    columnType = "TEXT (255)"; // Access doesn't like MEMO type in GROUP BY
                                }
                                else
                                {
                                    columnType = "MEMO";
                                }
                                break;
                        }
                        // Both names pass through QuoteIdentifier, so a field name that contains a
                        // bracket throws here and the whole save fails.
                        cmd.CommandText = "ALTER TABLE " + QuoteIdentifier(item.FolderName) + " ADD " + QuoteIdentifier(colName) + " " + columnType + ";";
                        cmd.ExecuteNonQuery();

                        // create index if the colType is GUID
                        if (columnType.Equals("GUID"))
                        {
                            cmd.CommandText = "CREATE INDEX " + QuoteIdentifier(colName) + " ON " + QuoteIdentifier(item.FolderName) + " (" + QuoteIdentifier(colName) + ");";
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                    
                // check if the item is present in the database already
                cmd.CommandText = string.Format("SELECT COUNT(ItemID) FROM {0} WHERE ItemID = '{{{1}}}'", QuoteIdentifier(item.FolderName), item.ItemGuid);

                // Because ItemID is the primary key, the count chooses the path below: 1 updates
                // the row, 0 inserts a new one, and any other value throws.
                int itemCount = (int)cmd.ExecuteScalar();
                if (itemCount == 1)
                {
                    // update the item
                    foreach (string colName in item.ColumnNames)
                    {
                        // The indexer returns the field's value rather than its descriptor. Null
                        // values are left out, so an UPDATE leaves those columns unchanged and an
                        // INSERT leaves them at their defaults.
                        var colValue = item[colName];
                        if (colValue != null)
                        {
                            // columnNames starts as null, so the first assignment gets no leading
                            // comma. For example, the fields Subject and Size give "[Subject] = ?,
                            // [Size] = ?".
                            if (columnNames != null)
                            {
                                columnNames += ", ";
                            }
                            columnNames += QuoteIdentifier(colName) + " = ?";
                            // OLE DB binds ? markers by position, so parameters have to be added
                            // in the same order as the markers. The "@" names are labels only, and
                            // GetOleDbType reads the runtime type of the value.
                            cmd.Parameters.Add("@" + colName, GetOleDbType(colValue), 65535, colName).Value = colValue;
                        }
                    }

                    // If every field value is null, columnNames stays null and the SET clause is
                    // empty. The statement then fails, and the caller receives a StoreException.
                    cmd.CommandText = "UPDATE " + QuoteIdentifier(item.FolderName) + " SET " + columnNames + " WHERE ItemID = '{" +
                                      item.ItemGuid + "}'";
                    cmd.ExecuteNonQuery();
                }
                else if (itemCount == 0)
                {
                    // item not found => insert the new one.
                    string named = "";
                    // Each non-null value appends ", ?" to columnNames and its quoted name to
                    // named. For example, Subject and Size give "(ItemID, [Subject], [Size])
                    // VALUES ('guid', ?, ?)".
                    foreach (string colName in item.ColumnNames)
                    {
                        var colValue = item[colName];
                        if (colValue != null)
                        {
                            columnNames += ", ?";
                            named += ", " + QuoteIdentifier(colName);
                            cmd.Parameters.Add("@" + colName, GetOleDbType(colValue), 65535, colName).Value = colValue;
                        }
                    }

                    // The GUID literal here has no braces. When every value is null, the statement
                    // inserts only the ItemID, because the null columnNames joins as an empty
                    // string.
                    cmd.CommandText = "INSERT INTO " + QuoteIdentifier(item.FolderName) + "(ItemID" + named + ") " +
                                      "VALUES ('" + item.ItemGuid + "'" + columnNames + ");";
                    cmd.ExecuteNonQuery();
                }
                else
                {
                    // this should not happen
                    throw new StoreException(string.Format("Item with id '{0}' is present more than once", item.ItemGuid));
                }

                cmd = null;
                return true;
            }
            catch (Exception ex)
            {
                // Failures inside the try, including the StoreException thrown for duplicate rows,
                // are wrapped once more with the item ID and table name.
                throw new StoreException(string.Format("Cannot save an item with id '{0}' to table '{1}'", item.ItemGuid, item.FolderName), ex);
            }
        }

        public bool SaveItems(OutlookItem[] items)
        {
            throw new NotImplementedException();
        }

        public OutlookItem[] SearchItems(string filterCondition, string folderName)
        {
            // The cast makes this call bind to the parameter-list overload rather than the orderBy
            // string overload, since a bare null would match both.
            return SearchItems(filterCondition, folderName, (IEnumerable<DbQueryParameter>)null);
        }

        public OutlookItem[] SearchItems(string filterCondition, string folderName, string orderBy)
        {
            return SearchItems(filterCondition, folderName, null, orderBy);
        }

        public OutlookItem[] SearchItems(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters)
        {
            return SearchItems(filterCondition, folderName, queryParameters, null);
        }

        public OutlookItem[] SearchItems(string filterConditionQuery, string folderName, IEnumerable<DbQueryParameter> queryParameters, string orderBy)
        {
            try
            {
                // A null result means the inner Fill failed, and it is passed on as null. A query
                // that matches no rows instead produces an empty array.
                DataSet dSet = SearchItemsIntoDataSet(filterConditionQuery, folderName, queryParameters, orderBy);

                if (dSet == null)
                {
                    return null;
                }

                if (dSet.Tables.Count == 0)
                {
                    return null;
                }

                OutlookItem[] items = new OutlookItem[dSet.Tables[0].Rows.Count];

                for (int i = 0; i < dSet.Tables[0].Rows.Count; i++)
                {
                    DataRow row = dSet.Tables[0].Rows[i];

                    if (row["ItemID"] == null)
                    {
                        throw new StoreException("ItemID is not specified");
                    }

                    // The unboxing cast requires the ItemID column to hold a Guid. Any other
                    // column type throws here and ends up as a StoreException.
                    OutlookItem item = new OutlookItem((Guid)row["ItemID"], folderName, 0);

                    foreach (DataColumn col in dSet.Tables[0].Columns)
                    {
                        if (col.ColumnName != "ItemID")
                        {
                            // Database nulls are skipped, so the item simply lacks those fields
                            // instead of holding DBNull values.
                            if (!row.IsNull(col.ColumnName))
                            {
                                item[col.ColumnName] = row[col.ColumnName];
                            }
                        }
                    }

                    items[i] = item;
                }
                
                dSet = null;
                return items;
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot search for items in table " + folderName + ".\r\nQuery='" + filterConditionQuery + "'", ex);
            }
        }

        public DataSet SearchItemsIntoDataSet(string sqlQuery)
        {
            // This binds to the two-argument overload, which runs sqlQuery as a complete
            // statement. C# prefers the candidate that needs no default arguments when neither
            // conversion of null is better.
            return SearchItemsIntoDataSet(sqlQuery, null);
        }

        public DataSet SearchItemsIntoDataSet(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null,
                                              string orderBy = null, string[] fields = null)
        {
            if (orderBy != null)
            {
                throw new NotImplementedException();
            }

            // The folder name is bracket-quoted and used as the table name here. The filter text is
            // appended verbatim, so any parameters it uses must be supplied positionally in
            // queryParameters.
            string simpleCommand = "SELECT " + Utility.GetColumnsForSelect(fields) + " FROM " + QuoteIdentifier(folderName);

            // A null or empty filter gives an unfiltered SELECT over the whole table.
            if (filterCondition != null && filterCondition.Length > 0)
            {
                simpleCommand += " WHERE " + filterCondition;
            }

            return SearchItemsIntoDataSet(simpleCommand, queryParameters);
        }

        public DataSet SearchItemsIntoDataSet(string sqlQuery, IEnumerable<DbQueryParameter> queryParameters)
        {
            try
            {
                DataSet dSet = null;

                // prepare the select statement for the data
                using (OleDbCommand dataCmd = new OleDbCommand())
                {
                    dataCmd.Connection = oleConnection;
                    dataCmd.CommandText = sqlQuery;

                    if (!queryParameters.IsEmpty())
                    {
                        // Parameters are converted and added in enumeration order, which has to
                        // match the order of the ? markers in the query text.
                        dataCmd.Parameters.AddRange(queryParameters.Select(p => p.ConvertToOleDbParameter()).ToArray());
                    }

                    OleDbDataAdapter oleAdapter = new OleDbDataAdapter(dataCmd);
                    dSet = new DataSet();
                    try
                    {
                        // A failure inside Fill returns null instead of throwing. The outer catch
                        // only sees errors raised before Fill, such as failed parameter
                        // conversion.
                        oleAdapter.Fill(dSet);
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        return null;
                    }

                    oleAdapter = null;
                }

                return dSet;
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot execute the query='" + sqlQuery + "'.", ex);
            }
        }

        public OutlookItem LoadItem(Guid itemGuid, string tableName)
        {
            try
            {
                // The filter compares ItemID with the GUID written without braces. When rows
                // match, the first item is returned, and when none match the result is null.
                OutlookItem[] items = SearchItems(string.Format("ItemID = '{0}'", itemGuid), tableName);
                if (items.Length == 0)
                {
                    return null;
                }
                else
                {
                    return items[0];
                }
            }
            catch (Exception ex)
            {
                throw new StoreException(string.Format("Cannot load an item (ItemID={0}) from table {1}.", itemGuid, tableName), ex);
            }
        }

        /// <summary>
        /// The type is read from the value at save time, not from the field descriptor. For
        /// example, a Guid becomes OleDbType.Guid, and a string or any unlisted type becomes
        /// VarChar.
        /// </summary>
        private OleDbType GetOleDbType(object diValue)
        {
            System.Type propType = diValue.GetType();

            switch (propType.ToString())
            {
                case "System.Byte":
                    return OleDbType.TinyInt;
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                    return OleDbType.Integer;
                case "System.Double":
                case "System.Decimal":
                    return OleDbType.Double;
                case "System.DateTime":
                    return OleDbType.Date;
                case "System.Boolean":
                    return OleDbType.Boolean;
                case "System.Guid":
                    return OleDbType.Guid;
                default:
                    return OleDbType.VarChar;
            }
        }

        public string[] GetFolderList()
        {
            try
            {
                // list all the tables in the database
                DataTable schemaTable = oleConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                                                                             new object[] { null, null, null, "TABLE" });

                if (schemaTable.Rows.Count == 0)
                {
                    // An empty database gives null rather than an empty array, so callers have to
                    // check for null.
                    return null;
                }

                string[] list = new string[schemaTable.Rows.Count];

                int index = 0;
                foreach (DataRow dr in schemaTable.Rows)
                {
                    // Index 2 is the TABLE_NAME column of the OLE DB tables schema rowset.
                    list[index++] = dr[2] as string;
                }

                return list;

            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot get folder list.", ex);
            }
        }

        public int CountItems(string filterQuery, string tableName, IEnumerable<DbQueryParameter> usedParameters = null)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = oleConnection;
                cmd.CommandText = "SELECT COUNT(*) FROM " + QuoteIdentifier(tableName);

                // A null or empty filter counts every row in the table. Parameters bind to ?
                // markers in the filter by position.
                if (filterQuery != null && filterQuery.Length > 0)
                {
                    cmd.CommandText += " WHERE " + filterQuery;
                }

                if (usedParameters != null && !usedParameters.IsEmpty())
                {
                    cmd.Parameters.AddRange(usedParameters.Select(p => p.ConvertToOleDbParameter()).ToArray());
                }

                int count = -1;
                try
                {
                    // The unboxing cast expects the count as Int32. Any execution or cast error is
                    // caught by the inner handler and returns -1 instead of throwing.
                    count = (int) cmd.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return -1;
                }
                cmd = null;
                return count;
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot search for items in table " + tableName + ".\r\nQuery='" + filterQuery + "'", ex);
            }
        }

        public DatabaseColumn[] GetFields(string tableName)
        {
            try
            {
                DatabaseColumn[] dcs;
                DataTable fieldList = oleConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns,
                                                    new object[] {null, null, tableName});
                // A table with no schema rows, for example a name that does not exist, yields an
                // array with no elements rather than an error.
                if (fieldList != null)
                {
                    dcs = new DatabaseColumn[fieldList.Rows.Count];

                    for (int i = 0; i < fieldList.Rows.Count; i++)
                    {
                        DataRow foundRow = fieldList.Rows[i];

                        // in Access, every column is reported as NVARCHAR(256)
                        dcs[i] = new DatabaseColumn(foundRow["COLUMN_NAME"].ToString(),
                                                  "NVARCHAR", true, null, 256);
                    }
                }
                else
                {
                    dcs = new DatabaseColumn[0];
                }
                return dcs;
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot search for fields in table " + tableName + ".", ex);
            }
        }

        public void Dispose()
        {
            // Dispose has the same effect as Close, so calling either one more than once does
            // nothing further.
            Close();
        }

        public void Close()
        {
            // Only an open connection is closed, disposed and set to null. In any other state the
            // field keeps its current value.
            if (oleConnection != null && oleConnection.State == ConnectionState.Open)
            {
                oleConnection.Close();
                oleConnection.Dispose();
                oleConnection = null;
            }
        }

        public ItemVersion[] SearchItemsIdentifiers(string condition, string tableName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = oleConnection;
                // Only the ID, version and state columns are read. The condition and ordering text
                // are appended to the statement exactly as given.
                cmd.CommandText = "SELECT ItemID, ItemVersion, ItemState FROM " + QuoteIdentifier(tableName);
                if (!string.IsNullOrEmpty(condition))
                {
                    cmd.CommandText += " WHERE " + condition;
                }
                if (!string.IsNullOrEmpty(orderBy))
                {
                    cmd.CommandText += " ORDER BY " + orderBy;
                }

                if (!queryParameters.IsEmpty())
                {
                    cmd.Parameters.AddRange(queryParameters.ConvertToOleDbParameters());
                }

                OleDbDataAdapter oleAdapter = new OleDbDataAdapter(cmd);
                DataSet dSet = new DataSet();
                try
                {
                    // A fill failure returns null, matching the behaviour of
                    // SearchItemsIntoDataSet, instead of raising a StoreException.
                    oleAdapter.Fill(dSet);
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return null;
                }
                if (dSet == null || dSet.Tables.Count == 0)
                {
                    return null;
                }
                
                // The extension method turns the filled rows into version records, and the table
                // name is passed along with them.
                ItemVersion[] items = dSet.ConvertDataSetToItemVersions(tableName);
                
                cmd = null;
                dSet = null;

                return items;
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot search for items in table " + tableName + ".\r\nQuery='" + condition + "'", ex);
            }
        }

        public OutlookItem[] LoadItems(Guid[] itemGuids, string tableName, string orderBy = null)
        {
            if (itemGuids == null)
            {
                return null;
            }

            // The result array lines up with the input array index by index. Each GUID runs its
            // own LoadItem query, and a GUID with no row leaves null in its slot.
            OutlookItem[] items = new OutlookItem[itemGuids.Length];
            for (int i = 0; i < itemGuids.Length; i++)
            {
                items[i] = LoadItem(itemGuids[i], tableName);
            }

            return items;
        }

        public void CreateObjectTypes(ObjectTypeItem[] objectTypes)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CreateCoreSqlObjects()
        {
            throw new NotImplementedException();
        }

        public ObjectTypeItem[] GetObjectTypes()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string[] CreateColumns(string folderName, DatabaseColumn[] columns)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpdateCachedColumns(string folder)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string[] RemoveColumns(string localTableId, DatabaseColumn[] columns)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// In case of Access database, there are no post-create steps necessary
        /// </summary>
        /// <param name="synchronizationItems"></param>
        public void DoPostDatabaseCreateSteps(SynchronizationItem[] synchronizationItems)
        {
        }

        public Guid UserGuid {
            get
            {
                // The lookup runs on the first read only. If GetUserGuid throws, nothing is cached
                // and the next read tries again.
                if (!userGuid.HasValue)
                {
                    userGuid = this.GetUserGuid();
                }

                return userGuid.Value;
            }
        }
        public bool IsClientDatabase { get { return true; } }

        public UserLicenseHelper UserLicenseHelper { get { return UserLicenseLocalHelper.Instance; } }

        public LicenseKeyManager GetLicenseKeyManager()
        {
            return LicenseKeyLocalStorage.Manager;
        }

        public bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection = false)
        {
            throw new NotImplementedException();
        }
        
        public bool IsRelationPresent(Guid itemGuid, int objectTypeId1, int objectTypeID2, string relationType)
        {
            throw new NotImplementedException();
        }

        public bool IsRelationPresent(Guid itemGuid, string folderName1, string folderName2, string relationType = null)
        {
            throw new NotImplementedException();
        }

        public bool IsRelationPresent(Guid itemGuid, string relationType)
        {
            throw new NotImplementedException();
        }

        public bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, bool differDirection = false)
        {
            throw new NotImplementedException();
        }

        public bool ActiveTransaction { get { throw new Exception("The method or operation is not implemented."); } }

        public Guid TryBeginTransaction(bool allowBulkInsert = false)
        {
            throw new NotImplementedException();
        }

        public void CommitTransaction(Guid transactionId)
        {
            throw new NotImplementedException();
        }

        public void RollbackTransaction(Guid transactionId)
        {
            throw new NotImplementedException();
        }

        public void CreateGroupListFunction(string tableName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ImportData(DataSet data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            foreach (DataTable table in data.Tables)
            {
                // Passing false with the DataTable's columns creates ItemID plus one MEMO column
                // for each other column, but only when the table does not exist yet. An existing
                // table keeps its own column types.
                CreateTable(table.TableName, false, table.Columns);

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];

                    if (row["ItemID"] == null)
                    {
                        throw new StoreException("ItemID is not specified");
                    }

                    // The same unboxing rule as in SearchItems applies: the ItemID column has to
                    // hold Guid values.
                    OutlookItem item = new OutlookItem((Guid)row["ItemID"], table.TableName, 0);

                    foreach (DataColumn col in table.Columns)
                    {
                        if (col.ColumnName != "ItemID")
                        {
                            item.SetFieldValue(col.ColumnName, col.DataType, row.GetColumnValueNormalized(col.ColumnName));
                        }
                    }

                    // Each row goes through SaveItem, so missing columns are added and rows that
                    // already exist are updated. With no transaction, a failing row stops the
                    // import while earlier rows stay saved.
                    SaveItem(item);
                }
            }
        }

        public int CommandTimeout { get { throw new Exception("The method or operation is not implemented."); } }
        public bool IsServerDatabase { get { return false; } }
        public string UserName { get { return ApplicationSettings.UserName; } }

        public ItemChangeRecord PickFirstChangedItemIdentifier(DateTimeOffset till)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CreateCommonFolderProcedures(string tableName)
        {
            throw new NotImplementedException();
        }

        public void DefragmentIndexes()
        {
            throw new NotImplementedException();
        }

        public void UpdateItemChanges(ItemVersion item, bool removed, string clientVersion = null)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public object ExecuteScalar(string procedureName, object[] parameters)
        {
            throw new NotImplementedException();
        }

        public int ExecuteNonQuery<TOutputParameter>(string procedureName, object[] parameters, out TOutputParameter returnValue)
        {
            throw new NotImplementedException();
        }

        public DataSet ExecuteProcedure(string procedureName, object[] parameters)
        {
            throw new NotImplementedException();
        }

        public object ExecuteScalarValuedFunction(string functionName, object[] parameters)
        {
            throw new NotImplementedException();
        }

        public DataSet ExecuteTableValuedFunction(string functionName, object[] parameters)
        {
            throw new NotImplementedException();
        }
        
        public void InsertIntoQueuedJobs(string procedureName, jalsaRen.Core.Data.DbQueryParameter[] procedureParameters = null)
        {
            throw new NotImplementedException();
        }

        public void RemoveProcedureFromQueuedJobs(string procedureName)
        {
            throw new NotImplementedException();
        }

        public void CloseActiveConnection()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Exposes the shared connection itself. After Close it returns null.
        /// </summary>
        public IDbConnection Connection { get { return oleConnection; } }
        public IDbTransaction Transaction { get { throw new InvalidOperationException(); } }
        public string WebServiceAddress { get { throw new NotImplementedException(); } }

        public void RegisterCancellationToken(System.Threading.CancellationToken commandCancellationToken)
        {
            throw new NotImplementedException();
        }

        public void UnregisterCancellationToken()
        {
            throw new NotImplementedException();
        }

        public string TranslateFolderNameToTableName(string folderName)
        {
            // Folder names are used unchanged as table names; QuoteIdentifier only brackets them
            // when a statement is built.
            return folderName;
        }

        public bool IsSystemColumn(string columnName)
        {
            throw new NotImplementedException();
        }

        #endregion //IItemStore

        #region ILocalItemStore

        public void ExecuteWithClientVersion(string clientVersion, Action<ILocalItemStore> action)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IUserLicenseLocalItemStore

        public void ExecuteWithClientVersion(string clientVersion, Action<IUserLicenseLocalItemStore> action)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IClientVersionAwareItemStore
        public void ExecuteWithClientVersion(string clientVersion, Action<IItemStore> action)
        {
            throw new NotImplementedException();
        }

        #endregion

        private void CreateTable(string tableName, bool createDefaultColumns, DataColumnCollection columns)
        {
            // The restriction array is catalog, schema, table name and table type. A table that
            // already exists makes this method do nothing at all.
            DataTable tables = oleConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, tableName, "TABLE" });

            if (tables.Rows.Count == 0)
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = oleConnection;

                if (createDefaultColumns)
                {
                    cmd.CommandText = string.Format(tableDefinition, QuoteIdentifier(tableName));
                }
                else
                {
                    if (columns == null)
                    {
                        cmd.CommandText = "CREATE TABLE " + QuoteIdentifier(tableName) + " (ItemID GUID PRIMARY KEY);";
                    }
                    else
                    {
                        // For example, DataTable columns ItemID, Subject and Size produce "CREATE
                        // TABLE [T] (ItemID GUID PRIMARY KEY, [Subject] MEMO, [Size] MEMO)". The
                        // name comparison here is case-sensitive.
                        string newTableCommand = "CREATE TABLE " + QuoteIdentifier(tableName) + " (ItemID GUID PRIMARY KEY";
                        foreach (DataColumn column in columns)
                        {
                            if (!column.ColumnName.Equals("ItemID"))
                            {
                                newTableCommand += ", " + QuoteIdentifier(column.ColumnName) + " MEMO";
                            }
                        }
                        newTableCommand += ")";

                        cmd.CommandText = newTableCommand;
                    }
                }
                
                cmd.ExecuteNonQuery();
            }
        }

        private static string QuoteIdentifier(string name)
        {
            // Null, empty, or any name containing '[' or ']' throws a StoreException. For example,
            // "Sent Items" becomes "[Sent Items]", while "a]b" is rejected.
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '[', ']' }) >= 0)
            {
                throw new StoreException("Invalid object name '" + name + "'.");
            }
            return "[" + name + "]";
        }
    }
}
