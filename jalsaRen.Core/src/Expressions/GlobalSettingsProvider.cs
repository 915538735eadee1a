namespace jalsaRen.Core.Expressions
{
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Class for globa setting expression provider.
    /// </summary>
    public class GlobalSettingsProvider : IExpressionValuesProvider
    {
        private readonly GlobalSettingsManager globalSettingsManager;

        public GlobalSettingsProvider(IItemStore itemStore)
        {
            // Each provider builds its own settings manager from the item store.
            this.globalSettingsManager = new GlobalSettingsManager(itemStore);
        }

        public string Name => "GlobalSettings";

        /// <summary>
        /// Returns a global setting value based on setting name.
        /// </summary>
        /// <param name="key">Global setting name.</param>
        /// <returns>The result of expression.</returns>
        public string GetValue(string key)
        {
            // A missing setting yields null, which the formatter reports as an error.
            return this.globalSettingsManager.GetSetting(key)?.ToString();
        }
    }
}
