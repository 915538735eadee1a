/*
 * Currency box that hides the currency selector and, on each load, sets the amount's unit to the
 * store's default currency.
 */
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;

namespace EFMarketing.Controls
{
    public class MarketingCurrencyBoxBase : jalsaRenCurrencyBox
    {
        public MarketingCurrencyBoxBase()
        {
            DisplayCurrencyEnum = false;
        }

        /// <summary>
        /// Both arguments are ignored, so the unit never comes from the item itself.
        /// </summary>
        public override void LoadCurrencyInfo(jalsaRen.Core.Data.OutlookItem diItem, bool isUpdating)
        {
            nbCurrencyValue.Unit = GetDefaultCurrencyEnumValue();
        }

        private string GetDefaultCurrencyEnumValue()
        {
            var currencyExchangeRateHelper = new jalsaRen.Core.Data.Helpers.CurrencyExchangeRateHelper(ItemStore);
            var enumerationsManager = new EnumerationsManager(ItemStore);

            // The default currency identifier is turned into the value of the Currency
            // enumeration.
            return enumerationsManager.GetEnumValue(currencyExchangeRateHelper.GetDefaultCurrencyIdentifier(), "Currency");
        }
    }
}
