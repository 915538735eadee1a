/*
 * Hosting partners; the only member, iPodnik, is zero and so is also the default.
 */
namespace jalsaRen.LicenceServer.Licence.Features
{
	public enum HostingPartner
	{
		iPodnik = 0
	}
}
