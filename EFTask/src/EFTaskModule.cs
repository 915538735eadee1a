/*
 * Defines the task module: its module information, copy rules, classic and modern detail layouts,
 * the form factory and string-keyed functionality hooks. GetSupportForFunctionality and
 * ExecuteFunctionality map a name to a handler that reads a Hashtable of parameters; names not
 * listed go to the base class or return false. Item copying duplicates the recurrence pattern of
 * the original task onto the new task id, the follow-up handlers show dialogs and return the
 * chosen values or whether the user confirmed, and the email address is taken from the related
 * contact.
 */
#nullable enable

using System;
using System.Collections;
using System.Linq;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using EFTask.Controls;
using EFTask.Dialogs;
using EFTask.Layout;
using ItemDetailContainerBase = jalsaRen.Core.GUI.Base.ItemDetailContainerBase;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;
using FolderNames = jalsaRen.Core.Constants.Tables;

namespace EFTask
{
    /// <summary>The entry point to the EFTask module.</summary>
    public class EFTaskModule : EmailAddressProvidingFormModuleBase<EFTaskForm>, IFormModule, IModule
    {
        #region Overrides

        /// <summary>Creates ModuleInformation</summary>
        protected override ModuleInformation? CreateModuleInformation()
        {
            // RelatedModules names RecurrencePatterns, the table that ItemCopy reads and writes.
            return new ModuleInformation()
            {
                Folder = FolderNames.Tasks,
                Name = "EFTask",
                TableDefinitionFileName = $"{FolderNames.Tasks}.xml",
                RelatedModules = new[] { "RecurrencePatterns" },
                HelpUrlShortCode = "pgfbC"
            };
        }

        protected override string CopyItemRulesResourceName => "EFTask.CopyItemRules.xml";

        /// <summary>
        /// Each read of these properties creates a new container instance.
        /// </summary>
        protected override ItemDetailContainerBase? ClassicItemDetailLayoutLayer => new ClassicItemDetailContainer();

        protected override ItemDetailContainerBase? ModernItemDetailLayoutLayer => new ModernItemDetailContainer();

        /// <summary>
        /// Creates the form that represents the this module on the Outlook side.
        /// </summary>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable? parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return new EFTaskForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }

        /// <summary>
        /// DisplayWindowInOutlook and CanCopyRecord are opposites of one setting; both read
        /// parameters["ItemStore"] without the presence checks that ItemCopy makes.
        /// </summary>
        public override object? GetSupportForFunctionality(string name, Hashtable parameters) => name switch
        {
            "ItemCopy" => ItemCopy(parameters),
            "DisplayWindowInOutlook" => !new GlobalSettingsManager((ILocalItemStore)parameters["ItemStore"]).EnableExtendedTasksFunctionality,
            "CanCopyRecord" => new GlobalSettingsManager((ILocalItemStore)parameters["ItemStore"]).EnableExtendedTasksFunctionality,
            "GetTaskFollowUpParameters" => GetTaskFollowUpParameters(parameters),
            "GetRelationTypeForNewMail" => "GENERAL",
            _ => base.GetSupportForFunctionality(name, parameters),
        };

        /// <summary>
        /// Only the follow-up dialog is handled here; every other name returns false without doing
        /// anything.
        /// </summary>
        public bool ExecuteFunctionality(string name, Hashtable parameters) => name switch
        {
            "ShowTaskFollowUpDialog" => ExecuteShowTaskFollowUpDialogFunctionality(parameters),
            _ => false,
        };

        protected override jalsaRenRelationDataGrid? CreateRelationGridInternal(IDataItemDetailForm parentForm, RelationItem relationItem, TableView tableView)
        {
            // When the parent form is itself a task, every relation grid is a SubTasksGrid,
            // whatever the relation item is.
            if (parentForm.FolderName == FolderNames.Tasks)
                return new SubTasksGrid();

            return base.CreateRelationGridInternal(parentForm, relationItem, tableView);
        }
        #endregion

        #region Specific

        /// <summary>
        /// Each of the three keys must be present, otherwise ArgumentException; values of the wrong
        /// type fail in the casts below.
        /// </summary>
        private object ItemCopy(Hashtable parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));

            if (!parameters.Contains("ItemStore"))
                throw new ArgumentException("ItemStore not specified", nameof(parameters));

            if (!parameters.Contains("OriginalItemId"))
                throw new ArgumentException("OriginalItemId not specified", nameof(parameters));

            if (!parameters.Contains("NewItemId"))
                throw new ArgumentException("NewItemId not specified", nameof(parameters));

