/*
 * Contract for a disposable wrapper around the licence web service. It covers licence retrieval, a
 * running check, latest-version lookup and version file listing, each keyed by customer code,
 * username and fingerprint.
 */
using System;
using jalsaRen.LicenceServer.Licence.jalsaRenLicenceService;

namespace jalsaRen.LicenceServer.Licence.Interfaces
{
	public interface IeWayLicenceServiceWrapper : IDisposable
	{
		LicenceKeyResponse GetLicenceV2(string customerCode, string username, string fingerprint, string prevFingerprint,
			                   string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string emailkampaneczUsername);
		bool IsServiceRunning();
		LatestVersionResponse GetLatestVersion(string customerCode, string username, string fingerprint, string prevFingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion);
		/// <summary>
		/// Unlike the other calls, it takes no previous fingerprint; instead it adds the wanted
		/// versions and a web-access flag.
		/// </summary>
		VersionFilesResponse GetVersionFiles(string customerCode, string username, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string wantedWebServiceVersion, string wantedClientVersion, bool includeWebAccess);
	}
}
