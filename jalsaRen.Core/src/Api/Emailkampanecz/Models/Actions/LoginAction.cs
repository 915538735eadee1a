/*
 * Login request for an account. The action is fixed to login, the partner id and email are handled
 * by AccountAction, and the password goes in a pass element.
 */
using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class LoginAction : AccountAction
    {
        #region Overrides of CampaignAction

        [XmlElement("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string Action
        {
            get { return "login"; }
            set { throw new NotSupportedException("Action is read-only property"); }
        }

        #endregion

        #region Password

        /// <summary>
        /// Written as plain element text in the request XML. The public setter lets XmlSerializer
        /// include it but also bypasses the constructor's check.
        /// </summary>
        [XmlElement("pass", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Password { get; set; }

        #endregion

        /// <summary>
        ///     Creates a <see cref="LoginAction"/> instance.
        /// </summary>
        /// <param name="partnerId"> Partner id. </param>
        /// <param name="email"> Email. </param>
        /// <param name="password"> Account password. </param>
        public LoginAction(string partnerId, string email, string password)
            : base(partnerId, email)
        {
            // A null or empty password is rejected with ArgumentNullException after the base
            // constructor has already run with the partner id and email.
            if (string.IsNullOrEmpty(password)) {
                throw new ArgumentNullException(nameof(password));
            }

            Password = password;
        }

        private LoginAction() { }
    }
}
