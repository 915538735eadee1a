using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace jalsaRen.Core.Workflow
{
    /// <summary>
    /// Command Parser, takes an input string and identifies the containing Command Strings
    /// </summary>
    public class CommandParser
    {
        /// <summary>
        /// The lazy group needs at least one character and ends at the first closing brace after
        /// it, so "{a}{b}" yields "a" and "b", and "{a{b}}" yields "a{b".
        /// </summary>
        private const string VARIABLE_STRING_PATTERN = "{(?<command>.+?)}";

        private readonly Regex VARIABLE_REGEX = new Regex(VARIABLE_STRING_PATTERN);

        /// <summary> The call list </summary>
        private readonly List<string> commandList = new List<string>(5);


        /// <summary> Initializes a new instance of the <see cref="CommandParser"/> class.
        /// </summary>
        /// <param name="commands"> The commands. </param>
        public CommandParser(string commands)
        {
            // Matches are added in the order they appear. A null input throws, and text without
            // braces leaves the list empty.
            foreach (Match match in VARIABLE_REGEX.Matches(commands))
            {
                commandList.Add(match.Groups["command"].Value);
            }
        }

        /// <summary> Gets a list of the commands. </summary>
        /// <value> The calls. </value>
        public string[] Commands { get { return commandList.ToArray(); } }
    }
}
