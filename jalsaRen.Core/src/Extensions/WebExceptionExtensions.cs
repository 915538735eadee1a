/*
 * Reports whether a WebException carries an HTTP 401 response; with no response the
 * null-conditional yields null and the result is false.
 */
using System.Net;

namespace jalsaRen.Core.Extensions
{
    public static class WebExceptionExtensions
    {
        public static bool IsUnauthorizedException(this WebException ex)
        {
            return ((HttpWebResponse)ex.Response)?.StatusCode == HttpStatusCode.Unauthorized;
        }
    }
}
