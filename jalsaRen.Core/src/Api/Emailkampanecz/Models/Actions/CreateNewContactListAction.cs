/*
 * Builds the request that creates a new contact list. It is written as an xml root with action
 * contact_list, action_type new and a nested contact_list element that carries the name. The
 * constructor rejects a missing name, so an instance built through it always holds a ContactList.
 */
using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class CreateNewContactListAction : DataApiAction
    {
        #region Overrides of CampaignAction

        [XmlElement("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string Action
        {
            get { return "contact_list"; }
            set { throw new NotSupportedException("Action is read-only property"); }
        }

        #endregion

        #region Action type

        [XmlElement("action_type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ActionType
        {
            get { return "new"; }
            set { throw new NotSupportedException("ActionType is read-only property"); }
        }

        #endregion

        #region Contact list

        /// <summary>
        /// Holds the list to create. It is serialized as the contact_list element, and its own
        /// members appear as children of that element.
        /// </summary>
        [XmlElement("contact_list", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContactList ContactList { get; set; }

        #endregion

        /// <summary>
        /// Creates a <see cref="CreateNewContactListAction"/> instance.
        /// </summary>
        /// <param name="username"> API username. </param>
        /// <param name="apiHash"> API hash. </param>
        /// <param name="contactListName"> Name of contact list to create. </param>
        public CreateNewContactListAction(string username, string apiHash, string contactListName)
            : base(username, apiHash)
        {
            // An empty name is rejected with ArgumentNullException, the same way as null.
            if (string.IsNullOrEmpty(contactListName)) {
                throw new ArgumentNullException(nameof(contactListName));
            }

            // The name is wrapped in a ContactList object so that it serializes nested under
            // contact_list rather than as a direct child of the root.
            ContactList = new ContactList {
                Name = contactListName
            };
        }

        /// <summary>
        /// Not callable from outside; the public constructor is the path that guarantees a named
        /// list.
        /// </summary>
        private CreateNewContactListAction() { }
    }
}
