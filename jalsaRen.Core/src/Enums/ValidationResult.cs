namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Represents result of validation.
  /// </summary>
  public enum ValidationResult
  {
    /// <summary>
    /// Value is correct.
    /// </summary>
    Pass,
    /// <summary>
    /// Value is not specified, which is not allowed.
    /// </summary>
    MandatoryFieldIsEmpty,
    /// <summary>
    /// Value is specified, but it is not allowed.
    /// </summary>
    OptionalFieldIsEmpty,
    /// <summary>
    /// Value is specified, but already used by other document.
    /// </summary>
    UniqueValueViolation
  }
}
