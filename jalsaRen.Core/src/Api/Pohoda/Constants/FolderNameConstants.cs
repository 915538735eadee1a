/*
 * Holds folder names as string constants; because a const value is copied into every caller at
 * build time, a renamed folder requires rebuilding every user.
 */
namespace jalsaRen.Core.Api.Pohoda.Constants
{
    /// <summary>
    /// Names of the folders (tables) that the Pohoda synchronization reads and writes.
    /// </summary>
    public static class FolderNameConstants
    {
        /// <summary>
        /// The same strings also appear in Tables, but they are declared separately, so changing
        /// one class does not change the other.
        /// </summary>
        public const string Companies = "Companies";
        public const string Contacts = "Contacts";
        public const string Leads = "Leads";
        public const string Projects = "Projects";
        public const string Goods = "Goods";
        public const string GoodsInSet = "GoodsInSet";
        public const string Prices = "Prices";
        public const string SalePrices = "SalePrices";
        public const string PriceListGroups = "PriceListGroups";
        public const string IndividualDiscounts = "IndividualDiscounts";
        public const string Payments = "Payments";
        public const string Mappings = "Mappings";
    }
}
