/*
 * Names of the MarketingList table and its columns as string constants, so code that queries or
 * reads marketing-list rows can use these constants instead of repeating the literals.
 */
namespace jalsaRen.Core.Modules.ModuleStoreSchemas
{
	/// <summary>
    /// Strings defining the database schema of Marketing List
	/// </summary>
	public sealed class MarketingListSchema
	{
		/// <summary>
		/// Matches the "MarketingList" key in TableNameToModuleNameMapping, which maps it to the
		/// VelreTra module.
		/// </summary>
		public const string TABLE = "MarketingList";
		public const string CONTACT_COLUMN = "Contact";
		public const string COMPANY_COLUMN = "Company";
		public const string EMAIL_COLUMN = "Email1Address";
		public const string PHONE_COLUMN = "Phone";
		public const string MARKETING_COLUMN = "MarketingGUID";
		public const string ADDRESS_POSTALCODE_COLUMN = "AddressPostalCode";
		public const string ADDRESS_CITY_COLUMN = "AddressCity";
		public const string ADDRESS_STREET_COLUMN = "AddressStreet";
        public const string FOLDER_NAME_COLUMN = "FolderName";
        public const string FIRST_NAME_COLUMN = "FirstName";
        public const string LAST_NAME_COLUMN = "LastName";
        public const string PRIVATE_COLUMN = "Private";
    }
}
