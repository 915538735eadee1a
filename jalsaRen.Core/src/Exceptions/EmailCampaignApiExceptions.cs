/*
 * Exceptions for errors returned by an email campaign API. Each one keeps the API Response object.
 * The base type adds the response to its message and to ToString, and the two subclasses mark a
 * missing hash and a bad hash.
 */
using System;
using jalsaRen.Core.Api.Emailkampanecz.Models.Base;

namespace jalsaRen.Core.Exceptions
{
    [Serializable()]
    public class EmailCampaignNoHashReceivedException : EmailCampaignApiException
    {
        public string CampaignAccount { get; private set; }

        /// <summary>
        /// The message names the account, for example "No API hash received for account 'a'", and
        /// the base constructor then appends the response.
        /// </summary>
        public EmailCampaignNoHashReceivedException(string campaignAccount, Response response)
            : base("No API hash received for account '" + campaignAccount + "'", response)
        {
            Response = response;
            CampaignAccount = campaignAccount;
        }
    }

    [Serializable()]
    public class EmailCampaignApiException : Exception
    {
        public Response Response { get; protected set; }

        /// <summary>
        /// Builds the message as "message (response)" from the response's string form, so message
        /// "X" gives "X (r)". A null response gives "X ()".
        /// </summary>
        public EmailCampaignApiException(string message, Response response)
            : base(string.Format("{0} ({1})", message, response))
        {
            Response = response;
        }

        /// <summary>
        /// Leaves Response null; ToString handles that case by returning only the base text.
        /// </summary>
        protected EmailCampaignApiException()
            : base()
        {
        }

        /// <summary>
        /// Appends the response's own text after the standard exception text whenever a response is
        /// present.
        /// </summary>
        public override string ToString()
        {
            if (Response != null)
            {
                return string.Format("{0}, {1} ", base.ToString(), Response.ToString());
            }
            return base.ToString();
        }
    }
    [Serializable()]
    public class EmailCampaignBadHashException : EmailCampaignApiException
    {
        public EmailCampaignBadHashException(string message, Response response)
            : base(message, response)
        {
        }
    }
}
