using System;
using jalsaRen.Core.DataInterface;
using OutlookItem = jalsaRen.Core.DataInterface.OutlookItem;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Interface to work with workflows events
    /// </summary>
    public interface IWorkflow
    {
        /// <summary>
        /// Gets workflow model.
        /// </summary>
        /// <param name="itemStore">Item store, that should contain specified workflow model</param>
        /// <param name="workflowName">Workflow model's name</param>
        /// <returns>Found workflow model</returns>
        OutlookItem GetWorkflowModel(ILocalItemStore itemStore, string workflowName);

        /// <summary>
        /// Gets Action item, that is presented as statuses link.
        /// </summary>
        /// <param name="itemStore">Item store</param>
        /// <param name="flowId">Flow's unique identifier</param>
        /// <returns>Found flow Action</returns>
        OutlookItem GetFlowAction(ILocalItemStore itemStore, string flowId);

        /// <summary>
        /// Gets workflow flows.
        /// </summary>
        /// <param name="itemStore">Item store that should contain flows data.</param>
        /// <param name="modelId">Model's unique id.</param>
        /// <returns>List of founded workflow flows.</returns>
        OutlookItem[] GetFlows(ILocalItemStore itemStore, string modelId);

        /// <summary>
        /// Gets workflow paren and child statuses.
        /// </summary>
        /// <param name="itemStore">Item store that should contain parents statuses data.</param>
        /// <param name="parentStatusId">Parent status's Id.</param>
        /// <param name="childStatusId">Child status's Id.</param>
        OutlookItem[] GetFlows(ILocalItemStore itemStore, string parentStatusId, string childStatusId);

        /// <summary>
        /// Gets queries of available status items for workflow status changing.
        /// </summary>
        /// <param name="itemStore">Item store</param>
        /// <param name="workflowName">Workflow name</param>
        /// <param name="statusId">Status item id</param>
        /// <returns>List of found Status items</returns>
        OutlookItem[] GetAvailableStatusItems(ILocalItemStore itemStore, string workflowName, string statusId);

        /// <summary>
        /// Indicates if new status is available for workflow status changing
        /// </summary>
        /// <param name="itemStore">Item store</param>
        /// <param name="workflowName">Workflow name</param>
        /// <param name="currentStatusId">Current active status item id</param>
        /// <param name="statusId">New status item id</param>
        /// <returns>The state of status changing sequence.</returns>
        bool IsStatusItemAvailable(ILocalItemStore itemStore, string workflowName, string currentStatusId, string statusId);

        /// <summary>
        /// Handles workflow status changes
        /// </summary>
        /// <param name="itemStore">The item store</param>
        /// <param name="parentItem">Parent item with changed workflow status</param>
        /// <param name="userId">Current user's id</param>
        /// <param name="previousStatusId">Previous status item id</param>
        /// <param name="currentStatusId">New status item id</param>
        void WorkflowStatusChanged(ILocalItemStore itemStore, OutlookItem parentItem, string userId, string previousStatusId, string currentStatusId);

        /// <summary>
        /// Returns workflow name for the specified parent type.
        /// </summary>
        /// <param name="itemStore">Item store to work with</param>
        /// <param name="parentType">Item's parent type name</param>
        /// <returns>Workflow name for the supplied parent type.</returns>
        string GetWorkFlowName(ILocalItemStore itemStore, string parentType);
    }
}
