/*
 * Creates HttpWebRequest objects with shared defaults: a timeout, the system proxy with the
 * default credentials, pre-authentication, keep-alive and up to three automatic redirects.
 * ApiCaller obtains its requests from here.
 */
using System;
using System.Net;

namespace jalsaRen.Core.Net
{
    public static class WebRequestHelper
    {
        /// <summary>
        /// Runs once before the first use of the class, so the CertificateErrorResolver
        /// initialization happens before any request is created.
        /// </summary>
        static WebRequestHelper()
        {
            CertificateErrorResolver.Initialize(true);
        }

        public static HttpWebRequest Create(string url, int? timeout = null, string userAgent = null)
        {
            if (string.IsNullOrEmpty(url)) {
                throw new ArgumentNullException(nameof(url));
            }

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);

            // HttpWebRequest.Timeout is in milliseconds. When no timeout is given,
            // ApplicationSettings.ResponseTimeout is used.
            webRequest.Timeout = timeout ?? ApplicationSettings.ResponseTimeout;

            IWebProxy webProxy = WebRequest.GetSystemWebProxy();
            webProxy.Credentials = CredentialCache.DefaultCredentials;
            webRequest.Proxy = webProxy;

            webRequest.PreAuthenticate = true;

            if (!string.IsNullOrEmpty(userAgent)) {
                webRequest.UserAgent = userAgent;
            }

            webRequest.AllowAutoRedirect = true;
            // A response that needs more than three redirects fails with WebException instead of
            // being followed further.
            webRequest.MaximumAutomaticRedirections = 3;
            webRequest.KeepAlive = true;

            return webRequest;
        }
    }
}
