/*
 * Keeps the application-wide session id in ApplicationSettings in step with logging this
 * connection in and out. After a successful login it can also compare the server's reported
 * version with the client's. Outside dev builds, a new server version is recorded as the available
 * update. A difference the client may not run with logs the new session out and throws. Static
 * helpers forward login checks with the internal version filled in.
 */
using System;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.WebService;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Setup;

namespace jalsaRen.Core.WSDataInterface
{
    public class jalsaRenWSConnection : Connection
    {
        /// <summary>
        /// When false, LogIn skips the server info call and every version check.
        /// </summary>
        private readonly bool checkAvailableVersion;
        /// <summary>
        /// Create connection.
        /// </summary>
        public jalsaRenWSConnection(string url, 
            Guid? userGuid, 
            string userName, 
            string encryptedPassword, 
            string domainName,
            bool checkAvailableVersion = true,
            string accessToken = null,
            Guid? sid = null) : base(
                url,
                userGuid,
                userName,
                encryptedPassword,
                ApplicationSettings.InternalVersion,
                domainName,
                false,
                accessToken,
                sid)
        {
            this.checkAvailableVersion = checkAvailableVersion;
            // Runs after the base constructor, so the configured call timeout is set before any
            // call is made.
            InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            Timeout = ApplicationSettings.WebServiceCallTimeout;
        }

        public new static bool CheckWebService(string address)
        {
            bool checkOk;
            // The out result is discarded, so callers get only the returned bool.
            return CheckWebService(address, out checkOk);
        }

        public static WebServiceLoginResult CheckWebServiceLogin(string address, string userName, string encryptedPassword,
            string domainName, out ServiceInfo info, string accessToken = null)
        {
            return CheckWebServiceLogin(address, userName, encryptedPassword, out info,
                ApplicationSettings.InternalVersion, domainName, accessToken);
        }

        public static WebServiceLoginResult CheckWebServiceLogin(string address, string userName, string encryptedPassword,
            string domainName)
        {
            ServiceInfo info;
            return CheckWebServiceLogin(address, userName, encryptedPassword, domainName, out info);
        }

        public override void LogOut()
        {
            // This is taken before base.LogOut runs. The shared SessionId is then cleared only
            // when this connection held that same session, so another connection's session stays
            // in place.
            bool logOutFromCurrentSession = GetSessionIdWithoutLogin() == ApplicationSettings.SessionId;

            base.LogOut();
            if (logOutFromCurrentSession)
                ApplicationSettings.SessionId = null;
        }

        public override LoginResponse LogIn()
        {
            var response = base.LogIn();

            // A failed login is returned unchanged, without touching SessionId or checking
            // versions.
            if (response.ReturnCode != enReturnCode.rcSuccess)
                return response;

            if (IsLogged)
            {
                ApplicationSettings.SessionId = SID;
            }

            if (!checkAvailableVersion)
                return response;

            // The info call is made with the session id from the login response.
            var infoResponse = WebService.GetInfo(response.SessionId);

            if (infoResponse.ReturnCode != enReturnCode.rcSuccess)
                throw new jalsaRenWebServiceException(infoResponse.Description, infoResponse);

            if ((infoResponse.jalsaRenVersion != ApplicationSettings.AvailableVersion) && !Utility.IsDevVersion())
            {
                //update the available version
                ApplicationSettings.SetAvailableVersion(infoResponse.jalsaRenVersion, infoResponse.jalsaRenChecksum,
                    UpdatePackageManager.GetUpdateFileUrl(infoResponse.jalsaRenVersion));
            }

            // A rejected version logs out the session just stored, which also clears SessionId. It
            // then throws with rcVersionNotUpToDate instead of returning a usable session.
            if (!AllowVersionDifference(infoResponse))
            {
                LogOut();

                var generalResonse = new GeneralResponse()
                {
                    ReturnCode = enReturnCode.rcVersionNotUpToDate
                };
                throw new jalsaRenWebServiceException("New version of jalsaRen-CRM (" + infoResponse.jalsaRenVersion + ") is available", generalResonse);
            }

            return response;
        }

        private bool AllowVersionDifference(InfoResponse infoResponse)
        {
            if (Utility.IsDevVersion())
            {
                return true;
            }

            var clientVersion = new Version(ApplicationSettings.Version);
            var serverVersion = new Version(infoResponse.jalsaRenVersion);

            if (clientVersion.Major != serverVersion.Major || clientVersion.Minor != serverVersion.Minor || clientVersion.Build != serverVersion.Build)
            {
                return false;
            }

            if (clientVersion.Revision >= serverVersion.Revision)
            {
                return true;
            }

            if (infoResponse.InstallationTime == null)
            {
                return false;
            }

            // InstallationTime is subtracted from UtcNow, so it is treated as a UTC value.
            return (DateTime.UtcNow - infoResponse.InstallationTime.Value).TotalHours <= 8;
        }

        /// <summary>
        /// Passes the new token straight to the underlying WebService client.
        /// </summary>
        public void RefreshAccessToken(string accessToken)
        {
            WebService.RefreshAccessToken(accessToken);
        }
    }
}
