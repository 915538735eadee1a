namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Item version of an e-mail that tells its state: a draft has not been saved as a sent or
  /// received e-mail yet.
  /// </summary>
  public enum EmailStateVersion
  {
    Draft = 0
  }
}
