using System;
using Newtonsoft.Json.Linq;

namespace jalsaRen.Core.Net
{
    /// <summary>
    /// OAuth 2.0 calls to the authorization endpoints that stand beside the web service.
    /// </summary>
    public class OAuthHelper
    {
        private const string INTROSPECTION_PATH = "oauth/introspect";

        private readonly Uri introspectionUri;

        /// <param name="webServiceUrl">Address of the web service (its .asmx file or folder).</param>
        public OAuthHelper(string webServiceUrl)
        {
            if (string.IsNullOrEmpty(webServiceUrl))
            {
                throw new ArgumentNullException(nameof(webServiceUrl));
            }

            // The endpoints lie in the folder of the web service.
            introspectionUri = new Uri(new Uri(webServiceUrl), INTROSPECTION_PATH);
        }

        /// <summary>
        /// Token introspection (RFC 7662): the server's description of the access token.
        /// </summary>
        public JToken Introspect(string accessToken, string authorization)
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                throw new ArgumentNullException(nameof(accessToken));
            }

            var response = ApiCaller.MakeRequest(introspectionUri.ToString(), "token=" + Uri.EscapeDataString(accessToken), authorization: authorization);
            return JToken.Parse(response);
        }
    }
}
