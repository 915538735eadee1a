/*
 * Leased database capacity: a megabyte total, a validation date and a limitation flag, each
 * written as an XML element.
 */
using jalsaRen.Core.Data;
using jalsaRen.LicenceServer.Licence.Settings;
using System;

namespace jalsaRen.LicenceServer.Licence.Products
{
	[Serializable]
	public class LicenceKeyCapacityLease : ILicenseKeyCapacityProduct, ILicenceKeyLease
	{
		[System.Xml.Serialization.XmlElement]
		public int TotalMegabytes { get; set; }

		[System.Xml.Serialization.XmlElement]
		public DateTime Validation { get; set; }

		[System.Xml.Serialization.XmlElement]
		public bool IsCapacityLimitationEnabled { get; set; }

		protected LicenceKeyCapacityLease()
		{
		}

		public LicenceKeyCapacityLease(int totalMegabytes, DateTime validation)
		{
			// Zero megabytes is allowed; only negative values throw. The limitation flag stays
			// false until it is set.
			if (totalMegabytes < 0) {
				throw new ArgumentOutOfRangeException("totalMegabytes", string.Format("The number of megabytes was {0}.", totalMegabytes));
			}

			this.TotalMegabytes = totalMegabytes;
			// Keeps only the date part and marks it Unspecified, so a value at 14:30 local time is
			// stored as midnight with no zone.
			this.Validation = new DateTime(validation.Date.Ticks, DateTimeKind.Unspecified);
		}

		public override string ToString()
		{
			// For example, 512 gives "512MB".
			return this.TotalMegabytes.ToString(System.Globalization.CultureInfo.InvariantCulture) + "MB";
		}
	}
}
