/*
 * Stores the identity, name, language code, XML namespace and version of a transformation item,
 * and checks the three strings once when it is built; the properties have private setters, and
 * only the constructor assigns them.
 */
using System;

namespace jalsaRen.Core.Data
{
    public class XsltTransformationItem
    {
        /// <summary>
        /// The guid and version are stored without checks, so Guid.Empty or a negative version is
        /// accepted.
        /// </summary>
        public XsltTransformationItem(Guid itemGuid, string name, string languageCode, string xmlNamespace, int transformationVersion)
        {
            // An empty string also raises ArgumentNullException, and the checks run in order, so
            // only the first missing argument is reported.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (string.IsNullOrEmpty(languageCode))
            {
                throw new ArgumentNullException(nameof(languageCode));
            }

            if (string.IsNullOrEmpty(xmlNamespace))
            {
                throw new ArgumentNullException(nameof(xmlNamespace));
            }

            this.ItemGuid = itemGuid;
            this.Name = name;
            this.LanguageCode = languageCode;
            this.XmlNamespace = xmlNamespace;
            this.TransformationVersion = transformationVersion;
        }

        public Guid ItemGuid { get; private set; }

        public string Name { get; private set; }

        public string LanguageCode { get; private set; }

        public string XmlNamespace { get; private set; }

        public int TransformationVersion { get; private set; }
    }
}
