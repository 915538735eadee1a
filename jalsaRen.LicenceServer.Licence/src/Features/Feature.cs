/*
 * Feature areas numbered 0 to 3; ContactsAndCompanies is the default value.
 */
namespace jalsaRen.LicenceServer.Licence.Features
{
	public enum Feature
	{
		ContactsAndCompanies = 0,
		Sales = 1,
		Projects = 2,
		Marketing = 3
	}
}
