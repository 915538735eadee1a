/*
 * Builds a display record for one field change read from an ItemChange data row. The constructor
 * copies the identity, author, timestamp and client columns, then decides visibility: the two
 * special column names get a localized caption and are marked visible, while ordinary columns must
 * exist in the table view and pass the column-visibility and permission checks. For those columns
 * SetValues scans the value column pairs in order and turns the first pair holding data into
 * PrevValue and NewValue, and entries whose resulting values are equal are hidden. SetNewValue
 * lets a caller overwrite NewValue afterwards for mergeable entries.
 */
using System;
using System.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Represents one change line (field change) in ItemChange table.
    /// </summary>
    public class HistoryEntry
    {
        /// <summary>
        /// The order matters: SetValues uses the first pair that holds a value, so ValueDecimal
        /// takes priority over ValueVarChar, whose text is then appended as a suffix.
        /// </summary>
        private readonly string[] valueFields = new[] { "ValueBit", "ValueInt",  "ValueDecimal", "ValueDateTime", "ValueVarBinary", "ValueVarChar", "ValueVarCharMax", "ValueGUID" };

        /// <summary>
        /// Used to resolve standard number format strings for decimal and file-size values in
        /// SetValues.
        /// </summary>
        private readonly ILocalItemStore itemStore;
        /// <summary>
        /// Queried in IsFieldVisible only for columns that have permission checks enabled.
        /// </summary>
        private readonly PermissionsManager permissionsManager;

        /// <summary>
        /// All four arguments are required; a null one throws ArgumentNullException before any
        /// column of the row is read.
        /// </summary>
        public HistoryEntry(ILocalItemStore itemStore, PermissionsManager permissionsManager, TableView tableView, DataRow row)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }
            if (permissionsManager == null)
            {
                throw new ArgumentNullException(nameof(permissionsManager));
            }
            if (tableView == null)
            {
                throw new ArgumentNullException(nameof(tableView));
            }
            if (row == null)
            {
                throw new ArgumentNullException(nameof(row));
            }

            this.itemStore = itemStore;
            this.permissionsManager = permissionsManager;

            // These columns must be non-null in the row; .Value throws otherwise.
            ItemGuid = row.GetGuid("ItemGUID").Value;
            ModifiedByGUID = row.GetGuid("ModifiedByGUID").Value;
            ItemChanged = row.GetDateTimeOffset("ItemChanged").Value;
            ServerItemChanged = row.GetDateTimeOffset("Server_ItemChanged").Value;
            ClientVersion = GetClientVersion(row);
            // ColumnName selects the branch below; the two '$' names are handled without looking
            // up a column in the table view.
            ColumnName = row.GetString("ColumnName");

            switch (ColumnName)
            {
                case "$ItemCreated":
                    FieldName = StaticCachedResourceStringManager.GetSharedResourceString("HistoryEntryItemCreated");
                    IsVisible = true;
                    break;
                case "$DocumentRevisionCreated":
                    FieldName = StaticCachedResourceStringManager.GetSharedResourceString("HistoryEntryDocumentRevisionCreated");
                    IsVisible = true;
                    break;
                default:
                    var tableColumn = tableView.GetColumn(ColumnName);
                    // A column that the view does not know, or that the user may not see, hides
                    // the entry and skips value loading.
                    IsVisible = tableColumn != null && IsFieldVisible(tableView.TableName, tableColumn);
                    if (!IsVisible)
                    {
                        break;
                    }

                    // A change is mergeable when its column is a cached additional field or has a
                    // permission key mapping for this table; such entries may later get a replaced
                    // NewValue through SetNewValue.
                    IsMergeAble = AdditionalFieldsManager.IsCachedAdditionalFieldColumn(ColumnName)
                        || RelationTypeToPermissionKeyMappings.CheckPermissionKeyPresence(tableView.TableName, ColumnName);
                    // tableColumn is non-null here because of the visibility check above, so the
                    // fallback to ColumnName applies only when the caption itself is null.
                    FieldName = tableColumn?.Caption ?? ColumnName;
                    // If every value pair in the row is null, PrevValue and NewValue both stay
                    // null, Equals(null, null) is true, and the entry is hidden by the next step.
                    SetValues(row, tableColumn);
                    // Entries where the displayed old and new values are equal are hidden.
                    IsVisible &= !Equals(PrevValue, NewValue);
                    break;
            }
        }

        public Guid ItemGuid { get; }

        public Guid ModifiedByGUID { get; }

        public string ColumnName { get; }

        public string FieldName { get; }

        public DateTimeOffset ItemChanged { get; }

        public DateTimeOffset ServerItemChanged { get; }

        /// <summary>
        /// PrevValue and NewValue hold formatted strings, ints, byte arrays or nullable Guids,
        /// depending on which value field SetValues used.
        /// </summary>
        public object PrevValue { get; private set; }

        public object NewValue { get; private set; }

        public string ClientVersion { get; }

        /// <summary>
        /// Publicly settable, so callers can override the visibility worked out in the constructor.
        /// </summary>
        public bool IsVisible { get; set; }

        public bool IsMergeAble { get; }

        public bool IsImage { get; private set; }

        /// <summary>
        /// Use this method only when IsMergeAble and HistoryDetailRepository.MakeMergeableView(HistoryEntriesRepository.LoadHistoryEntries(...));
        /// </summary>
        public void SetNewValue(object newValue)
        {
            // Only NewValue changes; IsVisible is not recomputed against PrevValue.
            NewValue = newValue;
        }

        /// <summary>
        /// Virtual so a derived class can change how the client version text is produced from the
        /// row.
        /// </summary>
        protected virtual string GetClientVersion(DataRow row)
        {
            return ClientVersionParser.GetClientTypeFriendlyName(row.GetString("ClientVersion"));
        }

        private void SetValues(DataRow row, TableColumn tableColumn)
        {
            foreach (string valueField in valueFields)
            {
                // A pair is skipped only when both sides are null; one non-null side is enough to
                // select it.
                if (row.IsNull("Prev" + valueField) && row.IsNull("New" + valueField))
                {
                    continue;
                }

                // File sizes are shown in whole kilobytes, e.g. 5000 bytes shows as 4.
                if (tableColumn.Type == ColumnType.ctFileSizeBox)
                {
                    // "KB"
                    int prevValueInKilobytes = (row.GetInteger("PrevValueDecimal") ?? row.GetInteger("PrevValueInt", 0).Value) / 1024;
                    // The decimal column is preferred over the int column, and a side with neither
                    // reads as 0 before the division.
                    int newValueInKilobytes = (row.GetInteger("NewValueDecimal") ?? row.GetInteger("NewValueInt", 0).Value) / 1024;

                    // Both sides use the same standard format string built from the column's
                    // format.
                    var formatString = FormatHelper.GetStandardFormatString(itemStore, tableColumn.Format);
                    PrevValue = prevValueInKilobytes.ToString(formatString);
                    NewValue = newValueInKilobytes.ToString(formatString);
                    // The file-size branch ends the loop at once, whatever value field came first.
                    break;
                }

                switch (valueField)
                {
                    case "ValueVarChar":
                    case "ValueVarCharMax":
                        // Decryption is applied to each side separately; unencrypted columns show
                        // the stored text as is.
                        PrevValue = tableColumn.IsEncrypted ? Security.Decrypt(row.GetString("Prev" + valueField)) : row.GetString("Prev" + valueField);
                        NewValue = tableColumn.IsEncrypted ? Security.Decrypt(row.GetString("New" + valueField)) : row.GetString("New" + valueField);

                        // encrypted field with extra whitespaces
                        // let's trim prev and new value else we are unable to tell if they are really same
                        if (tableColumn.IsEncrypted)
                        {
                            // Encrypted text is compared after trimming, so whitespace-only
                            // differences stay hidden; this replaces the earlier visibility
                            // result.
                            IsVisible = ((string)PrevValue).Trim() != ((string)NewValue).Trim();
                        }

                        break;
                    case "ValueBit":
                        // Texts come through the virtual GetResourceString, so a derived class can
                        // supply them.
                        var valueYes = GetResourceString("YES");
                        var valueNo = GetResourceString("NO");
                        // A null side is left unset, so setting a flag for the first time shows a
                        // null previous value against the yes text.
                        if (!row.IsNull("PrevValueBit"))
                        {
                            PrevValue = row.GetBoolean("PrevValueBit").Value ? valueYes : valueNo;
                        }
                        if (!row.IsNull("NewValueBit"))
                        {
                            NewValue = row.GetBoolean("NewValueBit").Value ? valueYes : valueNo;
                        }
                        break;
                    case "ValueInt":
                        // A null integer on either side is shown as 0.
                        PrevValue = row.GetInteger("PrevValueInt", 0).Value;
                        NewValue = row.GetInteger("NewValueInt", 0).Value;
                        break;
                    case "ValueBigInt":
                        PrevValue = row.GetColumnValueNormalized("PrevValueInt");
                        NewValue = row.GetColumnValueNormalized("NewValueInt");
                        break;
                    case "ValueDecimal":
                        var formatDecimalString = FormatHelper.GetStandardFormatString(itemStore, tableColumn.Format);
                        // A missing decimal defaults to 0 before formatting, so a null side reads
                        // as a formatted zero rather than null.
                        PrevValue = row.GetDecimal("PrevValueDecimal", 0m).Value.ToString(formatDecimalString);
                        NewValue = row.GetDecimal("NewValueDecimal", 0m).Value.ToString(formatDecimalString);

                        // Because ValueDecimal comes before ValueVarChar in valueFields, text in
                        // the VarChar pair is shown only as a suffix here, for example a formatted
                        // 12.50 with text EUR becomes "12.50 EUR".
                        var prevStringValue = row.GetString("PrevValueVarChar");
                        if (prevStringValue != null)
                        {
                            PrevValue = PrevValue + " " + prevStringValue;
                        }

                        var newStringValue = row.GetString("NewValueVarChar");
                        if (newStringValue != null)
                        {
                            NewValue = NewValue + " " + newStringValue;
                        }
                        break;
                    case "ValueDateTime":
                        if (!row.IsNull("PrevValueDateTime"))
                        {
                            // Dates use the column's own format string rather than a standard one
                            // from the item store.
                            PrevValue = row.GetDateTime("PrevValueDateTime").Value.ToString(tableColumn.Format);
                        }
                        if (!row.IsNull("NewValueDateTime"))
                        {
                            NewValue = row.GetDateTime("NewValueDateTime").Value.ToString(tableColumn.Format);
                        }
                        break;
                    case "ValueVarBinary":
                        // Null binaries become empty arrays; since Equals on arrays compares
                        // references, the equality step in the constructor does not hide image
                        // entries by content.
                        PrevValue = (byte[])(row.GetColumnValueNormalized("PrevValueVarBinary") ?? new byte[] { });
                        NewValue = (byte[])(row.GetColumnValueNormalized("NewValueVarBinary") ?? new byte[] { });
                        IsImage = true;
                        break;
                    case "ValueGUID":
                        // Guids are kept as nullable values without formatting.
                        PrevValue = row.GetGuid("PrevValueGUID");
                        NewValue = row.GetGuid("NewValueGUID");
                        break;
                    default:
                        // Reached only for a name in valueFields that has no case in this switch.
                        throw new NotImplementedException("'" + valueField + "' is unsupported value field.");
                }

                // Only the first value field with data is used for an entry.
                break;
            }
        }

        private bool IsFieldVisible(string folderName, TableColumn tableColumn)
        {
            // A column hidden in the view is never shown, whatever its permissions.
            if (!tableColumn.Visible)
            {
                return false;
            }

            // Columns without permission checks count as visible with no call to the permissions
            // manager.
            if (!tableColumn.PermissionEnabled)
            {
                return true;
            }

            var permission = permissionsManager.RequestColumnPermission(folderName, tableColumn.ColumnName);
            // Invisible and None hide the entry; any other permission level lets it be shown.
            if (permission == Permissions.ColumnPermissionType.Invisible || permission == Permissions.ColumnPermissionType.None)
            {
                return false;
            }

            return true;
        }

        protected virtual string GetResourceString(string translateKey)
        {
            return StaticCachedResourceStringManager.GetSharedResourceString(translateKey);
        }
    }
}
