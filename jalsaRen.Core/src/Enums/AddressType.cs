namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains address types.
  /// </summary>
  public enum AddressType
  {
    /// <summary>
    /// Invoice is 0, so an unset AddressType reads as Invoice.
    /// </summary>
    Invoice,
    Postal
  }
}
