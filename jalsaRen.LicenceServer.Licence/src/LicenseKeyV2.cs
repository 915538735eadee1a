/*
 * Second licence key format, serialized under the same XML root namespace as LicenceKey. It adds a
 * customer code, feature bundles, V2 products, optional expiration and invoices, and a
 * DateTimeOffset generation time that travels in XML as a fixed-format string. On top of the base
 * checks, the constructor requires a customer code, bundles and products. ToString joins the
 * identifying fields into one labelled string and takes the time from that same invariant string,
 * so the result does not depend on the machine's culture.
 */
using jalsaRen.LicenceServer.Licence.Bundles;
using jalsaRen.LicenceServer.Licence.Expiration;
using jalsaRen.LicenceServer.Licence.Features;
using jalsaRen.LicenceServer.Licence.Invoices;
using jalsaRen.LicenceServer.Licence.Products;
using jalsaRen.LicenceServer.Licence.Settings;
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace jalsaRen.LicenceServer.Licence
{
    [Serializable]
    [XmlRoot(Namespace = "http://licensing.example/LicenceServer/Core/LicenceKey/")]
    public class LicenseKeyV2 : LicenseKeyBase
    {
        #region Serialization constants
        /// <summary>
        /// The trailing K writes the offset, for example +01:00, so GeneratedTime keeps its offset
        /// across XML. Only milliseconds survive; smaller ticks are dropped.
        /// </summary>
        private const string OFFSET_XML_FORMAT = "yyyy-MM-dd'T'HH:mm:ss.fffK";
        #endregion

        #region Properties
        [XmlElement]
        public override string CustomerName { get; set; }

        [XmlElement]
        public string CustomerCode { get; set; }
        [XmlElement]
        public override string Fingerprint { get; set; }
        [XmlElement]
        public override string Signature { get; set; }
        [XmlElement]
        public override string SupportEmailAddress { get; set; }
        [XmlElement]
        public override BusinessType? BusinessType { get; set; }

        [XmlArray]
        [XmlArrayItem(typeof(FeaturesLicenseBundle))]
        public FeaturesLicenseBundle[] Bundles { get; set; }

        [XmlElement]
        public LicenseKeyProductsV2 Products { get; set; }

        [XmlIgnore]
        public DateTimeOffset GeneratedTime { get; set; }

        #endregion

        #region Serialization properties
        /// <summary>
        /// Carries GeneratedTime in XML under the GeneratedTime element name. On read, ParseExact
        /// throws FormatException when the text does not match the format exactly.
        /// </summary>
        [XmlElement(nameof(GeneratedTime))]
        public string GeneratedTimeForXml
        {
            get { return this.GeneratedTime.ToString(OFFSET_XML_FORMAT, CultureInfo.InvariantCulture); }
            set { this.GeneratedTime = DateTimeOffset.ParseExact(value, OFFSET_XML_FORMAT, CultureInfo.InvariantCulture); }
        }

        [XmlElement]
        public LicenseKeyExpiration Expiration { get; set; }

        [XmlElement]
        public LicenseKeyInvoices Invoices { get; set; }

        [XmlElement]
        public bool? SignUpForV2Emailkampanecz { get; set; }

        /// <summary>
        /// Lets XmlSerializer omit the element when SignUpForV2Emailkampanecz has no value.
        /// HostingPartnerSpecified below does the same for HostingPartner.
        /// </summary>
        [XmlIgnore]
        public bool SignUpForV2EmailkampaneczSpecified => this.SignUpForV2Emailkampanecz.HasValue;

        [XmlElement]
        public HostingPartner? HostingPartner { get; set; }

        [XmlIgnore]
        public bool HostingPartnerSpecified => this.HostingPartner.HasValue;
        #endregion

        #region Constructors
        private LicenseKeyV2()
        {
        }

        public LicenseKeyV2(string customerName, string customerCode, string fingerprint, string supportEmailAddress, BusinessType businessType, Action<LicenseKeyBase> signatureViolatedHandlingAction, FeaturesLicenseBundle[] bundles, LicenseKeyProductsV2 products, LicenseKeyExpiration expiration, LicenseKeyInvoices invoices, bool signUpForV2Emailkampanecz)
            : base(customerName, fingerprint, supportEmailAddress, businessType, signatureViolatedHandlingAction)
        {
            if (string.IsNullOrEmpty(customerCode))
            {
                throw new ArgumentNullException(nameof(customerCode));
            }

            this.CustomerCode = customerCode;
            // Local time with the machine's offset, unlike LicenceKey, which stores UTC. The
            // offset is kept in GeneratedTimeForXml.
            this.GeneratedTime = DateTimeOffset.Now;
            // Bundles and products must not be null, while expiration and invoices may be.
            this.Bundles = bundles ?? throw new ArgumentNullException(nameof(bundles));
            this.Products = products ?? throw new ArgumentNullException(nameof(products));
            this.Expiration = expiration;
            this.Invoices = invoices;
            this.SignUpForV2Emailkampanecz = signUpForV2Emailkampanecz;
        }

        #endregion

        #region Object overriden methods
        public override string ToString()
        {
            // The date comes from GeneratedTimeForXml, so its text is culture-invariant. Invoices,
            // Signature, the support address, business type and the optional flags are not part of
            // this string, and a null Products or Expiration adds empty text.
            return "C=" + this.CustomerName + "CC=" + this.CustomerCode + "FP=" + this.Fingerprint + "D=" + this.GeneratedTimeForXml + "FB=[" + string.Join<FeaturesLicenseBundle>(",", this.Bundles) + "]" + "P=" + this.Products + "E=" + this.Expiration;
        }
        #endregion

        #region Internal constants
        /// <summary>
        /// Date-only invariant pattern with no time or offset, visible only inside this assembly.
        /// </summary>
        internal const string DATE_XML_FORMAT = "yyyy-MM-dd";
        #endregion
    }
}
