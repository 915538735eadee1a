namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains types of cart refresh logic.
  /// </summary>
  public enum CartRefreshLogicType
  {
    /// <summary>
    /// Plain Refresh is 0 and therefore the default refresh logic.
    /// </summary>
    Refresh,
    RefreshAndUpdateGoodsPrices,
    RefreshAndUpdateGoodsData
  }
}
