/*
 * Groups a key's products, its lease and purchase bundles, and a Pohoda integration feature flag
 * into one value-type carrier.
 */
using jalsaRen.LicenceServer.Licence.Bundles;
using jalsaRen.LicenceServer.Licence.Products;

namespace jalsaRen.LicenceServer.Licence
{
    public struct LicenceProductsAndFeatures
    {
        public LicenceProducts Products { get; set; }
        public LicenseLeaseBundle[] LeaseBunldes { get; set; }
        public LicensePurchaseBundle[] PurchaseBunldes { get; set; }
        public bool IsPohodaIntegrationFeatureEnabled { get; set; }
    }
}
