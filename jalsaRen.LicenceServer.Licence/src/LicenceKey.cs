using jalsaRen.LicenceServer.Licence.Bundles;
using jalsaRen.LicenceServer.Licence.Products;
using jalsaRen.LicenceServer.Licence.Settings;
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace jalsaRen.LicenceServer.Licence
{
    /// <summary>
    /// A licence key
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://licensing.example/LicenceServer/Core/LicenceKey/")]
    public class LicenceKey : LicenseKeyBase
    {
        #region Public constants
        /// <summary>
        /// Every key of this format written through the constructor takes its support address from
        /// the caller, not from this constant.
        /// </summary>
        public const string SUPPORT_EMAIL_ADDRESS = "support@licensing.example";
        public const bool IS_MONEY_S3_SYNC_ENABLED = true;
        public const BusinessType DEFAULT_BUSINESS_TYPE = jalsaRen.LicenceServer.Licence.BusinessType.Premium;
        #endregion

        #region Properties
        [XmlElement]
        public override string CustomerName { get; set; }
        /// <summary>
        /// The date/time the key was generated in the key server (UTC)
        /// </summary>
        [XmlElement]
        public DateTime GeneratedTime { get; set; }
        [XmlElement]
        public override string Fingerprint { get; set; }
        [XmlElement]
        public LicenceProducts Products { get; set; }

        [XmlArray]
        [XmlArrayItem(typeof(LicenseLeaseBundle))]
        public LicenseLeaseBundle[] LeaseBundles { get; set; }
        /// <summary>
        /// Without XmlArray attributes this array still serialises under its property name with
        /// default item names.
        /// </summary>
        public LicensePurchaseBundle[] PurchaseBundles { get; set; }
        [XmlElement]
        public override string Signature { get; set; }
        [XmlElement]
        public override string SupportEmailAddress { get; set; }
        public string CommercialOfferUrl { get; set; }
        public string PurchasesHomeUrl { get; set; }
        public bool? ShowWelcomeScreen { get; set; }
        /// <summary>
        /// Specified companions keep null flags out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool ShowWelcomeScreenSpecified
        {
            get { return this.ShowWelcomeScreen.HasValue; }
        }
        public bool? IsPohodaSyncEnabled { get; set; }
        [XmlIgnore]
        public bool IsPohodaSyncEnabledSpecified
        {
            get { return this.IsPohodaSyncEnabled.HasValue; }
        }
        public bool? IsMoneyS3SyncEnabled { get; set; }
        [XmlIgnore]
        public bool IsMoneyS3SyncEnabledSpecified
        {
            get { return this.IsMoneyS3SyncEnabled.HasValue; }
        }

        [XmlElement]
        public override Nullable<BusinessType> BusinessType { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Needed by XmlSerializer for deserialisation.
        /// </summary>
        private LicenceKey()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="LicenceKey" /> class.
        /// </summary>
        /// <param name="fingerprint">License fingerprint</param>
        /// <param name="supportEmailAddress">Email address of the license support</param>
        /// <param name="signatureViolatedHandlingAction">Action invoked when license signature is being validated and it is not valid</param>
        public LicenceKey(string customerName, string fingerprint, LicenceProducts licenceProducts, LicenseLeaseBundle[] leaseBundles, LicensePurchaseBundle[] purchaseBundles, string supportEmailAddress, string commenrcialOfferUrl, string purchasesHomeUrl, bool showWelcomeScreen, bool isMoneyS3SyncEnabled, BusinessType businessType, Action<LicenseKeyBase> signatureViolatedHandlingAction)
            : base(customerName, fingerprint, supportEmailAddress, businessType, signatureViolatedHandlingAction)
        {
            this.Products = licenceProducts;
            this.LeaseBundles = leaseBundles;
            this.PurchaseBundles = purchaseBundles;
            // Stored in UTC so ToString gives the same text on every machine.
            this.GeneratedTime = DateTime.UtcNow;
            this.CommercialOfferUrl = commenrcialOfferUrl;
            this.PurchasesHomeUrl = purchasesHomeUrl;
            this.ShowWelcomeScreen = showWelcomeScreen;
            // IsPohodaSyncEnabled is not set here and stays null, so its element is omitted.
            this.IsMoneyS3SyncEnabled = isMoneyS3SyncEnabled;
        }
        #endregion

        #region Object overriden methods
        /// <summary>
        /// Only the customer name, fingerprint, generation time and products take part; bundles,
        /// URLs and flags do not.
        /// </summary>
        public override string ToString()
        {
            // The InvariantCulture must be used, because otherwise the license signature will not be valid on computers with differrent languages
            // For example Czech date "2. 12. 2008 19:44:42" is "30. 11. 2008 10:44:42" in US date. You cannot ask for general fingerprint info
            // in one culture and then display it on a computer in different language and the fingerprint would be valid only in some cultures.
            // That's why the invariant culture MUST be used.
            return this.CustomerName + this.Fingerprint + this.GeneratedTime.ToUniversalTime().ToString(CultureInfo.InvariantCulture) + this.Products.ToString();
        }
        #endregion
    }
}
