/*
 * A non-negative licence count; ToString prints it in invariant culture, for example "5".
 */
using System;
namespace jalsaRen.LicenceServer.Licence.Products
{
	[Serializable]
	public class LicenceKeyPurchase
	{
		public int NumberOfLicences { get; set; }

		protected LicenceKeyPurchase()
		{
		}

		public LicenceKeyPurchase(int numberOfLicences)
		{
			// Zero is valid and counts as empty in LicenceProducts.IsEmpty; negatives throw.
			if (numberOfLicences < 0) {
				throw new ArgumentOutOfRangeException("numberOfLicences", string.Format("The number of licenses was {0}.", numberOfLicences));
			}
			this.NumberOfLicences = numberOfLicences;
		}

		public override string ToString()
		{
			return this.NumberOfLicences.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
