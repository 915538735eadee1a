using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Web.Services.Protocols;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Net;
using jalsaRen.Core.Xml.ChangeLog;
using jalsaRen.Core.jalsaRenWS;
using System.Net.Cache;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.WebService
{
    /// <summary>
    /// Wraps the generated web service client and one user session. The session is opened lazily by
    /// the SID, UserID and IsAdmin getters. It is closed on Dispose unless it was handed in from
    /// outside.
    /// </summary>
    public class Connection : IDisposable
    {
        public const string WEBSERVICE_SOURCE_FILE = "jalsaRenWS.asmx";
        public const int WEBSERVICE_TIMEOUT = 110000; // 110 seconds

        /// <summary>
        /// Runs once per AppDomain, before the first Connection is created or any static member is
        /// used, so certificate handling is set up before any request.
        /// </summary>
        static Connection()
        {
            CertificateErrorResolver.Initialize(initializeSecurityDefault: true);
        }

        #region Properties

        /// <summary>
        /// Guid.Empty means "not logged in". IsLogged and LogOut depend on that.
        /// </summary>
        private Guid sid;
        /// <summary>
        /// A session supplied by the caller. LogOut leaves it open, because this instance did not
        /// create it.
        /// </summary>
        private Guid doNotLogoutSessionGuid;
        private Guid userGuid;
        private bool isAdmin;
        private string password;
        private string domainName;

        /// <summary>
        ///     Session ID, which is used to identify connection (for example, in Web Service)
        /// </summary>
        public Guid SID
        {
            // Reading SID can call LogIn, so it may reach the web service and throw
            // jalsaRenWebServiceException or a SOAP or network exception.
            get
            {
                if (!IsLogged)
                    LogIn();

                return sid;
            }
            private set { sid = value; }
        }

        public Guid UserID
        {
            get
            {
                if (!IsLogged)
                    LogIn();

                return userGuid;
            }
        }

        public bool IsAdmin
        {
            get
            {
                if (!IsLogged)
                    LogIn();

                return isAdmin;
            }
        }

        public string Url { get; private set; }

        public string UserName { get; set; }

        private string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string ClientIdentification { get; protected set; }
        public string ClientName { get; protected set; }

        /// <summary>
        ///     true if user is logged in
        /// </summary>
        public bool IsLogged
        {
            // Only checks that a session id is held locally. It does not check that the server
            // still accepts it.
            get { return sid != Guid.Empty; }
        }

        public WebServiceClient WebService { get; private set; }

        public string Version { get; private set; }

        /// <summary>
        ///     Gets or sets the time-out value in milliseconds for the synchronous call to jalsaRen-CRM WebService
        ///     The default is 110 000 milliseconds (110 seconds).
        /// </summary>
        /// <value>Value in milliseconds</value>
        public int Timeout
        {
            // Forwards to WebService, so WebService must be assigned before Timeout is set. Both
            // constructors do it in that order.
            get { return WebService.Timeout; }
            set { WebService.Timeout = value; }
        }

        public bool LogOutSessionOnDispose { get; set; } = true;
        public bool IsFullSync { get; protected set; }

        #endregion //Properties

        /// <summary>
        /// url, userName and version are required, but password may be null. A passed-in sid is
        /// reused only when userIdentifier is also given. Otherwise it is ignored and the first SID
        /// read logs in anew.
        /// </summary>
        public Connection(string url, Guid? userIdentifier, string userName, string password, string version, string domainName = null, bool isFullSync = false, string accessToken = null, Guid? sid = null)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException(nameof(url));
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException(nameof(userName));
            if (string.IsNullOrEmpty(version))
                throw new ArgumentNullException(nameof(version));

            UserName = userName;
            Password = password;
            Version = version;
            this.domainName = domainName;
            IsFullSync = isFullSync;
            // Must be created before Timeout and UpdateUrl, because both write to WebService.
            WebService = new WebServiceClient(accessToken: accessToken);
            if (sid != null && userIdentifier != null)
                doNotLogoutSessionGuid = this.sid = sid.Value;
            if (userIdentifier.HasValue)
                userGuid = userIdentifier.Value;
            Timeout = WEBSERVICE_TIMEOUT;
            UpdateUrl(url);

            this.WebService.EnableDecompression = true;
        }

        /// <summary>
        /// Attaches to an existing session. It validates the session on the server immediately and
        /// takes user, admin flag, name and version from the response. The session is never logged
        /// out by this instance.
        /// </summary>
        protected Connection(string url, Guid sessionId)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException(nameof(url));
            if (sessionId == Guid.Empty)
                throw new ArgumentException("Zero guid is not allowed as sessionId.", nameof(sessionId));

            this.doNotLogoutSessionGuid = this.sid = sessionId;
            this.WebService = new WebServiceClient();
            this.Timeout = WEBSERVICE_TIMEOUT;

            this.UpdateUrl(url);
            this.LoginUsingSessionId();
        }

        public void BeginSynchronizeAll()
        {
            // Logging out clears sid, so the next SID read logs in again and sends IsFullSync =
            // true to the server.
            LogOut();
            IsFullSync = true;
        }

        public void EndSynchronizeAll()
        {
            // The same applies in reverse: the next login goes out with IsFullSync = false.
            LogOut();
            IsFullSync = false;
        }

        public void UpdateUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException(nameof(url));

            var newUrl = GetUrl(url);
            this.Url = newUrl;
            // Opens a TCP connection to the service host, so this can be slow or fall back to null
            // when the host is unreachable.
            this.ClientIdentification = GetClientIdentification(url);
            this.ClientName = Environment.MachineName;
            this.WebService.Url = this.Url;
        }

        /// <summary>
        ///     Tries to get unique identification based on NIC MAC address of specified url
        /// </summary>
        /// <param name="url">URL to get unique identification from </param>
        /// <returns>Unique identification or null when not possible</returns>
        public static string GetClientIdentification(string url)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException(nameof(url));

            // Get an IP address the client uses to comunicate to the url
            HttpWebRequest httpWebRequest = WebRequestHelper.Create(url);
            // Connecting to the real host lets the OS pick the route. The local end of that socket
            // is the interface that actually talks to the service.
            var clientIP = GetLocalAddress(httpWebRequest.ServicePoint.Address.DnsSafeHost, httpWebRequest.ServicePoint.Address.Port);

            if (clientIP == null)
                return null;

            // and get adapter with this IP
            var adapterInformation = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.GetIPProperties().UnicastAddresses.Any(x => x.Address.Equals(clientIP))).FirstOrDefault();
            if (adapterInformation == null)
                return clientIP.ToString();

            // Formats the bytes as upper-case hex joined by colons, e.g. bytes 0x0A,0xFF give
            // "0A:FF". An adapter with no physical address gives "", and the adapter Id is used
            // instead.
            var macAddress = string.Join(":", (from b in adapterInformation.GetPhysicalAddress().GetAddressBytes() select b.ToString("X2")).ToArray());

            if (string.IsNullOrEmpty(macAddress))
                return adapterInformation.Id;


            return macAddress;
        }

        /// <summary>
        /// Uses TCP connection to get the adress of the interface
        /// </summary>
        private static IPAddress GetLocalAddress(string hostName, int port)
        {
            try
            {
                // Only the local endpoint of the connection is read. Nothing is sent over it.
                using (var tcpClient = new TcpClient(hostName, port))
                {
                    return ((IPEndPoint)tcpClient.Client.LocalEndPoint).Address;
                }
            }
            catch (SocketException e)
            {
                Logger.LogWarning("Unable to get interface address", e);
                return null;
            }
        }

        /// <summary>
        /// Trys to get session id 
        /// </summary>
        public bool TryGetSession(out Guid? sessionId)
        {
            // The out value stays null on failure. All exceptions from the lazy login are logged
            // and turned into false.
            sessionId = null;
            try
            {
                sessionId = SID;
                return true;
            }
            catch (Exception e)
            {
                Logger.LogError("Unable to get session", e);
                return false;
            }
        }

        /// <summary>
        /// Logs the user into the system
        /// </summary>
        public virtual LoginResponse LogIn()
        {
            LoginResponse loginResponse = null;
            // Known user: reuse the current session if the server still accepts it, otherwise log
            // in with the user guid. A SoapException falls back to a login without the guid, and
            // the result must still belong to the same user.
            if (userGuid != Guid.Empty)
            {
                try
                {
                    if (IsLogged)
                    {
                        loginResponse = WebService.GetLoginData(sid);
                    }

                    if (loginResponse == null || loginResponse.ReturnCode != enReturnCode.rcSuccess)
                    {
                        // Also runs when GetLoginData returned a non-success code, not only when
                        // there was no session.
                        loginResponse = WebService.LogIn(userGuid, UserName, Password, Version, ClientIdentification, ClientName, null, TimeZoneInfo.Local.Id, IsFullSync);
                    }
                }
                catch (SoapException)
                {
                    loginResponse = LogInWithoutUserIdentifierInformationProviding();
                    if (loginResponse.UserId != userGuid)
                    {
                        throw new InvalidOperationException("User identifier changed unexpectedly");
                    }
                }
            }
            else
            {
                // Unknown user: the full login is tried first. On SoapException the shorter
                // overload is used, without client name, time zone or full-sync flag.
                try
                {
                    loginResponse = LogInWithoutUserIdentifierInformationProviding();
                }
                catch (SoapException)
                {
                    loginResponse = WebService.LogIn(UserName, Password, Version, ClientIdentification);
                }

                //Update GUID of user only if ApplicationSettings settings are not set
                //It could happen only when the application is run for the first time on this computer
                //So no user identification is known
                if (loginResponse.ReturnCode == enReturnCode.rcSuccess)
                {
                    if (ApplicationSettings.UserGuid == null && ApplicationSettings.UserName == UserName)
                        //Set the userGuid too, so if change of user account is performed on this computer, the user is searched by that GUID. Otherwise there is a possibility that users of multiple computers will switch to one contact.
                        ApplicationSettings.UserGuid = loginResponse.UserId;
                }

                /*Update user guid each time not only when ApplicationSettings are not set
                 This ensures that multiple users on one computer can coexist 
                 In case e.g. a second user overwites the GUID in the registry with her/his,
                 the outlook plugins stop working, because in fact existing sessions have different GUIDS
                 and then they take new login in WS. Because the code could not distinguish
                 which session belongs to outlook 
                 And they can't access the profile since jalsaRen account belongs to different user
                 There is no issue with the web version since the GUID is not taken from
                 registry - GetDefaultSettings in case of web version
                 returns new settings, the default one, where GUID is empty */
                userGuid = loginResponse.UserId;
            }

            // Every branch ends here. A failed login throws instead of returning the response, so
            // callers only ever receive success.
            if (loginResponse.ReturnCode != enReturnCode.rcSuccess)
            {
                throw new jalsaRenWebServiceException(loginResponse.Description, loginResponse);
            }

            // Set only after success, so a failed login leaves the previous sid (possibly Empty)
            // untouched.
            sid = loginResponse.SessionId;
            isAdmin = loginResponse.IsAdmin;
   
            return loginResponse;
        }

        private LoginResponse LogInWithoutUserIdentifierInformationProviding()
        {
            return WebService.LogIn(UserName, Password, Version, ClientIdentification, ClientName, null, TimeZoneInfo.Local.Id, IsFullSync);
        }

        /// <summary>
        /// Logs user out
        /// </summary>
        public virtual void LogOut()
        {
            // No-op when there is no session, or when the session was supplied from outside.
            if (sid == Guid.Empty)
            {
                return;
            }
            if (sid == doNotLogoutSessionGuid)
            {
                return;
            }

            try
            {
                // sid is non-empty here, so reading SID never triggers a new login.
                WebService.LogOut(this.SID);
            }
            catch (Exception e)
            {
                Logger.LogWarning("Unable to log out from the web service", e);
            }
            finally
            {
                // Cleared even when the call failed, so the instance always ends up logged out
                // locally.
                this.SID = Guid.Empty;
            }
        }

        private void LoginUsingSessionId()
        {
            // sid was already set by the constructor. Any non-success code throws, and
            // construction fails.
            var loginDataResponse = this.WebService.GetLoginData(sid);

            if (loginDataResponse.ReturnCode != enReturnCode.rcSuccess)
            {
                throw new jalsaRenWebServiceException(loginDataResponse.Description, loginDataResponse);
            }

            this.sid = loginDataResponse.SessionId;
            this.userGuid = loginDataResponse.UserId;
            this.isAdmin = loginDataResponse.IsAdmin;
            this.UserName = loginDataResponse.UserName;
            this.Version = loginDataResponse.AppVersion;
        }

        public static string GetUrl(string url)
        {
            url = url.Trim();

            // URL already finishes by the suffix -> use it as it is
            if (url.EndsWith(WEBSERVICE_SOURCE_FILE))
                return url;

            // URL not ends by slash -> add it
            if (!url.EndsWith("/")) url += "/";

            // and WEBSERVICE file
            return url += WEBSERVICE_SOURCE_FILE;
        }

        // Getting web service version etc.
        public static InfoResponse GetInfo(string url)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException(nameof(url));

            // Uses a fresh client without a session, so no login happens.
            var webServiceClient = new WebServiceClient() { Url = GetUrl(url) };
            return webServiceClient.GetInfo();
        }

        /// <summary>
        /// Change password of current account in web service.
        /// </summary>
        /// <param name="newPasswordEncrypted">New (encrypted) password</param>
        private enReturnCode ChangePassword(string newPasswordEncrypted)
        {
            // Authenticates with the stored user name and current password rather than the
            // session. Only the return code is passed back.
            var lr = WebService.ChangeUserPassword(UserName, Password, newPasswordEncrypted, Version);

            return lr.ReturnCode;
        }

        /// <summary>
        /// Calls the GetInfo method of web service
        /// 
        /// Updates needLogin variable according to login type of web service
        /// </summary>
        /// <param name="address">url</param>
        /// <param name="needLogin">true if web service is restricted and login is required</param>
        /// <returns>true when web service exists (and is active), false otherwise</returns>
        public static bool CheckWebService(string address, out bool needLogin)
        {
            // needLogin is only set to true when the page refuses authentication. That case still
            // counts as reachable.
            needLogin = false;
            if (string.IsNullOrEmpty(address))
                return false;

            try
            {
                var httpWebRequest = WebRequest.Create(GetUrl(address).Replace(WEBSERVICE_SOURCE_FILE, "default.aspx")) as HttpWebRequest;
                if (httpWebRequest == null)
                    return false;

                using (httpWebRequest.GetResponse())
                {
                    return true;
                }
            }
            catch (UriFormatException e)
            {
                Logger.LogWarning("WebService URL '" + address + "' is not valid", e);
                return false;
            }
            catch (WebException webEx)
            {
                // An authentication error proves that the site exists, so it counts as reachable
                // but restricted.
                if (Utility.IsAuthenticationException(webEx))
                {
                    needLogin = true;
                    return true;
                }

                Logger.LogDebug("WebService '" + address + "' not available", webEx);
                return false;
            }
            catch (Exception ex)
            {
                Logger.LogError("Unable to check web service", ex);
                return false;
            }
        }

        public static WebServiceLoginResult CheckWebServiceLogin(string address, string userName, string encryptedPassword, out ServiceInfo serviceInfo, string version, string domainName = null, string accessToken = null)
        {
            serviceInfo = null;

            try
            {
                // Temporary connection. Disposing it logs out the session that LogIn opened.
                using (var connection = new Connection(address, null, userName, encryptedPassword, version, domainName, accessToken: accessToken))
                {
                    var loginResponse = connection.LogIn();
                    if (loginResponse.ReturnCode == enReturnCode.rcSuccess)
                    {
                        var infoResponse = connection.WebService.GetInfo(loginResponse.SessionId);
                        if (infoResponse.ReturnCode == enReturnCode.rcSuccess)
                        {
                            serviceInfo = new ServiceInfo(infoResponse);
                        }
                        else
                        {
                            Logger.LogWarning($"GetInfo failed (RC = '{infoResponse.ReturnCode}') with the following error '{infoResponse.Description}'");
                            // A failed GetInfo overrides a successful login. serviceInfo then
                            // stays null.
                            return TranslateReturnCodeToLoginResult(infoResponse.ReturnCode);
                        }
                    }

                    return TranslateReturnCodeToLoginResult(loginResponse.ReturnCode);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning("Unable to check login information", ex);

                // Checked in this order. A SoapException here is reported as a wrong client
                // version, and any other exception as Failed.
                if (ex is jalsaRenWebServiceException)
                {
                    return TranslateReturnCodeToLoginResult(((jalsaRenWebServiceException) ex).Response.ReturnCode);
                }

                if (ex is WebException)
                {
                    if (((WebException)ex).IsUnauthorizedException())
                    {
                        return WebServiceLoginResult.Failed;
                    }
                    return WebServiceLoginResult.ServiceNotAvailable;
                }

                if (ex is SocketException)
                {
                    return jalsaRen.Core.Enums.WebServiceLoginResult.ServiceNotAvailable;
                }

                if (ex is SoapException)
                {
                    return jalsaRen.Core.Enums.WebServiceLoginResult.WrongClientVersion;
                }

                return jalsaRen.Core.Enums.WebServiceLoginResult.Failed;
            }
        }

        public static enReturnCode ChangeUserPassword(string address, string userName, string currentPasswordEncrypted, string newPasswordEncrypted)
        {
            try
            {
                // Uses the installed client version. Every exception, including constructor
                // argument errors, becomes rcGeneralError.
                using (var connection = new Connection(address, null, userName, currentPasswordEncrypted,
                    ApplicationSettings.InternalVersion))
                {
                    return connection.ChangePassword(newPasswordEncrypted);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning("Unable to change user account password", ex);

                return enReturnCode.rcGeneralError;
            }
        }

        /// <summary>
        /// Gets the Items (contact GUID, its history [Outlook items of all possible types])
        /// </summary>
        /// <param name="itemIdentificator"> Identification of the item</param>
        /// <returns>History of the items</returns>
        public DataSet GetItemHistory(ItemIdentificator itemIdentificator)
        {
            // Reading SID may log in first.
            return this.WebService.GetItemHistory(SID, itemIdentificator.ItemGuid, itemIdentificator.FolderName).Items;
        }

        public Xml.ChangeLog.Version[] GetChangeLog()
        {
            ChangeLogResponse changeLogResponse = this.WebService.GetChangeLog(SID, ApplicationSettings.Version,
                ApplicationSettings.AvailableVersion);

            if (changeLogResponse.ReturnCode != enReturnCode.rcSuccess)
            {
                // Non-success codes become exceptions rather than an empty result.
                throw new InvalidOperationException(String.Format("The web service method returned {0}. More info: '{1}'", changeLogResponse.ReturnCode, changeLogResponse.Description));
            }

            return ChangeLogHelper.GetChangeLog(changeLogResponse.ChangeLogXml);
        }

        public SecuredDataApiTokenResponse ObtainSecuredDataApiToken()
        {
            try
            {
                // Failures, including a failed lazy login, come back as a response with
                // rcGeneralError and the exception message instead of being thrown.
                return this.WebService.ObtainSecuredDataApiToken(this.SID);
            }
            catch (Exception e)
            {
                Logger.LogError("Secured data access token could not be obtained.", e);
                return new SecuredDataApiTokenResponse
                {
                    ReturnCode = enReturnCode.rcGeneralError,
                    Description = e.Message
                };
            }
        }

        /// <summary>
        /// Codes that have no mapping, rcSuccess aside, all become Failed.
        /// </summary>
        private static WebServiceLoginResult TranslateReturnCodeToLoginResult(enReturnCode returnCode)
        {
            switch (returnCode)
            {
                case enReturnCode.rcSuccess:
                    return WebServiceLoginResult.Success;
                case enReturnCode.rcLoginAccountNotActive:
                    return WebServiceLoginResult.NotActivated;
                case enReturnCode.rcLoginAccountLocked:
                    return WebServiceLoginResult.AccountLocked;
                case enReturnCode.rcLoginPasswordChangeForced:
                    return WebServiceLoginResult.ChangePasswordForced;
                case enReturnCode.rcVersionNotUpToDate:
                    return WebServiceLoginResult.VersionNotUpToDate;
                case enReturnCode.rcWrongClientVersion:
                    return WebServiceLoginResult.WrongClientVersion;
                case enReturnCode.rcLicenseError:
                    return WebServiceLoginResult.LicenceError;
                case enReturnCode.rcLicenceExpired:
                    return WebServiceLoginResult.LicenceExpired;
                case enReturnCode.rcAccessDenied:
                    return WebServiceLoginResult.LicenceOrPermissionNotAssigned;
                case enReturnCode.rcBadAccessToken:
                    return WebServiceLoginResult.BadAccesToken;
                case enReturnCode.rcOAuthRequired:
                    return WebServiceLoginResult.OAuthRequired;
                default:
                    return WebServiceLoginResult.Failed;
            }
        }

        /// <summary>
        /// Returns the raw field without logging in. It is Guid.Empty when not logged in, never
        /// null.
        /// </summary>
        protected internal Guid? GetSessionIdWithoutLogin()
        {
            return this.sid;
        }

        /// <summary>
        /// Logs out first, since LogOut needs WebService. Supplied sessions stay open either way.
        /// </summary>
        public void Dispose()
        {
            if (WebService != null)
            {
                if (this.LogOutSessionOnDispose)
                {
                    LogOut();
                }

                WebService.Dispose();
            }
        }
    }
}
