namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Local item store that also knows the user's licence (the MS SQL, cached and in-memory stores).
  /// </summary>
  public interface IUserLicenseLocalItemStore : ILocalItemStore, IUserLicenseItemStore, IClientVersionAwareItemStore<IUserLicenseLocalItemStore>
  {
  }
}
