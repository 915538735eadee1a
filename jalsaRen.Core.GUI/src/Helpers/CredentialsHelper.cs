/*
 * Maps a failed web-service login result to a localized message: the switch picks one resource key
 * for each known failure, and that key is looked up once at the end.
 */
using System;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.GUI.Helpers
{
    /// <summary>
    /// Turns login failures into localized messages.
    /// </summary>
    public static class CredentialsHelper
    {
        /// <summary>
        /// Success has no message and throws. Any result not listed falls back to the generic
        /// wrong-credentials text.
        /// </summary>
        public static string GetErrorMessageForLoginResultFromResources(WebServiceLoginResult loginResult)
        {
            // Every branch except Success sets this key, including the default branch, so it
            // always has a value when the lookup at the end runs.
            string resourceKey;
            switch (loginResult)
            {
                case WebServiceLoginResult.Success:
                    throw new ArgumentException("There is no error message for login result WebServiceLoginResult.Success. It does not make any sense.", "loginResult");
                // The key names mix plain and MESSAGE_-prefixed styles. Each must match its
                // resource entry exactly, because the text is found only by this key.
                case WebServiceLoginResult.NotActivated:
                    resourceKey = "NotActivatedCredentials";
                    break;
                case WebServiceLoginResult.AccountLocked:
                    resourceKey = "UserAccountIsLocked";
                    break;
                case WebServiceLoginResult.VersionNotUpToDate:
                    resourceKey = "MESSAGE_CREDENTIALS_VERSION_NOT_UP_TO_DATE";
                    break;
                case WebServiceLoginResult.WrongClientVersion:
                    resourceKey = "MESSAGE_CREDENTIALS_WRONG_CLIENT_VERSION";
                    break;
                case WebServiceLoginResult.LicenceError:
                    resourceKey = "MESSAGE_CREDENTIALS_LICENCE_ERROR";
                    break;
                case WebServiceLoginResult.LicenceExpired:
                    resourceKey = "MESSAGE_CREDENTIALS_LICENCE_EXPIRED";
                    break;
                case WebServiceLoginResult.ServiceNotAvailable:
                    resourceKey = "MESSAGE_SERVICE_UNAVAILABLE";
                    break;
                // This result has its own key, separate from the other licence errors.
                case WebServiceLoginResult.LicenceOrPermissionNotAssigned:
                    resourceKey = "LicenceNotAssigned";
                    break;
                default:
                    resourceKey = "WrongCredentials";
                    break;
            }

            // The lookup runs once after the switch, so adding a new case only needs a new key.
            return ResourceManager.GetResourceString(resourceKey);
        }
    }
}
