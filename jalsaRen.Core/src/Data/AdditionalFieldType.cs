namespace jalsaRen.Core.Data
{
  /// <summary>
  /// Specifies types of additional fields.
  /// </summary>
  public enum AdditionalFieldType
  {
    /// <summary>
    /// No explicit values, so members are numbered 0 to 8 by order; reordering renumbers them.
    /// </summary>
    TextBox,
    ComboBox,
    NumericBox,
    Relation,
    CheckBox,
    LinkTextBox,
    DateEdit,
    MemoBox,
    MultiSelectComboBox
  }
}
