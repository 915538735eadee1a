/*
 * A product that is simply on or off; IsEnabled defaults to false.
 */
using jalsaRen.Core.Data;
using System;

namespace jalsaRen.LicenceServer.Licence.Products
{
	[Serializable]
	public class LicenseKeyEnabledProduct
	{
		public bool IsEnabled { get; set; }

		public LicenseKeyEnabledProduct()
		{
		}
	}
}
