/*
 * Imports currency fields as values of the currency enumeration and enforces the licence limit on
 * multiple currencies. ProcessField runs the base enumeration copy; if that reported no failure
 * and the field is still unset, it writes the default currency. TrySetValue lets the default
 * currency through unchecked and rejects any other currency when the active-currency limit is
 * exceeded or the currency is inactive. The default currency Guid is fetched once and cached for
 * the processor's lifetime.
 */
using System;
using jalsaRen.Core.Constants;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    public class FillCurrencyProcessor : CopyEnumerationFieldsData
    {
        /// <summary>
        /// The licence functionality whose restriction caps how many currencies may exist.
        /// </summary>
        private const Functionality restrictingFunctionality = Functionality.MultipleCurrencies;

        private readonly CurrencyExchangeRateHelper currencyExchangeRateHelper;
        /// <summary>
        /// Cache filled on first use by GetDefaultCurrency.
        /// </summary>
        private Guid? defaultCurrencyGuid;

        /// <summary>
        /// Initializes a new instance of the <see cref="FillCurrencyProcessor"/> class.
        /// </summary>
        public FillCurrencyProcessor(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider)
            : base(itemStore, fieldsProvider.GetDefaultCurrencyFields())
        {
            currencyExchangeRateHelper = new CurrencyExchangeRateHelper(itemStore, false);
        }
        
        protected override bool SuppressReadOnlyCheckOnFieldDuringProcess => true;

        protected override void ProcessField(
            ImportItemContainer itemContainer,
            ImportFieldDefinition importFieldDefinition,
            Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            // Only the wrapper callback clears this flag, so the default is applied only when the
            // base reported no failure.
            bool baseProcessOperationResult = true;

            base.ProcessField(
                itemContainer,
                importFieldDefinition,
                result =>
                    {
                        baseProcessOperationResult = false;
                        onProcessOperationFailed(result);
                    });
            
            if (!baseProcessOperationResult)
            {
                return;
            }

            // A blank currency cell leaves the field unset, so the item gets the default currency;
            // if that write fails, an invalid-format result is reported.
            if (!itemContainer.Item.IsValueSet(importFieldDefinition.InternalName))
            {
                var defaultCurrency = GetDefaultCurrency();
                if (!itemContainer.Item.TrySetFieldValue(importFieldDefinition.InternalName, typeof(Guid), defaultCurrency))
                {
                    onProcessOperationFailed(CreateInvalidFormatResult(itemContainer, importFieldDefinition));
                    return;
                }
            }
        }

        public override bool TrySetValue(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, out IImportItemProcessorResult result, object newValue = null)
        {
            var defaultCurrency = GetDefaultCurrency();
            // Only Guid values are checked; anything else goes straight to the base.
            if (newValue is Guid)
            {
                Guid newCurrencyGuid = (Guid)newValue;

                if (newCurrencyGuid != GetDefaultCurrency())
                {
                    // the restriction must be checked only when it's not the default currency (which is always active)
                    int itemsCount;
                    LicenseRestriction restriction;
                    // The licence check comes before the active check, so an exceeded limit is
                    // reported even for an active currency.
                    if (!CheckActiveCurrenciesLimit(out restriction, out itemsCount))
                    {
                        result = new LicenseLimitExceededResult(restrictingFunctionality, restriction, itemContainer, fieldDefinition, itemsCount, defaultCurrency);
                        return false;
                    }
                    
                    if (!IsCurrencyActive(newCurrencyGuid))
                    {
                        result = new EnumValueIsInactiveResult(itemContainer, fieldDefinition, "Reasons_CurrencyIsNotActive");
                        return false;
                    }
                }
            }

            return base.TrySetValue(itemContainer, fieldDefinition, out result, newValue);
        }

        private bool IsCurrencyActive(Guid newCurrencyGuid)
        {
            var enumManager = new EnumerationsManager(itemStore);
            // The Visible flag of the enumeration value is what counts as active here.
            return enumManager.GetEnumValueItem(newCurrencyGuid, EnumTypes.Currency).Visible;
        }

        /// <summary>
        /// Passes when no restriction applies or it does not limit. Otherwise it counts the values
        /// LoadEnumeration returns and compares them with CurrentLimit: a limit of 3 with 3 values
        /// passes, and 4 fails. itemsCount stays -1 when no count is taken.
        /// </summary>
        private bool CheckActiveCurrenciesLimit(out LicenseRestriction restriction, out int itemsCount)
        {
            itemsCount = -1;

            if (!itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(restrictingFunctionality, out restriction))
            {
                return true; // the restriction doesn't apply in this situation
            }

            if (!restriction.IsLimiting)
            {
                return true; // the restriction doesn't limit the current product or doesn't restrict the current product at all
            }

            var enumManager = new EnumerationsManager(itemStore);
            var enums = enumManager.LoadEnumeration(EnumTypes.Currency, true, null);
            itemsCount = enums.Length;
            return itemsCount <= restriction.CurrentLimit;
        }

        protected override string GetEnumerationType(ImportFieldDefinition field)
        {
            return EnumTypes.Currency;
        }

        private Guid GetDefaultCurrency()
        {
            // The helper is called only while the cache is null; the assignment expression both
            // stores the Guid and returns it.
            return defaultCurrencyGuid ?? (defaultCurrencyGuid = currencyExchangeRateHelper.GetDefaultCurrencyIdentifier()).Value;
        }
    }
}
