namespace jalsaRen.Core.Expressions
{
    using System;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Class for Enumeration Guid expression provider.
    /// </summary>
    public class EnumerationGuidProvider : ValuesProviderBase
    {
        private readonly EnumerationsManager enumerationsManager;

        public EnumerationGuidProvider(IItemStore itemStore) : base(itemStore)
        {
            this.enumerationsManager = new EnumerationsManager(itemStore, true);
        }

        public override string Name => "EnumerationGuid";

        /// <summary>
        /// Returns enum guid by providing enum name and enum value name.
        /// </summary>
        /// <param name="parameters">Enum name and enum value name e.g.: jalsaRenEmailAddresssRfType:From</param>
        /// <returns>The result of expression.</returns>
        public override string GetValue(string parameters)
        {
            // Parameters must be given as "(EnumName, ValueName)"; anything else throws.
            var providerParams = this.GetProviderParameters(parameters, 2);

            // Enum name
            var enumName = providerParams[0];

            // Enum item name
            var enumValueName = providerParams[1];

            Guid? guid = null;
            // Empty names skip the lookup and give the empty Guid.
            if (!string.IsNullOrEmpty(enumName) && !string.IsNullOrEmpty(enumValueName))
            {
                var enumValue = this.enumerationsManager.GetEnumValueItemByName(enumValueName, enumName);
                if (enumValue != null)
                {
                    guid = enumValue.ItemGuid;
                }
            }

            // Unknown enums or values give the all-zero Guid string in the default D format
            // without braces, not "?" like the other enumeration providers.
            return (guid ?? Guid.Empty).ToString();
        }
    }
}
