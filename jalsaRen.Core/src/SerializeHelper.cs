/*
 * Converts objects to and from XML text with XmlSerializer; the generic methods supply the type,
 * and deserialization goes through a private non-generic helper reading from a StringReader.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace jalsaRen.Core
{
    public class SerializeHelper
    {
        #region Serialization

        public T DeserializeFromString<T>(string objectData)
        {
            return (T)DeserializeFromString(objectData, typeof(T));
        }


        public string SerializeToUTF8String<T>(T data)
        {
            // No byte order mark, so the returned string does not start with U+FEFF.
            var settings = new XmlWriterSettings{Encoding = new UTF8Encoding(false)};
            using (var memStream = new MemoryStream())
            {
                using (var xmlWriter = XmlWriter.Create(memStream, settings))
                {
                    var serializer = new XmlSerializer(typeof(T));
                    serializer.Serialize(xmlWriter, data);

                    return Encoding.UTF8.GetString(memStream.ToArray());
                }
            }
        }

        #endregion

        private object DeserializeFromString(string objectData, System.Type type)
        {
            var serializer = new XmlSerializer(type);
            object result;

            using (TextReader reader = new StringReader(objectData))
            {
                // Throws InvalidOperationException when the XML does not match type.
                result = serializer.Deserialize(reader);
            }

            return result;
        }
    }
}
