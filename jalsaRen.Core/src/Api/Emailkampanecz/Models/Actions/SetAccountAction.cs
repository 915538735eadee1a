/*
 * Builds the request that changes an account's plan, with the action fixed to set_account. The
 * request holds one or more nodes, each with a credit count, an end date and an edition code. Each
 * SetAccountNode turns its typed arguments into the string and number forms that are serialized.
 * The outer constructor only accepts a non-empty array of those nodes.
 */
using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;
using jalsaRen.Core.jalsaRenWS;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "xml", Namespace = "", IsNullable = false)]
    public class SetAccountAction : AccountAction
    {
        #region Overrides of CampaignAction

        [XmlElement("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string Action
        {
            get { return "set_account"; }
            set { throw new NotSupportedException("Action is read-only property"); }
        }

        #endregion

        /// <summary>
        /// One account setting entry. It is serialized as a node element inside the nodes
        /// container.
        /// </summary>
        [Serializable]
        public class SetAccountNode
        {
            #region Credit count

            [XmlElement("credit_count", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public int CreditCount { get; set; }

            #endregion

            #region Date to

            [XmlElement("date_to", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string DateTo { get; set; }

            #endregion

            #region Edition

            [XmlElement("edition", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string Edition { get; set; }

            #endregion

            /// <summary>
            ///     Creates a <see cref="SetAccountNode"/> instance.
            /// </summary>
            /// <param name="creditCount"> Credit count. Must be nonnegative. </param>
            /// <param name="dateTo"> Limit date. </param>
            /// <param name="edition"> New edition. Cannot be <see cref="jalsaRenWS.Edition.Free"/>.</param>
            /// <exception cref="ArgumentOutOfRangeException"> Credit count is negative. </exception>
            /// <exception cref="ArgumentException"> Unsupported edition or free edition. </exception>
            public SetAccountNode(int creditCount, DateTime dateTo, Edition? edition)
            {
                // Zero credits is accepted. This check runs before the edition check, so a
                // negative count paired with the Free edition reports the credit error.
                if (creditCount < 0) {
                    throw new ArgumentOutOfRangeException(nameof(creditCount), "Credit count must be a nonnegative number.");
                }

                string editionStr;

                // Maps the edition to the code that is sent: Basic to 1, Professional to 2 and
                // Enterprise to 3. Any other defined value throws.
                if (edition.HasValue) {
                    switch (edition.Value) {
                        // Free is rejected outright rather than mapped to a code.
                        case jalsaRenWS.Edition.Free:
                            throw new ArgumentException("Free edition comes from account creation, it shouldn't be uploaded.", nameof(edition));
                        case jalsaRenWS.Edition.Basic:
                            editionStr = "1";
                            break;
                        case jalsaRenWS.Edition.Professional:
                            editionStr = "2";
                            break;
                        case jalsaRenWS.Edition.Enterprise:
                            editionStr = "3";
                            break;
                        default:
                            throw new ArgumentException($"Unsupported edition '{edition}'.", nameof(edition));

                    }
                }
                else {
                    // A null edition is sent as 0.
                    editionStr = "0";
                }

                CreditCount = creditCount;
                Edition = editionStr;
                // The date is written with a four-digit year, a two-digit month and a two-digit
                // day, separated by hyphens. The time of day is dropped.
                DateTo = dateTo.ToString("yyyy-MM-dd");
            }

            private SetAccountNode() { }
        }

        #region Nodes

        /// <summary>
        /// XmlArray with XmlArrayItem wraps the entries as a nodes element containing one node
        /// element per array item.
        /// </summary>
        [XmlArray("nodes")]
        [XmlArrayItem("node")]
        public SetAccountNode[] Nodes { get; set; }

        #endregion

        /// <summary>
        ///     Creates a <see cref="SetAccountAction"/> instance.
        /// </summary>
        /// <param name="partnerId"> Partner id. </param>
        /// <param name="email"> Email. </param>
        /// <param name="nodes"> Nodes to set to account. </param>
        public SetAccountAction(string partnerId, string email, SetAccountNode[] nodes)
            : base(partnerId, email)
        {
            // Null and empty arrays are reported with different exception types.
            if (nodes == null) {
                throw new ArgumentNullException(nameof(nodes));
            }

            if (nodes.Length == 0) {
                throw new ArgumentException("The array nodes is empty.", nameof(nodes));
            }

            Nodes = nodes;
        }

        private SetAccountAction() { }
    }
}
