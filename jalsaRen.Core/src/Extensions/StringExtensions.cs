/*
 * String helpers for comparison, parsing into nullable values, newline and whitespace cleanup,
 * title casing, case-insensitive replacement, escaping, and reducing text to Latin letters. The
 * numeric parsers share GetNormalizedValue, which turns a lone comma into a decimal point before
 * parsing with the invariant culture; the boolean and date parsers read the text as given.
 * ToNullableDataType dispatches on a type to the matching nullable parser, and
 * GetItemDataDisplayText looks up keys in the dictionary GetItemDataList parses. The regex and
 * word-list fields are built once and shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using jalsaRen.Core.Collections;

namespace jalsaRen.Core.Extensions
{    
    public static class StringExtensions
    {   
        /// <summary>
        /// CRLF is listed first so a Windows line break counts as one break, not two.
        /// </summary>
        private static readonly Regex _normalizeNewLineRegEx = new Regex(@"\r\n|\r|\n", RegexOptions.Compiled);
        /// <summary>
        /// In multiline mode, ^\s+$ matches a line holding only whitespace. Since \s also matches
        /// line breaks, a run of such lines, trailing breaks included, is taken as a single match.
        /// </summary>
        private static readonly Regex _removeMultipleBlankLinesRegEx = new Regex(@"^\s+$[\r\n]*", RegexOptions.Multiline | RegexOptions.Compiled);

        public static bool IsDigitsOnly(this string value)
        {
            // Only ASCII 0 to 9 pass, so other Unicode digits fail. An empty string returns true,
            // and a null one throws.
            foreach (char c in value)
            {
                if (c < '0' || c > '9') {
                    return false;
                }
            }

            return true;
        }

        public static bool EqualsIngoreCaseAndAccent(this string valueA, string valueB)
        {
            // TrimEnd with an empty array trims trailing whitespace. IgnoreNonSpace drops
            // diacritics in the current culture, so "Café " equals "cafe".
            return string.Compare(valueA.TrimEnd(new char[] { }), valueB.TrimEnd(new char[] { }), CultureInfo.CurrentCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) == 0;
        }

        /// <summary>
        /// Ordinal comparison that ignores letter case.
        /// </summary>
        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsNullOrWhiteSpace(this string value)
        {
            // Behaves like string.IsNullOrWhiteSpace: null and empty both give true.
            if (value == null) {
                return true;
            }

            for (int i = 0; i < value.Length; i++) {
                if (!char.IsWhiteSpace(value[i])) {
                    return false;
                }
            }

            return true;
        }

        public static bool TryParseGuid(this string value, out Guid? guid)
        {
            // guid is reset first, so it is null on every false return.
            guid = null;
            if (string.IsNullOrEmpty(value)) {
                return false;
            }

            Guid result;
            if (Guid.TryParse(value, out result)) {
                guid = result;
                return true;
            }

            return false;
        }
        
        public static Guid? ToNullableGuid(this string value)
        {
            Guid? guid;
            // Null or empty gives null, but text that is not a GUID throws instead of returning
            // null.
            return string.IsNullOrEmpty(value) ? (Guid?)null : TryParseGuid(value, out guid) ? guid : throw new InvalidOperationException("Unable to parse '" + value + "' as Guid");
        }
        
        public static string GetItemDataDisplayText(this string value, string key)
        {
            if (string.IsNullOrEmpty(value)) {
                throw new ArgumentNullException("value");
            }

            if (string.IsNullOrEmpty(key)) {
                throw new ArgumentNullException("key");
            }

            // Both a value that is not a valid key-value sequence and a missing key give null.
            var itemDataList = GetItemDataList(value);
            if (itemDataList == null) {
                return null;
            }

            string displayText;
            if (!itemDataList.TryGetValue(key, out displayText)) {
                return null;
            }

            return displayText;
        }

        public static IEnumerable<string> GetItemDataDisplayText(this string value, string[] keys)
        {
            if (string.IsNullOrEmpty(value)) {
                throw new ArgumentNullException("value");
            }

            if (keys == null) {
                throw new ArgumentNullException("keys");
            }

            // The Select is lazy, so each key is looked up only when enumerated, and each lookup
            // parses value again.
            return keys.Select(x => value.GetItemDataDisplayText(x));
        }

        public static IDictionary<string, string> GetItemDataList(this string value)
        {
            if (string.IsNullOrEmpty(value)) {
                return null;
            }

            var kvsb = new KeyValueSequenceBuilder();
            // The builder validates the text first and parses it only when valid; invalid text
            // gives null.
            return kvsb.IsValidKeyValueSequence(value) ? kvsb.ParseKeyValueSequence(value) : null;
        }

        public static object ToNullableDataType(this string value, Type type)
        {
            // Matching is on the full type name, so only these seven exact types are accepted. A
            // nullable type such as int? has a different name and falls through to the exception.
            switch (type.ToString())
            {
                case "System.String":
                    return value;

                case "System.Boolean":
                    return value.ToNullableBoolean();

                case "System.DateTime":
                    return value.ToNullableDateTime();

                case "System.Guid":
                    return value.ToNullableGuid();

                case "System.Single":
                    return value.ToNullableFloat();

                case "System.Decimal":
                    return value.ToNullableDecimal();

                case "System.Int32":
                    return value.ToNullableInt();

                default:
                    throw new InvalidOperationException(string.Format("'{0}' is unsupported data type", type));
            }
        }

        public static object ConvertFromInvariantString(this string value, Type type)
        {
            // The type's TypeDescriptor converter parses with the invariant culture, and a null
            // value gives null without calling the converter.
            return value == null ? null : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
        }

        public static bool? ToNullableBoolean(this string value)
        {
            if (value == null) {
                return null;
            }

            bool isBool;
            // bool.TryParse accepts "true" and "false" in any case. Otherwise the text is read as
            // an integer, where any non-zero number gives true: "2" is true and "0" is false. An
            // empty string is not null, so it throws.
            if (bool.TryParse(value, out isBool)) {
                return isBool;
            }

            int isInt;
            if (int.TryParse(value, out isInt)) {
                return Convert.ToBoolean(isInt);
            }
            
            throw new InvalidOperationException("Unable to parse '" + value + "' as Boolean");
        }

        public static int? ToNullableInt(this string value)
        {            
            value = GetNormalizedValue(value);
            
            int isInt;
            // NumberStyles.Number allows a decimal point, but int parsing rejects a non-zero
            // fraction, so "2,0" parses to 2 while "2,5" throws.
            return value == null ? (int?)null : int.TryParse(value, System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out isInt) ? isInt : throw new InvalidOperationException("Unable to parse '" + value + "' as Int");
        }

        public static decimal? ToNullableDecimal(this string value)
        {            
            value = GetNormalizedValue(value);
            
            decimal isDecimal;
            // After normalization, "1,5" is parsed as 1.5, while "1,000" becomes "1.000", which is
            // 1. "1,234.5" keeps its comma as a group separator and gives 1234.5.
            return value == null ? (decimal?)null : decimal.TryParse(value, System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out isDecimal) ? isDecimal : throw new InvalidOperationException("Unable to parse '" + value + "' as Decimal");
        }

        public static float? ToNullableFloat(this string value)
        {            
            value = GetNormalizedValue(value);

            float isFloat;
            return value == null ? (float?)null : float.TryParse(value, System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out isFloat) ? isFloat : throw new InvalidOperationException("Unable to parse '" + value + "' as Float");
        }

        public static DateTime? ToNullableDateTime(this string value)
        {
            if (value == null) {
                return null;
            }

            DateTime isDateTime;
            // Parses with the current culture and no comma handling; an empty string throws rather
            // than giving null.
            if (DateTime.TryParse(value, out isDateTime)) {
                return isDateTime;
            }
            
            throw new InvalidOperationException("Unable to parse '" + value + "' as DateTime");
        }

        public static string NormalizeNewLine(this string value)
        {
            if (string.IsNullOrEmpty(value)) {
                return value;
            }

            // Every CRLF, lone CR and lone LF becomes Environment.NewLine.
            return _normalizeNewLineRegEx.Replace(value, Environment.NewLine);
        }

        public static string NormalizeMultipleBlankLines(this string value)
        {
            if (string.IsNullOrEmpty(value)) {
                return value;
            }

            // Line breaks are normalized first so the blank-line pattern sees a single break
            // style, and each run of whitespace-only lines then becomes one Environment.NewLine.
            return _removeMultipleBlankLinesRegEx.Replace(value.NormalizeNewLine(), Environment.NewLine);
        }

        public static string RemoveByteOrderMark(this string value)
        {
            // Trim removes this character only at the start and end, not inside the text.
            return value.Trim(new[] { (char)65279 });
        }

        public static string RemoveWhiteSpaces(this string value)
        {
            if (string.IsNullOrEmpty(value)) {
                return value;
            }

            // Removes every whitespace character, line breaks and tabs included.
            return Regex.Replace(value, @"\s+", string.Empty, RegexOptions.Compiled);
        }

        public static string ToEnglishTitleCase(this string value)
        {
            if (string.IsNullOrEmpty(value)) {
                return value;
            }

            // ToTitleCase capitalises the first letter of each word and leaves words already in
            // capitals as they are.
            value = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(value);

            var words = value.Split(' ');

            if (words.Length > 1) {
                // Starting at 1 keeps the first word capitalised, so "the lord of the rings"
                // becomes "The Lord of the Rings". Words are split on spaces only, so "of," with
                // punctuation attached is not found in the list and stays capitalised.
                for (int i = 1; i < words.Length; i++) {
                    var lowerCaseWord = words[i].ToLower();
                    if (_lowerCaseWords.ContainsKey(lowerCaseWord)) {
                        words[i] = lowerCaseWord;
                    }
                }
            }
            
            return String.Join(" ", words);
        }

        /// <summary>
        /// Only the keys are used, as a lookup of small words kept lower case after the first word;
        /// the byte values carry nothing.
        /// </summary>
        private static readonly Dictionary<string, byte> _lowerCaseWords = new Dictionary<string, byte> { { "'n'", 0 }, { "o'", 0 }, { "a", 0 }, { "an", 0 }, { "as", 0 }, { "and", 0 }, { "at", 0 }, { "by", 0 }, { "but", 0 }, { "for", 0 }, { "in", 0 }, { "nor", 0 }, { "of", 0 }, { "on", 0 }, { "or", 0 }, { "the", 0 }, { "to", 0 }, { "up", 0 }, { "vs.", 0 } };

        public static string Replace(this string str, string oldValue, string newValue, StringComparison comparisonType)
        {
            if (str == null) {
                throw new ArgumentNullException("str");
            }

            // An empty input returns before oldValue is checked, so a null oldValue does not throw
            // here.
            if (str.Length == 0) {
                return str;
            }

            if (oldValue == null) {
                throw new ArgumentNullException("oldValue");
            }

            if (oldValue.Length == 0) {
                throw new ArgumentException("String cannot be of zero length.");
            }

            // A null replacement removes every match.
            newValue = newValue ?? string.Empty;

            //Finds first, location and skip from there.
            var foundAt = 0;
            var startSelectionFrom = 0;

            // Each match is cut out and newValue inserted in its place, and the search resumes
            // after the inserted text, so a newValue that contains oldValue is never matched
            // again. For "aXa" with "x" to "yy" ignoring case, the match at 1 gives "ayya" and the
            // search resumes at 3.
            while ((foundAt = str.IndexOf(oldValue, startSelectionFrom, comparisonType)) != -1)
            {
                str = str.Remove(foundAt, oldValue.Length).Insert(foundAt, newValue);
                startSelectionFrom = foundAt + newValue.Length;
                // Stops once the insertion reaches the end of the string, since no match can
                // follow.
                if (startSelectionFrom == str.Length) {
                    break;
                }
            }

            return str;
        }

        public static string ReplaceXmlEscapeCharacters(this string value)
        {
            // SecurityElement.Escape turns <, >, &, quote and apostrophe into XML entities.
            return SecurityElement.Escape(value);
        }

        public static string ReplaceSQLEscapeCharacters(this string value)
        {
            return Utility.EscapeStringForSQLQuery(value);
        }

        public static string ReplaceLineBreaks(this string value, string replacementString = " ")
        {
            // A CRLF pair counts as one break, so it yields one replacement, not two.
            return Regex.Replace(value, @"\r\n?|\n", replacementString);
        }

        public static bool IsAciiOnly(this string input)
        {
            // Any char above 127 fails, and an empty string gives true.
            return !input.Any(c => c > 127);
        }

        public static string RemoveAccents(this string text)
        {
            if(text == null) {
                throw new NullReferenceException();
            }
            if(text.Length == 0) {
                return text;
            }

            // FormD splits accented letters into a base letter plus combining marks; the marks are
            // dropped and FormC recombines the rest, so "é" becomes "e". Letters with no
            // decomposition, such as "ø", pass through unchanged.
            var normalizedString = text.Normalize(NormalizationForm.FormD);
            var stringBuilder = new StringBuilder();

            for (var i = 0; i < normalizedString.Length; i++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(normalizedString[i]) != UnicodeCategory.NonSpacingMark)
                {
                    stringBuilder.Append(normalizedString[i]);
                }
            }

            return stringBuilder.ToString().Normalize(NormalizationForm.FormC);
        }

        public static string ReplaceNonLatinLetters(this string str)
        {
            if (str == null) {
                throw new NullReferenceException();
            }
            if (str.Length == 0) {
                return str;
            }

            // Each replacement maps one Cyrillic letter to Latin text, so the order of these lines
            // does not matter. Some letters map to several Latin letters; for example, "щ" becomes
            // "sch".
            str = str.Replace("а", "a");
            str = str.Replace("б", "b");
            str = str.Replace("в", "v");
            str = str.Replace("г", "g");
            str = str.Replace("д", "d");
            str = str.Replace("е", "e");
            str = str.Replace("ё", "yo");
            str = str.Replace("ж", "zh");
            str = str.Replace("з", "z");
            str = str.Replace("и", "i");
            str = str.Replace("й", "j");
            str = str.Replace("к", "k");
            str = str.Replace("л", "l");
            str = str.Replace("м", "m");
            str = str.Replace("н", "n");
            str = str.Replace("о", "o");
            str = str.Replace("п", "p");
            str = str.Replace("р", "r");
            str = str.Replace("с", "s");
            str = str.Replace("т", "t");
            str = str.Replace("у", "u");
            str = str.Replace("ф", "f");
            str = str.Replace("х", "h");
            str = str.Replace("ц", "c");
            str = str.Replace("ч", "ch");
            str = str.Replace("ш", "sh");
            str = str.Replace("щ", "sch");
            str = str.Replace("ъ", "j");
            str = str.Replace("ы", "i");
            str = str.Replace("ь", "j");
            str = str.Replace("э", "e");
            str = str.Replace("ю", "yu");
            str = str.Replace("я", "ya");
            // Capital letters map with only the first Latin letter capitalised; for example, "Ж"
            // becomes "Zh".
            str = str.Replace("А", "A");
            str = str.Replace("Б", "B");
            str = str.Replace("В", "V");
            str = str.Replace("Г", "G");
            str = str.Replace("Д", "D");
            str = str.Replace("Е", "E");
            str = str.Replace("Ё", "Yo");
            str = str.Replace("Ж", "Zh");
            str = str.Replace("З", "Z");
            str = str.Replace("И", "I");
            str = str.Replace("Й", "J");
            str = str.Replace("К", "K");
            str = str.Replace("Л", "L");
            str = str.Replace("М", "M");
            str = str.Replace("Н", "N");
            str = str.Replace("О", "O");
            str = str.Replace("П", "P");
            str = str.Replace("Р", "R");
            str = str.Replace("С", "S");
            str = str.Replace("Т", "T");
            str = str.Replace("У", "U");
            str = str.Replace("Ф", "F");
            str = str.Replace("Х", "H");
            str = str.Replace("Ц", "C");
            str = str.Replace("Ч", "Ch");
            str = str.Replace("Ш", "Sh");
            str = str.Replace("Щ", "Sch");
            str = str.Replace("Ъ", "J");
            str = str.Replace("Ы", "I");
            str = str.Replace("Ь", "J");
            str = str.Replace("Э", "E");
            str = str.Replace("Ю", "Yu");
            str = str.Replace("Я", "Ya");

            //Nordic vowels
            str = str.Replace("ø", "o");
            str = str.Replace("Ø", "O");

            str = str.Replace("æ", "a");
            str = str.Replace("Æ", "A");

            str = str.Replace("å", "a");
            str = str.Replace("Å", "A");

            // ä and ö are also mapped to their plain vowels.
            str = str.Replace("ä", "a");
            str = str.Replace("Ä", "A");

            str = str.Replace("ö", "o");
            str = str.Replace("Ö", "O");

            return str;
        }

        public static string NullIfEmpty(this string value)
        {
            // Only null and empty become null; whitespace-only text is kept.
            return string.IsNullOrEmpty(value) ? null : value;
        }

        private static string GetNormalizedValue(string value)
        {
            if (!string.IsNullOrEmpty(value)) {
                // The length difference counts commas plus dots. With exactly one separator, a
                // comma becomes a dot, so "1,5" becomes "1.5". With two or more, as in "1,234.5",
                // the text is left alone.
                if (((value.Length - value.Replace(",", "").Replace(".", "").Length) == 1)) {
                    value = value.Replace(",", ".");
                }

                return value;
            }

            // Null or empty returns null, which the numeric parsers pass on as a null result.
            return null;
        }
    }
}
