namespace jalsaRen.LicenceServer.Licence.Invoices
{
	/// <summary>
	/// Invoice severities from 1000 down to 200; no member equals zero.
	/// </summary>
	public enum LicenseKeyInvoiceSeverity
	{
		License = 1000,
		CloudLicense = 800,
		MiscLicense = 600,
		Support = 400,
		Service = 200
	}
}
