namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains protocols valid for ClickToCall link.
  /// </summary>
  public enum ClickToCallSchemes
  {
    /// <summary>
    /// Common protocol CallTo.
    /// </summary>
    CallTo,
    /// <summary>
    /// Protocol for cellular phones.
    /// </summary>
    Tel,
    /// <summary>
    /// Protocol for SIP.
    /// </summary>
    Sip
  }
}
