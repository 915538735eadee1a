namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Types of company duplicity check type when importing.
  /// </summary>
  public enum CompanyDuplicityCheckType
  {
    /// <summary>
    /// NoCheck is 0, so the default skips the duplicity check.
    /// </summary>
    NoCheck = 0,
    CheckByIdentificationNumber = 1,
    CheckByVat = 2
  }
}
