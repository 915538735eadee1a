using System.Globalization;

namespace jalsaRen.Core
{
    /// <summary>
    /// The region set in the user's Windows regional settings.
    /// </summary>
    public class RegionalSettings
    {
        private readonly RegionInfo region = RegionInfo.CurrentRegion;

        /// <summary>
        /// Two-letter ISO code of the country, e.g. "CZ".
        /// </summary>
        public string RegionTwoLetterISO => region.TwoLetterISORegionName;

        /// <summary>
        /// ISO 4217 code of the region's currency, e.g. "CZK".
        /// </summary>
        public string CurrencyCode => region.ISOCurrencySymbol;
    }
}