            var itemStore = (ILocalItemStore)parameters["ItemStore"];
            var originalItemId = (Guid)parameters["OriginalItemId"];
            var newItemId = (Guid)parameters["NewItemId"];

            var dbParams = new DbQueryParameter[]
            {
                new DbQueryParameter("@TaskGUID", originalItemId),
            };

            // SingleOrDefault means at most one pattern per task: none copies nothing, and more
            // than one throws.
            var recurrencePattern = itemStore.SearchItems("TaskGUID = @TaskGUID", "RecurrencePatterns", dbParams, null).SingleOrDefault();
            if (recurrencePattern != null)
            {
                var newRecPatItem = new OutlookItem("RecurrencePatterns");
                recurrencePattern.CopyTo(newRecPatItem);
                // The copied pattern is re-pointed at the new task so it does not stay attached to
                // the original.
                newRecPatItem.SetGuid("TaskGUID", newItemId);
                itemStore.SaveItem(newRecPatItem);
            }

            // Returns true whether or not a pattern existed to copy.
            return true;
        }

        private object? GetTaskFollowUpParameters(Hashtable parameters)
        {
            // ItemStore and ItemIdentificators are required; a missing one, or one the helper does
            // not return as the right type, raises ArgumentException.
            var itemStore = parameters.GetParameterValueOrDefault<IUserLicenseLocalItemStore>("ItemStore", null);
            if (itemStore == null)
                throw new ArgumentException("parameters should contain ItemStore");

            var itemIdentificators = parameters.GetParameterValueOrDefault<ItemIdentificator[]>("ItemIdentificators", null);
            if (itemIdentificators == null)
                throw new ArgumentException("parameters should contain ItemIdentificators");

            {
                // A missing start or due date defaults to now, while a key that is present is cast
                // as it stands, so a stored null stays null.
                DateTime? startDate = parameters.ContainsKey("FollowUpStartDate") ? (DateTime?)parameters["FollowUpStartDate"] : DateTime.Now;
                DateTime? dueDate = parameters.ContainsKey("FollowUpDueDate") ? (DateTime?)parameters["FollowUpDueDate"] : DateTime.Now;
                var dueReminderDate = parameters.GetParameterValueOrDefault<DateTime?>("FollowUpReminderDate", null);
                var FollowUpReminder = parameters.GetParameterValueOrDefault<bool>("FollowUpReminder", false);
                using (var taskFollowUpDialog = new TaskFollowUpDialog(itemStore, itemIdentificators, startDate, dueDate, dueReminderDate, FollowUpReminder))
                {
                    // Cancelling the dialog returns null, so callers can tell a cancel apart from
                    // a result.
                    if (taskFollowUpDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return null;

                    // FollowUpReminder in the result is true exactly when the dialog produced a
                    // reminder date, whatever flag was passed in.
                    return new Hashtable()
                    {
                        { "FollowUpStartDate", taskFollowUpDialog.StartDate },
                        { "FollowUpDueDate", taskFollowUpDialog.DueDate },
                        { "FollowUpReminder", taskFollowUpDialog.ReminderDate.HasValue },
                        { "FollowUpReminderDate", taskFollowUpDialog.ReminderDate },
                    };
                }
            }
        }

        private bool ExecuteShowTaskFollowUpDialogFunctionality(Hashtable parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));

            // The as casts turn a missing or wrongly typed value into null, which the checks below
            // reject with ArgumentException.
            var itemStore = parameters["ItemStore"] as IUserLicenseLocalItemStore;
            var itemIdentificators = parameters["ItemIdentificators"] as ItemIdentificator[];
            if (itemStore == null)
                throw new ArgumentException($"parameter ItemStore should be ILocalItemStore");

            if (itemIdentificators == null)
                throw new ArgumentException($"parameter ItemGuids should be {typeof(ItemIdentificator[]).Name}");

            // Left null when the caller does not pass a reminder flag.
            var FollowUpReminder = parameters.GetParameterValueOrDefault<bool?>("FollowUpReminder", null);

            using (var taskFollowUpDialog = new TaskFollowUpDialogWithDataControlLogic(itemStore, itemIdentificators, FollowUpReminder))
            {
                // True only when the user confirms with OK.
                return taskFollowUpDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            }
        }

        protected override string? GetEmailAddress(ILinkWithNewDataProvider itemDataProvider, ILocalItemStore itemStore)
        {
            // Without a related Contact there is no address and null is returned.
            var contactIdentificator = itemDataProvider.GetRelatedItemIdentificator("Contact");
            if (contactIdentificator == null)
                return null;

            return new ContactsHelper(itemStore)
                .GetContactEmail(contactIdentificator.ItemGuid);
        }

        #endregion
    }
}
