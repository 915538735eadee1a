/*
 * Sends a single HTTP request and returns the response body as a string. The request comes from
 * WebRequestHelper, so timeout, proxy and redirect settings are shared with other callers of that
 * helper. A basic Authorization value built by CreateBasicAuthorizationHeader can be passed to
 * MakeRequest.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

using jalsaRen.Core.Helpers;


namespace jalsaRen.Core.Net
{
    /// <summary>
    ///     A static class containing helper methods for calling APIs.
    /// </summary>
    public static class ApiCaller
    {
        /// <summary>
        ///     Calls an API.
        /// </summary>
        /// <param name="url">Full URL of the API</param>
        /// <param name="query">Parameters of the call</param>
        /// <param name="method">Request HTTP method</param>
        /// <param name="contentType">Content type of the request</param>
        /// <param name="authorization">Authorization header</param>
        /// <param name="userAgent">User agent HTTP header</param>
        public static string MakeRequest(string url, string query,
            string method = "POST", string contentType = "application/x-www-form-urlencoded",
            Encoding encoding = null, string authorization = null, string userAgent = null)
        {
            // All transport settings come from WebRequestHelper. Only the method, the optional
            // Authorization header and the body are set here.
            HttpWebRequest webRequest = WebRequestHelper.Create(url, userAgent: userAgent);
            webRequest.Method = method;

            if (!string.IsNullOrEmpty(authorization)) {
                webRequest.Headers.Add("Authorization", authorization);
            }

            // A body is written only when query is non-empty. Without one, no content type or
            // length is set, even for POST.
            if (!String.IsNullOrEmpty(query)) {
                // The encoding is used only for the request body and defaults to UTF-8.
                encoding = encoding ?? Encoding.UTF8;
                byte[] postBytes = encoding.GetBytes(query);

                webRequest.ContentType = contentType;
                // The length is the encoded byte count, not the character count. For example, a
                // two-character UTF-8 query containing one accented letter is 3 bytes.
                webRequest.ContentLength = postBytes.Length;

                using (Stream requestStream = webRequest.GetRequestStream()) {
                    requestStream.Write(postBytes, 0, postBytes.Length);
                }
            }

            // GetResponse throws WebException for an error status. The body is decoded by
            // StreamReader's default detection, which is UTF-8 unless a byte order mark says
            // otherwise, regardless of the encoding parameter.
            using (WebResponse response = webRequest.GetResponse()) {
                using (Stream responseStream = response.GetResponseStream()) {
                    using (StreamReader reader = new StreamReader(responseStream)) {
                        return reader.ReadToEnd();
                    }
                }
            }
        }


        /// <summary>
        /// Both parts must be non-empty. For example, user ann with password pw gives ann:pw, which
        /// is sent as Basic YW5uOnB3.
        /// </summary>
        public static string CreateBasicAuthorizationHeader(string userName, string password)
        {
            if (String.IsNullOrEmpty(userName)) {
                throw new ArgumentNullException(nameof(userName));
            }

            if (String.IsNullOrEmpty(password)) {
                throw new ArgumentNullException(nameof(password));
            }

            // Base64Encoder uses ASCII here, so non-ASCII characters in the name or password
            // become question marks before encoding.
            return "Basic " + Base64Encoder.Encode(userName + ":" + password);
        }
    }
}
