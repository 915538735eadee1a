using System;


namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// T is constrained to IItemStore classes so the action receives the concrete store type.
  /// </summary>
  public interface IClientVersionAwareItemStore<T> where T : class, IItemStore
  {
    /// <summary>
    /// Executes an action with the item store which has client version set.
    /// </summary>
    void ExecuteWithClientVersion(string clientVersion, Action<T> action);
  }

  /// <summary>
  /// Item store which can run actions with a client version set (see the generic form).
  /// </summary>
  public interface IClientVersionAwareItemStore : IItemStore
  {
  }
}
