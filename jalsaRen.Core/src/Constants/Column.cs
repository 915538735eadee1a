/*
 * Holds column names as string constants; each value is the member name, except that a few values
 * end in an upper-case ID or GUID that the member spells Id or Guid.
 */
namespace jalsaRen.Core.Constants
{
    /// <summary>
    /// Names of the folder columns used by the helpers (the system columns are in CommonSystemFields).
    /// </summary>
    public static class Column
    {
        public const string BusinessAddressCity = "BusinessAddressCity";
        public const string BusinessAddressCountryEn = "BusinessAddressCountryEn";
        public const string BusinessAddressPOBox = "BusinessAddressPOBox";
        public const string BusinessAddressPostalCode = "BusinessAddressPostalCode";
        public const string BusinessAddressState = "BusinessAddressState";
        public const string BusinessAddressStreet = "BusinessAddressStreet";
        public const string CompanyName = "CompanyName";
        public const string Complete = "Complete";
        /// <summary>
        /// Customer has the same value as ColumnNameConstants.Customer, but the two are separate
        /// declarations and must be kept in step by hand.
        /// </summary>
        public const string Customer = "Customer";
        public const string Email = "Email";
        public const string Email1Address = "Email1Address";
        public const string Email2Address = "Email2Address";
        public const string Email3Address = "Email3Address";
        /// <summary>
        /// The value ends in GUID, not Guid as in the member name; any string comparison or lookup
        /// uses the value's casing.
        /// </summary>
        public const string EnumValueGuid = "EnumValueGUID";
        public const string Fax = "Fax";
        public const string FileAs = "FileAs";
        public const string IdentificationNumber = "IdentificationNumber";
        public const string Level = "Level";
        public const string Mobile = "Mobile";
        public const string Note = "Note";
        /// <summary>
        /// As with EnumValueGuid, the value ends in upper-case ID, unlike the member name.
        /// </summary>
        public const string ObjectTypeId = "ObjectTypeID";
        /// <summary>
        /// PercentCompleteDecimal, SalePrice and SalePriceChanged are plain names, and nothing here
        /// ties them to a type or format.
        /// </summary>
        public const string PercentCompleteDecimal = "PercentCompleteDecimal";
        public const string Phone = "Phone";
        public const string SalePrice = "SalePrice";
        public const string SalePriceChanged = "SalePriceChanged";
        public const string SalePriceDefaultCurrency = "SalePriceDefaultCurrency";
        public const string StateEn = "StateEn";
        public const string Subject = "Subject";
        public const string TypeEn = "TypeEn";
        public const string VatNumber = "VatNumber";
        public const string WebPage = "WebPage";
        public const string WorkdayStartTime = "WorkdayStartTime";
    }
}
