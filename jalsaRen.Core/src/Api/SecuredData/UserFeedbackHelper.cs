/*
 * Asks a secured-data web service for the date when a user should next be asked for feedback, and
 * decides which modules may show that request. GetNextFeedbackRequestDate serializes the token,
 * user GUID and creation date into JSON through the nested parameter class and posts the JSON via
 * ApiCaller. It then checks the return code and parses the date. Any failure along the way is
 * logged and reported as a null date.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using jalsaRen.Core.Attributes;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace jalsaRen.Core.Api.SecuredData
{
    public class UserFeedbackHelper
    {
        private const string DATE_FORMAT = "yyyy-MM-dd";

        /// <summary>
        /// Holds the member names produced by nameof, such as Projects. The default comparer is
        /// case-sensitive, so projects would not match.
        /// </summary>
        private static HashSet<string> _supportedModules = new HashSet<string>()
        {
            nameof(ModuleKeyNameAttribute.Companies),
            nameof(ModuleKeyNameAttribute.Contacts),
            nameof(ModuleKeyNameAttribute.Leads),
            nameof(ModuleKeyNameAttribute.Projects),
        };

        /// <summary>
        /// Returns the parsed date, or null on any exception. The postponement minutes are set only
        /// after the date has passed its checks, so a null result always comes with zero minutes.
        /// </summary>
        public static DateTime? GetNextFeedbackRequestDate(string securedDataAccessToken, string securedDataServiceUrl, Guid userGuid, DateTime userCreated, out int feedbackRequestPostponementFromLastErrorMinutes)
        {
            feedbackRequestPostponementFromLastErrorMinutes = 0;
            try
            {
                string jsonProperties;

                using (StringWriter sw = new StringWriter())
                {
                    // The parameter object exposes only token, jalsaRenUserGuid and
                    // userCreatedDate, so only these fields are serialized.
                    new JsonSerializer().Serialize(sw, new GetNextFeedbackRequestDateParameters(securedDataAccessToken, userGuid, userCreated));
                    jsonProperties = sw.ToString();
                }

                // The JSON body is posted to the GetNextCustomerFeedbackRequestDate endpoint under
                // the given service URL; the response must be a JSON object, or JObject.Parse
                // throws.
                string response = ApiCaller.MakeRequest($"{securedDataServiceUrl}/GetNextCustomerFeedbackRequestDate", jsonProperties);

                var jsonResponseObject = JObject.Parse(response);

                var returnCode = jsonResponseObject.Value<int>("ReturnCode");

                // A ReturnCode other than 0 counts as failure. The thrown message carries the code
                // name and the description, and the catch turns it into a null result.
                if (returnCode != 0)
                {
                    throw new InvalidOperationException($"ReturnCode '{jsonResponseObject.Value<string>("ReturnCodeString")}' is unexpected return code. Description: '{jsonResponseObject.Value<string>("Description")}'.");
                }

                var nextFeedbackRequestDate = jsonResponseObject.Value<string>("NextFeedbackRequestDate");

                if (string.IsNullOrEmpty(nextFeedbackRequestDate))
                {
                    throw new InvalidOperationException("Date should be specified.");
                }

                // Parsing is exact with the invariant culture. Only a four-digit year, a two-digit
                // month and a two-digit day joined by hyphens are accepted, and a value with a
                // time part is rejected.
                if (!DateTime.TryParseExact(nextFeedbackRequestDate, DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out var nextFeedbackDate))
                {
                    throw new InvalidOperationException($"Provided data: '{nextFeedbackRequestDate}' is of invalid format, date should be of '{DATE_FORMAT}' format");
                }

                feedbackRequestPostponementFromLastErrorMinutes = jsonResponseObject.Value<int>("FeedbackRequestPostponementFromLastErrorMinutes");

                return nextFeedbackDate;
            }
            catch (Exception ex)
            {
                Logger.LogError("Could not obtain next feedback request date from secured data API", ex);

                return null;
            }
        }

        /// <summary>
        /// Determines if feedback request should be shown on given module.
        /// Supported modules are: Projects, Companies, Contacts and Leads.
        /// </summary>
        public static bool CanShowFeedbackRequestOnModule(string folderName)
        {
            return _supportedModules.Contains(folderName);
        }

        /// <summary>
        /// The lower-case property names are the JSON keys exactly as written.
        /// </summary>
        private class GetNextFeedbackRequestDateParameters
        {
            private readonly Guid userGuid;
            private readonly DateTime userCreated;

            public GetNextFeedbackRequestDateParameters(string token, Guid userGuid, DateTime userCreated)
            {
                this.token = token;
                this.userGuid = userGuid;
                this.userCreated = userCreated;
            }

            public string token { get; }
            /// <summary>
            /// Guid.ToString() gives the default hyphenated 32-digit form.
            /// </summary>
            public string jalsaRenUserGuid => this.userGuid.ToString();
            /// <summary>
            /// The creation date goes out in the same yyyy-MM-dd form the response date is parsed
            /// with, so its time of day is dropped.
            /// </summary>
            public string userCreatedDate => this.userCreated.ToString(DATE_FORMAT);
        }
    }
}
