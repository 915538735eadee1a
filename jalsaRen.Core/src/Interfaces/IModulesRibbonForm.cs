namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Interface for modules having a ribbon button representing a grouped view
  /// </summary>
  public interface IModulesRibbonForm
  {
    /// <summary>
    /// Called when the grouped view behind the ribbon button has changed.
    /// </summary>
    void RefreshRibbon();
  }
}
