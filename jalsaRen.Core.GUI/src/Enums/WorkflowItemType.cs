namespace jalsaRen.Core.GUI.Enums
{
	/// <summary>
	/// WorkflowItem types
	/// </summary>
	public enum WorkflowItemType
	{
		/// <summary>
		/// Workflowitem in progress
		/// </summary>
		Current,
		/// <summary>
		/// Active workflowitem
		/// </summary>
		Active,
		/// <summary>
		/// Inactive workflowitem
		/// </summary>
		Inactive,
		/// <summary>
		/// A state the user may not move into (the inactive one).
		/// </summary>
		ClosedState = Inactive
	}
}
