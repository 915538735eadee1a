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
    PriceChangedColumnName
  }
}
