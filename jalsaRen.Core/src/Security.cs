/*
 * Provides string-level cryptographic helpers: DES encryption and decryption with Base64 text on
 * the ciphertext side, MD5 and SHA-256 hex digests, plain and URL-safe Base64 conversion, numeric
 * pass codes and password strength scoring. Encrypt and Decrypt share one static DES provider, key
 * and IV through the CreateEncryptorStream and CreateDecryptorStream factories, so text from
 * Encrypt is readable only by Decrypt with the same static values. Base64UrlDecode relies on the
 * private Pad helper to restore the padding that Base64UrlEncode strips. EvaluatePassword hands
 * the user name and a fixed word list to Zxcvbn as extra dictionary words.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
// ReSharper disable StringLiteralTypo

namespace jalsaRen.Core
{
    /// <summary>
    /// Encryption and hash.
    /// </summary>
    public class Security
    {
        #region Fields

        /// <summary>
        /// Shared by every encrypt and decrypt call; each call builds a new transform from
        /// encryptKey and IV rather than using the provider's own key.
        /// </summary>
        private static DESCryptoServiceProvider _desProvider = new DESCryptoServiceProvider();
        /// <summary>
        /// Eight bytes, the DES block size; used with encryptKey in both directions, so changing
        /// either makes earlier encrypted strings undecryptable.
        /// </summary>
        private static readonly byte[] IV = {0x12, 0x34, 0x56, 0x78, 0x90, 0x5b, 0xcd, 0xef };
        private static readonly byte[] encryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// One instance shared across calls; GetMD5 locks on it because a HashAlgorithm instance
        /// holds internal state while ComputeHash runs.
        /// </summary>
        private static readonly MD5 _md5HashEncrypter = MD5.Create();

        #endregion


        /// <summary>
        /// Decrypt an encrypted string.
        /// </summary>
        /// <param name="message">Base64 string containing encrypted text.</param>
        /// <returns>Decrypted string.</returns>
        public static string Decrypt(string message)
        {
            // Null and empty input come back unchanged instead of being decrypted, mirroring
            // Encrypt.
            if (string.IsNullOrEmpty(message))
            {
                return message;
            }

            // Throws FormatException when message is not valid Base64.
            var inputBuffer = Convert.FromBase64String(message);

            using (var outputStream = new MemoryStream())
            {
                using (var decryptStream = CreateDecryptorStream(outputStream))
                {
                    decryptStream.Write(inputBuffer, 0, inputBuffer.Length);
                    // Processes the last block and strips its padding; without it the tail of the
                    // plaintext would be missing from outputStream.
                    decryptStream.FlushFinalBlock();
                }

                // ToArray runs after the CryptoStream is disposed, which also closes outputStream;
                // a MemoryStream still returns its contents once closed.
                return Encoding.UTF8.GetString(outputStream.ToArray());
            }
        }

        /// <summary>
        /// Write-mode stream: ciphertext written to it is decrypted into stream. The caller owns
        /// the result, and disposing it also disposes stream.
        /// </summary>
        public static CryptoStream CreateDecryptorStream(Stream stream)
        {
            return new CryptoStream(stream, _desProvider.CreateDecryptor(encryptKey, IV), CryptoStreamMode.Write);
        }

        /// <summary>
        /// Encrypt a plaintext string.
        /// </summary>
        /// <param name="message">String containing plaintext.</param>
        /// <returns>Encrypted string.</returns>
        public static string Encrypt(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return message;
            }

            // UTF-8 here matches the UTF-8 decoding in Decrypt, so any Unicode text round-trips.
            var inputBuffer = Encoding.UTF8.GetBytes(message);

            using (var outputStream = new MemoryStream())
            {
                using (var encryptStream = CreateEncryptorStream(outputStream))
                {
                    encryptStream.Write(inputBuffer, 0, inputBuffer.Length);
                    // Writes the padded final block, so a 5-byte message becomes one 8-byte block
                    // and an 8-byte message becomes two blocks.
                    encryptStream.FlushFinalBlock();
                }

                // Base64 lets the binary ciphertext be stored as text; Decrypt undoes this first.
                return Convert.ToBase64String(outputStream.ToArray());
            }
        }

        /// <summary>
        /// Mirror of CreateDecryptorStream: plaintext written to the returned stream is encrypted
        /// into stream, and disposing it disposes stream.
        /// </summary>
        public static CryptoStream CreateEncryptorStream(Stream stream)
        {
            return new CryptoStream(stream, _desProvider.CreateEncryptor(encryptKey, IV), CryptoStreamMode.Write);
        }


        /// <summary>
        /// Check whether the input contains an MD5 hash.
        /// </summary>
        /// <param name="input">MD5 string.</param>
        /// <returns></returns>
        public static bool IsMD5(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            // The pattern is not anchored, so the result is true whenever 32 consecutive hex
            // digits appear anywhere in input, including inside longer strings.
            return System.Text.RegularExpressions.Regex.IsMatch(input, "[0-9a-f]{32}",
                RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Get from string compute MD5 hash.
        /// </summary>
        /// <param name="input">Input text.</param>
        /// <param name="unicode">Input text unicode.</param>
        /// <returns></returns>
        public static string GetMD5(string input, bool unicode = false)
        {
            if (string.IsNullOrEmpty(input))
            {
                // Unlike GetSHA256, empty input gives null here rather than the digest of zero
                // bytes.
                return null;
            }

            Encoding encoding;
            if (!unicode)
            {
                // ASCIIEncoding turns every non-ASCII character into '?', so "é" and "?" hash the
                // same; unicode switches to UTF-16 bytes.
                encoding = new ASCIIEncoding();
            }
            else
            {
                encoding = new UnicodeEncoding();
            }

            var data = encoding.GetBytes(input);

            byte[] hash;
            // Serialises callers so concurrent hashes do not mix state in the shared instance.
            lock (_md5HashEncrypter)
            {
                hash = _md5HashEncrypter.ComputeHash(data);
            }

            var sb = new StringBuilder(hash.Length);
            for (var i = 0; i < hash.Length; i++)
            {
                // X2 gives two uppercase hex digits per byte, turning the 16-byte digest into 32
                // characters, which IsMD5 accepts through IgnoreCase.
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Get from string compute SHA256 hash.
        /// </summary>
        /// <returns></returns>
        public static string GetSHA256(string input, bool unicode = false)
        {
            var sb = new StringBuilder();

            Encoding encoding;
            if (!unicode)
            {
                // The default here is UTF-8, not ASCII as in GetMD5; unicode selects UTF-16 in
                // both.
                encoding = new UTF8Encoding();
            }
            else
            {
                encoding = new UnicodeEncoding();
            }

            // A null input throws ArgumentNullException here; an empty one hashes zero bytes.
            var data = encoding.GetBytes(input);

            using (var sha256 = new SHA256Managed())
            {
                var hash = sha256.ComputeHash(data, 0, data.Length);
                foreach (var b in hash)
                {
                    // Lowercase, two digits per byte, so the 32-byte digest becomes 64 characters.
                    sb.Append(b.ToString("x2"));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Encode a string to base64.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="unicode">Unicode text.</param>
        public static string Base64Encode(string text, bool unicode = false)
        {
            return Helpers.Base64Encoder.Encode(text, unicode);
        }

        /// <summary>
        /// Base 64 decode.
        /// </summary>
        /// <param name="text">Base64 encoded text.</param>
        /// <param name="unicode">Unicode text.</param>
        /// <returns>Decoded string.</returns>
        public static string Base64Decode(string text, bool unicode = false)
        {
            // Throws FormatException on malformed Base64.
            byte[] data = Convert.FromBase64String(text);

            if (!unicode)
            {
                // With unicode false, bytes above 0x7F decode to '?'; with unicode true the bytes
                // are read as UTF-8, not UTF-16 as in the hash methods.
                return Encoding.ASCII.GetString(data);
            }

            return Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Test if input text base64 encoded.
        /// </summary>
        /// <param name="text">Input text.</param>
        /// <returns></returns>
        public static bool IsBase64String(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // Surrounding whitespace is ignored; a whitespace-only string trims to empty, passes
            // both checks and returns true.
            text = text.Trim();

            // Padded Base64 always has a length divisible by four: "QQ==" (4) passes, "QQ=" (3)
            // fails here.
            if (text.Length % 4 != 0)
            {
                return false;
            }

            // Accepts only the standard alphabet followed by at most two '='; URL-safe text with
            // '-' or '_' is rejected.
            return Regex.IsMatch(text, "^[a-zA-Z0-9\\+/]*={0,2}$", RegexOptions.None);
        }

        /// <summary>
        /// Encode a text in a way that can be used in https request.
        /// </summary>
        /// <param name="text">Input text.</param>
        /// <returns></returns>
        public static string Base64UrlEncode(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                // Empty text is rejected with the same ArgumentNullException as null.
                throw new ArgumentNullException(nameof(text));
            }

            // Example: "hi" encodes to "aGk=", the '=' is trimmed and no '+' or '/' occurs, giving
            // "aGk".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text))
                .TrimEnd('=')
                .Replace('+', '-')
                .Replace('/', '_');
        }

        /// <summary>
        /// Decode a text that was encoded as based646 for https request.
        /// </summary>
        /// <param name="text">Input text.</param>
        /// <returns></returns>
        public static string Base64UrlDecode(string text)
        {
            // Only null is rejected; an empty string pads to itself and decodes to an empty
            // string.
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            // Reverses the character swap of Base64UrlEncode, then Pad restores '=' so Convert
            // accepts it: "aGk" becomes "aGk=" and decodes to "hi".
            return Encoding.UTF8.GetString(Convert.FromBase64String(Pad(text.Replace('-', '+').Replace('_', '/'))));
        }

        /// <summary>
        /// Generates a random 6 number code for e-mail confirmation.
        /// </summary>
        public static string GeneratePassCode()
        {
            var result = string.Empty;

            using (var rng = RandomNumberGenerator.Create())
            {
                var buffer = new byte[4];
                // Six iterations give a six-digit code.
                for (var i = 0; i < 6; i++)
                {
                    rng.GetBytes(buffer);
                    // Each digit is a fresh random 32-bit value taken modulo 10, e.g. 3000000007
                    // gives 7; building a string keeps leading zeros, so "004512" is a possible
                    // code.
                    result += (BitConverter.ToUInt32(buffer, 0) % 10).ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Extra words given to Zxcvbn alongside the user name, so passwords built from them score
        /// as dictionary matches.
        /// </summary>
        private static string[] _weakPasswords = {
            "heslo",
            "jalsaren",
            "jalsaren-crm",
            "memos",
        };

        /// <summary>
        /// Evaluate the password with complexity in mind.
        /// </summary>
        /// <param name="password">Input password</param>
        /// <returns>result</returns>
        public static Zxcvbn.Result EvaluatePassword(string userName, string password)
        {
            // The password is checked first, so when both are empty the exception names password.
            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentNullException(nameof(password));
            }

            if (string.IsNullOrEmpty(userName))
            {
                throw new ArgumentNullException(nameof(userName));
            }

            // GetUserNames is a lazy local iterator; Zxcvbn sees the user name first, then each
            // weak word.
            return Zxcvbn.Zxcvbn.MatchPassword(password, GetUserNames());

            IEnumerable<string> GetUserNames()
            {
                yield return userName;

                foreach (var text in _weakPasswords)
                {
                    yield return text;
                }
            }
        }


        private static string Pad(string text)
        {
            // Length 6 gives (9 % 4) = 1, so padding 2; length 7 gives padding 1; length 8 gives 0
            // and returns unchanged. Length 1 mod 4 would give 3, a length Base64UrlEncode never
            // produces.
            int padding = 3 - ((text.Length + 3) % 4);
            if (padding == 0)
            {
                return text;
            }

            return text + new string('=', padding);
        }

    }
}
