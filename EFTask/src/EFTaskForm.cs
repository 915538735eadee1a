/*
 * Task editing form that keeps its ribbon buttons in step with the state reported by
 * itemDetailContainer, and drives completing, recurrence and occurrence skipping through that
 * container. The constructor builds the designer controls and then subscribes to the container's
 * completed-status event, so every status change reruns UpdateOutlookRibbonButtonsState. That
 * update dereferences the mark-complete and recurrence buttons without checks, so it relies on
 * OnCreateAdditionalRibbonButton having created them. Each click handler changes the container and
 * then refreshes the buttons. After a new item is synchronized with Outlook, category relations
 * may be added from application settings.
 */
#nullable enable
#pragma warning disable 1591

using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.FormsCommon.Forms;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.OutlookAccess;
using FolderNames = jalsaRen.Core.Constants.Tables;

namespace EFTask
{
    public partial class EFTaskForm : OutlookSynchronizableItemOutlookForm<TaskItem>
    {
        /// <summary>
        /// Narrows the base DataItem to a workflow business object; the cast throws if the base
        /// item is of another type.
        /// </summary>
        private jalsaRen.Core.GUI.Data.BusinessObjects.WorkflowBusinessObject DataItem => (jalsaRen.Core.GUI.Data.BusinessObjects.WorkflowBusinessObject) base.DataItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="EFTaskForm"/> class.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="formManager"></param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="itemGuid">The item GUID.</param>
        /// <param name="isPrintOnly">if set to <c>true</c> [is print only].</param>
        public EFTaskForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, System.Collections.Hashtable? parameters = null, Guid? itemGuid = null, bool isPrintOnly = false) 
            : base(itemStore, FolderNames.Tasks, formManager, parameters, itemGuid, isPrintOnly)
        {
            InitializeComponent();
            // The subscription has to follow InitializeComponent, because itemDetailContainer is
            // only created there.
            itemDetailContainer.CompletedStatusChanged += OnCompletedStatusChanged;
        }

        /// <summary>
        /// The recurrence handler also checks this functionality before it opens the recurrence
        /// dialog.
        /// </summary>
        protected override Functionality SynchronizationFunctionality => Functionality.TasksAutomaticSynchronizationWithOutlook;

        #region Overrides

        protected override void OnCreateAdditionalRibbonButton()
        {
            var manageTasksGroup = this.AddNewRibbonGroup("MG_ManageTask");
            this.markCompleteRibbonButton = this.AddNewRibbonButton("MI_MarkComplete", "TaskCompleted", manageTasksGroup, OnMarkTaskComplete, RibbonItemStyles.Large);
            // Check style lets Down show a pressed state, which UpdateOutlookRibbonButtonsState
            // sets from the task's completed status.
            this.markCompleteRibbonButton.ButtonStyle = BarButtonStyle.Check;

            var recurrenceGroup = this.AddNewRibbonGroup("MG_Recurrence");
            recurrenceRibbonButton = this.AddNewRibbonButton("MI_Recurrence", "TaskRecurrence", recurrenceGroup, OnRecurrenceButtonItemClick, RibbonItemStyles.Large, restrictedByFunctionality: Functionality.TasksRecurrentTasks);
            recurrenceRibbonButton.ButtonStyle = BarButtonStyle.Check;
            skipOccurrenceRibbonButton = this.AddNewRibbonButton("MI_SkipOccurrence", "TaskSkipOccurrence", recurrenceGroup, OnSkipOccurrenceButtonItemClick, RibbonItemStyles.Large, restrictedByFunctionality: Functionality.TasksRecurrentTasks);
            // Hidden at creation; it becomes visible only through the recurrence handler or the
            // state update once an occurrence exists.
            skipOccurrenceRibbonButton.Visibility = BarItemVisibility.Never;

            base.OnCreateAdditionalRibbonButton();
        }

        protected override void UpdateOutlookRibbonButtonsState()
        {
            // In the designer the container has no task state to query, so nothing is updated.
            if (DesignMode)
                return;

            base.UpdateOutlookRibbonButtonsState();

            // A completed task disables marking and recurrence and shows mark-complete as pressed;
            // marking also needs the container's own permission.
            bool isCaompletedState = itemDetailContainer.IsTaskCompleted();
            markCompleteRibbonButton!.Enabled = !isCaompletedState && itemDetailContainer.IsMarkTaskCompleteEnabled();
            markCompleteRibbonButton.Down = isCaompletedState;
            recurrenceRibbonButton.Enabled = !isCaompletedState;
            recurrenceRibbonButton.Down = itemDetailContainer.IsTaskOccurrenceExists();
            if (skipOccurrenceRibbonButton != null)
            {
                // Skip occurrence shows only when an occurrence exists and IsTaskRecurrence is
                // false. Example: occurrence exists, not a recurrence, not completed, skipping
                // allowed, so the button is visible and enabled; if the task is completed it stays
                // visible but disabled.
                skipOccurrenceRibbonButton.Visibility = recurrenceRibbonButton.Down && !itemDetailContainer.IsTaskRecurrence() ? BarItemVisibility.Always : BarItemVisibility.Never;
                skipOccurrenceRibbonButton.Enabled = skipOccurrenceRibbonButton.Visibility != BarItemVisibility.Never && !isCaompletedState && itemDetailContainer.IsSkipOccurenceEnabled();
            }
        }

