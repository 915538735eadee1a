/*
 * Reports a field locked because a licence restriction was exceeded. Its message combines the
 * restricted functionality, the restriction and an item count, and it can carry an enum value Guid
 * whose text is looked up lazily for display.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    public class LicenseLimitExceededResult : ImportProcessFailedResultBase
    {
        private readonly LicenseRestriction restriction;
        private string newValueDisplayText;

        public LicenseLimitExceededResult(Functionality functionality, LicenseRestriction restriction, ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, int itemsCount, Guid? newEnumValueGuid = null)
            : base(importItemContainer, fieldDefinition)
        {
            RestrictedByFunctionality = functionality;
            this.restriction = restriction;
            ItemsCount = itemsCount;
            // Runs the base NewValue setter, so the field processor immediately tries to write the
            // Guid, or null, onto the item; a rejected value throws unless the failure is a
            // missing required value.
            NewValue = newEnumValueGuid;
        }

        public Functionality RestrictedByFunctionality { get; }        

        public string NewValueDisplayText => newValueDisplayText ?? (newValueDisplayText = GetNewValueDisplayText());

        public int ItemsCount { get; }

        protected override string GetErrorDescription()
        {
            string restrictionInfo = LicenseRestrictionsHelper.GetRestrictionLimitExceededTip(RestrictedByFunctionality, restriction, ItemsCount);
            // Double line breaks are replaced first so each becomes one space, not two.
            var restrictionInfoMultiline = restrictionInfo.Replace(Environment.NewLine + Environment.NewLine, " ").Replace(Environment.NewLine, " ");
            // Workflow restrictions get an extra resource suffix in place of the plain ". "
            // separator.
            var addWorkflowPrefix = RestrictedByFunctionality == Functionality.WorkflowStateRestriction || RestrictedByFunctionality == Functionality.WorkflowNotificationRestriction;

            return string.Format(this.GetResourceString("Reasons_FieldLockedByFunctionalityRestriction"), FieldDefinition.DisplayName) + (addWorkflowPrefix ? this.GetResourceString("Reasons_WorkflowFieldLockedByFunctionalityRestriction") : ". ") + restrictionInfoMultiline;
        }

        private string GetNewValueDisplayText()
        {
            // Null when no Guid was given or while Skip is true; the text is cached on first read,
            // so a later Skip change does not update it.
            if (NewValue == null)
                return string.Empty;

            var getTextManager = new EnumerationsManager(importItemContainer.ItemStore, true, null);
            EnumValueItem enumValueItem;
            if (getTextManager.TryGetEnumValueItem((Guid)NewValue, out enumValueItem))
                return enumValueItem.Text;

            throw new InvalidOperationException($"Could not get enum value item by ItemGuid = '{NewValue}'");
        }
    }
}
