namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Task direction.
  /// </summary>
  public enum MailDirection
  {
    /// <summary>
    /// From contact to company.
    /// </summary>
    Incoming,
    /// <summary>
    /// From company to contact.
    /// </summary>
    Outgoing,
    /// <summary>
    /// Unknown onwership of mail.
    /// </summary>
    Unknown
  }
}
