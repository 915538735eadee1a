/*
 * Asks an OAuth introspection endpoint at the given web service address about an access token,
 * authenticating with a Basic header built from fixed client credentials, and can read the
 * username from the returned JSON.
 */
using System;
using jalsaRen.Core.Net;
using Newtonsoft.Json.Linq;

namespace jalsaRen.Core.Helpers
{
    public static class AuthorizationHelper
    {
        public static JToken Introspect(String webServiceUrl, String accessToken)
        {
            string basicAuthHeader = ApiCaller.CreateBasicAuthorizationHeader("CLIENT_ID_PLACEHOLDER", "CLIENT_SECRET_PLACEHOLDER");
            OAuthHelper oAuthHelper = new OAuthHelper(webServiceUrl);
            return oAuthHelper.Introspect(accessToken, basicAuthHeader);
        }

        public static string IntrospectUserName(string webServiceUrl, string accessToken)
        {
            try
            {
                // Any exception from the call or from reading the result is logged as a warning
                // and becomes a null username.
                return Introspect(webServiceUrl, accessToken).Value<string>("username");
            }
            catch(Exception e)
            {
                Logger.LogWarning("Unable to instrospect username", e);
                return null;
            }
        }
    }
}
