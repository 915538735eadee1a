/*
 * Common shape of the replies: a numeric status and a message read from an <xml> root. Each
 * response class extends it with its own fields.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Base
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class Response
    {
        /// <summary>
        /// Computed from StatusValue and ignored by the serializer. An int with no ResponseStatus
        /// member still casts and keeps its number.
        /// </summary>
        [XmlIgnore]
        public ResponseStatus Status => (ResponseStatus)StatusValue;

        [XmlElement("status", Form = XmlSchemaForm.Unqualified)]
        public int StatusValue { get; set; }

        [XmlElement("message", Form = XmlSchemaForm.Unqualified)]
        public string Message { get; set; }

        /// <summary>
        /// Produces "&lt;Status&gt;: &lt;Message&gt;"; a status with no named member prints as its
        /// number.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: {1}", Status, Message);
        }
    }
}
