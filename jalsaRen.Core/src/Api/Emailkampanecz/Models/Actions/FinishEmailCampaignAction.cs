using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Emailkampanecz.Models.Base;


namespace jalsaRen.Core.Api.Emailkampanecz.Models.Actions
{
    /// <summary>
    ///     Represents an action to finish email campaign.
    /// </summary>
    /// <example>
    ///     <code>
    ///         var action = new FinishEmailCampaignAction(username, apiHash, campaignHash);
    ///         XmlSerializer serializer = new XmlSerializer(typeof(FinishEmailCampaignAction));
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
    public class FinishEmailCampaignAction : CampaignAction
    {
        #region Overrides of CampaignAction

        /// <summary>
        /// Sends the same "action_type" value as StartCampaignAction, so the two requests serialize
        /// to the same XML for the same campaign.
        /// </summary>
        [XmlElement("action_type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public override string ActionType
        {
            // The setter throws so deserialization cannot replace this value.
            get { return "start"; }
            set { throw new NotSupportedException("ActionType is read-only property"); }
        }

        #endregion

        /// <summary>
        ///     Creates a <see cref="FinishEmailCampaignAction"/> isntance.
        /// </summary>
        /// <param name="username"> API username. </param>
        /// <param name="apiHash"> API hash. </param>
        /// <param name="campaignHash"> Campaign hash. </param>
        public FinishEmailCampaignAction(string username, string apiHash, string campaignHash)
            : base(username, apiHash, campaignHash) { }

        /// <summary>
        /// Parameterless constructor required by XmlSerializer; it leaves the campaign hash unset.
        /// </summary>
        private FinishEmailCampaignAction() { }
    }
}
