/*
 * Database capacity product in megabytes with a limitation flag, both serialized as XML elements;
 * unlike LicenceKeyCapacityLease, it carries no date.
 */
using jalsaRen.Core.Data;
using System;

namespace jalsaRen.LicenceServer.Licence.Products
{
	[Serializable]
	public class LicenseKeyCapacityProduct : ILicenseKeyCapacityProduct
	{
		[System.Xml.Serialization.XmlElement]
		public int TotalMegabytes { get; set; }

		[System.Xml.Serialization.XmlElement]
		public bool IsCapacityLimitationEnabled { get; set; }

		protected LicenseKeyCapacityProduct()
		{
		}

		public LicenseKeyCapacityProduct(int totalMegabytes)
		{
			// Zero is accepted and negatives throw; IsCapacityLimitationEnabled stays false until
			// it is set.
			if (totalMegabytes < 0) {
				throw new ArgumentOutOfRangeException("totalMegabytes", string.Format("The number of megabytes was {0}.", totalMegabytes));
			}

			this.TotalMegabytes = totalMegabytes;
		}

		public override string ToString()
		{
			// For example, 1024 prints "1024MB".
			return this.TotalMegabytes.ToString(System.Globalization.CultureInfo.InvariantCulture) + "MB";
		}
	}
}
