namespace jalsaRen.LicenceServer.Licence.Products
{
	/// <summary>
	/// Megabyte capacity and limitation flag, shared by both capacity classes.
	/// </summary>
	public interface ILicenseKeyCapacityProduct
	{
		int TotalMegabytes { get; set; }

		bool IsCapacityLimitationEnabled { get; set; }
	}
}
