using System;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.Data.BusinessObjects {
    /// <summary>
    /// Represents the Outlook item of a Marketing. Used for editing an item of the Marketing.
    /// </summary>
    [Serializable]
    public class MarketingBusinessObject : WorkflowBusinessObject {
        /// <summary>
        /// Initializes a new instance of the <see cref="MarketingBusinessObject"/> class.
        /// </summary>
        protected MarketingBusinessObject() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarketingBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Marketing.</param>
        /// <param name="itemStore">The Item Storage</param>
        public MarketingBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, Tables.Marketing, itemStore) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarketingBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Marketing.</param>
        /// <param name="outlookItemContainer">The Outlook container, contains the item storage to be used.</param>
        public MarketingBusinessObject(Guid itemGuid, IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, Tables.Marketing, outlookItemContainer) {
        }

        /// <summary>
        /// Validates the field; the workflow state of an e-mail campaign is always valid.
        /// </summary>
        /// <param name="fieldName">The name of the field that should be validated.</param>
        /// <param name="itemValue">The value of the field that should be validated.</param>
        /// <param name="suppressMandatoryRuleCheck">Whether the mandatory rule check should be suppressed.</param>
        /// <returns>True if validation passed, False otherwise.</returns>
        public override bool Validate(string fieldName, object itemValue, bool suppressMandatoryRuleCheck = false) {
            // For this campaign type the workflow state field skips all validation, including the
            // mandatory rule.
            if (fieldName == WorkflowStateFieldName && IsEmailkampaneMarketingCampaign()) {
                return true;
            }

            return base.Validate(fieldName, itemValue, suppressMandatoryRuleCheck);
        }

        protected override void OnFieldValueChanged(string fieldName, object newValue, object oldValue) {
            // Changing the workflow state of this campaign type does not run the base change
            // handling.
            if (fieldName == WorkflowStateFieldName && IsEmailkampaneMarketingCampaign()) {
                return;
            }

            base.OnFieldValueChanged(fieldName, newValue, oldValue);
        }

        private bool IsEmailkampaneMarketingCampaign() {
            var enumManager = new EnumerationsManager(itemStore);
            // A campaign whose type field is still empty is not of this type.
            var emailEnumValueGuid = this.GetGuid(Marketing.Fields.TypeEn);
            // The type is identified by the enum value's name, not its GUID.
            return emailEnumValueGuid.HasValue && enumManager.GetEnumValueItem(emailEnumValueGuid.Value).Name == MarketingHelper.EMAIL_KAMPANE_CZ_ENUM_VALUE_NAME;
        }
    }
}
