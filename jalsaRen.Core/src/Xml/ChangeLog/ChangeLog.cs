/*
 * Root object for a changelog document. The root element, the Versions wrapper and each Version
 * item must all carry the namespace declared here for XmlSerializer to bind them.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.ChangeLog
{
    [Serializable]
    [XmlRoot(ElementName = "ChangeLog", Namespace = "urn:jalsaren:document-schemas:changelog")]
    public class ChangeLog
    {
        [XmlArray(ElementName = "Versions", Namespace = "urn:jalsaren:document-schemas:changelog")]
        [XmlArrayItem(ElementName = "Version", Namespace = "urn:jalsaren:document-schemas:changelog")]
        public Version[] Versions { get; set; }
    }
}
