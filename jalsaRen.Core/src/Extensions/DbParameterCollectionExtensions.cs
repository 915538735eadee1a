using System;
using System.Data.Common;
using System.Text;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// DbParameterCollection class extensions.
    /// </summary>
    public static class DbParameterCollectionExtensions
    {
        /// <summary>
        /// Converts the DbParameterCollection collection to its string representation.
        /// </summary>
        /// <param name="parameters">DbParameterCollection instance.</param>
        /// <returns>String that represents DbParameterCollection converted to string.</returns>
        public static string ConvertToString(this DbParameterCollection parameters)
        {
            if (parameters == null)
            {
                // Returns the literal text "null" rather than null, so the result can be put
                // straight into a log message.
                return "null";
            }

            var paramsBuilder = new StringBuilder();
            for (int i = 0; i < parameters.Count; i++)
            {
                var param = parameters[i];
                // Each value is cut to 1024 characters. A null or DBNull value becomes an empty
                // string inside the quotes, e.g. "@Id = ''".
                paramsBuilder.Append(param.ParameterName + " = '" + Utility.Trim(Convert.ToString(param.Value), 1024, true, false) + "'");

                if (i < parameters.Count - 1)
                {
                    paramsBuilder.Append(", ");
                }
            }

            // Line breaks inside values are replaced so that the whole parameter list stays on one
            // line.
            return paramsBuilder.ToString().ReplaceLineBreaks(" ");
        }
    }
}
