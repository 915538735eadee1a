namespace jalsaRen.Core.Net
{
    /// <summary>
    ///     <see cref="UrlBuilder" /> which accepts only a well formed URL adresses
    /// </summary>
    public class HttpUrlBuilder : UrlBuilder
    {
        private const string HTTP_URL_PREFIX = "http://";

        protected HttpUrlBuilder(string url)
            : base(url) { }

        protected HttpUrlBuilder() { }

        public static HttpUrlBuilder Create(string url)
        {
            url = GetFixedUrl(url);

            // Null or empty input gives a builder created with the parameterless constructor
            // rather than an exception.
            if (string.IsNullOrEmpty(url)) {
                return new HttpUrlBuilder();
            }
            return new HttpUrlBuilder(url);
        }

        private static string GetFixedUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) {
                return null;
            }

            if (!url.StartsWith(HTTP_URL_PREFIX) && !url.StartsWith("https://")) {
                return HTTP_URL_PREFIX + url;
            }
            return url;
        }
    }
}
