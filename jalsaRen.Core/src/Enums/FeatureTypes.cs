namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Available features of jalsaRen for Outlook.
  /// </summary>
  public enum FeatureTypes
  {
    /// <summary>
    /// Numbered 0 to 5 by order; ContactsAndCompanies is the default.
    /// </summary>
    ContactsAndCompanies,
    Sales,
    Projects,
    MarketingCampaigns,
    QuotesAndBilling,
    TimeSheetsAndPlanning
  }
}
