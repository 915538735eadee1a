/*
 * Contract for objects that keep a cache which callers can discard through PurgeCache.
 */
namespace jalsaRen.Core.Interfaces
{
  public interface ICacheable
  {
    void PurgeCache();
  }
}
