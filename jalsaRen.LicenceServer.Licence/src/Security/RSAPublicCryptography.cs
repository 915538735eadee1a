/*
 * RSA operations that load a public key from ResourceManager on every call: one verifies
 * signatures and the other encrypts.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace jalsaRen.LicenceServer.Licence.Security
{
	public class RSAPublicCryptography
	{
		public static bool VerifyData(string originalMessage, string signedMessage)
		{
			if (originalMessage == null) {
				throw new ArgumentNullException("Null data could not be verified", "originalMessage");
			}

			if (signedMessage == null) {
				throw new ArgumentNullException("Null data could not be verified", "signedMessage");
			}

			using (RSACryptoServiceProvider provider = new RSACryptoServiceProvider()) {
				string publicKey = ResourceManager.LoadPublicKey();
				provider.FromXmlString(publicKey);

				byte[] bytesToVerify = System.Text.Encoding.UTF8.GetBytes(originalMessage);
				// Input that is not Base64 throws FormatException instead of returning false.
				byte[] signedBytes = Convert.FromBase64String(signedMessage);

				using (SHA1Managed sha1 = new SHA1Managed()) {
					// Hashes the UTF-8 bytes with SHA-1 and checks them against the signature; a
					// mismatch returns false.
					return provider.VerifyData(bytesToVerify, sha1, signedBytes);
				}
			}
		}

		public static byte[] RSAEncrypt(byte[] data)
		{
			if (data == null) {
				throw new ArgumentNullException("Null data could not be encrypted", "data");
			}

			using (RSACryptoServiceProvider provider = new RSACryptoServiceProvider()) {
				string publicKey = ResourceManager.LoadPublicKey();
				provider.FromXmlString(publicKey);
				// true selects OAEP padding, which limits the input length: with SHA-1 OAEP, a
				// 2048-bit key accepts at most 256 - 42 = 214 bytes.
				return provider.Encrypt(data, true);
			}
		}
	}
}
