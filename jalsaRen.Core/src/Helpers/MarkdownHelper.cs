using System.Text.RegularExpressions;

namespace jalsaRen.Core.Helpers
{
    /// <summary>
    /// Turns plain text into Markdown for the item notes.
    /// </summary>
    public static class MarkdownHelper
    {
        private static readonly Regex UrlRegex = new Regex(@"(?<![\(\[<])\b(https?://|www\.)[^\s<>\)\]]+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Writes each web address of the text as a Markdown link to itself.
        /// </summary>
        public static string CreateMarkdownHyperlinks(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return UrlRegex.Replace(text, match =>
            {
                var target = match.Value.StartsWith("www.", System.StringComparison.OrdinalIgnoreCase) ? "http://" + match.Value : match.Value;
                return "[" + match.Value + "](" + target + ")";
            });
        }

        /// <summary>
        /// HTML of Markdown text: headings, bold, italic, links and line breaks; everything else stays
        /// text (HTML-encoded).
        /// </summary>
        public static string ConvertMarkdownToHtml(string markdown)
        {
            if (string.IsNullOrEmpty(markdown))
            {
                return markdown;
            }

            var lines = System.Net.WebUtility.HtmlEncode(markdown).Replace("\r\n", "\n").Split('\n');
            for (var i = 0; i < lines.Length; i++)
            {
                var heading = Regex.Match(lines[i], @"^(#{1,6})\s+(.*)$");
                var line = heading.Success ? heading.Groups[2].Value : lines[i];
                line = Regex.Replace(line, @"\[([^\]]*)\]\(([^)\s]+)\)", "<a href=\"$2\">$1</a>");
                line = Regex.Replace(line, @"(\*\*|__)(.+?)\1", "<strong>$2</strong>");
                line = Regex.Replace(line, @"(\*|_)(.+?)\1", "<em>$2</em>");
                lines[i] = heading.Success ? "<h" + heading.Groups[1].Length + ">" + line + "</h" + heading.Groups[1].Length + ">" : line + "<br/>";
            }

            return string.Join("\n", lines);
        }
    }
}
