using System;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Data.BusinessObjects {
    /// <summary>
    /// Represents the Outlook item of a Bonus. Used for editing an item of the Bonus.
    /// </summary>
    [Serializable]
    public class BonusBusinessObject : WorkflowBusinessObject {
        /// <summary>
        /// Initializes a new instance of the <see cref="BonusBusinessObject"/> class.
        /// </summary>
        protected BonusBusinessObject() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BonusBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Bonus.</param>
        /// <param name="itemStore">The Item Storage</param>
        public BonusBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, "Bonuses", itemStore) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BonusBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Bonus.</param>
        /// <param name="outlookItemContainer">The Outlook container, contains the item storage to be used.</param>
        public BonusBusinessObject(Guid itemGuid, IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, "Bonuses", outlookItemContainer) {
        }

        /// <summary>
        /// Gets the name of the workflow.
        /// </summary>
        /// <value>The name of the workflow.</value>
        public override string WorkflowName {
            // The workflow name differs from the folder name "Bonuses", so it is given explicitly.
            get {
                return OutlookItemName.Bonus;
            }
        }
    }
}
