// Stand-in for the product's server database (not the real one): item tables held in one in-memory DataSet, saved to
// a data file after every change and seeded from jalsaRenServer.seed.xml. The T-SQL filter and order fragments that
// the client sends are turned into DataTable expressions by a few small rewrites.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRenServer
{
    public sealed class DataStore
    {
        public const string SeedFileName = "jalsaRenServer.seed.xml";
        private static readonly Regex SubSelect = new Regex(@"^\(\s*SELECT\s+(?:DISTINCT\s+)?(?<col>[\w\[\]\.]+)\s+FROM\s+(?<table>[\w\[\]\.]+)(?:\s+(?:AS\s+)?(?!WHERE\b)\w+)?(?:\s+WHERE\s+(?<where>.*))?\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex InList = new Regex(@"\bIN\s*\([^()]*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Qualifier = new Regex(@"(?<![\w\.])(?:\[?[A-Za-z_]\w*\]?\.)+(?=\[?[A-Za-z_])");

        private readonly string dataFile;

        public DataStore(string dataFile)
        {
            this.dataFile = Path.GetFullPath(dataFile);
            Data = new DataSet("jalsaRenData");
            var seed = Path.Combine(Path.GetDirectoryName(typeof(DataStore).Assembly.Location), SeedFileName);
            if (!File.Exists(seed))
                seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SeedFileName);
            Data.ReadXml(File.Exists(this.dataFile) ? this.dataFile : seed, XmlReadMode.ReadSchema);
            Data.AcceptChanges();
            // As in the database, flags of a new row are false (unless the seed gives a default), its version 1 and its state 0 (not removed) unless the client sends them.
            foreach (var column in Data.Tables.Cast<DataTable>().SelectMany(t => t.Columns.Cast<DataColumn>()))
            {
                if (column.DataType == typeof(bool) && !(column.DefaultValue is bool))
                    column.DefaultValue = false;
                else if (column.ColumnName == "ItemVersion")
                    column.DefaultValue = 1;
                else if (column.ColumnName == "ItemState")
                    column.DefaultValue = 0;
            }
            // As in the database, each module that supports workflow holds its items' state (an enum value) in StateEn.
            foreach (var folder in Table("ObjectTypes").Rows.Cast<DataRow>().Where(o => o["SupportsWorkflow"] is bool w && w).Select(o => o["FolderName"] as string))
            {
                if (Data.Tables.Contains(folder) && !Table(folder).Columns.Contains("StateEn"))
                    Table(folder).Columns.Add("StateEn", typeof(Guid));
            }
            if (!File.Exists(this.dataFile))
            {
                // Each installation made from the seed gets its own identifier (GetInfo's UniqueID).
                Data.ExtendedProperties["UniqueID"] = Guid.NewGuid().ToString();
                Save();
            }
        }

        public DataSet Data { get; }

        /// <summary>Size of the data file in megabytes.</summary>
        public decimal SizeInMegabytes => File.Exists(dataFile) ? new FileInfo(dataFile).Length / 1048576m : 0m;

        public void Save()
        {
            Data.AcceptChanges();
            var temporary = dataFile + ".tmp";
            Data.WriteXml(temporary, XmlWriteMode.WriteSchema);
            if (File.Exists(dataFile))
                File.Delete(dataFile);
            File.Move(temporary, dataFile);
        }

        /// <summary>The table of a folder; database names (EWD_Users, dbo.EWR_ObjectRelations) and UnifiedRelations lead to the same tables.</summary>
        public DataTable Table(string folderName)
        {
            var name = (folderName ?? string.Empty).Replace("[", "").Replace("]", "");
            name = name.Substring(name.LastIndexOf('.') + 1);
            if (Regex.IsMatch(name, "^EW[A-Z]_", RegexOptions.IgnoreCase))
                name = name.Substring(4);
            // Relations are written as UnifiedRelations (Relation.CreateOutlookItems) and read through the view Relations (View): one table here.
            if (string.Equals(name, "ObjectRelations", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "UnifiedRelations", StringComparison.OrdinalIgnoreCase))
                name = "Relations";
            var table = Data.Tables.Cast<DataTable>().FirstOrDefault(t => string.Equals(t.TableName, name, StringComparison.OrdinalIgnoreCase));
            if (table == null)
                throw new InvalidOperationException("Invalid object name '" + folderName + "'.");
            return table;
        }

        /// <summary>
        /// The rows a folder is read from. A relation is stored once (UnifiedRelations, Relation.CreateOutlookItems); the
        /// read-only view Relations (and the older ObjectRelations) lists it from both sides, as RelationsManager reads it
        /// (two parts of one RelationDataGUID): the second part with the items and object types swapped. A parent-to-child
        /// relation is stored parent first (Relation.CreateOutlookItems); the view lists it as its readers take it
        /// (Relation.RemoveRelation, RelationBasedDataGridHelper, CreateRelationCopy): parent-to-child from the child's side.
        /// </summary>
        private DataTable View(string folderName)
        {
            var table = Table(folderName);
            if (table.TableName != "Relations" || Regex.IsMatch(folderName, @"UnifiedRelations\W*$", RegexOptions.IgnoreCase))
                return table;
            var view = table.Copy();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                var row = table.Rows[i];
                var mirror = view.Rows.Add(row.ItemArray);
                foreach (var side in new[] { "ItemGUID", "ObjectTypeID" })
                {
                    mirror[side + "1"] = row[side + "2"];
                    mirror[side + "2"] = row[side + "1"];
                }
                if (Equals(row["Direction"], (int)RelationDirection.ParentToChild))
                    view.Rows[i]["Direction"] = (int)RelationDirection.ChildToParent;
            }
            return view;
        }

        public DataRow Find(DataTable table, Guid itemGuid)
        {
            return table.Rows.Cast<DataRow>().FirstOrDefault(r => r["ItemGUID"] is Guid g && g == itemGuid);
        }

        /// <summary>Rows of the folder matching the T-SQL filter, sorted by the T-SQL order.</summary>
        public DataRow[] Select(string folderName, string filter, string order, WsQueryParameter[] parameters)
        {
            var table = View(folderName);
            var sort = string.IsNullOrWhiteSpace(order) ? string.Empty : Qualifier.Replace(order, string.Empty);
            var code = Rewrite(filter, parameters);
            // The client's cache names the key ItemID; the tables here hold it as ItemGUID.
            if (code != null && !table.Columns.Contains("ItemID"))
                code = MapCode(code, part => Regex.Replace(part, @"\bItemID\b", "ItemGUID"));
            return table.Select(code, sort);
        }

        /// <summary>A copy of the rows with the given fields (all when none are given), paged by startAt and limit.</summary>
        public DataSet ToDataSet(string folderName, IEnumerable<DataRow> rows, string[] fields, int startAt = 0, int limit = 0)
        {
            var table = Table(folderName);
            var columns = table.Columns.Cast<DataColumn>().Where(c => c.ColumnName != Service.PasswordColumn
                && (fields == null || fields.Length == 0 || fields.Any(f => string.Equals(Unquote(f.Substring(f.LastIndexOf('.') + 1)), c.ColumnName, StringComparison.OrdinalIgnoreCase))));
            var result = new DataTable(table.TableName);
            foreach (var column in columns)
                result.Columns.Add(column.ColumnName, column.DataType);
            var paged = rows.Skip(Math.Max(0, startAt));
            if (limit > 0)
                paged = paged.Take(limit);
            // ItemID, when asked for and not held, is the key under the cache's name.
            var itemId = !table.Columns.Contains("ItemID") && fields != null && fields.Any(f => string.Equals(Unquote(f.Substring(f.LastIndexOf('.') + 1)), "ItemID", StringComparison.OrdinalIgnoreCase));
            if (itemId)
                result.Columns.Add("ItemID", typeof(Guid));
            foreach (var row in paged)
                result.Rows.Add(result.Columns.Cast<DataColumn>().Select(c => row[c.ColumnName == "ItemID" && itemId ? "ItemGUID" : c.ColumnName]).ToArray());
            var dataSet = new DataSet("dsItems");
            dataSet.Tables.Add(result);
            dataSet.AcceptChanges();
            return dataSet;
        }

        /// <summary>
        /// Inserts or updates the rows by ItemGUID; columns the table lacks are added with the sent type. Saved by a user
        /// (<paramref name="modifiedBy"/>), each change also goes to the item's history (see LogHistory).
        /// </summary>
        public void SaveRows(string folderName, DataTable incoming, Guid modifiedBy = default(Guid), string clientVersion = null)
        {
            var table = Table(folderName);
            foreach (DataColumn column in incoming.Columns)
            {
                if (!table.Columns.Contains(column.ColumnName))
                    table.Columns.Add(column.ColumnName, column.DataType);
            }

            foreach (DataRow source in incoming.Rows)
            {
                if (source.RowState == DataRowState.Deleted)
                    continue;
                var itemGuid = (Guid)Coerce(source["ItemGUID"], typeof(Guid));
                var target = Find(table, itemGuid);
                var isNew = target == null;
                if (isNew)
                    target = table.NewRow();
                var previous = target.ItemArray;
                foreach (DataColumn column in incoming.Columns)
                {
                    // As in the database, a new row keeps a column's default where the client sends null.
                    if (isNew && source[column] == DBNull.Value && table.Columns[column.ColumnName].DefaultValue != DBNull.Value)
                        continue;
                    target[column.ColumnName] = Coerce(source[column], table.Columns[column.ColumnName].DataType);
                }
                if (isNew)
                    table.Rows.Add(target);
                var changeId = LogChange(table, itemGuid, target, false);
                if (modifiedBy != Guid.Empty)
                    LogHistory(table, itemGuid, changeId, isNew ? null : previous, target, incoming.Columns, modifiedBy, clientVersion);
            }
        }

        /// <summary>
        /// Appends the item's history (ItemHistory, one row a changed field in the value columns of the field's type, as the
        /// client's HistoryEntry reads it) for the change of ItemChanges it was logged as: "$ItemCreated" for a new item, else each
        /// sent field whose value changed. Identifiers and the columns kept by the server itself are left out.
        /// </summary>
        private void LogHistory(DataTable table, Guid itemGuid, long changeId, object[] previous, DataRow row, DataColumnCollection sent, Guid modifiedBy, string clientVersion)
        {
            if (!Data.Tables.Contains("ItemHistory"))
            {
                var created = Data.Tables.Add("ItemHistory");
                created.Columns.Add("ChangeID", typeof(long));
                created.Columns.Add("ItemGUID", typeof(Guid));
                created.Columns.Add("ColumnName", typeof(string));
                created.Columns.Add("ModifiedByGUID", typeof(Guid));
                created.Columns.Add("ItemChanged", typeof(DateTimeOffset));
                created.Columns.Add("Server_ItemChanged", typeof(DateTimeOffset));
                created.Columns.Add("ClientVersion", typeof(string));
                foreach (var value in new[] { ("Bit", typeof(bool)), ("Int", typeof(int)), ("Decimal", typeof(decimal)), ("DateTime", typeof(DateTime)),
                                              ("VarBinary", typeof(byte[])), ("VarChar", typeof(string)), ("VarCharMax", typeof(string)), ("GUID", typeof(Guid)) })
                {
                    created.Columns.Add("PrevValue" + value.Item1, value.Item2);
                    created.Columns.Add("NewValue" + value.Item1, value.Item2);
                }
            }

            var history = Table("ItemHistory");
            var now = DateTimeOffset.Now;
            Func<string, DataRow> add = columnName => history.Rows.Add(changeId, itemGuid, columnName, modifiedBy, now, now, clientVersion);
            if (previous == null)
            {
                add("$ItemCreated");
                return;
            }

            foreach (DataColumn sentColumn in sent)
            {
                var column = table.Columns[sentColumn.ColumnName];
                var type = column.DataType;
                // The client reads no ValueGUID; a Guid field (a reference) has no history here.
                var field = type == typeof(bool) ? "Bit" : type == typeof(int) || type == typeof(long) || type == typeof(short) ? "Int"
                    : type == typeof(decimal) || type == typeof(double) ? "Decimal" : type == typeof(DateTime) || type == typeof(DateTimeOffset) ? "DateTime"
                    : type == typeof(byte[]) ? "VarBinary" : type == typeof(string) ? "VarChar" : null;
                // An empty text is no value, as an empty editor saves it.
                var before = previous[column.Ordinal] is string text && text.Length == 0 ? DBNull.Value : previous[column.Ordinal];
                var after = row[column] is string newText && newText.Length == 0 ? DBNull.Value : row[column];
                if (field == null || column.ColumnName.StartsWith("Server_") || column.ColumnName == "ItemVersion" || column.ColumnName == "ItemChanged"
                    || column.ColumnName == "ItemCreated" || Equals(before, after) || (before is byte[] a && after is byte[] b && a.SequenceEqual(b)))
                    continue;
                var entry = add(column.ColumnName);
                entry["PrevValue" + field] = Coerce(before, history.Columns["PrevValue" + field].DataType);
                entry["NewValue" + field] = Coerce(after, history.Columns["NewValue" + field].DataType);
            }
        }

        /// <summary>Appends to the ItemChanges table, from which clients fetch what changed since their last change id.</summary>
        /// <summary>Appends the change to ItemChanges; gives its ChangeID.</summary>
        private long LogChange(DataTable table, Guid itemGuid, DataRow row, bool removed)
        {
            var changes = Table("ItemChanges");
            var last = changes.Rows.Cast<DataRow>().Select(r => (long)r["ChangeID"]).DefaultIfEmpty(0).Max();
            var version = table.Columns.Contains("ItemVersion") && row["ItemVersion"] != DBNull.Value ? row["ItemVersion"] : 1;
            changes.Rows.Add(last + 1, itemGuid, table.TableName, version, removed, DateTime.UtcNow);
            return last + 1;
        }

        /// <summary>Removes the items and the relations that point to them; gives the number of removed items.</summary>
        public int Remove(string folderName, IEnumerable<Guid> itemGuids)
        {
            var table = Table(folderName);
            var ids = new HashSet<Guid>(itemGuids ?? Enumerable.Empty<Guid>());
            var removed = 0;
            foreach (var row in table.Rows.Cast<DataRow>().Where(r => r["ItemGUID"] is Guid g && ids.Contains(g)).ToList())
            {
                LogChange(table, (Guid)row["ItemGUID"], row, true);
                table.Rows.Remove(row);
                removed++;
            }

            var relations = Table("Relations");
            foreach (var row in relations.Rows.Cast<DataRow>().Where(r => ids.Contains(AsGuid(r["ItemGUID1"])) || ids.Contains(AsGuid(r["ItemGUID2"]))).ToList())
            {
                LogChange(relations, (Guid)row["ItemGUID"], row, true);
                relations.Rows.Remove(row);
            }
            return removed;
        }

        /// <summary>Relations between the item and others, in both directions, optionally of one relation type.</summary>
        public IEnumerable<DataRow> Relations(Guid itemGuid, string relationType = null)
        {
            return Table("Relations").Rows.Cast<DataRow>().Where(r =>
                (AsGuid(r["ItemGUID1"]) == itemGuid || AsGuid(r["ItemGUID2"]) == itemGuid)
                && (string.IsNullOrEmpty(relationType) || string.Equals(r["RelationType"] as string, relationType, StringComparison.OrdinalIgnoreCase)));
        }

        public static Guid AsGuid(object value)
        {
            return value is Guid g ? g : Guid.Empty;
        }

        public static object Coerce(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
                return DBNull.Value;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(Guid))
                return new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (type == typeof(DateTimeOffset))
                return value is DateTime d ? new DateTimeOffset(d) : DateTimeOffset.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            if (value is DateTimeOffset o && type == typeof(DateTime))
                return o.LocalDateTime;
            if (type == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Turns a T-SQL condition into a DataTable expression: parameters become literals, table qualifiers and N''
        /// prefixes go, != becomes &lt;&gt;, and "col IN (SELECT x FROM t WHERE ...)" is worked out into a value list.
        /// </summary>
        public string Rewrite(string filter, WsQueryParameter[] parameters)
        {
            if (string.IsNullOrWhiteSpace(filter))
                return null;

            var values = new Dictionary<string, WsQueryParameter>(StringComparer.OrdinalIgnoreCase);
            foreach (var parameter in (parameters ?? new WsQueryParameter[0]).Where(p => !string.IsNullOrEmpty(p.Name)))
                values[parameter.Name.StartsWith("@") ? parameter.Name : "@" + parameter.Name] = parameter;
            var code = MapCode(filter, part => Regex.Replace(part, @"@\w+", m => values.TryGetValue(m.Value, out var p) ? Literal(p) : m.Value));
            code = MapCode(code, part => Qualifier.Replace(Regex.Replace(part.Replace("!=", "<>"), @"\bN$", string.Empty), string.Empty));
            // A list of quoted identifiers compares with a Guid column only once the strings are made Guids.
            code = InList.Replace(code, list => Regex.Replace(list.Value, @"'\{?([0-9a-fA-F]{8}(?:-[0-9a-fA-F]{4}){3}-[0-9a-fA-F]{12})\}?'", g => Literal(new Guid(g.Groups[1].Value))));
            return ReplaceSubSelects(code, parameters);
        }

        private string ReplaceSubSelects(string code, WsQueryParameter[] parameters)
        {
            var start = IndexOfCode(code, "(SELECT");
            if (start < 0)
                return code;
            var depth = 0;
            var end = start;
            var quoted = false;
            for (; end < code.Length; end++)
            {
                if (code[end] == '\'')
                    quoted = !quoted;
                else if (!quoted && code[end] == '(')
                    depth++;
                else if (!quoted && code[end] == ')' && --depth == 0)
                    break;
            }

            var match = SubSelect.Match(code.Substring(start, end - start + 1));
            if (!match.Success)
                throw new InvalidOperationException("Unsupported sub-query: " + code.Substring(start));
            var table = View(match.Groups["table"].Value);
            var column = Unquote(match.Groups["col"].Value.Substring(match.Groups["col"].Value.LastIndexOf('.') + 1));
            var rows = table.Select(match.Groups["where"].Success ? ReplaceSubSelects(match.Groups["where"].Value, parameters) : null);
            var list = rows.Select(r => r[column]).Where(v => v != DBNull.Value).Distinct().Select(v => Literal(v)).ToList();
            if (list.Count == 0)
                list.Add(table.Columns[column].DataType == typeof(Guid) ? Literal(Guid.Empty) : "NULL");
            return ReplaceSubSelects(code.Substring(0, start) + "(" + string.Join(", ", list) + ")" + code.Substring(end + 1), parameters);
        }

        private static int IndexOfCode(string code, string text)
        {
            var quoted = false;
            for (var i = 0; i < code.Length; i++)
            {
                if (code[i] == '\'')
                    quoted = !quoted;
                else if (!quoted && string.Compare(code, i, text, 0, text.Length, StringComparison.OrdinalIgnoreCase) == 0)
                    return i;
            }
            return -1;
        }

        /// <summary>Applies the change to the parts of the text outside quoted string literals.</summary>
        private static string MapCode(string text, Func<string, string> change)
        {
            var parts = Regex.Split(text, "('(?:[^']|'')*')");
            var result = new StringBuilder();
            for (var i = 0; i < parts.Length; i++)
                result.Append(i % 2 == 0 ? change(parts[i]) : parts[i]);
            return result.ToString();
        }

        private static string Literal(WsQueryParameter parameter)
        {
            var text = parameter.Value ?? string.Empty;
            switch (parameter.Type)
            {
                case "System.Guid": return Literal(new Guid(text));
                case "System.Boolean": return bool.Parse(text) ? "true" : "false";
                case "System.Byte": case "System.Int16": case "System.Int32": case "System.Int64":
                case "System.Decimal": case "System.Double": case "System.Single":
                    return text;
                case "System.DateTime": case "System.DateTimeOffset":
                    return "Convert('" + text + "', '" + parameter.Type + "')";
                default: return Literal((object)text);
            }
        }

        private static string Literal(object value)
        {
            switch (value)
            {
                case Guid g: return "Convert('" + g + "', 'System.Guid')";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "true" : "false";
                case DateTime d: return "Convert('" + d.ToString("o") + "', 'System.DateTime')";
                case DateTimeOffset o: return "Convert('" + o.ToString("o") + "', 'System.DateTimeOffset')";
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static string Unquote(string name)
        {
            return name.Trim().Trim('[', ']');
        }
    }
}
