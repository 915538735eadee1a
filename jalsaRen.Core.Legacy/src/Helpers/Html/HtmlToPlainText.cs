using System.Net;
using System.Text.RegularExpressions;

namespace jalsaRen.Core.Helpers.Html
{
    /// <summary>
    /// Plain text of an HTML fragment: line breaks and block ends become new lines, tags are dropped
    /// and entities decoded.
    /// </summary>
    public static class HtmlToPlainText
    {
        public static string Convert(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return html;
            }

            var text = Regex.Replace(html, @"\r?\n", string.Empty);
            text = Regex.Replace(text, @"<br\s*/?>|</(p|div|h[1-6]|li|tr)>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]+>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim();
        }
    }
}
