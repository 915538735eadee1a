using System;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.Data.BusinessObjects {
    /// <summary>
    /// Represents the Outlook item of a Journal. Used for editing an item of the Journal.
    /// </summary>
    [Serializable]
    public class JournalBusinessObject : WorkflowBusinessObject {
        /// <summary>
        /// Initializes a new instance of the <see cref="JournalBusinessObject"/> class.
        /// </summary>
        protected JournalBusinessObject() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JournalBusinessObject"/> class
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Journal.</param>
        /// <param name="itemStore">The Item Storage</param>
        public JournalBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, Tables.Journal, itemStore) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JournalBusinessObject"/> class
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Journal.</param>
        /// <param name="outlookItemContainer">The Outlook container, contains the item storage to be used.</param>
        public JournalBusinessObject(Guid itemGuid, IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, Tables.Journal, outlookItemContainer) {
        }

        /// <summary>
        /// Determines whether the specified field is read-only.
        /// </summary>
        /// <param name="fieldName">The name of the field.</param>
        /// <returns>
        ///   <c>true</c> if the specified field is read-only; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsFieldReadOnly(string fieldName) {
            // Permission-based read-only status from the base class always wins over the date
            // lock.
            if (base.IsFieldReadOnly(fieldName)) {
                return true;
            }

            // Both start and end are locked together, but only the start date decides the lock.
            if (fieldName == "EventStart" || fieldName == "EventEnd") {
                // A missing start counts as today, so a new entry without a start is only locked
                // if today itself is before the first acceptable date.
                if (this.GetDateTime("EventStart", DateTime.Now.Date) < FirstAcceptableDate) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Validates all the fields in the <see cref="JournalBusinessObject"/> instance.
        /// </summary>
        /// <returns>True if validation passes, False otherwise.</returns>
        public override bool Validate(bool displayOptionalMessages) 
        {
            // Whole-item validation of the base class must pass before the journal-specific date
            // rule is applied.
            if (base.Validate(displayOptionalMessages) == false) {
                return false;
            }

            // When the start is already read-only the user could not change it, so an old locked
            // date is not reported as an error.
            if (IsFieldReadOnly(Journal.Fields.EventStart) == false) 
            {
                var value = this.GetDateTime(Journal.Fields.EventStart);
                
                // An empty start date is not compared; only a stored date can be before the
                // first acceptable date.
                if (value.HasValue && value.Value < FirstAcceptableDate) 
                {
                    // The warning is shown to the user and the save is refused.
                    MessageBoxHelper.Warn(ResourceManager.GetResourceString("JournalEventStartLocked"));
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Cached per instance so the store is queried at most once; a date computed earlier stays
        /// in use for the lifetime of this object.
        /// </summary>
        private DateTime? _firstAcceptableDate;
        public DateTime FirstAcceptableDate
        {
            get
            {
                if (_firstAcceptableDate == null)
                {
                    _firstAcceptableDate = new JournalHelper(itemStore).GetFirstAcceptableDate();
                }

                return _firstAcceptableDate.Value;
            }
        }
    }
}
