/*
 * Version-two product set: database capacity and two on/off sync products, any of which may be
 * null.
 */
using System;

namespace jalsaRen.LicenceServer.Licence.Products
{
	[Serializable]
	public class LicenseKeyProductsV2
	{
		public LicenseKeyCapacityProduct DatabaseCapacity { get; set; }
		public LicenseKeyEnabledProduct QuickBooksSync { get; set; }
        public LicenseKeyEnabledProduct PohodaSync { get; set; }

        public override string ToString()
		{
			// Null slots print as empty, and enabled products print their type name because they
			// do not override ToString.
			return string.Format("Products({0}, {1}, {2})", this.DatabaseCapacity, this.QuickBooksSync, this.PohodaSync);
		}
	}
}
