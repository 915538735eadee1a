/*
 * Business types; Premium is zero, so default(BusinessType) is Premium.
 */
namespace jalsaRen.LicenceServer.Licence
{
	public enum BusinessType
	{
		Premium = 0,
		Trial = 1,
		Free = 2
	}
}
