namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains definitions of link types.
  /// </summary>
  public enum LinkTypes
  {
    /// <summary>
    /// No known link. Some sort of command text entry probably.
    /// </summary>
    None,
    /// <summary>
    /// http/https protocol link.
    /// </summary>
    Http,
    /// <summary>
    /// mailto protocol link.
    /// </summary>
    Email,
    /// <summary>
    /// file:// protocol link.
    /// </summary>
    File,
    /// <summary>
    /// callto/sip/tel protocol link.
    /// </summary>
    ClickToCall,
    /// <summary>
    /// Custom protocol link, other than the above.
    /// </summary>
    Custom
  }
}
