/*
 * Root of the request models here: it serializes as an <xml> element and obliges each subclass to
 * supply the value of the action element.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Base
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public abstract class ApiAction
    {
        [XmlElement("action", Form = XmlSchemaForm.Unqualified)]
        public abstract string Action { get; set; }

        protected ApiAction()
        { }
    }
}
