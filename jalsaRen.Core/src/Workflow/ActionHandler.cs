/*
 * Helpers that run workflow actions against an item store. They load action definitions stored as
 * Actions items and evaluate conditions through a resolver picked by condition type. They also
 * turn action parameters into values: a parameter starting with SQL# is a query, anything else is
 * text. Variables written as $Name[Column] are read from a dictionary of context items. In queries
 * they become numbered @ParameterN parameters, and in text they are replaced by the value itself.
 * Query results pass back through ReplaceQueryParametersWithValues, so parameter names in returned
 * text turn back into escaped values.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow.ConditionResolvers;
using jalsaRen.Core.Xml.Actions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Action = jalsaRen.Core.Xml.Actions.Action;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;

namespace jalsaRen.Core.Workflow
{
    public static class ActionHandler
    {
        private const string SQL_COMMAND = "SQL#";

        public static string SqlCommandPrefix => SQL_COMMAND;

        /// <summary>
        /// A new ConditionResolverFactory is built around the local store on every call, and the
        /// resolver it returns for condition.Type does the evaluation.
        /// </summary>
        public static bool EvaluateCondition(Action condition, EvaluationContext context, ILocalItemStore itemStore)
        {
            if (condition == null)
            {
                throw new ArgumentNullException(nameof(condition));
            }

            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            var resolverFactory = new ConditionResolverFactory(itemStore);
            var resolver = resolverFactory.GetResolver(condition.Type);
            return resolver.Evaluate(condition, context);
        }

        /// <summary>
        /// Loads the single Actions item with this GUID and asks it for requirements; the loaded
        /// CustomActions is used without a null check.
        /// </summary>
        public static Action[] GetRequirements(IItemStore itemStore, Guid actionGuid, ActionEventType eventType, bool onlyRecurrent)
        {
            var customActions = GetCustomActions(itemStore, actionGuid);
            var actions = customActions.GetRequirements(eventType, onlyRecurrent);
            return actions;
        }

        public static Action[] GetActions(IItemStore itemStore, Guid actionGuid, ActionEventType eventType, bool onlyRecurrent)
        {
            var customActions = GetCustomActions(itemStore, actionGuid);
            var actions = customActions.GetActions(eventType, onlyRecurrent);
            return actions;
        }

        /// <summary>
        /// Collects the actions of every Actions item whose ObjectTypeID matches. Null is returned
        /// only when the store search returns null. Items that yield no actions are skipped, so the
        /// result may be an empty array.
        /// </summary>
        public static Action[] GetActions(IItemStore itemStore, byte objectTypeId, ActionEventType eventType, bool onlyRecurrent)
        {
            var customFormActionItems = GetCustomActions(itemStore, objectTypeId);
            if (customFormActionItems == null)
            {
                return null;
            }

            var actions = new List<Action>(10);
            foreach (var customFormActionItem in customFormActionItems)
            {
                var customFormActions = customFormActionItem.GetActions(eventType, onlyRecurrent);
                if (customFormActions != null)
                {
                    actions.AddRange(customFormActions);
                }
            }
            return actions.ToArray();
        }

        /// <summary>
        /// Parses the command from the parameter of the action. If this method fails to parse
        /// the command the null value is returned, otherwise the sql command.
        /// </summary>
        /// <param name="parameter">The parameter of the action from which the sql command should be parsed.</param>
        /// <returns>The sql command from the parameter of the action; or the null value if fails to parse it.</returns>
        public static string ParseCommandFromParameter(string parameter)
        {
            if (string.IsNullOrEmpty(parameter))
            {
                return null;
            }

            var result = default(string);
            // The match is case-sensitive: "SQL#SELECT 1" gives "SELECT 1", "SQL#" alone gives an
            // empty string, and "sql#SELECT 1" gives null.
            if (parameter.StartsWith(SQL_COMMAND))
            {
                result = parameter.Substring(SQL_COMMAND.Length);
            }
            return result;
        }

        /// <summary>
        /// Replaces the system variables($CurrentUser etc.) in specified query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="items">The outlook items.</param>
        /// <param name="queryParameters">The output query parameters, which corespond to variables in specified query <paramref name="query"/>; or null value if specified <paramref name="query"/> does not contain any variable.</param>
        /// <returns>The query in which replaced system variable names with parameter names.</returns>
        public static string ReplaceSystemVariablesInQuery(string query, Dictionary<string, OutlookItem> items, out DbQueryParameter[] queryParameters)
        {
            queryParameters = null;

            if (query == null)
            {
                return null;
            }

            // A variable runs from the last '$' up to the next ']', so "$Task[Subject]" is one
            // variable. When none is found, the query comes back unchanged and queryParameters
            // stays null.
            string[] variables = ParseVariables(query);
            if (variables.IsEmpty())
            {
                return query;
            }

            List<DbQueryParameter> parameters = new List<DbQueryParameter>();
            foreach (var variable in variables)
            {
                var parser = new VariableParser(variable);
                // Variables whose name is not a key of items stay in the query as written. Once
                // any variable is found, items must be non-null or ContainsKey throws.
                if (items.ContainsKey(parser.VariableName))
                {
                    // Numbering follows how many parameters exist so far: the first matched
                    // variable becomes @Parameter1, the second @Parameter2.
                    var parameter = string.Format("@Parameter" + (parameters.Count + 1));

                    var value = default(object);
                    if (items.TryGetValue(parser.VariableName, out var item)
                        && item != null)
                    {
                        // A key that maps to a null item still gets a parameter, with a null
                        // value.
                        value = GetValue(parser.ColumnName, item);
                    }

                    parameters.Add(new DbQueryParameter(parameter, value));

                    // A quoted occurrence such as '$Task[Subject]' becomes the bare parameter when
                    // the value is a string. Otherwise it becomes a quoted, escaped literal, so an
                    // int 5 gives '5'. Remaining unquoted occurrences then become the parameter.
                    // Replace changes every occurrence, so a variable that appears twice is fully
                    // replaced on its first pass. Its second pass then adds a parameter whose name
                    // is no longer in the query.
                    query = query
                        .Replace("'" + variable + "'", value is string ? parameter : "'" + Utility.EscapeStringForSQLQuery(Convert.ToString(value)) + "'")
                        .Replace(variable, parameter);
                }
            }
            // This may be an empty array when variables were found but none matched a context
            // item.
            queryParameters = parameters.ToArray();
            return query;
        }

        public static string ReplaceSystemVariables(string parameter, Dictionary<string, OutlookItem> items)
        {
            if (parameter == null)
            {
                return null;
            }

            // Same variable scan as the query variant, but values go straight into the text, with
            // no parameters and no escaping.
            string[] variables = ParseVariables(parameter);
            if (variables.IsEmpty())
            {
                return parameter;
            }

            foreach (var variable in variables)
            {
                VariableParser analyzer = new VariableParser(variable);
                if (items.ContainsKey(analyzer.VariableName))
                {
                    var value = default(object);
                    if (items.TryGetValue(analyzer.VariableName, out var item)
                        && item != null)
                    {
                        value = GetValue(analyzer.ColumnName, item);
                    }

                    // Passing null as the new text to Replace removes the variable from the
                    // string.
                    parameter = parameter.Replace(variable, (value != null) ? value.ToString() : null);
                }
            }
            return parameter;
        }

        public static string ConvertQueryIntoOneLine(string query)
        {
            // Tabs and line breaks become spaces, then runs of two or more spaces collapse to one:
            // "a\r\n\tb" becomes "a   b" and then "a b".
            return Regex.Replace(Regex.Replace(query, @"\t|\n|\r", " "), @"[ ]{2,}", " ");
        }

        /// <summary>
        /// Unlike ParseVariables, this returns only names, read from '$' to '['. "$Task[Subject]
        /// $Task[Due]" yields just "Task", because duplicates are dropped. A '$' is forgotten when
        /// a later '$' comes before any '['.
        /// </summary>
        public static string[] GetUsedVariables(string parameter)
        {
            if (string.IsNullOrEmpty(parameter))
            {
                return null;
            }

            var result = new List<string>();
            var params1 = parameter.ToCharArray();
            var dollarIndex = -1;
            for (var i = 0; i < params1.Length; i++)
            {
                var c = params1[i];

                if (c.Equals('$'))
                {
                    dollarIndex = i;
                }
                else if (c.Equals('['))
                {
                    if (dollarIndex != -1)
                    {
                        var variableName = parameter.Substring(dollarIndex + 1, i - dollarIndex - 1);
                        if (!result.Contains(variableName))
                        {
                            result.Add(variableName);
                        }

                        dollarIndex = -1;
                    }
                }
            }
            return result.ToArray();
        }

        public static IList<IDictionary<string, string>> GetRelationItemsValues(ILocalItemStore itemStore, string parameter, Dictionary<string, OutlookItem> items)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            // ParseCommandSequence returns null for text without the SQL# prefix; this branch
            // returns an empty list rather than null.
            var queries = ParseCommandSequence(parameter);
            if (queries.IsEmpty())
            {
                return new List<IDictionary<string, string>>();
            }

            return GetRelationItemsValuesFromQueries(itemStore, queries, items);
        }

        public static IList<IDictionary<string, string>> GetRelationItemsValuesFromQueries(ILocalItemStore itemStore, IEnumerable<string> queries, Dictionary<string, OutlookItem> items)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (queries == null)
            {
                throw new ArgumentNullException(nameof(queries));
            }

            IList<IDictionary<string, string>> result = new List<IDictionary<string, string>>();
            // Each query numbers its parameters from @Parameter1 again, and the rows of all
            // queries are appended to one list.
            foreach (var query in queries)
            {
                var newQuery = ReplaceSystemVariablesInQuery(query, items, out DbQueryParameter[] parameters);
                var outlookItemInfosDs = SearchItemsIntoDataSet(itemStore, newQuery, parameters);
                // Only the first table is checked for rows; when it has some, rows from every
                // table in the data set are taken.
                if (outlookItemInfosDs != null
                    && outlookItemInfosDs.Tables.Count > 0
                    && outlookItemInfosDs.Tables[0].Rows.Count > 0)
                {
                    foreach (DataTable table in outlookItemInfosDs.Tables)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            IDictionary<string, string> values = new Dictionary<string, string>();
                            foreach (DataColumn column in table.Columns)
                            {
                                // A DBNull cell gives an empty string through ToString, and
                                // parameter names in the cell text are replaced by their escaped
                                // values.
                                values[column.ColumnName] = ReplaceQueryParametersWithValues(row[column.ColumnName].ToString(), parameters);
                            }
                            result.Add(values);
                        }
                    }
                }
            }
            return result;
        }

        public static string ComposeCommandSequence(List<string> commands)
        {
            if ((commands == null) || (commands.Count == 0))
            {
                return string.Empty;
            }

            var cmdSequence = new StringBuilder(256);

            foreach (var cmd in commands)
            {
                if (cmd.Contains("{"))
                {
                    throw new InvalidOperationException("Invalid character '{' in the command");
                }
                if (cmd.Contains("}"))
                {
                    throw new InvalidOperationException("Invalid character '}' in the command");
                }
                // Braces are rejected because ParseCommandSequence strips every brace. For
                // example, ["A", "B"] becomes "{SQL#A}{SQL#B}".
                cmdSequence.Append("{").Append(SQL_COMMAND).Append(cmd).Append("}");
            }

            return cmdSequence.ToString();
        }

        public static List<string> ParseCommandSequence(string commandSequence)
        {
            // Null input, whitespace-only input and text without the prefix all return null rather
            // than an empty list.
            if (string.IsNullOrEmpty(commandSequence) || commandSequence.Trim().Length == 0 || !commandSequence.Contains(SQL_COMMAND))
            {
                return null;
            }

            // "{SQL#A}{SQL#B}" loses its braces to become "SQL#ASQL#B", then splits into ["A",
            // "B"]. Text before the first prefix becomes an entry of its own, and a command that
            // itself contains SQL# is split in two.
            string[] commands = commandSequence.Replace("}", "").Replace("{", "").Split(new string[] { SQL_COMMAND }, StringSplitOptions.RemoveEmptyEntries);

            var commandSequenceList = new List<string>(commands.Length);
            commandSequenceList.AddRange(commands);

            return commandSequenceList;
        }

        /// <summary>
        /// Any failure of the store search is rethrown as WorkflowDefinitionException, with the
        /// original as inner exception.
        /// </summary>
        private static DataSet SearchItemsIntoDataSet(ILocalItemStore itemStore, string query, IEnumerable<DbQueryParameter> queryParameters = null)
        {
            try
            {
                return itemStore.SearchItemsIntoDataSet(query, queryParameters);
            }
            catch (Exception e)
            {
                throw new WorkflowDefinitionException("Cannot search for items", e);
            }
        }

        public static string GetParameterValue(string parameter, Dictionary<string, OutlookItem> contextItems, ILocalItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            // A SQL# parameter runs as a query and yields its first cell; anything else, null
            // included, goes to text substitution. The bare prefix "SQL#" yields an empty query,
            // which GetParameterValueFromQuery rejects with ArgumentNullException.
            string query = ParseCommandFromParameter(parameter);
            if (query != null)
            {
                return GetParameterValueFromQuery(query, contextItems, itemStore);
            }
            else
            {
                return ReplaceSystemVariables(parameter, contextItems);
            }
        }

        public static IEnumerable GetParameterValues(string parameter, Dictionary<string, OutlookItem> contextItems, ILocalItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            string query = ParseCommandFromParameter(parameter);
            if (query != null)
            {
                return GetParameterValuesFromQuery(query, contextItems, itemStore);
            }
            else
            {
                // In this branch the result is a string, so enumerating it yields its characters.
                return ReplaceSystemVariables(parameter, contextItems);
            }
        }

        public static string GetParameterValueFromQuery(string query, Dictionary<string, OutlookItem> contextItems, ILocalItemStore itemStore)
        {
            if (string.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException(nameof(query));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            string newQuery = ReplaceSystemVariablesInQuery(query, contextItems, out DbQueryParameter[] parameters);

            var results = SearchItemsIntoDataSet(itemStore, newQuery, parameters);
            if (results.DataSetHasData() == false)
            {
                return null;
            }
            // Only the first column of the first row is used; DBNull becomes null, which
            // ReplaceQueryParametersWithValues passes through unchanged.
            return ReplaceQueryParametersWithValues(Convert.IsDBNull(results.Tables[0].Rows[0][0]) ? null : results.Tables[0].Rows[0][0].ToString(), parameters);
        }

        public static IEnumerable GetParameterValuesFromQuery(string query, Dictionary<string, OutlookItem> contextItems, ILocalItemStore itemStore)
        {
            if (string.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException(nameof(query));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            string newQuery = ReplaceSystemVariablesInQuery(query, contextItems, out DbQueryParameter[] parameters);

            var results = SearchItemsIntoDataSet(itemStore, newQuery, parameters);
            if (results.DataSetHasData() == false)
            {
                return null;
            }
            // Takes the first column of every row. String cells get their parameter names replaced
            // by values, and other cells, DBNull included, are returned unchanged in an object
            // array.
            return results.GetDataTable()
                .Rows.OfType<DataRow>()
                .Select(x =>
                {
                    if (x[0] is string)
                    {
                        return ReplaceQueryParametersWithValues((string)x[0], parameters);
                    }
                    return x[0];
                })
                .ToArray();
        }

        private static string ReplaceQueryParametersWithValues(string value, DbQueryParameter[] parameters)
        {
            if (string.IsNullOrEmpty(value) || parameters.IsEmpty())
            {
                return value;
            }

            // Reverse order matters once there are ten or more parameters. @Parameter10 is
            // replaced before @Parameter1, which would otherwise match its first eleven characters
            // and leave a stray 0.
            foreach (var parameter in Enumerable.Reverse(parameters))
            {
                // Values are inserted escaped but unquoted; a null value becomes an empty string
                // through Convert.ToString.
                value = value.Replace(parameter.Name, Utility.EscapeStringForSQLQuery(Convert.ToString(parameter.Value)));
            }
            return value;
        }

        /// <summary>
        /// Names are compared case-sensitively. ItemID gives the item's GUID as a string,
        /// FolderName and ParentID both give the folder name, and any other name goes to the item's
        /// indexer.
        /// </summary>
        private static object GetValue(string columnName, OutlookItem item)
        {
            if (columnName.Equals("ItemID"))
            {
                return item.ItemGuid.ToString();
            }

            if (columnName.Equals("FolderName") || columnName.Equals("ParentID"))
            {
                return item.FolderName;
            }

            return item[columnName];
        }

        private static string[] ParseVariables(string parameter)
        {
            if (parameter == null)
            {
                return null;
            }

            var result = new List<string>();
            var params1 = parameter.ToCharArray();
            var dollarIndex = -1;
            for (var i = 0; i < params1.Length; i++)
            {
                var c = params1[i];

                if (c.Equals('$'))
                {
                    dollarIndex = i;
                }
                else if (c.Equals(']') && dollarIndex != -1)
                {
                    result.Add(parameter.Substring(dollarIndex, i - dollarIndex + 1));
                    dollarIndex = -1;
                }
            }
            return result.ToArray();
        }

        private static CustomActions GetCustomActions(IItemStore itemStore, Guid actionGuid)
        {
            return CustomActions.Load(itemStore.LoadItem(actionGuid, "Actions"));
        }

        private static CustomActions[] GetCustomActions(IItemStore itemStore, byte objectTypeId)
        {
            // The type id is written into the search text as a quoted number, so 5 gives
            // ObjectTypeID = '5'.
            var query = $"ObjectTypeID = '{objectTypeId}'";
            var actionItems = itemStore.SearchItems(query, "Actions");
            if (actionItems == null)
            {
                return null;
            }

            // Items for which CustomActions.Load returns null are left out of the array.
            var customFormActionItems = new List<CustomActions>(actionItems.Length);
            foreach (var actionItem in actionItems)
            {
                var customFormActionItem = CustomActions.Load(actionItem);
                if (customFormActionItem != null)
                {
                    customFormActionItems.Add(customFormActionItem);
                }
            }
            return customFormActionItems.ToArray();
        }
    }
}
