/*
 * Abstract base for requests authenticated by username and api_hash. Subclasses such as
 * CampaignAction and NameDeclensionAction fix the action value, while these credentials are
 * written as unqualified elements under the <xml> root.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Emailkampanecz.Models.Base
{
    [Serializable]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    public abstract class DataApiAction : ApiAction
    {
        [XmlElement("action", Form = XmlSchemaForm.Unqualified)]
        public abstract override string Action { get; set; }

        [XmlElement("username", Form = XmlSchemaForm.Unqualified)]
        public string Username { get; set; }

        [XmlElement("api_hash", Form = XmlSchemaForm.Unqualified)]
        public string ApiHash { get; set; }

        /// <summary>
        /// Both credentials are required: a null or empty username or apiHash throws
        /// ArgumentNullException, and username is checked first.
        /// </summary>
        public DataApiAction(string username, string apiHash)
        {
            if (string.IsNullOrEmpty(username))
                throw new ArgumentNullException(nameof(username));
            if (string.IsNullOrEmpty(apiHash))
                throw new ArgumentNullException(nameof(apiHash));

            Username = username;
            ApiHash = apiHash;
        }

        protected DataApiAction()
        { }
    }
}
