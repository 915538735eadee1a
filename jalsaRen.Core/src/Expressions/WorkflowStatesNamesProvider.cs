/*
 * Produces a comma-separated list of quoted workflow state names for WorkflowStatesNames
 * expressions. The second parameter names a global setting, and its value replaces that parameter
 * before both parameters go to the item store's GetAllWorkflowStatesWithName table-valued
 * function. Each returned ItemGUID is then resolved through the enumerations manager to its value
 * text.
 */
namespace jalsaRen.Core.Expressions
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Class for workflow states names expression provider.
    /// </summary>
    public class WorkflowStatesNamesProvider : ValuesProviderBase
    {
        private readonly GlobalSettingsManager globalSettingsManager;

        private readonly EnumerationsManager enumerationsManager;

        public WorkflowStatesNamesProvider(IItemStore itemStore) : base(itemStore)
        {
            this.globalSettingsManager = new GlobalSettingsManager(itemStore);
            this.enumerationsManager = new EnumerationsManager(itemStore, true);
        }

        public override string Name => "WorkflowStatesNames";

        /// <summary>
        /// Returns comma separated quoted names of workflow states.
        /// </summary>
        /// <param name="parameters">Two parameters; the second one is a global setting name whose value is passed on.</param>
        /// <returns>The result of expression.</returns>
        public override string GetValue(string parameters)
        {            
            // Expects exactly two comma-separated parameters in parentheses, e.g. "(a, b)".
            var providerParams = this.GetProviderParameters(parameters, 2);
            // Replaces the setting name with the setting's value, or with null when GetSetting
            // returns null.
            providerParams[1] = this.GetGlobalSettingsValue(providerParams[1]);           

            DataSet result = this.itemStore.ExecuteTableValuedFunction("GetAllWorkflowStatesWithName", providerParams);

            // A result with no rows, or no tables, yields "?" rather than an empty list.
            if (!result.DataSetHasData())
            {
                return "?";
            }

            string names = string.Empty;

            List<string> nameList = new List<string>();
            foreach (DataRow row in result.GetDataTable().Select())
            {
                var itemGuid = (Guid?)row["ItemGUID"];
                EnumValueItem enumValueItem;
                // Every state GUID must resolve to an enumeration value; one that doesn't aborts
                // the whole expression.
                if (!this.enumerationsManager.TryGetEnumValueItem(itemGuid.Value, out enumValueItem))
                {
                    throw new InvalidOperationException(string.Format("Enum value could not be obtained for stateGuid = '{0}'", itemGuid.Value));
                }

                // Names are deduplicated by text, keeping first-seen order: row texts New, Done,
                // New produce 'New','Done'.
                if (nameList.Contains(enumValueItem.Text))
                {
                    continue;
                }

                nameList.Add(enumValueItem.Text);
                // A comma goes only between entries, never before the first.
                var separator = (names.Length > 0 ? "," : string.Empty);
                names += separator +  "'" + enumValueItem.Text + "'";
            }

            return names;
        }

        private string GetGlobalSettingsValue(string name)
        {
            return this.globalSettingsManager.GetSetting(name)?.ToString();
        }
    }
}
