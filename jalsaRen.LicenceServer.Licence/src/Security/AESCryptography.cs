/*
 * Symmetric string encryption with RijndaelManaged. Both methods use one static key and IV, so
 * only bytes made by EncryptStringToBytes decrypt back with DecryptStringFromBytes. Text passes
 * through StreamWriter and StreamReader with their default UTF-8 encoding, and the algorithm uses
 * its default CBC mode with PKCS7 padding.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace jalsaRen.LicenceServer.Licence.Security
{
	public static class AESCryptography
	{
		static readonly byte[] IV = new byte[16];

		/// <summary>
		/// A 32-byte key selects 256-bit keys, and the 16-byte IV matches the 128-bit block size.
		/// </summary>
		static readonly byte[] encryptKey = new byte[32];

		public static byte[] EncryptStringToBytes(string plainText)
		{
			// Check arguments.
			if (string.IsNullOrEmpty(plainText))
				throw new ArgumentException("plainText");
			
			// Declare the string used to hold the encrypted text.
			byte[] encrypted;

			// Create an RijndaelManaged object with the specified key and IV.
			using (RijndaelManaged rijAlg = new RijndaelManaged()) {
				rijAlg.Key = encryptKey;
				rijAlg.IV = IV;

				// Create an encryptor to perform the stream transform.
				ICryptoTransform transform = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

				// Create the streams used for encryption.
				using (MemoryStream ms = new MemoryStream()) {
					// Padding makes the output a multiple of 16 bytes: a 5-character ASCII string
					// gives 16 bytes, and a 16-character one gives 32.
					using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write)) {
						using (StreamWriter sw = new StreamWriter(cs)) {
							//Write all data to the stream.
							sw.Write(plainText);
						}
						// Read only after the writer is disposed, because disposing it also
						// disposes the CryptoStream, which writes the final padded block; reading
						// earlier would lose that block. ToArray still works on a closed
						// MemoryStream.
						encrypted = ms.ToArray();
					}
				}
			}

			// Return the encrypted bytes from the memory stream.
			return encrypted;
		}

		public static string DecryptStringFromBytes(byte[] cipherText)
		{
			// Check arguments.
			if (cipherText == null || cipherText.Length == 0)
				throw new ArgumentException("cipherText");

			// Declare the string used to hold the decrypted text.
			string plaintext = null;

			// Create an RijndaelManaged object with the specified key and IV.
			using (RijndaelManaged rijAlg = new RijndaelManaged()) {
				rijAlg.Key = encryptKey;
				rijAlg.IV = IV;

				// Create a decrytor to perform the stream transform.
				ICryptoTransform transform = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

				// Create the streams used for decryption.
				using (MemoryStream ms = new MemoryStream(cipherText)) {
					using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Read)) {
						using (StreamReader sr = new StreamReader(cs)) {
							//Read the decrypted bytes from the decrypting stream and place them in a string.
							plaintext = sr.ReadToEnd();
						}
					}
				}
			}

			return plaintext;
		}
	}
}
