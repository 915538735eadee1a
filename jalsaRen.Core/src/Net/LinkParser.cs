using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Net
{
    /// <summary>
    ///     Static helper class for parsing of jalsaRen links.
    /// </summary>
    public static class LinkParser
    {
        /// <summary>
        ///     Returns a value indicating if a given URL is an jalsaRen link.
        /// </summary>
        /// <param name="url">Link to check.</param>
        /// <param name="folder">Name of the folder if the link is valid.</param>
        /// <param name="itemGuid">Guid of the item if the link is valid.</param>
        public static bool TryParseLegacyLink(string url, out string folder, out Guid? itemGuid)
        {
            // The out values are set first so that every false return leaves them null.
            folder = null;
            itemGuid = null;

            if (string.IsNullOrEmpty(url)) {
                return false;
            }

            // UriBuilder throws UriFormatException for text it cannot parse, so malformed input
            // is caught and returns false.
            UrlBuilder urlBuilder;
            try {
                urlBuilder = new UrlBuilder(url);
            } catch (UriFormatException) {
                return false;
            }

            // Verify that the link scheme is jalsaren.
            if (urlBuilder.Scheme != "jalsaren") {
                return false;
            }

            folder = GetFolderFromUrl(urlBuilder);

            if (string.IsNullOrEmpty(folder)) {
                return false;
            }

            // A missing or unreadable Guid still returns true, with a null itemGuid, which makes a
            // link to the folder alone.
            itemGuid = GetGuidFromUrl(urlBuilder);

            return true;
        }

        private static Guid? GetGuidFromUrl(UrlBuilder urlBuilder)
        {
            if (string.IsNullOrEmpty(urlBuilder.Path)) {
                return null;
            }

            Guid? guid;

            // A path like "/{guid}/" is trimmed of its slashes before parsing; any other text
            // yields null.
            return urlBuilder.Path
                .Trim('/').TryParseGuid(out guid)
                    ? guid
                    : (Guid?)null;
        }

        private static string GetFolderFromUrl(UrlBuilder urlBuilder)
        {
            if (string.IsNullOrEmpty(urlBuilder.Host)) {
                return null;
            }

            return ObjectTypeItem.GetCorrectFolderName(urlBuilder.Host);
        }
    }
}
