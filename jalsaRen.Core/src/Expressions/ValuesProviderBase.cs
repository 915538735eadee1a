namespace jalsaRen.Core.Expressions
{
    using System;
    using System.Linq;

    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Base for providers whose key is a bracketed comma-separated parameter list instead of a
    /// plain key.
    /// </summary>
    public abstract class ValuesProviderBase : IExpressionValuesProvider
    {
        protected const string UNKNOWN_VALUE = "?";

        /// <summary>
        /// IItemStore object instance.
        /// </summary>
        protected readonly IItemStore itemStore;

        /// <summary>
        /// Gets the Expression provider name".
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Returns value from expression.
        /// </summary>
        /// <param name="key">Expression Key.</param>
        /// <returns>The result of expression.</returns>
        public abstract string GetValue(string key);

        /// <summary>
        /// Initializes a new instance of the <see cref="ValuesProviderBase"/> class.
        /// </summary>
        /// <param name="itemStore">IItemStore object instance.</param>
        public ValuesProviderBase(IItemStore itemStore)
        {
            this.itemStore = itemStore;
        }

        /// <summary>
        /// Helper method for parsing and settiong params.
        /// </summary>
        /// <param name="parameters">Enum name and global setting name e.g.:jalsaRenEmailAddresssRfType:OutlookMailFolderFilter.</param>
        /// <returns>Array with parmater values.</returns>
        protected string[] GetProviderParameters(string parameters, int parametersCount)
        {
            // Leading and trailing spaces are ignored before checking for the brackets.
            parameters = parameters.Trim();
            // At least one comma is required, so a single parameter can never be passed through
            // this helper.
            if (parameters.StartsWith("(") && parameters.EndsWith(")") && parameters.IndexOf(",") >= 0)
            {
                parameters = parameters.Substring(1, parameters.Length - 2);
                // Each part is trimmed, so "( A , B )" gives "A" and "B"; empty parts are kept.
                string[] providerParams = parameters.Split(',').Select(x => x.Trim()).ToArray();
                if (providerParams.Length == parametersCount)
                {
                    return providerParams;
                }
            }

            // The message names only EnumerationGuidByGlobalSettingValue but is raised for every
            // provider using this helper, and also for a wrong parameter count.
            throw new InvalidOperationException("EnumerationGuidByGlobalSettingValue parameters must contains EnumName and GlobalSettings name separated by comma and surrounded by brackets");
        }
    }
}
