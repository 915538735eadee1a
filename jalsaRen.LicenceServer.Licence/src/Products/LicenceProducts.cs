/*
 * Gathers per-product purchase and lease keys, each slot nullable, plus a database capacity lease.
 * IsEmpty reports whether no purchase or lease slot grants any licence, and it treats null and
 * zero counts alike. ToString lists the slots that are set.
 */
using System.Text;

namespace jalsaRen.LicenceServer.Licence.Products
{
	public class LicenceProducts
	{
		public LicenceKeyPurchase OutlookAccessPurchase { get; set; }
		public LicenceKeyLease OutlookAccessLease { get; set; }
		public LicenceKeyPurchase WebAccessPurchase { get; set; }
		public LicenceKeyLease WebAccessLease { get; set; }
		public LicenceKeyPurchase MobileAccessPurchase { get; set; }
		public LicenceKeyLease MobileAccessLease { get; set; }
		public LicenceKeyPurchase PohodaPurchase { get; set; }
		public LicenceKeyLease PohodaLease { get; set; }
		public LicenceKeyPurchase QuickBooksPurchase { get; set; }
		public LicenceKeyLease QuickBooksLease { get; set; }
		/// <summary>
		/// Not a LicenceKeyPurchase, so IsEmpty does not check it.
		/// </summary>
		public LicenceKeyCapacityLease DatabaseCapacityLease { get; set; }

		public LicenceProducts()
		{
		}

		/// <summary>
		/// Accepts lease keys too, because LicenceKeyLease derives from LicenceKeyPurchase.
		/// </summary>
		private static bool IsLicenceEmpty(LicenceKeyPurchase licence)
		{
			return licence == null || licence.NumberOfLicences == 0;
		}

		public bool IsEmpty
		{
			get
			{
				// True only when all ten slots are null or zero. For example, a WebAccessLease
				// with 1 licence makes it false, while a lease with 0 licences does not.
				return IsLicenceEmpty(this.OutlookAccessLease) &&
					IsLicenceEmpty(this.OutlookAccessPurchase) &&
					IsLicenceEmpty(this.WebAccessLease) &&
					IsLicenceEmpty(this.WebAccessPurchase) &&
					IsLicenceEmpty(this.MobileAccessLease) &&
					IsLicenceEmpty(this.MobileAccessPurchase) &&
					IsLicenceEmpty(this.PohodaLease) &&
					IsLicenceEmpty(this.PohodaPurchase) &&
                    IsLicenceEmpty(this.QuickBooksLease) &&
                    IsLicenceEmpty(this.QuickBooksPurchase);
			}
		}

		public override string ToString()
		{
			StringBuilder result = new StringBuilder();
			// Each set slot appends its name and then its value with no separator, so an
			// OutlookAccessPurchase of 5 gives "OutlookAccessPurchase5". Null slots add nothing,
			// and an all-null object gives an empty string.
			if (this.OutlookAccessPurchase != null) {
				result.Append("OutlookAccessPurchase");
				result.Append(this.OutlookAccessPurchase);
			}
			if (this.OutlookAccessLease != null) {
				result.Append("OutlookAccessLease");
				result.Append(this.OutlookAccessLease);
			}
			if (this.WebAccessPurchase != null) {
				result.Append("WebAccessPurchase");
				result.Append(this.WebAccessPurchase);
			}
			if (this.WebAccessLease != null) {
				result.Append("WebAccessLease");
				result.Append(this.WebAccessLease);
			}
			if (this.MobileAccessPurchase != null) {
				result.Append("MobileAccessPurchase");
				result.Append(this.MobileAccessPurchase);
			}
			if (this.MobileAccessLease != null) {
				result.Append("MobileAccessLease");
				result.Append(this.MobileAccessLease);
			}
			return result.ToString();
		}
	}
}
