namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Microsoft Office versions.
  /// </summary>
  public enum OfficeVersionType
  {
    /// <summary>
    /// No desktop Outlook found.
    /// </summary>
    None = -1,
    /// <summary>
    /// The web version of Outlook.
    /// </summary>
    Web = -2,
    /// <summary>
    /// Express edition (the add-in hides its relation tabs there); before every numbered version.
    /// </summary>
    Express = 0,
    /// <summary>
    /// Version 2003.
    /// </summary>
    Office2003 = 11,
    /// <summary>
    /// Version 2007.
    /// </summary>
    Office2007 = 12,
    /// <summary>
    /// Version 2010.
    /// </summary>
    Office2010 = 14,
    /// <summary>
    /// Version 2013.
    /// </summary>
    Office2013 = 15,
    /// <summary>
    /// Version 2016 (and Office 365).
    /// </summary>
    Office2016 = 16
  }
}
