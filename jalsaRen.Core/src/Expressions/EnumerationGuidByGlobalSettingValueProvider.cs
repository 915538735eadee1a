namespace jalsaRen.Core.Expressions
{
    using System;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Class for Enumeration Guid By Global Settings Value expression provider.
    /// </summary>
    public class EnumerationGuidByGlobalSettingValueProvider : ValuesProviderBase
    {
        private readonly GlobalSettingsManager globalSettingsManager;

        private readonly EnumerationsManager enumerationsManager;

        public EnumerationGuidByGlobalSettingValueProvider(IItemStore itemStore) : base(itemStore)
        {
            this.globalSettingsManager = new GlobalSettingsManager(itemStore);
            this.enumerationsManager = new EnumerationsManager(itemStore, true);
        }

        public override string Name => "EnumerationGuidByGlobalSettingValue";

        /// <summary>
        /// Returns enum guid by providing enum name and global setting e.g.: jalsaRenEmailAddresssRfType:OutlookMailFolderFilter.
        /// </summary>
        /// <param name="parameters">Enum name and global setting name.</param>
        /// <returns>The result of expression.</returns>
        public override string GetValue(string parameters)
        {
            // Parameters are "(EnumName, GlobalSettingName)"; the setting's value is the enum
            // value name to look up.
            var providerParams = this.GetProviderParameters(parameters, 2);
            var settingValue = this.globalSettingsManager.GetSetting(providerParams[1])?.ToString();

            Guid? enumGuid = null;
            if (!string.IsNullOrEmpty(settingValue))
            {
                // A missing enum value leaves the guid null, so the result becomes "?".
                enumGuid = this.enumerationsManager.GetEnumValueItemByName(settingValue, providerParams[0])?.ItemGuid;
            }

            // Found guids are wrapped in braces, for example "{" plus the D-format guid plus "}",
            // unlike EnumerationGuidProvider.
            return enumGuid.HasValue ? "{" + enumGuid + "}" : "?";
        }
    }
}
