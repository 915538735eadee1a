/*
 * Reply with the name fields returned for a name string: the original string, the
 * final_name_string_1 and final_name_string_5 forms, separate first-name and surname fields,
 * gender, and a known_first_name flag. All text fields are kept exactly as received, without
 * parsing.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Responses
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class NameDeclensionResponse : Base.Response
    {
        [XmlElement("original_name_string", Form = XmlSchemaForm.Unqualified)]
        public string OriginalNameString { get; set; }

        [XmlElement("final_name_string_1", Form = XmlSchemaForm.Unqualified)]
        public string FinalNameString1 { get; set; }

        [XmlElement("final_name_string_5", Form = XmlSchemaForm.Unqualified)]
        public string FinalNameString5 { get; set; }

        /// <summary>
        /// True only when known_first_name is exactly 1; 0, any other number, or a missing element
        /// gives false.
        /// </summary>
        [XmlIgnore]
        public bool IsKnownFirstName => KnownFirstName == 1;

        [XmlElement("known_first_name", Form = XmlSchemaForm.Unqualified)]
        public int KnownFirstName { get; set; }

        [XmlElement("first_name_1_1", Form = XmlSchemaForm.Unqualified)]
        public string FirstName1 { get; set; }

        [XmlElement("first_name_5_1", Form = XmlSchemaForm.Unqualified)]
        public string FirstName5 { get; set; }

        [XmlElement("surname_1_1", Form = XmlSchemaForm.Unqualified)]
        public string Surname1 { get; set; }

        [XmlElement("surname_5_1", Form = XmlSchemaForm.Unqualified)]
        public string Surname5 { get; set; }

        [XmlElement("gender", Form = XmlSchemaForm.Unqualified)]
        public string Gender { get; set; }
    }
}
