namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains definitions of global settings value column types.
  /// </summary>
  public enum GlobalSettingsType
  {
    /// <summary>
    /// Explicit values 0 to 11, so reordering members does not renumber them.
    /// </summary>
    String = 0,
    Bit = 1,
    Integer = 2,
    Float = 3,
    MultiString = 4,
    ComboBox = 5,
    CheckedComboBox = 6,
    GroupsCheckedComboBox = 7,
    LastActivityCheckedComboBox = 8,
    TimeInterval = 9,
    CheckedList = 10,
    ItemsOrder = 11
  }
}
