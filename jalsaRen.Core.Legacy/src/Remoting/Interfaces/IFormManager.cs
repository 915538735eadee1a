/*
 * Remoting contract that runs a RemoteCommands value with Hashtable parameters and returns an
 * object.
 */
using System.Collections;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Remoting.Interfaces
{
    public interface IFormManager
    {
        object ExecuteCommand(RemoteCommands command, Hashtable parameters);
    }
}
