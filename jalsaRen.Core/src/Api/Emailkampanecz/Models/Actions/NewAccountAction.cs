using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    /// <summary>
    /// Registers a new account under a partner with "action" "new_reg"; the password is sent in the
    /// "pass" element.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class NewAccountAction : AccountAction
    {
        #region Overrides of CampaignAction

        [XmlElement("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string Action
        {
            get { return "new_reg"; }
            set { throw new NotSupportedException("Action is read-only property"); }
        }

        #endregion

        #region Password

        /// <summary>
        /// Written to the request as given; no hashing happens here.
        /// </summary>
        [XmlElement("pass", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Password { get; set; }

        #endregion

        /// <summary>
        ///     Creats a <see cref="NewAccountAction"/> instance.
        /// </summary>
        /// <param name="partnerId"> Partner id. </param>
        /// <param name="email"> Email </param>
        /// <param name="password"> Password. </param>
        /// <exception cref="ArgumentNullException"> Parameter <paramref name="password"/> is <c>null</c> or empty. </exception>
        public NewAccountAction(string partnerId, string email, string password)
            : base(partnerId, email)
        {
            // An empty password is rejected as well as null, and both throw ArgumentNullException.
            if (string.IsNullOrEmpty(password)) {
                throw new ArgumentNullException(nameof(password));
            }

            Password = password;
        }

        /// <summary>
        /// Parameterless constructor required by XmlSerializer.
        /// </summary>
        private NewAccountAction() { }
    }
}
