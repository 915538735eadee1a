namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Types of responses recognized for campaign e-mail.
  /// </summary>
  public enum EmailCampaignResponseType
  {
    /// <summary>
    /// Numbering starts at 1, so 0 is not a named response type.
    /// </summary>
    Sent = 1,
    Delivered = 2,
    /// <summary>
    /// Logged with token for tracking web response.
    /// </summary>
    Viewed = 3,
    /// <summary>
    /// Logged with token for tracking web response.
    /// </summary>
    Logout = 4,
    NotDelivered = 5,
    LinkOpened = 6,
    MarkedAsSpam = 7
  }
}
