/*
 * Converts a grid filter string into a T-SQL condition in two passes. Tokenize splits the text
 * into quoted strings, bracketed columns, #-delimited dates, words or numbers, and operators.
 * Convert then walks the tokens left to right, maps each one to SQL and joins the results with
 * spaces. A word directly followed by "(" is treated as a function call: ConvertArguments cuts out
 * its arguments, converts each one by calling Convert on that sub-range, and FormatFunction
 * rewrites the call. The token position is shared by reference, so each call leaves it where the
 * next one must continue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace jalsaRen.Core.Helpers
{
    /// <summary>
    /// Turns a filter written in the grid's criteria language ("[Name] = 'x' And Contains([City], 'Pr')")
    /// into a T-SQL condition. Columns become their expression (GetColumnExpression) or the column name,
    /// with the table prefix when one is given.
    /// </summary>
    public class DevExpressFilterStringHelper
    {
        /// <summary>
        /// Source filter, fixed at construction; GetSQLFilter can be called repeatedly on it.
        /// </summary>
        private readonly string devExpressFilterCriteria;
        /// <summary>
        /// Optional table or alias name placed before each column that GetColumnExpression does not
        /// map.
        /// </summary>
        private readonly string tablePrefix;

        public DevExpressFilterStringHelper(string devExpressFilterCriteria, string tablePrefix = null)
        {
            this.devExpressFilterCriteria = devExpressFilterCriteria;
            this.tablePrefix = tablePrefix;
        }

        /// <summary>
        /// SQL expression of the column, or null to use the column itself.
        /// </summary>
        protected virtual string GetColumnExpression(string columnName)
        {
            return null;
        }

        public string GetSQLFilter()
        {
            // A null, empty or whitespace-only filter gives an empty condition rather than an
            // error.
            if (string.IsNullOrWhiteSpace(this.devExpressFilterCriteria))
            {
                return string.Empty;
            }

            var tokens = Tokenize(this.devExpressFilterCriteria);
            var position = 0;
            return this.Convert(tokens, ref position, tokens.Count);
        }

        /// <summary>
        /// Converts tokens from position up to, but not including, end, advancing position.
        /// ConvertArguments uses it on one argument's range at a time.
        /// </summary>
        private string Convert(List<string> tokens, ref int position, int end)
        {
            var sql = new StringBuilder();
            while (position < end)
            {
                var token = tokens[position++];
                string part;
                if (token.StartsWith("["))
                {
                    // Strips the brackets. For example, "[City]" becomes "[City]", or "[p].[City]"
                    // with the prefix "p", unless GetColumnExpression returns something.
                    var column = token.Substring(1, token.Length - 2);
                    part = this.GetColumnExpression(column)
                           ?? (string.IsNullOrEmpty(this.tablePrefix) ? "[" + column + "]" : "[" + this.tablePrefix + "].[" + column + "]");
                }
                else if (token.StartsWith("#"))
                {
                    // The date is parsed with the invariant culture and written back quoted in the
                    // form yyyy-MM-ddTHH:mm:ss. Text that does not parse makes DateTime.Parse
                    // throw FormatException.
                    part = "'" + DateTime.Parse(token.Trim('#'), CultureInfo.InvariantCulture).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "'";
                }
                else if (position < end && tokens[position] == "(" && char.IsLetter(token[0]))
                {
                    // This call moves position past the function's closing ")".
                    var arguments = this.ConvertArguments(tokens, ref position);
                    part = FormatFunction(token, arguments);
                }
                else
                {
                    // Matched without regard to case. Tokens not listed here, such as And, Or,
                    // Not, =, <>, numbers and quoted strings, are valid T-SQL as they stand and
                    // pass through unchanged.
                    switch (token.ToUpperInvariant())
                    {
                        case "TRUE": part = "1"; break;
                        case "FALSE": part = "0"; break;
                        case "==": part = "="; break;
                        case "!=": part = "<>"; break;
                        case "&&": part = "AND"; break;
                        case "||": part = "OR"; break;
                        case "!": part = "NOT"; break;
                        default: part = token; break;
                    }
                }

                // No space goes before ")" or "," or after "(". For example, the tokens ( [A] = 1
                // ) become "([A] = 1)".
                if (sql.Length > 0 && part != ")" && part != "," && !sql.ToString().EndsWith("("))
                {
                    sql.Append(' ');
                }

                sql.Append(part);
            }

            return sql.ToString();
        }

        /// <summary>
        /// Converts the arguments of the function whose "(" is at the position; leaves the position after ")".
        /// </summary>
        private List<string> ConvertArguments(List<string> tokens, ref int position)
        {
            // depth counts nested parentheses, so commas and ")" inside a nested call do not end
            // an argument. In Contains([A], Upper([B])), the inner ")" only lowers depth, and the
            // outer one ends the list with the arguments "[A]" and "Upper([B])".
            var arguments = new List<string>();
            var depth = 0;
            var start = ++position;
            for (; position < tokens.Count; position++)
            {
                if (tokens[position] == "(")
                {
                    depth++;
                }
                else if ((tokens[position] == "," && depth == 0) || (tokens[position] == ")" && depth-- == 0))
                {
                    var argumentStart = start;
                    // Empty argument ranges are skipped, so "Fn()" gets no arguments.
                    if (position > start)
                    {
                        // Works on a copy of the start index, so Convert's advancing does not move
                        // the loop's own position.
                        arguments.Add(this.Convert(tokens, ref argumentStart, position));
                    }

                    start = position + 1;
                    if (tokens[position] == ")")
                    {
                        position++;
                        break;
                    }
                }
            }

            return arguments;
        }

        private static string FormatFunction(string name, List<string> arguments)
        {
            // Contains([City], 'Pr') becomes "([City] LIKE '%' + 'Pr' + '%')". BETWEEN and IN emit
            // only the part after the column, because the column is the token before them in the
            // stream; for example, "[Age] Between(18, 30)" becomes "[Age] BETWEEN 18 AND 30".
            // Cases that index arguments[1] throw ArgumentOutOfRangeException when given fewer
            // than two.
            switch (name.ToUpperInvariant())
            {
                case "CONTAINS":
                    return "(" + arguments[0] + " LIKE '%' + " + arguments[1] + " + '%')";
                case "STARTSWITH":
                    return "(" + arguments[0] + " LIKE " + arguments[1] + " + '%')";
                case "ENDSWITH":
                    return "(" + arguments[0] + " LIKE '%' + " + arguments[1] + ")";
                case "ISNULLOREMPTY":
                    return "(" + arguments[0] + " IS NULL OR " + arguments[0] + " = '')";
                case "BETWEEN":
                    return "BETWEEN " + arguments[0] + " AND " + arguments[1];
                case "IN":
                    return "IN (" + string.Join(", ", arguments) + ")";
                default:
                    return name + "(" + string.Join(", ", arguments) + ")";
            }
        }

        /// <summary>
        /// Each token keeps its source text; all translation happens later in Convert.
        /// </summary>
        private static List<string> Tokenize(string criteria)
        {
            var tokens = new List<string>();
            var i = 0;
            while (i < criteria.Length)
            {
                var c = criteria[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }

                var start = i;
                // The loop stops at a quote that is not followed by another quote. A doubled quote
                // is skipped as a pair, so 'O''Brien' stays one token, and the i++ after the loop
                // takes in the closing quote.
                if (c == '\'')
                {
                    // '' inside a string is an escaped quote
                    for (i++; i < criteria.Length; i++)
                    {
                        if (criteria[i] == '\'' && (i + 1 >= criteria.Length || criteria[i + 1] != '\''))
                            break;
                        if (criteria[i] == '\'')
                            i++;
                    }

                    i++;
                }
                else if (c == '[' || c == '#')
                {
                    // The closing character is searched from the next position. IndexOf returning
                    // -1 makes i zero, which is how a missing terminator is detected.
                    i = criteria.IndexOf(c == '[' ? ']' : '#', i + 1) + 1;
                    if (i == 0)
                        throw new FormatException("Unterminated '" + c + "' in filter '" + criteria + "'");
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '-' && i + 1 < criteria.Length && char.IsDigit(criteria[i + 1]))
                {
                    for (i++; i < criteria.Length && (char.IsLetterOrDigit(criteria[i]) || criteria[i] == '_' || criteria[i] == '.'); i++)
                    {
                    }
                }
                else
                {
                    // Two-character operators are checked first, so "<=" stays one token. At the
                    // last character there is no pair, and the single character becomes its own
                    // token, such as "(", ")" or ",".
                    var two = i + 1 < criteria.Length ? criteria.Substring(i, 2) : null;
                    i += new[] { "<>", "<=", ">=", "==", "!=", "&&", "||" }.Contains(two) ? 2 : 1;
                }

                tokens.Add(criteria.Substring(start, i - start));
            }

            return tokens;
        }
    }
}
