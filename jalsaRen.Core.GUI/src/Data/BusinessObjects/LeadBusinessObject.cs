using System;
using System.Linq;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.Data.BusinessObjects {
    /// <summary>
    /// Represents the Outlook item of a Lead. Used for editing an item of the Lead.
    /// </summary>
    [Serializable]
    public class LeadBusinessObject : WorkflowBusinessObject {
        /// <summary>
        /// Names of the folders whose items are created when a lead is converted.
        /// </summary>
        public static string[] ListOfFolderNamesUsedForConversion = new string[] { "Projects", "Companies", "Contacts" };

        /// <summary>
        /// Initializes a new instance of the <see cref="LeadBusinessObject"/> class.
        /// </summary>
        protected LeadBusinessObject() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LeadBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Lead.</param>
        /// <param name="itemStore">The Item Storage</param>
        public LeadBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, Tables.Leads, itemStore) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LeadBusinessObject"/> class 
        /// for the specific item.
        /// </summary>
        /// <param name="itemGuid">The GUID of the Lead.</param>
        /// <param name="outlookItemContainer">The Outlook container, contains the item storage to be used.</param>
        public LeadBusinessObject(Guid itemGuid, IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, Tables.Leads, outlookItemContainer) {
        }

        /// <summary>
        /// Validates all the fields in the <see cref="LeadBusinessObject"/> instance.
        /// </summary>
        /// <param name="fieldName">The name of the field that should be validated.</param>
        /// <param name="itemValue">The value of the field that should be validated.</param>
        /// <param name="suppressMandatoryRuleCheck">Whether the field should be really validated or
        /// validation rules should be suppressed. The parameter is used when we just want to check
        /// correctness of the item wich might contain invalid values.</param>
        /// <returns>True if validation passed, False otherwise.</returns>
        public override bool Validate(string fieldName, object itemValue, bool suppressMandatoryRuleCheck = false) {
            //If no checks exist or if check passed - return true
            if (!base.Validate(fieldName, itemValue, suppressMandatoryRuleCheck)) {
                // The mandatory rule from the base is applied first.
                return false;
            }

            // Probability is a fraction from 0 to 1, so 0.75 passes and 75 fails.
            if (fieldName == Lead.Fields.Probability) {
                return ValidatePercentField(fieldName, itemValue);
            }

            return true;
        }

        /// <summary>
        /// Creates the workflow executor which filters the conversion states by the user's permissions.
        /// </summary>
        protected override WorkflowExecutor CreateWorkflowExecutor(IOutlookItemContainer outlookItemContainer, ActionsExecutor actionsExecutor) {
            // Replaces the default executor so conversion states are hidden from users who cannot
            // reach any target module.
            return new LeadOutlookFormWorkflowExecutor(outlookItemContainer, this, actionsExecutor);
        }

        /// <summary>
        /// Inherited from <see cref="OutlookFormWorkflowExecutor"/> to provide special filtering in work flow states e.g.
        /// User will see in the workflow state list "Converted to project" item if he can access at least one of
        /// the modules project, contact or company.
        /// </summary>
        internal class LeadOutlookFormWorkflowExecutor : OutlookFormWorkflowExecutor {
            public LeadOutlookFormWorkflowExecutor(IOutlookItemContainer outlookItemContainer, WorkflowBusinessObject workflowBusinessObject, ActionsExecutor actionsExecutor) : base(outlookItemContainer, workflowBusinessObject, actionsExecutor) {
            }

            protected override WorkflowItemType GetWorkflowItemType(WorkflowStateItem workflowStateItem) {
                var result = base.GetWorkflowItemType(workflowStateItem);

                // Only conversion states are filtered; every other state keeps the base result.
                if (!GetConvertedToProjectStatusesIdentificators().Contains(workflowStateItem.StateGuid)) {
                    return result;
                }

                // A state already inactive stays inactive regardless of module access.
                if (result == WorkflowItemType.Inactive) {
                    return result;
                }

                // Access to any one of the listed modules is enough to keep the conversion state
                // available.
                if (LeadBusinessObject.ListOfFolderNamesUsedForConversion.Any(x =>
                                                actionsExecutor.PermissionsManager.IsModuleAccessible(x, false))) {
                    return result;
                }

                return WorkflowItemType.Inactive;
            }

            /// <summary>
            /// Looked up once per executor and cached; a change of the global setting later is not
            /// picked up.
            /// </summary>
            private Guid[] convertedToProjectStatusesIdentificators;

            private Guid[] GetConvertedToProjectStatusesIdentificators() {
                if (convertedToProjectStatusesIdentificators == null) {
                    var globalSettings = new GlobalSettingsManager(itemStore);
                    // All enum values whose FileAs equals the leads completed-state name count, so
                    // several GUIDs may match.
                    var dbParameters = new DbQueryParameter("@ConvertedToProjectFileAs", globalSettings.LeadsCompletedState).ConvertToArray();
                    convertedToProjectStatusesIdentificators = itemStore.SearchItemsIdentifiers("FileAs = @ConvertedToProjectFileAs", Tables.EnumValues, dbParameters).Select(x => x.ItemGuid).ToArray();
                }

                return convertedToProjectStatusesIdentificators;
            } 
        }
    }
}