        protected override void OnAfterSynchronizeItemWithOutlook(BusinessObject item, bool isNew, bool synchronized)
        {
            // Runs only after a successful sync of a new item with automatic categorizing turned
            // on, relating diItem to the configured categories.
            if (synchronized && isNew && ApplicationSettings.CategorizeSavedTasksAutomatically)
            {
                var permissionsManager = PermissionsManager.Create(itemStore);
                var categoriesManager = new CategoriesManager(itemStore, permissionsManager, false);
                categoriesManager.CreateCategoriesRelations(diItem, ApplicationSettings.CategorizedSavedTaskCategories, true, false);
            }

            base.OnAfterSynchronizeItemWithOutlook(item, isNew, synchronized);
        }

        #endregion

        /// <summary>
        /// When mark task complete button is clicked we just have to finish task.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Ribbon event.</param>
        private void OnMarkTaskComplete(object? sender, ItemClickEventArgs e)
        {
            // we have to set this button as "Down" until the time when this task will be really completed/saved
            // form then it would be really down
            if (markCompleteRibbonButton!.Down == false)
            {
                // When the handler finds the button up, it only presses it and returns; the
                // completing steps below run only when the button is already down.
                markCompleteRibbonButton.Down = true;
                return;
            }

            var wasWorkflowUpdated = false;

            // With the workflow shown, completion means moving to the workflow state whose FileAs
            // equals the global completed-state setting, set through the parent form's workflow
            // view.
            if (WorkflowView.Visible)
            {
                var globalSettingsManager = new GlobalSettingsManager(itemStore);
                var completedStatusFileAs = globalSettingsManager.TasksCompletedState;
                var workflowState = DataItem.WorkflowItems.FirstOrDefault(x => x.FileAs == completedStatusFileAs);
                if (workflowState != null)
                {
                    this.ParentItemDetailForm.WorkflowView!.SetControlValue(workflowState.StateGuid);
                    wasWorkflowUpdated = true;
                }
            }
            
            // With the workflow hidden or no matching state, percent completed is set to 1
            // instead.
            if (!wasWorkflowUpdated)
            {
                this.itemDetailContainer.SetPercentCompleted(1);
            }

            // The save result becomes the button state, so a failed save leaves it up and the form
            // open; only a successful save closes the form.
            var isTaskMarked = SaveItem(true, true, true);
            markCompleteRibbonButton.Down = isTaskMarked;
            
            if (isTaskMarked)
            {
                Close();
            }
        }

        private void OnRecurrenceButtonItemClick(object sender, ItemClickEventArgs e)
        {
            // If the functionality is restricted, an upgrade prompt is shown and neither the
            // button nor the task changes.
            if (((IUserLicenseItemStore) ItemStore).UserLicenseHelper.ShowUpgradeLicenceWhenFunctionalityIsRestricted(SynchronizationFunctionality))
            {
                return;
            }
            // This toggle is overwritten by the dialog result: OK presses the button and shows
            // skip occurrence, anything else clears both.
            recurrenceRibbonButton.Down = !recurrenceRibbonButton.Down;
            var result = itemDetailContainer.ShowRecurenceDialog();
            if (result == DialogResult.OK)
            {
                recurrenceRibbonButton.Down = true;
                skipOccurrenceRibbonButton.Visibility = BarItemVisibility.Always;
            }
            else
            {
                recurrenceRibbonButton.Down = false;
                skipOccurrenceRibbonButton.Visibility = BarItemVisibility.Never;
            }
            
            // The final update recomputes Down from IsTaskOccurrenceExists, so the container's
            // state has the last word over the values set just above.
            UpdateOutlookRibbonButtonsState();
        }

        private void OnSkipOccurrenceButtonItemClick(object sender, ItemClickEventArgs e)
        {
            // The buttons are refreshed because skipping may change the completed, occurrence and
            // skip-enabled states.
            itemDetailContainer.SkipOccurence();
            UpdateOutlookRibbonButtonsState();
        }

        private void OnCompletedStatusChanged(object? sender, EventArgs e)
        {
            // Keeps the ribbon in step when completion changes inside the container rather than
            // through a ribbon button.
            UpdateOutlookRibbonButtonsState();
        }
    }
}
