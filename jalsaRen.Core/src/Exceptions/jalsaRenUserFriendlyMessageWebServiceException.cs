/*
 * Web-service exception that carries two texts. Message is the response's Description, and
 * UserFriendlyMessage returns the response's UserFriendlyDescription.
 */
using System;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class jalsaRenUserFriendlyMessageWebServiceException : UserFriendlyMessageExceptionBase
    {
        public jalsaRenUserFriendlyMessageWebServiceException(GeneralResponse response)
            : base(response.Description)
        {
            if (response == null)
                throw new ArgumentNullException("response");

            // The user-facing text is read once here, at construction, and the full response is
            // kept in WebServiceResponse.
            userFriendlyDescription = response.UserFriendlyDescription;
            WebServiceResponse = response;
        }

        public override string UserFriendlyMessage
        {
            get { return userFriendlyDescription; }
        }

        private readonly string userFriendlyDescription;

        public GeneralResponse WebServiceResponse { get; }
    }
}
