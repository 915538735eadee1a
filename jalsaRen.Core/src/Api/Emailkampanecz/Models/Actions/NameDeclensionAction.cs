/*
 * Data-API request with action fixed to "name_declension" that sends one name, in the name_string
 * element, along with the username and api_hash from DataApiAction.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public class NameDeclensionAction : Base.DataApiAction
    {
        [XmlElement("action", Form = XmlSchemaForm.Unqualified)]
        public override string Action
        {
            get => "name_declension";
            set => throw new NotSupportedException("Action is read-only property");
        }

        [XmlElement("name_string", Form = XmlSchemaForm.Unqualified)]
        public string Name { get; set; }

        /// <summary>
        /// A null or empty name throws ArgumentNullException, but only after the base constructor
        /// has already checked the credentials.
        /// </summary>
        public NameDeclensionAction(string username, string apiHash, string name)
            : base(username, apiHash)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));

            Name = name;
        }

        private NameDeclensionAction()
        { }
    }
}
