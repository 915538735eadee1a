using System;

namespace jalsaRen.Core.Net
{
    /// <summary>
    /// UriBuilder that can also read and set single query parameters.
    /// </summary>
    public class UrlBuilder : UriBuilder
    {
        /// <summary>
        ///     Creates an instance of <see cref="UrlBuilder" />.
        /// </summary>
        /// <param name="url">Base URL address.</param>
        public UrlBuilder(string url)
            : base(url) { }

        public UrlBuilder() { }


        public string Url
        {
            // Rebuilds the Uri on every read, so later edits to parts of the builder show up.
            get { return Uri.AbsoluteUri; }
        }

        /// <summary>
        ///     Manage parameters of the current URL.
        /// </summary>
        /// <param name="parameter">URL parameter</param>
        /// <returns>Value of the parameter if exist.</returns>
        public string this[string parameter]
        {
            get
            {
                // The query is parsed again on each access, so values always reflect the current
                // Query.
                ParameterCollection parameters = new ParameterCollection(Query);
                return parameters[parameter];
            }
            set
            {
                ParameterCollection parameters = new ParameterCollection(Query);
                parameters[parameter] = value;
                // Setting a value to null keeps the key, which is then written with an empty
                // value; an empty collection sets Query to null.
                Query = parameters.ToString();
            }
        }

        /// <summary>
        /// Joins two parts with exactly one slash: "a.com/" and "/x" give "a.com/x".
        /// </summary>
        public static string Combine(string baseUrl, string relativeUrl)
        {
            if (String.IsNullOrEmpty(baseUrl)) {
                throw new ArgumentNullException(nameof(baseUrl));
            }

            if (String.IsNullOrEmpty(relativeUrl)) {
                throw new ArgumentNullException(nameof(relativeUrl));
            }

            // Only slashes at the joint are trimmed; other slashes are kept.
            return baseUrl.TrimEnd('/') + "/" + relativeUrl.TrimStart('/');
        }
    }
}
