namespace jalsaRen.Core.Proxy
{
    using System.Runtime.InteropServices;

    public partial class DomainProxyBase
    {
        /// <summary>
        /// The runtime host COM class (mscoree) whose ICorRuntimeHost enumerates the domains.
        /// </summary>
        [ComImport]
        [Guid("CB2F6723-AB3A-11D2-9C40-00C04FA30A3E")]
        private class CorRuntimeHost
        {
        }
    }
}
