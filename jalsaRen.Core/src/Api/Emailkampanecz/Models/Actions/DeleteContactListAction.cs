using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    /// <summary>
    ///     Represents an action to delete contact list.
    /// </summary>
    /// <example>
    ///     <code>
    ///         var action = new DeleteContactListAction(username, apiHash, contactListId);
    ///         XmlSerializer serializer = new XmlSerializer(typeof(DeleteContactListAction));
    ///         using (MemoryStream memoryStream = new MemoryStream()) {
    ///             using (XmlWriter writer = XmlWriter.Create(memoryStream)) {
    ///                 serializer.Serialize(writer, action);
    ///             }
    ///             
    ///             // Contains the serialized data.
    ///             byte[] bytes = memoryStream.GetBuffer();
    ///         }
    ///     </code>
    /// </example>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class DeleteContactListAction : DataApiAction
    {
        #region Action type

        /// <summary>
        /// Combined with the "contact_list" action below, this selects deletion of a list.
        /// </summary>
        [XmlElement("action_type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ActionType
        {
            get { return "delete"; }
            set { throw new NotSupportedException("ActionType is read-only property"); }
        }

        #endregion

        #region Overrides of DataApiAction

        /// <summary>
        /// Shared with the create and add-contact requests; only action_type tells them apart.
        /// </summary>
        [XmlElement("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string Action
        {
            get { return "contact_list"; }
            set { throw new NotSupportedException("Action is read-only property"); }
        }

        #endregion

        #region Contact list id

        /// <summary>
        /// Not checked here; zero or negative ids are sent as given.
        /// </summary>
        [XmlElement("contact_list_id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ContactListId { get; set; }

        #endregion

        /// <summary>
        ///     Creates a <see cref="DeleteContactListAction" />.
        /// </summary>
        /// <param name="username">API username</param>
        /// <param name="apiHash">API hash</param>
        /// <param name="contactListId">Contact list id</param>
        public DeleteContactListAction(string username, string apiHash, int contactListId)
            : base(username, apiHash)
        {
            // The id is the only input besides the credentials; nothing else about the list is
            // sent.
            ContactListId = contactListId;
        }

        /// <summary>
        /// Parameterless constructor required by XmlSerializer.
        /// </summary>
        private DeleteContactListAction() { }
    }
}
