using System;
using System.Net;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.WebService
{
	/// <summary>
	/// Extends the base auto-generated WebService class for our needs.
	/// </summary>
	public class WebServiceClient : jalsaRenWS.jalsaRenWS
	{
		private string accessToken;

		/// <summary>
		/// Without a token, requests are sent with no Authorization header.
		/// </summary>
		public WebServiceClient(string accessToken = null) 
		{
			this.accessToken = accessToken;
		}

		public void RefreshAccessToken(string accessToken)
		{
			// A null or empty token is rejected; it would otherwise quietly switch off
			// authorization.
			if (string.IsNullOrEmpty(accessToken)) throw new ArgumentNullException(nameof(accessToken));

			this.accessToken = accessToken;
		}

		/// <summary>
		/// Gets the web request object used to send the SOAP request.
		/// </summary>
		/// <param name="uri">Address of the web request.</param>
		/// <returns>Web request object to use.</returns>
		protected override WebRequest GetWebRequest(Uri uri)
		{
			WebRequest request = base.GetWebRequest(uri);
			
			// Set the authorization header, if an access token is present.
			if (string.IsNullOrEmpty(accessToken)) return request;

			// Read on every request, so a refreshed token applies to the next call without
			// rebuilding the client.
			request.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + accessToken);

			return request;
		}
	}
}
