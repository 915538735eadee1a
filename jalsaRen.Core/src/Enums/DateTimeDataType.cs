namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains data types with time component.
  /// </summary>
  public enum DateTimeDataType
  {
    /// <summary>
    /// Type for dates from 1.1.1753 to 31.12.9999.
    /// </summary>
    DateTime,
    /// <summary>
    /// Type for dates from 1.1.1900 to 6.6.2079 with 1 minute precission.
    /// </summary>
    SmallDateTime,
    /// <summary>SQL date column: 0001-01-01 to 9999-12-31.</summary>
    Date
  }
}
