namespace jalsaRen.Core.Expressions
{
    /// <summary>
    /// Class for registry expression provider.
    /// </summary>
    public class RegistryValuesProvider : IExpressionValuesProvider
    {
        public string Name => "Registry";

        /// <summary>
        /// Returns the registry user setting value.
        /// </summary>
        /// <param name="key">Registery setting key.</param>
        /// <returns>Registery setting value.</returns>
        public string GetValue(string key)
        {
            // Missing settings give an empty string instead of null, so the formatter never fails
            // on an unknown registry key.
            return RegistrySettings.GetStringUserSetting(key, string.Empty, "Software\\Memos\\jalsaRen Outlook Client", false);
        }
    }
}
