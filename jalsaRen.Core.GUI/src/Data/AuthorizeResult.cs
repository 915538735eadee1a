namespace jalsaRen.Core.GUI.Data
{
    /// <summary>
    /// Represents the result of an authorization attempt.
    /// </summary>
    public class AuthorizeResult
    {
        /// <summary>
        /// Creates a new authorization result.
        /// </summary>
        /// <param name="result">Whether the authorization succeeded.</param>
        /// <param name="userCancelled">Whether the user cancelled the authorization.</param>
        /// <param name="accessToken">The obtained access token.</param>
        public AuthorizeResult(bool result, bool userCancelled, string accessToken)
        {
            // Success and cancellation are separate flags, so a failed attempt can be told apart
            // from one the user cancelled.
            Result = result;
            UserCancelled = userCancelled;
            AccessToken = accessToken;
        }

        /// <summary>
        /// Gets the obtained access token.
        /// </summary>
        public string AccessToken { get; private set; }

        /// <summary>
        /// Gets a value determining whether the authorization succeeded.
        /// </summary>
        public bool Result { get; private set; }

        /// <summary>
        /// Gets a value determining whether the user cancelled the authorization.
        /// </summary>
        public bool UserCancelled { get; private set; }
    }
}
