/*
 * Builds the SQL SELECT text and column metadata for a hub grid whose rows come from several item
 * folders at once, one row source per folder in the inherited relatedFolderNames. Each output
 * column becomes a "CASE ObjectTypeID" expression with one WHEN branch per related folder, and
 * each branch picks that folder's own column or a literal SQL expression. GetSelectDataQuery
 * drives the build: it takes the query parameters, appends one aliased column definition per
 * table-view column, trims the final comma, then appends the inherited FROM and WHERE clauses.
 * Per-folder column differences are resolved through the folder table views that
 * hubGrid.GetTableView returns. A CategoriesGrouped column adds a ROW_NUMBER RowID, and
 * GetCteFieldList lists that column too.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace jalsaRen.Core.GUI.Grid.Data
{
    /// <summary>
    /// Manages data for its associated <see cref="HubViewGrid"/>.
    /// </summary>
    public class HubViewGridDataProvider : HubViewGridDataProviderBase, IGridDataProvider
    {
        /// <summary>
        /// Defines how <see cref="Dictionary{TKey, TValue}"/> of strings <c>TValue</c> is used to define specific value or column name.
        /// </summary>
        private class ValueExpression
        {
            /// <summary>
            /// Exactly one of ColumnName or Value is set and the other stays null.
            /// AppendCasedExpression reads Value first and falls back to "[folder].[ColumnName]",
            /// so a null Value marks column mode.
            /// </summary>
            internal ValueExpression(string expression, bool isColumnName = true)
            {
                if (isColumnName)
                {
                    ColumnName = expression;
                }
                else
                {
                    Value = expression;
                }
            }

            internal string ColumnName { get; }
            internal string Value { get; }
        }

        /// <summary>
        /// Manages layout of data within the <see cref="HubViewGrid"/>.
        /// </summary>
        private readonly TableView tableView;

        /// <summary>
        /// Source of the per-folder table views used to map hub columns to each folder's own
        /// columns.
        /// </summary>
        private readonly HubViewGrid hubGrid;

        /// <summary>
        /// Scoped variant: the parent item and relation items go to the base class. A null hubGrid
        /// fails with NullReferenceException while the base arguments are evaluated. A grid without
        /// a TableView is rejected before any query can be built.
        /// </summary>
        public HubViewGridDataProvider(HubViewGrid hubGrid, Guid parentItemGuid, RelationItem[] relationItems)
         : base(hubGrid.ItemStore, parentItemGuid, relationItems)
        {
            this.hubGrid = hubGrid;
            if (hubGrid.TableView == null)
            {
                throw new NullReferenceException("tableView cannot be null");
            }
            tableView = hubGrid.TableView;
        }

        /// <summary>
        /// Unscoped variant. It applies the same TableView check as the scoped constructor, because
        /// every query and type lookup reads tableView.
        /// </summary>
        public HubViewGridDataProvider(HubViewGrid hubGrid)
          : base(hubGrid.ItemStore)
        {
            this.hubGrid = hubGrid;
            if (hubGrid.TableView == null)
            {
                throw new NullReferenceException("tableView cannot be null");
            }
            tableView = hubGrid.TableView;
        }

        #region IGridDataProvider

        /// <summary>
        /// Returns no single table name. The data source is marked as mixing several object types,
        /// and the query exposes them through the CTE below.
        /// </summary>
        public string TableName => null;

        public bool IsSingleObjectTypeDataSource => false;

        /// <summary>
        /// The CTE name is fixed, so every query from this provider is wrapped under the same name.
        /// </summary>
        public string GetCteName() => "CteStructure_HUB";

        public string GetCteFieldList()
        {
            // Bracketed, comma-separated list in table-view order. For example, columns ItemID and
            // FileAs give "[ItemID], [FileAs]". When categories are grouped the result is
            // "[RowID], [ItemID], [FileAs]", matching the RowID alias that the CategoriesGrouped
            // case inserts first in the SELECT list.
            var fieldList = "[" + string.Join("], [", GetColumnsListForQuery()) + "]";
            return IsCategoriesColumnGrouped() ? $"[RowID], {fieldList}" : fieldList;
        }

        /// <summary>
        /// The grouped flag is passed through so the returned type map can match the CTE field
        /// list, which includes RowID when grouped.
        /// </summary>
        public Dictionary<string, Type> GetFieldsTypes()
            => GridDataProviderHelper.GetColumnsWithTypes(itemStore, tableView, IsCategoriesColumnGrouped());

        #endregion IGridDataProvider

        #region Helpers

        /// <see cref="HubViewGrid.GetTableView(string)"/>
        internal TableColumn GetColumnDefinition(string folderName, string columnName)
        {
            // These five hub columns have different source column names in different folders, so
            // they go through the per-folder mapping helpers. Any other name is looked up under
            // the same name in that folder's table view.
            switch (columnName)
            {
                case "ContactPerson":
                    return GetContactPersonColumnDefinition(folderName);

                case "Company":
                    return GetCompanyColumnDefinition(folderName);

                case "SuperiorItem":
                    return GetSuperiorItemColumnDefinition(folderName);

                case "Sender":
                    return GetSenderColumnDefinition(folderName);

                case "Recipient":
                    return GetRecipientColumnDefinition(folderName);

                default:
                    return hubGrid.GetTableView(folderName, itemStore).GetColumn(columnName);
            }
        }

        #endregion Helpers

        #region IGridDataProvider

        /// <summary>
        /// The out parameter list is filled before the text is built, and the generated CASE
        /// branches refer to parameters named by GetObjectTypeIdParameterName. For columns ItemID
        /// and Type the result is "SELECT", then "CASE ... END [ItemID]," and "CASE ... END [Type]"
        /// on new lines, with the last comma stripped, followed by FROM and WHERE.
        /// </summary>
        public string GetSelectDataQuery(out List<DbQueryParameter> usedSqlQueryParameters, string filterSql = null)
        {
            usedSqlQueryParameters = GetQueryParameters();

            var queryBuilder = new StringBuilder("SELECT ");
            bool isCategoriesGrouped = false;
            foreach (var columnName in GetColumnsListForQuery())
            {
                AppendColumnDefinition(queryBuilder, columnName);
                // Records whether a grouped-categories column was emitted, so the FROM clause
                // knows whether it must supply the [Groups] source used by that column.
                isCategoriesGrouped |= columnName == "CategoriesGrouped";
            }
            // Remove the comma, that was added by the last invocation of `AppendColumnDefinition`.
            queryBuilder.Remove(queryBuilder.Length - 1, 1);

            // FROM must follow the completed column list and precede WHERE. Both are appended to
            // the same builder, so this order is the order in the final SQL.
            AppendFromClause(queryBuilder, isCategoriesGrouped);
            AppendWhereClause(queryBuilder);

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Each case writes only the value expression. The shared tail adds the " [name]," alias
        /// and comma, and the leading newline separates it from the previous column. Every column
        /// the table view lists must have a case here, otherwise the default branch throws and no
        /// query is produced.
        /// </summary>
        private void AppendColumnDefinition(StringBuilder queryBuilder, string columnName)
        {
            queryBuilder.AppendLine();

            switch (columnName)
            {
                // These columns exist under the same name in every folder, so the plain form
                // "folder.column" is used for each related folder.
                case "ItemID":
                case "OwnerGUID":
                case "CreatedByGUID":
                case "ModifiedByGUID":
                case "ItemCreated":
                case "ItemChanged":
                    AppendCasedExpression(queryBuilder, columnName);
                    break;

                case "ObjectType":
                    // Produces the folder name itself as a string literal, so each row shows which
                    // folder it came from.
                    queryBuilder.AppendLine("CASE ObjectTypeID");
                    foreach (var folderName in relatedFolderNames)
                    {
                        queryBuilder.AppendLine($"WHEN {GetObjectTypeIdParameterName(folderName)} THEN '{folderName}'");
                    }
                    queryBuilder.Append("END");
                    break;

                case "Company":
                    // Company, SuperiorItem and ContactPerson map to differently named columns per
                    // folder. The table-definition helper resolves each to an expression or a
                    // bracketed column.
                    AppendFieldExpressionFromTableDefinition(queryBuilder, folderName => GetCompanyColumnDefinition(folderName));
                    break;

                case "SuperiorItem":
                    AppendFieldExpressionFromTableDefinition(queryBuilder, folderName => GetSuperiorItemColumnDefinition(folderName));
                    break;

                case "ContactPerson":
                    AppendFieldExpressionFromTableDefinition(queryBuilder, folderName => GetContactPersonColumnDefinition(folderName));
                    break;

                case "FileAs":
                    // Folders not listed use [folder].[FileAs]. For example, the Emails branch
                    // becomes "WHEN <Emails parameter> THEN [Emails].[Subject]".
                    AppendCasedExpression(queryBuilder, new ValueExpression("FileAs", isColumnName: true), new Dictionary<string, ValueExpression>()
                    {
                        { "Documents", new ValueExpression("DocName", isColumnName: true) },
                        { "Emails", new ValueExpression("Subject", isColumnName: true) }
                    });
                    break;

                case "Type":
                    // No default is given, so any related folder outside these seven throws
                    // NotImplementedException. Single quotes in friendly names are doubled to keep
                    // the SQL literal valid. A null friendly name interpolates as an empty literal
                    // ''. ISNULL drops the " - status" or " - type" suffix when the
                    // culture-specific text is NULL.
                    AppendCasedExpression(queryBuilder, new Dictionary<string, ValueExpression>()
                    {
                        { "Tasks", new ValueExpression(
                            $"'{ModuleManager.GetItemFriendlyName("Tasks")?.Replace("'", "''")}' + ISNULL(' - ' + ItemStatus.{ApplicationSettings.CurrentCultureString}, '')",
                            isColumnName: false) },
                        { "Calendar", new ValueExpression(
                            $"'{ModuleManager.GetItemFriendlyName("Calendar")?.Replace("'", "''")}'",
                            isColumnName: false) },
                        { "Journal", new ValueExpression(
                            $"'{ModuleManager.GetItemFriendlyName("Journal")?.Replace("'", "''")}' + ISNULL(' - ' + ItemType.{ApplicationSettings.CurrentCultureString}, '')",
                            isColumnName: false) },
                        { "Documents", new ValueExpression(
                            $"'{ModuleManager.GetItemFriendlyName("Documents")?.Replace("'", "''")}' + ISNULL(' - ' + ItemType.{ApplicationSettings.CurrentCultureString}, '')",
                            isColumnName: false) },
                        { "Emails", new ValueExpression(
                            $"'{ModuleManager.GetItemFriendlyName("Emails")?.Replace("'", "''")}'",
                            isColumnName: false) },
                        { "WorkReports", new ValueExpression(
                            $"'{ModuleManager.GetItemFriendlyName("WorkReports")?.Replace("'", "''")}' + ISNULL(' - ' + ItemType.{ApplicationSettings.CurrentCultureString}, '')",
                            isColumnName: false) },
                        { "Carts", new ValueExpression(
                            $"'{ModuleManager.GetItemFriendlyName("Carts")?.Replace("'", "''")}' + ISNULL(' - ' + ItemType.{ApplicationSettings.CurrentCultureString}, '')",
                            isColumnName: false) }
                    });
                    break;

                case "Sender":
                    // Sender and Recipient go through the same resolution. An owner or creator
                    // GUID column is shown through the display field of ItemOwner or ItemCreator.
                    AppendFieldExpressionFromTableDefinition(queryBuilder, folderName => GetSenderColumnDefinition(folderName));
                    break;

                case "Recipient":
                    AppendFieldExpressionFromTableDefinition(queryBuilder, folderName => GetRecipientColumnDefinition(folderName));
                    break;

                case "StartDate":
                    // No default here either. Documents use their converted creation time for
                    // StartDate, and EndDate does the same, so a document row has equal start and
                    // end.
                    AppendCasedExpression(queryBuilder, new Dictionary<string, ValueExpression>()
                    {
                        { "Tasks", new ValueExpression("StartDate", isColumnName: true) },
                        { "Calendar", new ValueExpression("StartDate", isColumnName: true) },
                        { "Journal", new ValueExpression("EventStart", isColumnName: true) },
                        { "Documents", new ValueExpression("dbo.ConvertToLocalDateTime(Documents.ItemCreated)", isColumnName: false) },
                        { "Emails", new ValueExpression("SentOn", isColumnName: true) },
                        { "WorkReports", new ValueExpression("FromTime", isColumnName: true) },
                        { "Carts", new ValueExpression("EffectiveFrom", isColumnName: true) }
                    });
                    break;

                case "EndDate":
                    AppendCasedExpression(queryBuilder, new Dictionary<string, ValueExpression>()
                    {
                        { "Tasks", new ValueExpression("DueDate", isColumnName: true) },
                        { "Calendar", new ValueExpression("EndDate", isColumnName: true) },
                        { "Journal", new ValueExpression("EventEnd", isColumnName: true) },
                        { "Documents", new ValueExpression("dbo.ConvertToLocalDateTime(Documents.ItemCreated)", isColumnName: false) },
                        { "Emails", new ValueExpression("SentOn", isColumnName: true) },
                        { "WorkReports", new ValueExpression("ToTime", isColumnName: true) },
                        { "Carts", new ValueExpression("ValidUntil", isColumnName: true) }
                    });
                    break;

                case "Note":
                    // Every folder reads its Note column except Tasks, which reads Body.
                    AppendCasedExpression(queryBuilder, new ValueExpression("Note", isColumnName: true), new Dictionary<string, ValueExpression>()
                    {
                        { "Tasks", new ValueExpression("Body", isColumnName: true) }
                    });
                    break;

                case "Categories":
                    // A folder listed with null gets a literal NULL. Unlisted folders use the
                    // Expression of their own "Categories" column.
                    var columnNames = new Dictionary<string, string>
                    {
                        // Calendar uses `null` as `Categories` column expression.
                        { "Calendar", null }
                    };
                    AppendFieldExpressionFromTableDefinition(queryBuilder, "Categories", columnNames);
                    break;

                case "CategoriesGrouped":
                    // This appends the group name, with an empty string for no group. It then
                    // builds a separate ItemID CASE and inserts "ROW_NUMBER() ... RowID," right
                    // after "SELECT ". This makes RowID the first selected column, and its
                    // trailing comma separates it from the column that follows. Ordering by item
                    // and then group name numbers the grouped rows.
                    var expressionColumn = "ISNULL([Groups].[FileAs], '')";
                    queryBuilder.Append(expressionColumn);
                    var itemIdBuilder = new StringBuilder();
                    AppendCasedExpression(itemIdBuilder, "ItemID");
                    queryBuilder.Insert("SELECT ".Length, $"ROW_NUMBER() OVER (ORDER BY {itemIdBuilder} ASC, {expressionColumn} ASC) RowID,");
                    break;

                case "System":
                    // Only Journal has a System column. Every other folder yields a constant false
                    // bit, so the column type stays uniform across branches.
                    AppendCasedExpression(queryBuilder, new ValueExpression("CAST (0 AS BIT)", isColumnName: false), new Dictionary<string, ValueExpression>()
                    {
                        { "Journal", new ValueExpression("System", isColumnName: true) }
                    });
                    break;

                case "GDPR":
                    // Journal, Documents and Emails read GDPR. The remaining folders yield a
                    // constant false bit.
                    AppendCasedExpression(queryBuilder, new ValueExpression("CAST (0 AS BIT)", isColumnName: false), new Dictionary<string, ValueExpression>()
                    {
                        { "Journal", new ValueExpression("GDPR", isColumnName: true) },
                        { "Documents", new ValueExpression("GDPR", isColumnName: true) },
                        { "Emails", new ValueExpression("GDPR", isColumnName: true) }
                    });
                    break;

                case "GridEntryImage":
                    // Emits an image key name per row rather than data.
                    AppendGridEntryImageColumnDefinition(queryBuilder);
                    break;

                default:
                    // Reached for any table-view column without a case above, which stops the
                    // whole query build.
                    throw new NotImplementedException($"'{columnName}' column definition generator is not implemented");
            }

            // Alias and trailing comma. GetSelectDataQuery removes the comma after the last
            // column.
            queryBuilder.Append($" [{columnName}],");
        }

        /// <summary>
        /// The delegate maps each related folder to its TableColumn. GUID owner and creator columns
        /// use the display field of the joined user aliases. A column with an Expression uses it
        /// verbatim. A column with neither falls back to its bracketed ColumnName. A column with
        /// only a DisplayField throws NotImplementedException.
        /// </summary>
        private void AppendFieldExpressionFromTableDefinition(StringBuilder queryBuilder, Func<string, TableColumn> getColumnDefinition)
        {
            var values = new Dictionary<string, ValueExpression>();
            foreach (var folderName in relatedFolderNames)
            {
                var column = getColumnDefinition(folderName);

                string expression = null;
                if (column.ColumnName == "OwnerGUID")
                {
                    expression = $"[ItemOwner].[{column.DisplayField}]";
                }
                else if (column.ColumnName == "CreatedByGUID")
                {
                    expression = $"[ItemCreator].[{column.DisplayField}]";
                }
                else if (!string.IsNullOrEmpty(column.Expression))
                {
                    expression = column.Expression;
                }
                else if (!string.IsNullOrEmpty(column.DisplayField))
                {
                    throw new NotImplementedException();
                }

                // Column mode is chosen only when no expression was found. For example, a Tasks
                // Sender with an empty Expression resolves to Delegator and emits
                // [Tasks].[Delegator]. Dictionary.Add throws if a folder name repeats.
                var valueExpression = new ValueExpression(string.IsNullOrEmpty(expression) ? column.ColumnName : expression, string.IsNullOrEmpty(expression));
                values.Add(folderName, valueExpression);
            }

            AppendCasedExpression(queryBuilder, values);
        }

        /// <summary>
        /// columnNames overrides the default per folder. A folder mapped to null keeps a null
        /// columnName, which yields "NULL" instead of a lookup. When columnNames itself is null,
        /// the "?.... == true" test is false, so every folder uses defaultColumnName.
        /// </summary>
        private void AppendFieldExpressionFromTableDefinition(StringBuilder queryBuilder, string defaultColumnName, Dictionary<string, string> columnNames = null)
        {
            var values = new Dictionary<string, ValueExpression>();
            foreach (var folderName in relatedFolderNames)
            {
                string columnName = null;
                if (!(columnNames?.TryGetValue(folderName, out columnName) == true))
                {
                    columnName = defaultColumnName;
                }

                string expression = "NULL";
                if (columnName != null)
                {
                    var column = hubGrid.GetTableView(folderName, itemStore).GetColumn(columnName);
                    expression = column.Expression;
                }
                values.Add(folderName, new ValueExpression(expression, isColumnName: false));
            }

            AppendCasedExpression(queryBuilder, values);
        }

        /// <summary>
        /// Maps each folder's rows to an image key. Documents and Emails switch to their plural key
        /// when _OfflineState is 1. Carts and Journal translate ItemType.FileAs into specific keys
        /// and fall back to 'Cart' and 'Journal'. No default is given, so other related folders
        /// throw.
        /// </summary>
        private void AppendGridEntryImageColumnDefinition(StringBuilder queryBuilder)
        {
            AppendCasedExpression(queryBuilder, new Dictionary<string, ValueExpression>()
            {
                { "Calendar", new ValueExpression("'Calendar'", isColumnName: false) },
                { "Tasks", new ValueExpression("'Task'", isColumnName: false) },
                { "WorkReports", new ValueExpression("'Attendance'", isColumnName: false) },
                {
                    "Documents",
                    new ValueExpression("CASE Documents._OfflineState WHEN 1 THEN 'Documents' " +
                                        "ELSE 'Document' END",
                                        isColumnName: false)
                },
                {
                    "Emails",
                    new ValueExpression("CASE Emails._OfflineState WHEN 1 THEN 'Emails' " +
                                        "ELSE 'Mail' END",
                                        isColumnName: false)
                },
                {
                    "Carts",
                    new ValueExpression("CASE ItemType.FileAs\r\n" +
                                        "\t\t\tWHEN 'CartType - Price list' THEN 'CartType_PriceList'\r\n" +
                                        "\t\t\tWHEN 'CartType - Received correction invoice' THEN " +
                                        "'CartType_ReceivedCorrectionInvoice'\r\n" +
                                        "\t\t\tWHEN 'CartType - Issued correction invoice' THEN 'CartType_IssuedCorrectionInvoice'\r\n" +
                                        "\t\t\tWHEN 'CartType - Purchase invoice' THEN 'CartType_PurchaseInvoice'\r\n" +
                                        "\t\t\tWHEN 'CartType - Sales invoice' THEN 'CartType_SalesInvoice'\r\n" +
                                        "\t\t\tWHEN 'CartType - Purchase proforma invoice' THEN 'CartType_PurchaseProformaInvoice'\r\n" +
                                        "\t\t\tWHEN 'CartType - Competitive proposal' THEN 'CartType_CompetitiveProposal'\r\n" +
                                        "\t\t\tWHEN 'CartType - Received proposal' THEN 'CartType_ReceivedProposal'\r\n" +
                                        "\t\t\tWHEN 'CartType - Issued proposal' THEN 'CartType_IssuedProposal'\r\n" +
                                        "\t\t\tWHEN 'CartType - Purchase order' THEN 'CartType_PurchaseOrder'\r\n" +
                                        "\t\t\tWHEN 'CartType - Sales order' THEN 'CartType_SalesOrder'\r\n" +
                                        "\t\t\tWHEN 'CartType - Cash received' THEN 'CartType_CashReceived'\r\n" +
                                        "\t\t\tWHEN 'CartType - Cash paid' THEN 'CartType_CashPaid'\r\n" +
                                        "\t\t\tELSE 'Cart'\r\n\t\t\tEND",
                                        isColumnName: false)
                },
                {
                    "Journal",
                    new ValueExpression("CASE ItemType.FileAs\r\n" +
                                        "\t\t\tWHEN 'JournalType - Task' THEN 'JournalTypeTask'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Meeting' THEN 'JournalTypeCalendar'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Conference' THEN 'NetMeeting'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Document' THEN 'JournalTypeDocument'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Contract' THEN 'Contract'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Note' THEN 'Note'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Call' THEN 'Phone'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Email' THEN 'JournalTypeEmail'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Problem' THEN 'Error'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Proceeding' THEN 'Proceeding'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Supply protocol' THEN 'SupplyProtocol'\r\n" +
                                        "\t\t\tWHEN 'JournalType - Event' THEN 'Event'\r\n" +
                                        "\t\t\tELSE 'Journal'\r\n\t\t\tEND",
                                        isColumnName: false)
                }
            });
        }

        /// <summary>
        /// The simplest form: an unbracketed "folder.column" for every related folder, with no
        /// per-folder overrides and no failure case.
        /// </summary>
        private void AppendCasedExpression(StringBuilder queryBuilder, string columnName)
        {
            queryBuilder.AppendLine("CASE ObjectTypeID");
            foreach (var folderName in relatedFolderNames)
            {
                queryBuilder.AppendLine($"WHEN {GetObjectTypeIdParameterName(folderName)} THEN {folderName}.{columnName}");
            }
            queryBuilder.Append("END");
        }

        /// <summary>
        /// Passes a null default, so every related folder must appear in values, otherwise the main
        /// overload throws.
        /// </summary>
        private void AppendCasedExpression(StringBuilder queryBuilder, Dictionary<string, ValueExpression> values)
            => AppendCasedExpression(queryBuilder, defaultValue: null, values);

        /// <summary>
        /// Branches follow relatedFolderNames order, and dictionary entries for unrelated folders
        /// are ignored. A folder listed in values uses its Value literal or its bracketed column.
        /// An unlisted folder uses defaultValue, formatted the same way against that folder. An
        /// unlisted folder with no default throws. For example, Note with Tasks and Emails gives
        /// "WHEN &lt;Tasks&gt; THEN [Tasks].[Body]" and "WHEN &lt;Emails&gt; THEN [Emails].[Note]".
        /// </summary>
        private void AppendCasedExpression(StringBuilder queryBuilder, ValueExpression defaultValue = null, Dictionary<string, ValueExpression> values = null)
        {
            queryBuilder.AppendLine("CASE ObjectTypeID");
            foreach (var folderName in relatedFolderNames)
            {
                string value = null;
                if (values != null && values.ContainsKey(folderName))
                {
                    value = values[folderName].Value ?? $"[{folderName}].[{values[folderName].ColumnName}]";
                }
                else if (defaultValue == null)
                {
                    throw new NotImplementedException($"Value for FolderName = '{folderName}' is not defined");
                }
                queryBuilder.AppendLine($"WHEN {GetObjectTypeIdParameterName(folderName)} THEN {value ?? defaultValue.Value ?? $"[{folderName}].[{defaultValue.ColumnName}]"}");
            }
            queryBuilder.Append("END");
        }

        /// <summary>
        /// The column order here sets both the SELECT order and the CTE field list order, which
        /// keeps the two aligned.
        /// </summary>
        private string[] GetColumnsListForQuery()
            => GridDataProviderHelper.GetColumns(tableView).ToArray();

        /// <summary>
        /// Carts store the company as Customer, and Emails and WorkReports as Companies. All other
        /// folders use Company.
        /// </summary>
        private TableColumn GetCompanyColumnDefinition(string folderName)
        {
            var columnName = folderName switch
            {
                "Carts" => "Customer",
                "Emails" => "Companies",
                "WorkReports" => "Companies",
                _ => "Company"
            };
            return hubGrid.GetTableView(folderName, itemStore).GetColumn(columnName);
        }

        private TableColumn GetContactPersonColumnDefinition(string folderName)
        {
            // Emails and WorkReports hold several contacts in Contacts. All other folders use
            // Contact.
            var columnName = folderName == "Emails" || folderName == "WorkReports" ? "Contacts" : "Contact";
            return hubGrid.GetTableView(folderName, itemStore).GetColumn(columnName);
        }

        private TableColumn GetSuperiorItemColumnDefinition(string folderName)
        {
            // Tasks point to RootItem and WorkReports to ProjectName. The second check does not
            // depend on the first, so each folder maps to at most one override.
            string columnName = "SuperiorItem";
            if (folderName == "Tasks")
            {
                columnName = "RootItem";
            }
            if (folderName == "WorkReports")
            {
                columnName = "ProjectName";
            }

            return hubGrid.GetTableView(folderName, itemStore).GetColumn(columnName);
        }

        private TableColumn GetSenderColumnDefinition(string folderName)
        {
            // The fallback CreatedByGUID is rendered by the table-definition helper as the
            // creator's display field through ItemCreator.
            string columnName = folderName switch
            {
                "Calendar" => "OwnerGUID",
                "Emails" => "SenderEmailAddress",
                "Tasks" => "Delegator",
                _ => "CreatedByGUID"
            };
            return hubGrid.GetTableView(folderName, itemStore).GetColumn(columnName);
        }

        private TableColumn GetRecipientColumnDefinition(string folderName)
        {
            // The fallback OwnerGUID is rendered through ItemOwner, so by default the item owner
            // appears as the recipient.
            string columnName = folderName switch
            {
                "Calendar" => "Recipient",
                "Emails" => "To",
                "Tasks" => "Solver",
                "WorkReports" => "UserName",
                _ => "OwnerGUID"
            };
            return hubGrid.GetTableView(folderName, itemStore).GetColumn(columnName);
        }

        /// <summary>
        /// Checks the table view's database columns rather than the query column list.
        /// GetCteFieldList and GetFieldsTypes use this check to decide whether RowID is present.
        /// </summary>
        private bool IsCategoriesColumnGrouped()
            => tableView.DatabaseColumns.Contains("CategoriesGrouped");

        #endregion IGridDataProvider
    }
}
