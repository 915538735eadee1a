using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.Data.BusinessObjects {
    /// <summary>
    /// Represents the Outlook item of a GoodsInCart. Used for editing an item of the GoodsInCart.
    /// </summary>
    public class GoodsInCartBusinessObject : BusinessObject {

        /// <summary>
        /// Initializes a new instance of the <see cref="GoodsInCartBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the GoodsInCart.</param>
        /// <param name="itemStore">The Item Storage</param>
        public GoodsInCartBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, Tables.GoodsInCart, itemStore) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GoodsInCartBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the GoodsInCart.</param>
        /// <param name="outlookItemContainer">The Outlook container, contains the item storage to be used.</param>
        public GoodsInCartBusinessObject(Guid itemGuid, IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, Tables.GoodsInCart, outlookItemContainer) {
        }

        /// <summary>
        /// Validates all the fields in the <see cref="GoodsInCartBusinessObject"/> instance.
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
                // The base check returns false only when the value is empty and the field is
                // mandatory, unless the mandatory check was suppressed.
                return false;
            }

            // A cart line's VAT rate follows the same 0 to 1 fraction rule as a Good; a string
            // such as "0.15" is parsed before comparison.
            if (fieldName == GoodInCart.Fields.VATRate) {
                return ValidatePercentField(fieldName, itemValue);
            }

            // Fields without a specific rule pass once the mandatory check has passed.
            return true;
        }
    }
}
