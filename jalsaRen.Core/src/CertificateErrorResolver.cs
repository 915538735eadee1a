/*
 * Installs a process-wide server certificate validation callback when the class is first used, and
 * can set default TLS protocols. CertExaminer rejects expired certificates, name mismatches and
 * missing certificates, and accepts error-free ones. On chain errors it accepts only a certificate
 * whose public key equals ApplicationSettings.TrustedCertificatePublicKey, and otherwise throws
 * UntrustedCertificateException.
 */
using jalsaRen.Core.Exceptions;
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace jalsaRen.Core
{
	public static class CertificateErrorResolver
	{
		/// <summary>
		/// Calling Initialize, even with false, runs this static constructor first, so the callback
		/// is set from that call on.
		/// </summary>
		static CertificateErrorResolver()
		{
			ServicePointManager.ServerCertificateValidationCallback =
							new RemoteCertificateValidationCallback(CertExaminer);
		}

		public static void Initialize(bool initializeSecurityDefault = true)
		{
			if (!initializeSecurityDefault)
			{
				return;
			}

			SecuritySettings.InitializeSecurityDefaults();
		}

		static private bool CertExaminer(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			//expiration
			DateTime value;
			if (DateTime.TryParse(certificate.GetExpirationDateString(), out value) && DateTime.Now > value)
			{
				return false;
			}

			//public key
			if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch ||
					sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
			{
				if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch)
				{
					return false;
				}
				else if (ApplicationSettings.TrustedCertificatePublicKey == certificate.GetPublicKeyString())
				{
					return true;
				}
				else
				{
					throw new UntrustedCertificateException(certificate.Subject, certificate.GetPublicKeyString());
				}
			}
			else if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateNotAvailable)
			{
				return false;
			}
			else if (sslPolicyErrors == SslPolicyErrors.None)
			{
				return true;
			}

			return false;
		}
	}
}
