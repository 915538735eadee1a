using System;
using System.IO;
using System.Net;
using jalsaRen.Core.Net;

namespace jalsaRen.Core.Setup
{
    /// <summary>
    /// Locates the client update package (jalsaRenCRM-&lt;version&gt;.zip) that the web service offers
    /// and tells whether it has already been downloaded.
    /// </summary>
    public static class UpdatePackageManager
    {
        /// <summary>
        /// The package lies in the "downloads" folder of the web service site named by
        /// ApplicationSettings.Server, under the same file name as ApplicationSettings.LatestUpdateFilePath.
        /// </summary>
        public static string GetUpdateFileUrl(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                throw new ArgumentNullException(nameof(version));
            }

            string webServiceAddress = ApplicationSettings.Server.Replace("jalsaRenWS.asmx", "");

            return UrlBuilder.Combine(webServiceAddress, "downloads/jalsaRenCRM-" + version + ".zip");
        }

        /// <summary>
        /// Size of the file at the URL in bytes as the server reports it, or 0 when it cannot be read.
        /// </summary>
        public static long GetServerFileLength(string url)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                request.KeepAlive = false;

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return response.StatusCode == HttpStatusCode.OK ? Math.Max(response.ContentLength, 0) : 0;
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning($"Unable to read the size of the remote file '{url}'", ex);
                return 0;
            }
        }

        /// <summary>
        /// True when the local package exists and is as long as the file on the server.
        /// </summary>
        public static bool IsUpdatePackageDownloaded(string updateZipFilePath, string url)
        {
            if (string.IsNullOrEmpty(updateZipFilePath) || string.IsNullOrEmpty(url) || !File.Exists(updateZipFilePath))
            {
                return false;
            }

            long serverFileLength = GetServerFileLength(url);

            return serverFileLength > 0 && new FileInfo(updateZipFilePath).Length == serverFileLength;
        }
    }
}
