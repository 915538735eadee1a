/*
 * Builds a display name from a caller-supplied pattern by replacing the ${Prefix}, ${FirstName},
 * ${MiddleName}, ${LastName} and ${Suffix} tokens with the contact's values. It then tidies the
 * spaces and commas that empty parts leave behind.
 */
using jalsaRen.Core.Data;
using System.Text;

namespace jalsaRen.Core.Api.Pohoda.Services
{
    public class ContactNameFormatter
    {
        /// <summary>
        /// The field names below are const, so they are compile-time values and this array is
        /// filled even though they are declared after it. As static readonly fields they would
        /// still be null at this point.
        /// </summary>
        private static readonly string[] ContactKeys = new[]
        {
            PREFIX_FIELD_NAME,
            FIRST_NAME_FIELD_NAME,
            MIDDLE_NAME_FIELD_NAME,
            LAST_NAME_FIELD_NAME,
            SUFFIX_FIELD_NAME
        };

        private const string PREFIX_FIELD_NAME = "Prefix";
        private const string FIRST_NAME_FIELD_NAME = "FirstName";
        private const string MIDDLE_NAME_FIELD_NAME = "MiddleName";
        private const string LAST_NAME_FIELD_NAME = "LastName";
        private const string SUFFIX_FIELD_NAME = "Suffix";

        /// <summary>
        /// Doubled braces are literal in string.Format, so the key FirstName yields the token
        /// ${FirstName}.
        /// </summary>
        private const string REGEX_KEY_FORMAT = @"${{{0}}}";

        public static string CreateFormattedName(OutlookItem contact, string nameReplaceFormat)
        {
            if (contact == null)
            {
                return string.Empty;
            }

            var nameBuilder = new StringBuilder(nameReplaceFormat);

            foreach (var key in ContactKeys)
            {
                var actualKey = string.Format(REGEX_KEY_FORMAT, key);
                nameBuilder.Replace(actualKey, (contact[key] ?? string.Empty).ToString());
            }

            var name = nameBuilder.ToString().Trim();

            // Repeats until nothing changes: 'John  Smith', left by an empty middle name,
            // collapses to 'John Smith'. Every replacement shortens the string, so the loop ends.
            while (name.Contains("  ") || name.Contains(" ,") || name.Contains(",,"))
            {
                if (name.Contains("  "))
                {
                    name = name.Replace("  ", " ");
                }

                if (name.Contains(" ,"))
                {
                    name = name.Replace(" ,", ",");
                }

                if (name.Contains(",,"))
                {
                    name = name.Replace(",,", ",");
                }
            }

            return name;
        }
    }
}
