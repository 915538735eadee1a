/*
 * Disposable item store that exposes a helper for the user's license.
 */
using System;
using jalsaRen.Core.Licence;

namespace jalsaRen.Core.Interfaces
{
  public interface IUserLicenseItemStore : IItemStore, IDisposable
  {
    UserLicenseHelper UserLicenseHelper { get; }
  }
}
