/*
 * Abstract base for the licence key formats. The public constructor checks the fingerprint and the
 * support address, then writes the common values through abstract properties that each subclass
 * backs and marks for XML itself. It also stores a callback that OnSignatureViolated hands this
 * key to. The protected parameterless constructor lets subclasses create instances without these
 * checks, so values set that way are not validated.
 */
using jalsaRen.LicenceServer.Licence.Settings;
using System;
using System.Xml.Serialization;

namespace jalsaRen.LicenceServer.Licence
{
    [Serializable]
    public abstract class LicenseKeyBase
    {
        #region Fields
        /// <summary>
        /// XmlSerializer handles only public members, so this field is not in the XML. A key
        /// rebuilt by deserialization has no handler, and OnSignatureViolated then does nothing.
        /// </summary>
        private readonly Action<LicenseKeyBase> signatureViolatedHandlingAction;
        #endregion

        #region Properties
        [XmlIgnore]
        public abstract string CustomerName { get; set; }
        [XmlIgnore]
        public abstract string Fingerprint { get; set; }
        [XmlIgnore]
        public abstract string Signature { get; set; }
        [XmlIgnore]
        public abstract string SupportEmailAddress { get; set; }
        [XmlIgnore]
        public abstract BusinessType? BusinessType { get; set; }
        #endregion

        #region XML specific properties
        /// <summary>
        /// XmlSerializer writes an element only when a public bool named after it plus Specified is
        /// true. So BusinessType is emitted only when it has a value, and XmlIgnore keeps this flag
        /// out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool BusinessTypeSpecified { get { return this.BusinessType.HasValue; } }
        #endregion

        #region Constructors
        protected LicenseKeyBase()
        {
        }
        public LicenseKeyBase(string customerName, string fingerprint, string supportEmailAddress, BusinessType businessType, Action<LicenseKeyBase> signatureViolatedHandlingAction)
        {
            // A null or empty fingerprint fails here, before the length check. A non-empty one
            // must match LicenceKeySettings.FingerPrintLength exactly.
            if (string.IsNullOrEmpty(fingerprint))
            {
                throw new ArgumentNullException(nameof(fingerprint), "The fingerprint is not specified.");
            }
            if (fingerprint.Length != LicenceKeySettings.FingerPrintLength)
            {
                throw new ArgumentException("Wrong length of the fingerprint.", nameof(fingerprint));
            }
            if (string.IsNullOrEmpty(supportEmailAddress))
            {
                throw new ArgumentNullException(nameof(supportEmailAddress));
            }

            this.CustomerName = customerName;
            this.Fingerprint = fingerprint;
            this.SupportEmailAddress = supportEmailAddress;
            this.BusinessType = businessType;
            this.signatureViolatedHandlingAction = signatureViolatedHandlingAction;
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Invokes the stored handler with this key, and does nothing when no handler was supplied.
        /// </summary>
        internal void OnSignatureViolated()
        {
            this.signatureViolatedHandlingAction?.Invoke(this);
        }
        #endregion
    }
}
