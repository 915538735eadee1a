namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Default language of application.
  /// </summary>
  public enum DefaultLanguage
  {
    /// <summary>
    /// English.
    /// </summary>
    en = 0,

    /// <summary>
    ///  Czech.
    /// </summary>
    cs = 1,

    // German.
    de = 2,

    // Russian.
    ru = 3,

    // Slovak.
    sk = 4,

    /// <summary>
    /// Norwegian.
    /// </summary>
    no = 5
  }
}
