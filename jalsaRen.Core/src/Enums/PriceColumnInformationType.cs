namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Types of information in price columns.
  /// </summary>
  /// <remarks>
  /// Correspond with resource constants - IPRPriceType.
  /// </remarks>
  public enum PriceColumnInformationType
  {
    /// <summary>
    /// Order gives the numbers 0 to 4; keep it in step with IPRPriceType.
    /// </summary>
    PriceColumnName,
    PriceInDefaultCurrencyColumnName,
    CurrencyColumnName,
    PriceInParentCurrencyColumnName,
    PriceChangedColumnName,
    /// <summary>
    /// Every column derived from a price column: in default currency, in parent currency and its
    /// change date.
    /// </summary>
    AllColumns,

    // The same kinds under the names that the import and GUI code use.
    CurrencyExchangeDefaultPriceFields = PriceInDefaultCurrencyColumnName,
    CurrencyExchangeCurrencyFields = CurrencyColumnName,
    DefaultColumn = PriceInDefaultCurrencyColumnName
  }
}
