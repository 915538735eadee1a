/*
 * Converts strings to and from Base64. Both directions use ASCII by default and UTF-8 when unicode
 * is true.
 */
using System;
using System.Text;

namespace jalsaRen.Core.Helpers
{
    public static class Base64Encoder
    {
        public static string Encode(string text, bool unicode = false)
        {
            // Null or empty input gives null, not an empty string.
            if (String.IsNullOrEmpty(text)) {
                return null;
            }

            // With the default ASCII encoding, any non-ASCII character is encoded as a question
            // mark.
            return Convert.ToBase64String(
                unicode ? Encoding.UTF8.GetBytes(text) : Encoding.ASCII.GetBytes(text));
        }

        /// <summary>
        /// Null or malformed input throws from Convert.FromBase64String. Empty input is not treated
        /// specially here, unlike in Encode.
        /// </summary>
        public static string Decode(string text, bool unicode = false)
        {
            byte[] bytes = Convert.FromBase64String(text);

            if (unicode) {
                return Encoding.UTF8.GetString(bytes);
            }

            return Encoding.ASCII.GetString(bytes);
        }
    }
}
