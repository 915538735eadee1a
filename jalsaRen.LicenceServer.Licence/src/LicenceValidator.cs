/*
 * Checks licence keys in three ways and converts them to and from XML. A key's signature is
 * verified against its ToString text. A legacy key's per-product licence counts and lease dates
 * are checked against its lease and purchase bundles, one product group at a time. XML is
 * validated against an embedded XSD before it is deserialized. Serialization first adapts the key
 * in place to a given web service version, clearing fields that versions below fixed thresholds do
 * not take, and flags the signature when anything changed. The nested validator classes pick the
 * schema per key type and are passed as a type argument to the deserialize method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using jalsaRen.LicenceServer.Licence.Features;
using jalsaRen.LicenceServer.Licence.Security;
using jalsaRen.LicenceServer.Licence.Products;
using jalsaRen.LicenceServer.Licence.Bundles;

namespace jalsaRen.LicenceServer.Licence
{
    public class LicenceValidator
    {
        #region Validation

        /// <summary>
        /// Passes the key's ToString text and its Signature to RSAPublicCryptography.VerifyData and
        /// returns that result, so what is signed is defined by ToString. A null key or a null
        /// Signature throws instead of returning false.
        /// </summary>
        public bool ValidateSignatureLicenceKey(LicenseKeyBase licenceKey)
        {
            if (licenceKey == null)
                throw new ArgumentNullException("licenceKey");

            if (licenceKey.Signature == null)
                throw new ArgumentNullException("Signature");

            return RSAPublicCryptography.VerifyData(
                licenceKey.ToString(),
                licenceKey.Signature);
        }

        /// <summary>
        /// Checks the three product groups in a fixed order and stops at the first one that fails.
        /// Each group pairs the key's lease and purchase product with the bundles whose Contains
        /// flag for that group is set. message then holds the failing group's reason, or null when
        /// all three pass.
        /// </summary>
        public bool ValidateBundlesAndProducts(LicenceKey licenceKey, out string message)
        {
            if (licenceKey == null)
                throw new ArgumentNullException("licenceKey");

            LicenceKeyLease outlookLicenceKeyLease = licenceKey.Products?.OutlookAccessLease;
            LicenceKeyPurchase outlookLicenceKeyPurchase = licenceKey.Products?.OutlookAccessPurchase;
            // Where is lazy, so each Sum, Any and Min in the helper re-runs this filter over the
            // key's bundle list. A null bundle list stays null and counts as zero.
            IEnumerable<LicenseLeaseBundle> outlookLeaseBundles = licenceKey.LeaseBundles?.Where(b => b.ContainsOutlook);
            IEnumerable<LicensePurchaseBundle> outlookPurchaseBundles = licenceKey.PurchaseBundles?.Where(b => b.ContainsOutlook);

            if (ValidateBundlesAndProducts(outlookLicenceKeyLease, outlookLicenceKeyPurchase, outlookLeaseBundles, outlookPurchaseBundles, "Outlook", out message))
            {
                LicenceKeyLease webLicenceKeyLease = licenceKey.Products?.WebAccessLease;
                LicenceKeyPurchase webLicenceKeyPurchase = licenceKey.Products?.WebAccessPurchase;
                IEnumerable<LicenseLeaseBundle> webLeaseBundles = licenceKey.LeaseBundles?.Where(b => b.ContainsWeb);
                IEnumerable<LicensePurchaseBundle> webPurchaseBundles = licenceKey.PurchaseBundles?.Where(b => b.ContainsWeb);

                if (ValidateBundlesAndProducts(webLicenceKeyLease, webLicenceKeyPurchase, webLeaseBundles, webPurchaseBundles, "Web", out message))
                {
                    LicenceKeyLease mobileLicenceKeyLease = licenceKey.Products?.MobileAccessLease;
                    LicenceKeyPurchase mobileLicenceKeyPurchase = licenceKey.Products?.MobileAccessPurchase;
                    IEnumerable<LicenseLeaseBundle> mobileLeaseBundles = licenceKey.LeaseBundles?.Where(b => b.ContainsMobile);
                    IEnumerable<LicensePurchaseBundle> mobilePurchaseBundles = licenceKey.PurchaseBundles?.Where(b => b.ContainsMobile);

                    return ValidateBundlesAndProducts(mobileLicenceKeyLease, mobileLicenceKeyPurchase, mobileLeaseBundles, mobilePurchaseBundles, "Mobile", out message);
                }
            }

            // Reached only when the first or second group fails, and message was already set by
            // that call.
            return false;
        }

        /// <summary>
        /// Runs four checks in order and reports only the first failure: purchased counts, leased
        /// counts, whether a lease product and lease bundles are both present, and the lease date.
        /// For example, a purchase product of 10 licences with purchase bundles of 4 and 6 passes
        /// the first check. With bundles of 4 and 5 it fails, reporting 10 against 9.
        /// </summary>
        private bool ValidateBundlesAndProducts(
            LicenceKeyLease productLease,
            LicenceKeyPurchase productPurchase,
            IEnumerable<LicenseLeaseBundle> leaseBundles,
            IEnumerable<LicensePurchaseBundle> purchaseBundles,
            string name,
            out string message)
        {
            int productNumberOfPurchasedLicences = productPurchase?.NumberOfLicences ?? 0;
            // Enumerable.Sum on ints is checked, so a total past int.MaxValue throws
            // OverflowException. Every bundle must have a non-null LicensePurchase. A missing
            // product and missing bundles both give 0 and pass.
            int bundlesNumberOfPurchasedLicences = purchaseBundles == null ? 0 : purchaseBundles.Sum(b => b.LicensePurchase.NumberOfLicences);
            if (productNumberOfPurchasedLicences != bundlesNumberOfPurchasedLicences)
            {
                message = string.Format("{0} purchased product count ({1}) does not match the bundles sum ({2}).", name, productNumberOfPurchasedLicences, bundlesNumberOfPurchasedLicences);
                return false;
            }

            int productNumberOfLeasedLicences = productLease?.NumberOfLicences ?? 0;
            int bundlesNumberOfLeasedLicences = leaseBundles == null ? 0 : leaseBundles.Sum(b => b.LicenseLease.NumberOfLicences);
            if (productNumberOfLeasedLicences != bundlesNumberOfLeasedLicences)
            {
                message = string.Format("{0} leased product count ({1}) does not match the bundles sum ({2}).", name, productNumberOfLeasedLicences, bundlesNumberOfLeasedLicences);
                return false;
            }

            // Counts can agree at zero, so presence is checked separately. A lease product of 0
            // licences with no lease bundles fails here, and so do bundles of 0 licences with no
            // product.
            if (productLease == null)
            {
                if (leaseBundles != null && leaseBundles.Any())
                {
                    message = name + " leased product does not contain any record while the bundes do.";
                    return false;
                }
            }
            else
            {
                if (leaseBundles == null || !leaseBundles.Any())
                {
                    message = name + " leased product contains some records while the bundes do not.";
                    return false;
                }

                DateTime productLeaseValidation = productLease.Validation;
                // The product's lease date must equal the earliest bundle date, so with two
                // bundles of different dates only the earlier one is accepted. DateTime equality
                // compares ticks only and ignores Kind.
                DateTime minimumBundleValidation = leaseBundles.Min(b => b.LicenseLease.Validation);
                if (productLeaseValidation != minimumBundleValidation)
                {
                    message = string.Format("{0} leased product validation date ({1}) does not match the bundles minimum ({2}).", name, productLeaseValidation, minimumBundleValidation);
                    return false;
                }
            }

            // A null message together with true tells the public overload's caller that this group
            // passed.
            message = null;
            return true;
        }

        #endregion

        #region Deseralization

        /// <summary>
        /// The abstract LicenceKey validator that determines validation schema and provides common validation functionality.
        /// </summary>
        /// <typeparam name="TLicenseKey">Concrete LicenceKeyBase descendant of the LicenceKey to validate.</typeparam>
        public abstract class LicenseKeyValidator<TLicenseKey> where TLicenseKey : LicenseKeyBase
        {
            #region Abstraces

            /// <summary>
            /// Gets the concrete XSD schema stream.
            /// </summary>
            protected abstract Stream GetValidationXsdSchemaStream();

            #endregion

            #region Implementation

            /// <summary>
            /// Loads the XML into a DOM with no resolver, so no external resources are fetched. It
            /// then validates the whole document against the schema from
            /// GetValidationXsdSchemaStream. Malformed XML throws from Load rather than returning
            /// false.
            /// </summary>
            internal bool ValidateXMLSchema(string licenceKeyXML, out string validationOutput)
            {
                XmlDocument licenceKeyXMLDocument = new XmlDocument();
                licenceKeyXMLDocument.XmlResolver = null;

                using (MemoryStream xmlFile = new MemoryStream(Encoding.UTF8.GetBytes(licenceKeyXML)))
                {
                    xmlFile.Flush();
                    xmlFile.Position = 0;

                    licenceKeyXMLDocument.Load(xmlFile);

                    xmlFile.Close();
                }

                // The schema is read again on every call. Because no handler is passed, a schema
                // with errors throws here.
                XmlSchema schema = XmlSchema.Read(GetValidationXsdSchemaStream(), null);
                licenceKeyXMLDocument.Schemas.Add(schema);

                bool validated = true;
                string output = null;
                // With a handler supplied, Validate sends warnings as well as errors to it instead
                // of throwing, so a warning alone makes the result false. Each report overwrites
                // output, so only the last message is returned.
                licenceKeyXMLDocument.Validate(
                    (sender, args) =>
                    {
                        validated = false;
                        output = $"{args.Severity}: {args.Message}";
                    });

                validationOutput = output;
                return validated;
            }

            #endregion
        }

        /// <summary>
        /// Binds LicenseKeyV2 to the embedded V2 schema when used as the validator type argument of
        /// DeserealizeLicenceKey.
        /// </summary>
        public class LicenseKeyV2Validator : LicenseKeyValidator<LicenseKeyV2>
        {
            protected override Stream GetValidationXsdSchemaStream()
            {
                return ResourceManager.LoadLicenseKeyV2SchemaStream();
            }
        }

        /// <summary>
        /// Binds the legacy LicenceKey to the legacy schema in the same way.
        /// </summary>
        public class LegacyLicenseKeyValidator : LicenseKeyValidator<LicenceKey>
        {
            protected override Stream GetValidationXsdSchemaStream()
            {
                return ResourceManager.LoadLegacyLicenseKeySchemaStream();
            }
        }

        /// <summary>
        /// Validates the LicenceKey XML against its schema and deserializes it.
        /// </summary>
        /// <param name="licenceKeyXML">The licence key XML.</param>
        public TLicenseKey DeserealizeLicenceKey<TLicenseKey, TLicenseKeyValidator>(string licenceKeyXML)
            where TLicenseKey : LicenseKeyBase
            where TLicenseKeyValidator : LicenseKeyValidator<TLicenseKey>, new()
        {
            // Schema validation runs first, so XML that fails it throws ArgumentException with the
            // last validation message and never reaches the serializer.
            if (licenceKeyXML == null)
                throw new ArgumentNullException("Licence key is null", "licenceKeyXML");

            // validate XML document
            if (!new TLicenseKeyValidator().ValidateXMLSchema(licenceKeyXML, out string validationOutput))
                throw new ArgumentException("Invalid licence key to schema. Validation output: " + validationOutput, "licenceKeyXML");

            // deserealize
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(TLicenseKey), "http://crm-vendor.example/LicenceServer/Core/LicenceKey/");
            object deserealizedObject;
            // The string is encoded into a new stream because the first one went to the DOM load.
            // The reader prohibits DTDs and has no resolver, so a DOCTYPE makes deserialization
            // throw.
            using (MemoryStream xmlFile = new MemoryStream(Encoding.UTF8.GetBytes(licenceKeyXML)))
            {
                using (XmlReader xmlReader = XmlReader.Create(xmlFile, new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    deserealizedObject = xmlSerializer.Deserialize(xmlReader);
                }
                xmlFile.Close();
            }

            // The as cast gives null rather than throwing if the result is not a TLicenseKey.
            return deserealizedObject as TLicenseKey;
        }

        /// <summary>
        /// Adapts the key in place for the target web service version, then writes it as indented
        /// UTF-8 XML with a declaration. The caller's object keeps any cleared fields afterwards.
        /// Only LicenceKey and LicenseKeyV2 are handled, and any other LicenseKeyBase type throws
        /// NotImplementedException before anything is written.
        /// </summary>
        public string SerializeLicenceKey(
            LicenseKeyBase licenceKey,
            string jalsaRenWebServiceVersion,
            bool isDatabaseCapacityPolicyEnabled,
            HostingPartner? hostingPartner)
        {
            if (licenceKey == null)
                throw new ArgumentNullException("licenceKey");

            if (licenceKey is LicenceKey licenceKeyLegacy)
                SolveCompatibility(licenceKeyLegacy, jalsaRenWebServiceVersion, isDatabaseCapacityPolicyEnabled);
            else if (licenceKey is LicenseKeyV2 licenseKeyV2)
                SolveCompatibility(licenseKeyV2, jalsaRenWebServiceVersion, isDatabaseCapacityPolicyEnabled, hostingPartner);
            else
                throw new NotImplementedException($"Type of LK '{licenceKey.GetType()}' is not implemented for compatibility solving."); 

            // create settings
            XmlWriterSettings xmlSettings = new XmlWriterSettings()
            {
                Indent = true,
                OmitXmlDeclaration = false,
                Encoding = Encoding.UTF8
            };

            // stream
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // save into memory
                using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlSettings))
                {
                    // The runtime type is used rather than LicenseKeyBase, so the root element and
                    // members are those of the concrete key.
                    XmlSerializer xmlSerializer = new XmlSerializer(licenceKey.GetType(), "http://crm-vendor.example/LicenceServer/Core/LicenceKey/");
                    xmlSerializer.Serialize(xmlWriter, licenceKey);
                    // Closing the writer flushes its buffer into memoryStream. Reading the array
                    // before this could miss the end of the document.
                    xmlWriter.Close();

                    return Encoding.UTF8.GetString(memoryStream.ToArray());
                }
            }
        }

        private void SolveCompatibility(LicenceKey licenceKey, string jalsaRenWebServiceVersion, bool isDatabaseCapacityPolicyEnabled)
        {
            if (licenceKey == null)
                throw new ArgumentNullException("licenceKey");

            if (jalsaRenWebServiceVersion == "1.0.0.0")
                jalsaRenWebServiceVersion = "90.8.7.6";

            bool changed = false;

            // parse ws version
            Version wsVersion;
            if (string.IsNullOrEmpty(jalsaRenWebServiceVersion))
                wsVersion = Version.Parse("3.4.1.1");
            else
                wsVersion = Version.Parse(jalsaRenWebServiceVersion);

            if (wsVersion < Version.Parse("3.5.0.0"))
            {
                // lease lk prudctasks may be in different time zone
                if (licenceKey.Products != null)
                {
                    // ToUniversalTime converts Local and Unspecified values and leaves Utc values
                    // unchanged. Only these two lease dates are converted.
                    if (licenceKey.Products.OutlookAccessLease != null)
                        licenceKey.Products.OutlookAccessLease.Validation = licenceKey.Products.OutlookAccessLease.Validation.ToUniversalTime();

                    if (licenceKey.Products.WebAccessLease != null)
                        licenceKey.Products.WebAccessLease.Validation = licenceKey.Products.WebAccessLease.Validation.ToUniversalTime();
                }

                // Set for any version below the threshold, even when Products is null and nothing
                // was touched.
                changed = true;
            }

            if (wsVersion < Version.Parse(@"3.5.1173.5781"))
            {
                licenceKey.SupportEmailAddress = null;
                changed = true;
            }

            if (wsVersion < Version.Parse(@"4.0.0.0"))
            {
                licenceKey.ShowWelcomeScreen = null;
                licenceKey.BusinessType = null;
                licenceKey.IsPohodaSyncEnabled = null;
                licenceKey.IsMoneyS3SyncEnabled = null;
                licenceKey.CommercialOfferUrl = null;
                changed = true;
            }

            if (wsVersion < Version.Parse(@"4.0.0.63"))
            {
                licenceKey.PurchasesHomeUrl = null;
                changed = true;
            }

            if (wsVersion < Version.Parse(@"4.3.1.29"))
            {
                if (licenceKey.Products != null)
                {
                    // mobile capability
                    licenceKey.Products.MobileAccessPurchase = null;
                    licenceKey.Products.MobileAccessLease = null;
                }
                changed = true;
            }

            if (wsVersion < Version.Parse(@"5.4.1.126"))
            {
                if (licenceKey.Products != null)
                {
                    licenceKey.Products.PohodaPurchase = null;
                    licenceKey.Products.PohodaLease = null;
                    licenceKey.Products.QuickBooksPurchase = null;
                    licenceKey.Products.QuickBooksLease = null;
                    licenceKey.Products.DatabaseCapacityLease = null;
                }
                changed = true;
            }

            if (wsVersion < Version.Parse(@"5.4.2.70"))
            {
                licenceKey.LeaseBundles = null;
                licenceKey.PurchaseBundles = null;
                changed = true;
            }

            // Runs for every version, so a remaining capacity lease always gets the policy flag.
            // This counts as a change even when the flag already had that value.
            if (licenceKey.Products?.DatabaseCapacityLease != null)
            {
                licenceKey.Products.DatabaseCapacityLease.IsCapacityLimitationEnabled = isDatabaseCapacityPolicyEnabled;
                changed = true;
            }

            // Called at most once, after all changes. A key with a null or empty Signature is
            // altered without this call.
            if (changed && !string.IsNullOrEmpty(licenceKey.Signature))
                licenceKey.OnSignatureViolated();
        }

        /// <summary>
        /// Only the capacity flag and the hosting partner can change a V2 key. A malformed version
        /// string still throws from Version.Parse.
        /// </summary>
        private void SolveCompatibility(LicenseKeyV2 licenseKey, string jalsaRenWebServiceVersion, bool isDatabaseCapacityPolicyEnabled, HostingPartner? hostingPartner)
        {
            if (licenseKey == null)
                throw new ArgumentNullException("licenseKey");

            if (jalsaRenWebServiceVersion == "1.0.0.0")
                jalsaRenWebServiceVersion = "90.8.7.6";

            bool changed = false;

            // parse ws version
            Version wsVersion;
            if (string.IsNullOrEmpty(jalsaRenWebServiceVersion))
                wsVersion = Version.Parse("3.4.1.1");
            else
                wsVersion = Version.Parse(jalsaRenWebServiceVersion);

            if (licenseKey.Products?.DatabaseCapacity != null)
            {
                licenseKey.Products.DatabaseCapacity.IsCapacityLimitationEnabled = isDatabaseCapacityPolicyEnabled;
                changed = true;
            }

            // Nullable comparison, so passing null clears a stored partner and counts as a change,
            // while equal values leave changed untouched.
            if (licenseKey.HostingPartner != hostingPartner)
            {
                licenseKey.HostingPartner = hostingPartner;
                changed = true;
            }

            if (changed && !string.IsNullOrEmpty(licenseKey.Signature))
                licenseKey.OnSignatureViolated();
        }
    }

    #endregion
}
