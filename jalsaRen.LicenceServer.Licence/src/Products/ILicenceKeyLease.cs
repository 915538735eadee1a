using System;
namespace jalsaRen.LicenceServer.Licence.Products
{
	/// <summary>
	/// Read-only Validation date shared by LicenceKeyLease and LicenceKeyCapacityLease.
	/// </summary>
	public interface ILicenceKeyLease
	{
		DateTime Validation { get; }
	}
}
