/*
 * Remoting contract with a single Ping method that returns a boolean.
 */
namespace jalsaRen.Core.Remoting
{
    public interface IRemotable
    {
        bool Ping();
    }
}
