namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains types of source entity for Address.
  /// </summary>
  public enum AddressSource
  {
    /// <summary>
    /// Customer is 0, so it is the default address source.
    /// </summary>
    Customer,
    ContactPerson
  }
}
