/*
 * Tracing hook whose WriteLine takes a message and writes nothing.
 */
using System.Runtime.InteropServices;

namespace dorveTra
{
    [ComVisible(false)]
    public static class jalsaRenTrace
    {
        public static void WriteLine(string message)
        {
        }
    }
}
