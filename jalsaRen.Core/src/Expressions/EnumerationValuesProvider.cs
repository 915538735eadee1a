namespace jalsaRen.Core.Expressions
{
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Class for enumeration expresion provider.
    /// </summary>
    public class EnumerationValuesProvider : ValuesProviderBase
    {
        private readonly EnumerationsManager enumerationsManager;

        public EnumerationValuesProvider(IItemStore itemStore) : base(itemStore)
        {
            this.enumerationsManager = new EnumerationsManager(itemStore, true);
        }

        public override string Name => "EnumerationValue";

        /// <summary>
        /// Return a value by it's enum name and value identifier.
        /// </summary>
        /// <param name="parameters">String containging enum name and enum identifier: EnumClassName:ValueIdentifier(e.g.: jalsaRenEmailAddresssRfType:From)</param>
        /// <returns>The result of expression.</returns>
        public override string GetValue(string parameters)
        {
            // Parameters are "(EnumName, ValueName)" with the surrounding brackets required.
            var providerParams = this.GetProviderParameters(parameters, 2);

            // Enum name
            var enumName = providerParams[0];

            // Enum item name
            var enumValueName = providerParams[1];
            EnumValueItem enumValue = null;
            // Either name empty skips the lookup.
            if (!string.IsNullOrEmpty(enumName) && !string.IsNullOrEmpty(enumValueName))
            {
                enumValue = this.enumerationsManager.GetEnumValueItemByName(enumValueName, enumName);
            }

            // Unknown enums or values and values with null text all yield "?".
            return enumValue?.Text ?? "?";
        }
    }
}
