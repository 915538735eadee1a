namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains registers available for searching and importing from them.
  /// </summary>
  public enum CompaniesRegisters
  {
    /// <summary>
    /// Plain values from 0 in declaration order; reordering renumbers them.
    /// </summary>
    VIES,
    ARES,
    ORSR
  }
}
