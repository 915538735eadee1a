/*
 * Declares a contract with a boolean Resolve call and a nullable discard flag.
 */
namespace jalsaRen.Core.CachedDataInterface.Interfaces
{
    public interface IWebExceptionResolver
    {
        bool Resolve();
        bool? DiscardChanges { get; }
    }
}
