using System.Reflection;

namespace jalsaRen.Core.GUI.Helpers
{
    /// <summary>
    /// Calls methods of late-bound (IDispatch) objects, such as the script callbacks handed over by the web view.
    /// </summary>
    public static class IDispatchHelper
    {
        /// <summary>
        /// Invokes <paramref name="methodName"/> on <paramref name="dispatchObject"/>; a null or empty name invokes
        /// the object's default member (a script function is called this way).
        /// </summary>
        public static object InvokeDispMethod(object dispatchObject, string methodName, params object[] args)
        {
            if (dispatchObject == null)
            {
                return null;
            }

            return dispatchObject.GetType().InvokeMember(methodName ?? string.Empty, BindingFlags.InvokeMethod, null, dispatchObject, args);
        }
    }
}
