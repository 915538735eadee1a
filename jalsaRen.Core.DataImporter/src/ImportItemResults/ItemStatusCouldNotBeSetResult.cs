using System;
using jalsaRen.Core.DataImporter.Data;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    /// <summary>
    /// Represents failed result that indicates problem with obtaining item specific workflow status.
    /// Possible reasons:
    /// 1. workflow status is empty and workflow does not contain any actions with requirements (even though this is idle state, user may want to set items workflow status)
    /// 2. workflow status is empty and workflow contains actions with requirements, this is examination or status that was not yet asigned
    /// 3. workflow status is empty while it is valid state in fact, but actions in the next state contain requirements that can not be met
    /// 4. workflow status is not empty and is not listed in the list of the workflow statuses.
    /// </summary>
    public class ItemStatusCouldNotBeSetResult : ImportProcessFailedResultBase
    {
        private readonly bool canBeFixed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemStatusCouldNotBeSetResult"/> class.
        /// </summary>
        /// <param name="importItemContainer">Item that is being processed.</param>
        /// <param name="fieldDefinition">Field that was being imported.</param>
        /// <param name="errorDescription">Error description.</param>
        /// <param name="canBeFixed">if false - <see cref="FieldIsReadOnlyResult"/> should be provided instead, since put will fail anyway while import process would not be able to do anything about it.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when at least one of the parameters are null.</exception>
        public ItemStatusCouldNotBeSetResult(ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, string errorDescription, bool canBeFixed = true)
            : base(importItemContainer, fieldDefinition, errorDescription)
        {
            // A description is mandatory here because this class does not override
            // GetErrorDescription, and the base version would throw.
            if (string.IsNullOrEmpty(errorDescription))
                throw new ArgumentNullException("errorDescription");

            this.canBeFixed = canBeFixed;
        }

        /// <summary>
        /// For subclasses that supply their own GetErrorDescription instead of a fixed text.
        /// </summary>
        protected ItemStatusCouldNotBeSetResult(ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, bool canBeFixed = true)
            : base(importItemContainer, fieldDefinition)
        {
            this.canBeFixed = canBeFixed;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is skip value read only.
        /// </summary>
        /// <value><c>true</c> if this instance is skip value read only; otherwise, <c>false</c>.</value>
        public override bool IsSkipValueReadOnly => !canBeFixed;

        /// <summary>
        /// Since the new value can not be fixed directly - set it after it would be set via workflow action instead.
        /// </summary>
        protected override bool AssignNewValueToDataObjectImmediatelyOnChange => false;
    }
}
