using System.Text.RegularExpressions;

namespace jalsaRen.Core.Workflow
{
    /// <summary>
    /// Variable Parser, takes in a string and identifies a wokflow variable and the column required.
    /// </summary>
    public class VariableParser
    {
        /// <summary> The variable string pattern. </summary>
        private const string VARIABLE_STRING_PATTERN = @"\$(?<variableName>.+)\[(?<columnName>.+)\]";

        /// <summary> The variable string regex. </summary>
        private readonly Regex VARIABLE_REGEX = new Regex(VARIABLE_STRING_PATTERN);

        /// <summary> Name of the column. </summary>
        private readonly string columnName;

        /// <summary> Name of the variable. </summary>
        private readonly string variableName;


        /// <summary> Initializes a new instance of the <see cref="VariableParser"/> class.
        /// </summary>
        /// <param name="variable"> The variable to parse. </param>
        public VariableParser(string variable)
        {
            // The pattern is not anchored, so text before the dollar sign is ignored. A null input
            // throws.
            Match match = VARIABLE_REGEX.Match(variable);
            // The greedy group runs up to the last usable opening bracket, so "$a[b][c]" gives
            // variable "a[b]" and column "c". If nothing matches, both names are empty strings.
            variableName = match.Groups["variableName"].Value;
            columnName = match.Groups["columnName"].Value;
        }

        /// <summary> Gets name of the variable. </summary>
        /// <value> Name of the variable. </value>
        public string VariableName { get { return variableName; } }

        /// <summary> Gets name of the column. </summary>
        /// <value> Name of the column. </value>
        public string ColumnName { get { return columnName; } }
    }
}
