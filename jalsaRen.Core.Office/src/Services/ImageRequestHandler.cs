using System;
using System.Collections.Generic;
using System.IO;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Office.Services
{
    /// <summary>
    /// Serves images embedded as assembly resources for the local web pages. Each request path is
    /// read once and then kept for the life of the process.
    /// </summary>
    public class ImageRequestHandler
    {
        #region Attributes
        private static Dictionary<string, byte[]> _imagesCache = new Dictionary<string, byte[]>();
        #endregion

        #region Properties
        public string RequestUri { get; private set; }
        #endregion

        #region Constructors
        public ImageRequestHandler(string requestUri)
        {
            RequestUri = requestUri;
        }
        #endregion

        #region Public Methods
        public byte[] ProcessRequest()
        {
            // The check and the add run inside one lock, so two first requests for one path add it only once.
            lock (_imagesCache)
            {
                if (!_imagesCache.ContainsKey(RequestUri))
                {
                    _imagesCache.Add(RequestUri, GetImageData());
                }

                return _imagesCache[RequestUri];
            }
        }
        #endregion

        #region Private methods
        private byte[] GetImageData()
        {
            // The request path maps to a manifest resource name, e.g. "Images/ProgressItem.bmp"
            // becomes "jalsaRen.Resources.Images.ProgressItem.bmp".
            string resourceName = "jalsaRen.Resources." + RequestUri.Replace('/', '.');
            using (Stream stream =
                typeof(jalsaRen.Resources.ResourceManager).Assembly.GetManifestResourceStream(resourceName))
            {
                return jalsaRen.Core.Extensions.FileStreamExtensions.ReadAllBytes(stream);
            }
        }
        #endregion
    }
}
