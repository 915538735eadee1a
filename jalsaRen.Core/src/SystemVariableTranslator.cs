/*
 * Builds and parses variable references of the form $Type:name, where Type is a VariableType
 * member name, and offers a case-insensitive replace for substituting them into text.
 */
using static jalsaRen.Core.Extensions.StringExtensions;

namespace jalsaRen.Core
{
    /// <summary>
    /// System internal variable name to string translator.
    /// </summary>
    public static class SystemVariableTranslator
    {
        #region Constants

        private const char SPECIFIER = '$';

        private const char DELIMITER = ':';

        #endregion

        /// <summary>
        /// Variable types.
        /// </summary>
        public enum VariableType
        {
            GlobalSettings = 0,
            Resources = 1,
            SharedResources = 2,
        }

        /// <summary>
        /// Geneate variable from variable name.
        /// </summary>
        /// <param name="name">name</param>
        public static string VariableToString(VariableType type, string name)
        {
            // Example: Resources and "Title" give "$Resources:Title".
            return SPECIFIER + type.ToString() + DELIMITER + name;
        }

        /// <summary>
        /// Parse variable type and variable name from variable.
        /// </summary>
        /// <param name="variable">Variable</param>
        /// <returns>Variable name or null if variable type is not specified</returns>
        public static string StringToVariable(string variable, out VariableType type)
        {
            // type stays GlobalSettings whenever null is returned, so callers must check the
            // return value, not type.
            type = VariableType.GlobalSettings;
            if (string.IsNullOrEmpty(variable))
            {
                return null;
            }

            if (variable[0] == SPECIFIER)
            {
                // Only the leading '$' is dropped; a name containing ':' splits into more than two
                // words and returns null.
                var words = variable.Remove(0, 1).Split(DELIMITER);
                if (words.Length != 2)
                {
                    return null;
                }
                // Enum.Parse is case-sensitive and throws ArgumentException for unknown names such
                // as "$Foo:x"; numeric names are accepted, so "$1:x" gives Resources.
                type = (VariableType)System.Enum.Parse(typeof(VariableType), words[0]);
                return words[1];
            }

            return null;
        }

        /// <summary>
        /// Parse variable name from variable.
        /// </summary>
        /// <param name="variable">Variable</param>
        /// <returns>Variable name or null if variable type is not specified</returns>
        public static string StringToVariable(string variable)
        {
            // Discards the parsed type and returns just the name, or null.
            return StringToVariable(variable, out var _);
        }

        /// <summary>
        /// Ignore case string replace.
        /// </summary>
        /// <param name="input">Input</param>
        /// <param name="oldValue">Old value</param>
        /// <param name="newValue">New value</param>
        public static string ReplaceWithIgnoreCase(string input, string oldValue, string newValue)
        {
            // An empty newValue also returns input unchanged, so this cannot delete occurrences.
            if (string.IsNullOrEmpty(oldValue) || string.IsNullOrEmpty(newValue))
            {
                return input;
            }

            return Extensions.StringExtensions.Replace(input, oldValue, newValue, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
