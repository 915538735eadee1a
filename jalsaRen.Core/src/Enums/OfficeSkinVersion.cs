namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// DevExpress skin version i.e. parameter for WindowsUISkinner of skin 'Office 2013 Dark Gray' (defined in OfficeSkins class).
  /// </summary>
  /// <remarks>
  /// Get<T>() accessor doesn't perform good when it's used for value which hasn't
  /// been actually stored under requested key. Then it use enums first declared valued.
  /// </remarks>
  public enum OfficeSkinVersion
  {
    /// <summary>
    /// Office2003 is declared first, so it is the value a read of a missing key yields.
    /// </summary>
    Office2003,
    Office2007,
    Office2010,
    Office2013,
    Office2016,
    Office2019
  }
}
