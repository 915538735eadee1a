/*
 * Runs a delegate on the thread that owns a synchronizing object, such as a control, and turns any
 * failure into a logged error and a null result.
 */
using System;
using System.ComponentModel;

namespace jalsaRen.Core.Extensions
{
    public static class ISynchronizeInvokeExtensions
    {
        public static object SafeInvoke(this ISynchronizeInvoke control, Delegate method, params object[] args)
        {
            try
            {
                if (control.InvokeRequired)
                {
                    // Invoke marshals the call to the owning thread and blocks until it finishes,
                    // returning the delegate's result.
                    return control.Invoke(method, args);
                }

                else
                { 
                return method.DynamicInvoke(args);
                }
            }
            catch (Exception ex)
            {
                // Every exception, including one thrown by the delegate itself, ends here, so
                // callers cannot tell a failure from a delegate that returned null.
                Logger.LogError("Unable to invoke operation", ex);
                return null;
            }
        }
    }
}
