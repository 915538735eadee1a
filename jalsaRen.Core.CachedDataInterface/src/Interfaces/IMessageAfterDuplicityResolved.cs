/*
 * Declares a contract that exposes one read-only message string.
 */
namespace jalsaRen.Core.CachedDataInterface.Interfaces
{
    public interface IMessageAfterDuplicityResolved
    {
        string Message { get; }
    }
}
