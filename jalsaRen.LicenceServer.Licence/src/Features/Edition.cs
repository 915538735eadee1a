/*
 * Editions numbered 0 to 3; Free is zero and is therefore the default.
 */
namespace jalsaRen.LicenceServer.Licence.Features
{
	public enum Edition : int
	{
		Free = 0,
		Basic = 1,
		Professional = 2,
		Enterprise = 3
	}
}
