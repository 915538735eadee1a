/*
 * Splits a token of the form $name[column] into its name and column parts.
 */
using System.Text.RegularExpressions;

namespace jalsaRen.StandardEdition.Actions
{
  public class VariableParser
  {
    /// <summary>
    /// For "$Task[Subject]" the name is "Task" and the column is "Subject". The greedy name group
    /// runs to the last '[' that still leaves a bracketed column, so "$a[b][c]" gives name "a[b]"
    /// and column "c".
    /// </summary>
    private const string VARIABLE_STRING_PATTERN = @"\$(?<variableName>.+)\[(?<columnName>.+)\]";
    private readonly Regex VARIABLE_REGEX = new Regex(VARIABLE_STRING_PATTERN);

    public VariableParser(string variable)
    {
      Match match = VARIABLE_REGEX.Match(variable);
      this.variableName = match.Groups["variableName"].Value;
      this.columnName = match.Groups["columnName"].Value;
    }

    private readonly string variableName;
    private readonly string columnName;

    public string VariableName
    {
      get { return this.variableName; }
    }

    public string ColumnName
    {
      get { return this.columnName; }
    }

  }
}
