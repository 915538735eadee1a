/*
 * Collects the text inside each pair of braces in the given string, in order, and exposes it as an
 * array.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace jalsaRen.StandardEdition.Actions
{
  public class CommandParser
  {
    /// <summary>
    /// The lazy match stops at the first '}', so "{a}{b}" gives "a" and "b", and "{}" matches
    /// nothing.
    /// </summary>
    private const string VARIABLE_STRING_PATTERN = @"{(?<command>.+?)}";
    private readonly Regex VARIABLE_REGEX = new Regex(VARIABLE_STRING_PATTERN);
    private readonly List<string> commandList = new List<string>(5);

    public CommandParser(string commands)
    {
      MatchCollection matches = VARIABLE_REGEX.Matches(commands);

      foreach (Match match in matches)
      {
        commandList.Add(match.Groups["command"].Value);
      }
    }

    public string[] Commands
    {
      get { return commandList.ToArray(); }
    }
  }
}
