/*
 * Holds column names as compile-time string constants, so every use compiles to the same literal,
 * and a change takes effect only after the code that uses it is rebuilt.
 */
namespace jalsaRen.Core.Api.Pohoda.Constants
{
    /// <summary>
    /// Names of item columns that the Pohoda synchronization fields refer to.
    /// </summary>
    public static class ColumnNameConstants
    {
        /// <summary>
        /// This constant aliases the Pohoda synchronization field, so the two names always carry
        /// the same string.
        /// </summary>
        public const string ServerPohodaId = PohodaSynchronizationSystemFields.Server_PohodaId;
        public const string Customer = "Customer";
        public const string ContactPerson = "ContactPerson";
        public const string SuperiorItem = "SuperiorItem";
        public const string Currency = "Currency";
        /// <summary>
        /// Currency and CurrencyEn are separate columns, and each name must be used exactly as
        /// written.
        /// </summary>
        public const string CurrencyEn = "CurrencyEn";
        public const string GoodsItemGUID = "GoodsItemGUID";
        public const string PriceListGroupGUID = "PriceListGroupGUID";
        public const string SalePriceGUID = "SalePriceGUID";
        public const string Field = "Field";
        public const string MappedField = "MappedField";
    }
}
