namespace jalsaRen.Core.Api.Pohoda.Constants
{
    /// <summary>
    /// Property names shared by several synchronized items.
    /// </summary>
    public static class ItemsCommonPropertyNames
    {
        /// <summary>
        /// Date of the item (e.g. of a payment).
        /// </summary>
        public const string Date = "Date";

        /// <summary>
        /// Name column of Pohoda records.
        /// </summary>
        public const string Nazev = "Nazev";
    }
}
