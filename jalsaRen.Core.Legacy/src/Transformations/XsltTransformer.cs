using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace jalsaRen.Core.Transformations
{
    /// <summary>
    /// Applies an XSLT transformation to an XML document and writes the result to a file.
    /// </summary>
    public static class XsltTransformer
    {
        public static void Transform(string transformation, string xml, string outputFilePath)
        {
            var xslt = new XslCompiledTransform();
            using (var transformationReader = XmlReader.Create(new StringReader(transformation)))
            {
                xslt.Load(transformationReader);
            }

            using (var xmlReader = XmlReader.Create(new StringReader(xml)))
            using (var output = File.Create(outputFilePath))
            {
                xslt.Transform(xmlReader, null, output);
            }
        }
    }
}
