/*
 * Purchase key extended with a Validation date, which makes the licence count time-limited.
 */
using jalsaRen.LicenceServer.Licence.Settings;
using System;

namespace jalsaRen.LicenceServer.Licence.Products
{
	[Serializable]
	public class LicenceKeyLease : LicenceKeyPurchase, ILicenceKeyLease
	{
		public DateTime Validation { get; set; }

		protected LicenceKeyLease()
		{
		}

		public LicenceKeyLease(int numberOfLicences, DateTime validation)
			: base(numberOfLicences)
		{
			// Truncates to midnight and drops the kind, in the same way as
			// LicenceKeyCapacityLease.
			this.Validation = new DateTime(validation.Date.Ticks, DateTimeKind.Unspecified);
		}

		public override string ToString()
		{
			// The invariant date-time text and the count are joined with no separator between
			// them.
			return this.Validation.ToString(System.Globalization.CultureInfo.InvariantCulture)
				+ this.NumberOfLicences.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
