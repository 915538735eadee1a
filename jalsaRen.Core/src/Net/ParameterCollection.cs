/*
 * NameValueCollection filled by parsing an ampersand-separated query string. ToString joins the
 * entries back into one, and UrlBuilder uses the class to read and write single query parameters.
 * Names and values are neither decoded on input nor encoded on output.
 */
using System;
using System.Collections.Specialized;
using System.Text;


namespace jalsaRen.Core.Net
{
    public class ParameterCollection : NameValueCollection
    {
        /// <summary>
        ///     Creates an instance of <see cref="ParameterCollection" />.
        /// </summary>
        /// <param name="query">Parameter string in the format {param1=value1&param2=value2&...}</param>
        public ParameterCollection(string query)
        {
            ParseQueryParameters(query);
        }

        /// <summary>
        /// An empty collection gives null rather than an empty string.
        /// </summary>
        public override string ToString()
        {
            if (this.Count == 0) {
                return null;
            }

            StringBuilder parameters = new StringBuilder();

            var index = 0;

            foreach (string key in this) {
                if (index != 0) {
                    parameters.Append("&");
                }

                // base[key] joins repeated values with commas. For example, a=1&a=2 parses into
                // two values and comes back out as a=1,2.
                parameters.AppendFormat("{0}={1}", key, base[key]);
                index++;
            }

            return parameters.ToString();
        }

        private void ParseQueryParameters(string query)
        {
            if (String.IsNullOrEmpty(query)) {
                return;
            }

            // Empty segments are dropped. For example, a=1&&b=2 yields just a and b.
            String[] queryParts = query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string queryPart in queryParts) {
                // Splitting only on the first '=' keeps any '=' inside the value.
                String[] nameValue = queryPart.Split(new[] { '=' }, 2);

                if (nameValue.Length == 0) {
                    continue;
                }

                // Leading or trailing question marks and spaces are trimmed from the name, so a
                // query beginning ?x=1 gives the name x. A part without = gets an empty value.
                String parameter = nameValue[0].Trim('?', ' ');
                String value = nameValue.Length > 1 ? nameValue[1].Trim() : String.Empty;

                Add(parameter, value);
            }
        }
    }
}
