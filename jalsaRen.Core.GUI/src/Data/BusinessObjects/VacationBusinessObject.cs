using System;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.Data.BusinessObjects {
    /// <summary>
    /// Represents the Outlook item of a Vacation. Used for editing an item of the Vacation.
    /// </summary>
    [Serializable]
    public class VacationBusinessObject : WorkflowBusinessObject {
        /// <summary>
        /// Initializes a new instance of the <see cref="VacationBusinessObject"/> class.
        /// </summary>
        protected VacationBusinessObject() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VacationBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Absence.</param>
        /// <param name="itemStore">The Item Storage</param>
        public VacationBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, Tables.Vacation, itemStore) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VacationBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Absence.</param>
        /// <param name="outlookItemContainer">The Outlook container, contains the item storage to be used.</param>
        public VacationBusinessObject(Guid itemGuid, IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, Tables.Vacation, outlookItemContainer) {
        }

        /// <summary>
        /// Gets the name of the workflow.
        /// </summary>
        /// <value>The name of the workflow.</value>
        public override string WorkflowName {
            // The workflow name is given explicitly rather than derived from the folder.
            get {
                // The absence workflow is used for items of the vacation folder.
                return OutlookItemName.Absence;
            }
        }
    }
}
