/*
 * Puts the licence web service proxy behind the IeWayLicenceServiceWrapper interface. The
 * constructor accepts only an HTTPS URL and creates one proxy with a fixed timeout. Each method
 * then makes a single proxy call and returns its response unchanged, adapting the argument order
 * or appending fixed arguments where the proxy's signature differs. Dispose releases the proxy.
 */
using jalsaRen.LicenceServer.Licence.jalsaRenLicenceService;
using jalsaRen.LicenceServer.Licence.Interfaces;
using System;

namespace jalsaRen.LicenceServer.Licence
{
    public class jalsaRenLicenceServiceWrapper : IeWayLicenceServiceWrapper, IDisposable
    {
        #region Class fields
        /// <summary>
        /// The single proxy created in the constructor; every interface method calls through it.
        /// </summary>
        private jalsaRenLicenceService.jalsaRenLicenceService service;
        #endregion

        #region Constructors
        public jalsaRenLicenceServiceWrapper(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException(nameof(url));
            }
            // This is a case-insensitive prefix test on the text, so an upper-case HTTPS scheme
            // passes and an http scheme throws. The rest of the URL is not checked here.
            if (!url.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new ArgumentException("License Server url has to be transport-secured (HTTPS).", nameof(url));
            }
            // The proxy timeout is set in milliseconds, hence 300 * 1000 = 300,000.
            this.service = new jalsaRenLicenceService.jalsaRenLicenceService
            {
                Url = url,
                // 300 seconds
                Timeout = 300 * 1000
            };
        }

        #region IeWayLicenceServiceWrapper implementation
        public bool IsServiceRunning()
        {
            // Only the first out value is returned; the second is discarded.
            this.service.IsServiceRunning(out bool custLicSvcIsRunning, out _);
            return custLicSvcIsRunning;
        }

        #region Licence
        public LicenceKeyResponse GetLicenceV2(string customerCode, string username, string fingerprint, string prevFingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string emailkampaneczUsername)
        {
            // prevFingerprint moves from fourth position to last in the proxy call, and username
            // is not passed on.
            return this.service.GetLicenceV2(customerCode, fingerprint, jalsaRenWebServiceVersion, jalsaRenClientVersion, emailkampaneczUsername, prevFingerprint);
        }
        public LatestVersionResponse GetLatestVersion(string customerCode, string username, string fingerprint, string prevFingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion)
        {
            // Same reordering as GetLicenceV2, with prevFingerprint last, but username is passed
            // here.
            return this.service.GetLatestVersion(customerCode, username, fingerprint, jalsaRenWebServiceVersion, jalsaRenClientVersion, prevFingerprint);
        }
        public VersionFilesResponse GetVersionFiles(string customerCode, string username, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string wantedWebServiceVersion, string wantedClientVersion, bool includeWebAccess)
        {
            // Calls GetVersionFilesConsideringWa, passing includeWebAccess followed by a fixed
            // true as the final argument.
            return this.service.GetVersionFilesConsideringWa(customerCode, username, fingerprint, jalsaRenWebServiceVersion, jalsaRenClientVersion, wantedWebServiceVersion, wantedClientVersion, includeWebAccess, true);
        }
        #endregion

        #region QuickBooks
        public QuickBooksTokenResponse GetQuickBooksToken(string customerCode, string fingerprint, string authorizationRedirectUrl, string authorizationErrorRedirectUrl, bool forceRefresh)
        {
            // Calls GetQuickBooksTokenWithRefresh, passing forceRefresh through and appending a
            // fixed true as the last argument.
            return this.service.GetQuickBooksTokenWithRefresh(customerCode, fingerprint, authorizationRedirectUrl, authorizationErrorRedirectUrl, forceRefresh, true);
        }
        public BooleanResponse UnauthorizeQuickBooks(string customerCode, string fingerprint)
        {
            return this.service.UnauthorizeQuickBooks(customerCode, fingerprint);
        }
        #endregion

        #region SoppingPlatform
        public ShoppingTokenResponse GetShoppingToken(string customerCode, string fingerprint)
        {
            return this.service.GetShoppingToken(customerCode, fingerprint);
        }
        #endregion

        #region Licence server config data
        public CommonDataTokenResponse GetCommonDataToken(string customerCode, string fingerprint)
        {
            return this.service.GetCommonDataToken(customerCode, fingerprint);
        }
        public SecuredDataTokenResponse GetSecuredDataToken(string customerCode, string fingerprint)
        {
            return this.service.GetSecuredDataToken(customerCode, fingerprint);
        }
        #endregion
        #endregion

        #endregion

        #region IDisposable implementation
        public void Dispose()
        {
            // Disposes the shared proxy, while the field keeps its reference afterwards.
            this.service?.Dispose();
        }
        #endregion
    }
}
