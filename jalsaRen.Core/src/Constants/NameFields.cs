/*
 * Column names making up a person's name.
 */
namespace jalsaRen.Core.Constants
{
    public static class NameFields
    {
        public const string FirstName = "FirstName";
        public const string MiddleName = "MiddleName";
        public const string LastName = "LastName";
        public const string PrefixEn = "PrefixEn";
        public const string SuffixEn = "SuffixEn";

        /// <summary>
        /// Expression-bodied, so every access builds a new five-element array.
        /// </summary>
        public static string[] Collection => new[] {FirstName, MiddleName, LastName, PrefixEn, SuffixEn};
    }
}
