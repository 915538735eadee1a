/*
 * Delegate with the same shape as IFormManager.ExecuteCommand: a command and parameters in, an
 * object out.
 */
using System.Collections;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Remoting
{
    public delegate object NotifyCommandDelegate(RemoteCommands command, Hashtable parameters);
}
