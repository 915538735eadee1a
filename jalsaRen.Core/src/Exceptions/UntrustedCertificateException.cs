/*
 * Exception for a certificate that is not trusted. It can carry the certificate's name and public
 * key for display.
 */
using System;
using System.Runtime.Serialization;


namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class UntrustedCertificateException : Exception
    {
        private readonly string name;
        private readonly string publicKey;

        /// <summary>
        /// No message is passed to the base here, so Message is the default text and the name and
        /// key are only available through the properties.
        /// </summary>
        public UntrustedCertificateException(string certificateName, string publicKey)
        {
            name = certificateName;
            this.publicKey = publicKey;
        }

        public UntrustedCertificateException()
        {
        }

        public UntrustedCertificateException(string message)
            : base(message)
        {
        }

        public UntrustedCertificateException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected UntrustedCertificateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// This is null unless the certificate-name and public-key constructor was used.
        /// </summary>
        public string CertificatePublicKey
        {
            get { return publicKey; }
        }

        public string CertificateName
        {
            get { return name; }
        }
    }
}
