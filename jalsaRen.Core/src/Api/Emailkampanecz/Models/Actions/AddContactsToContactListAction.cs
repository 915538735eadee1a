/*
 * Builds the request that adds contacts to an existing contact list. It is written as an xml root
 * holding the fixed action contact_list, the fixed action_type add_contact, the list id and the
 * contacts. The constructor checks the contacts before storing anything, so an instance built
 * through it starts with a non-empty array in which each contact has an email. The public setters
 * can replace the contacts later without that check.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;
using jalsaRen.Core.Extensions;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class AddContactsToContactListAction : DataApiAction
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
            get { return "add_contact"; }
            set { throw new NotSupportedException("ActionType is read-only property"); }
        }

        #endregion

        #region Contact list ID

        [XmlElement("contact_list_id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ContactListId { get; set; }

        #endregion

        #region Contacts

        /// <summary>
        /// XmlElement on an array writes each contact as a sibling contact element directly under
        /// the root, with no wrapping container element.
        /// </summary>
        [XmlElement("contact", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Contact[] Contacts { get; set; }

        #endregion

        /// <summary>
        /// Adds contacts to contact list.
        /// </summary>
        public AddContactsToContactListAction(string username, string apiHash, int contactListId, Contact[] contacts)
            : base(username, apiHash)
        {
            // An empty array is rejected with ArgumentNullException, not ArgumentException.
            if (contacts.IsEmpty()) {
                throw new ArgumentNullException(nameof(contacts));
            }

            // A contact fails when its email entry is null or empty. A single failing contact
            // rejects the whole array before ContactListId or Contacts are assigned.
            if (contacts.Any(x => string.IsNullOrEmpty(x["email"]))) {
                throw new ArgumentException("Every contact must have filled email", nameof(contacts));
            }

            ContactListId = contactListId;
            Contacts = contacts;
        }

        private AddContactsToContactListAction() { }
    }
}
