namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Visual styles for application windows: classic, ribbon.
  /// </summary>
  public enum ApplicationVisualStyle
  {
    /// <summary>
    /// Menus and toolbars.
    /// </summary>
    Classic,

    /// <summary>
    /// Ribbon.
    /// </summary>
    Modern
  }
}
