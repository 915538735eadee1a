/*
 * Describes the request that asks the email campaign API for account statistics. XmlSerializer
 * writes it as a root element named xml with no namespace. The action element is fixed to
 * account_stats, and the credentials are held by the DataApiAction base.
 */
using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class AccountStatisticsAction : DataApiAction
    {
        #region Overrides of DataApiAction

        [XmlElement("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string Action
        {
            get { return "account_stats"; }
            // The setter has to be public for XmlSerializer to write the property, but any
            // assignment throws, so the action name can't change.
            set { throw new NotSupportedException("Action is read-only property"); }
        }

        #endregion

        /// <summary>
        ///     Creates a new instance of <see cref="AccountStatisticsAction" />.
        /// </summary>
        /// <param name="username"> API username. </param>
        /// <param name="apiHash"> API hash. </param>
        public AccountStatisticsAction(string username, string apiHash)
            : base(username, apiHash) { }

        /// <summary>
        /// Callers can't use this constructor; the public one is the way to supply credentials.
        /// </summary>
        private AccountStatisticsAction() { }
    }
}
