using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.Data.BusinessObjects {
    /// <summary>
    /// Represents the Outlook item of a Good. Used for editing an item of the Good.
    /// </summary>
    public class GoodBusinessObject : WorkflowBusinessObject {

        /// <summary>
        /// Initializes a new instance of the <see cref="GoodBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Good.</param>
        /// <param name="itemStore">The Item Storage</param>
        public GoodBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, Tables.Goods, itemStore) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GoodBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Good.</param>
        /// <param name="outlookItemContainer">The Outlook container, contains the item storage to be used.</param>
        public GoodBusinessObject(Guid itemGuid, IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, Tables.Goods, outlookItemContainer) {
        }

        /// <summary>
        /// Validates all the fields in the <see cref="GoodBusinessObject"/> instance.
        /// </summary>
        /// <param name="fieldName">The name of the field that should be validated.</param>
        /// <param name="itemValue">The value of the field that should be validated.</param>
        /// <param name="suppressMandatoryRuleCheck">Whether the field should be really validated or
        /// validation rules should be suppressed. The parameter is used when we just want to check
        /// correctness of the item wich might contain invalid values.</param>
        /// <returns>True if validation passes, False otherwise.</returns>
        public override bool Validate(string fieldName, object itemValue, bool suppressMandatoryRuleCheck = false) {
            //If no checks exist or if check passed - return true
            if (!base.Validate(fieldName, itemValue, suppressMandatoryRuleCheck)) {
                // A value that fails the mandatory rule in the base check is rejected before any
                // field-specific rule runs.
                return false;
            }

            // VAT rate is stored as a fraction, so ValidatePercentField accepts 0 to 1 inclusive;
            // 0.21 passes, 21 fails. Null is accepted here, leaving emptiness to the mandatory
            // rule above.
            if (fieldName == Good.Fields.VATRate) {
                return ValidatePercentField(fieldName, itemValue);
            }

            // Every other field of a Good has no extra rule beyond the base mandatory check.
            return true;
        }
    }
}
