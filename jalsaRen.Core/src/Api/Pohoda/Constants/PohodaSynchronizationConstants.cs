namespace jalsaRen.Core.Api.Pohoda.Constants
{
    /// <summary>
    /// Names used by the address book synchronization.
    /// </summary>
    public static class PohodaSynchronizationConstants
    {
        /// <summary>
        /// Address book columns (see AddressBookExportProcessor) that need special handling.
        /// </summary>
        public static class PohodaFieldNames
        {
            /// <summary>
            /// Company name of the identity address (Firma, or Jmeno when Firma is empty).
            /// </summary>
            public const string CompanyName_Identity_Address = "CompanyName";
            public const string BindedContact_Company = "Firma";
            public const string BindedContact_Name = "Jmeno";
            public const string RefAD = "RefAD";
        }
    }
}
