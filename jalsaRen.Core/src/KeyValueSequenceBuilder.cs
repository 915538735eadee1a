/*
 * Turns a string dictionary into one escaped text and back. ComposeKeyValueSequence writes the
 * text, and both IsValidKeyValueSequence and ParseKeyValueSequence go through the private
 * TryParse, so a sequence reported as valid always parses. The class keeps no state between calls,
 * so one instance can serve any number of callers in turn. Escape and the backslash branch of
 * TryParse are inverses, so any key or value survives the round trip, apart from null values,
 * which return as empty text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace jalsaRen.Core
{
    /// <summary>
    /// Writes a dictionary as one text "key=value;key2=value2" and reads it back. '\', ';' and '='
    /// inside keys and values are escaped with '\'. A sequence written with base64 values starts
    /// with "base64:" and its values are the base64 of their UTF-8 text.
    /// </summary>
    public class KeyValueSequenceBuilder
    {
        private const string BASE64_MARK = "base64:";
        private const char ENTRY_SEPARATOR = ';';
        private const char KEY_VALUE_SEPARATOR = '=';
        private const char ESCAPE = '\\';

        public string ComposeKeyValueSequence(IDictionary<string, string> values, bool encodeValuesInBase64 = false)
        {
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            // Null values become empty text before escaping or encoding. Keys are always escaped,
            // while base64 values are not: their '=' padding is harmless because TryParse splits
            // only on the first unescaped '='. Example: {"b;" = "x"} composes to "b\;=x".
            var entries = values.Select(x => Escape(x.Key) + KEY_VALUE_SEPARATOR +
                (encodeValuesInBase64 ? Convert.ToBase64String(Encoding.UTF8.GetBytes(x.Value ?? string.Empty)) : Escape(x.Value ?? string.Empty)));
            // An empty dictionary gives "" (or the bare mark in base64 mode), which TryParse reads
            // back as an empty dictionary.
            return (encodeValuesInBase64 ? BASE64_MARK : string.Empty) + string.Join(ENTRY_SEPARATOR.ToString(), entries);
        }

        public bool IsValidKeyValueSequence(string sequence)
        {
            return TryParse(sequence, out _);
        }

        /// <summary>
        /// The values of the sequence by key; an invalid sequence throws FormatException.
        /// </summary>
        public IDictionary<string, string> ParseKeyValueSequence(string sequence)
        {
            if (!TryParse(sequence, out var result))
            {
                throw new FormatException("'" + sequence + "' is not a key/value sequence.");
            }
            return result;
        }

        private static bool TryParse(string sequence, out IDictionary<string, string> result)
        {
            // Assigned before any check, so callers always get a dictionary; on failure it may
            // already hold the entries parsed before the bad one.
            result = new Dictionary<string, string>();
            if (sequence == null)
            {
                return false;
            }

            var base64 = sequence.StartsWith(BASE64_MARK, StringComparison.Ordinal);
            if (base64)
            {
                sequence = sequence.Substring(BASE64_MARK.Length);
            }
            // Empty text, with or without the mark, is a valid empty dictionary.
            if (sequence.Length == 0)
            {
                return true;
            }

            var key = new StringBuilder();
            var value = new StringBuilder();
            var current = key;
            var hasSeparator = false;
            // The loop runs one step past the end so the last entry is closed by the same branch
            // as one ending in ';'. Trace "a=1;b=2": at index 3 the ';' adds a=1, and at index 7,
            // the end, b=2 is added.
            for (var i = 0; i <= sequence.Length; i++)
            {
                if (i == sequence.Length || sequence[i] == ENTRY_SEPARATOR)
                {
                    // An entry with no '=', an empty key or a key already seen makes the whole
                    // sequence invalid, so "a=1;" (trailing empty entry) and "a=1;a=2" both fail.
                    // An empty value is allowed: "a=" gives a = "".
                    if (!hasSeparator || key.Length == 0 || result.ContainsKey(key.ToString()))
                    {
                        return false;
                    }
                    var text = value.ToString();
                    if (base64)
                    {
                        try
                        {
                            // Decoding happens only once the whole value has been collected; text
                            // that is not base64 makes the sequence invalid.
                            text = Encoding.UTF8.GetString(Convert.FromBase64String(text));
                        }
                        catch (FormatException)
                        {
                            return false;
                        }
                    }
                    result.Add(key.ToString(), text);
                    // Both builders are cleared and reading switches back to the key, so the next
                    // entry starts fresh.
                    key.Clear();
                    value.Clear();
                    current = key;
                    hasSeparator = false;
                }
                else if (sequence[i] == ESCAPE)
                {
                    // A lone '\' at the very end is invalid; otherwise the next character is taken
                    // literally whatever it is, so "\x" reads as "x".
                    if (++i == sequence.Length)
                    {
                        return false;
                    }
                    current.Append(sequence[i]);
                }
                else if (sequence[i] == KEY_VALUE_SEPARATOR && !hasSeparator)
                {
                    hasSeparator = true;
                    current = value;
                }
                else
                {
                    current.Append(sequence[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Puts '\' before each '\', ';' and '='; "a;b" becomes "a\;b". The text must not be null,
        /// which is why ComposeKeyValueSequence replaces null values with empty text first.
        /// </summary>
        private static string Escape(string text)
        {
            var result = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                if (c == ESCAPE || c == ENTRY_SEPARATOR || c == KEY_VALUE_SEPARATOR)
                {
                    result.Append(ESCAPE);
                }
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
