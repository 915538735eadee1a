using System;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.EventArgs;

namespace jalsaRen.Core.GUI.Interfaces
{
	/// <summary>
	/// Interface representing the control of workflow status.
	/// </summary>
	public interface IWorkflowView
	{
		/// <summary>
		/// Gets or sets a value indicating whether control is enabled.
		/// </summary>
		bool Enabled { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether control is visible.
		/// </summary>
		bool Visible { get; set; }

		/// <summary>
		/// Gets a value indicating whether data on the view has been changed.
		/// </summary>
		bool IsChanged { get; }

		/// <summary>
		/// Occurs when value of workflow is changing.
		/// </summary>
		event EventHandler<WorkflowChangingEventArgs> EditValueChanging;

		/// <summary>
		/// Occurs when value of workflow is changed.
		/// </summary>
		event EventHandler EditValueChanged;

		/// <summary>
		/// Gets a value indicating whether the control is locked by an action.
		/// </summary>
		bool IsFormLockedByAction { get; }

		/// <summary>
		/// Gets edit value of the control.
		/// </summary>
		Guid? EditValue { get; }

		/// <summary>
		/// Gets the parent item detail form.
		/// </summary>
		IDataItemDetailForm ParentItemDetailForm { get; }

		/// <summary>
		/// Gets the workflow business object.
		/// </summary>
		WorkflowBusinessObject WorkflowItem { get; }

		/// <summary>
		/// Sets reference to specified value in the edited business object.
		/// </summary>
		/// <param name="value">Value to be assigned to the edited business object.</param>
		void SetControlValue(object value);

		/// <summary>
		/// Checks if workflow status is initialized. In case it is not, try to download it and initialize it.
		/// </summary>
		/// <returns>Returns a value indicating whether the workflow status is initialized.</returns>
		bool CheckWorkflowExecutorInitializedStatus();
	}
}
