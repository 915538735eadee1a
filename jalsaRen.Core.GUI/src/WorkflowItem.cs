/*
 * A list item that passes its display text and key to its data-binding base and also carries a
 * workflow item type and a hover flag. Both are plain read-write values that the list's drawing or
 * input code can set and read.
 */
namespace jalsaRen.Core.GUI
{
	using System;
	using jalsaRen.Core.GUI.Enums;

	/// <summary>
	/// Represents a workflow item inside design-time ListView.
	/// </summary>
	public class WorkflowItem : jalsaRen.Core.Data.DataBindingItem
	{
		/// <summary>
		/// Workflow item type.
		/// </summary>
		private WorkflowItemType workflowItemType;

		/// <summary>
		/// Workflow item type.
		/// </summary>
		public WorkflowItemType WorkflowItemType
		{
			get
			{
				return workflowItemType;
			}
			set
			{
				workflowItemType = value;
			}
		}

		/// <summary>
		/// Indicates whether the cursor is hovering.
		/// </summary>
		private bool isMouseOver;

		/// <summary>
		/// Indicates whether the cursor is hovering.
		/// </summary>
		public bool IsMouseOver
		{
			get
			{
				return isMouseOver;
			}
			set
			{
				isMouseOver = value;
			}
		}

		/// <summary>
		/// Creates a new WorkflowItem object.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="key"></param>
		/// <param name="itemType"></param>
		public WorkflowItem(string text, Guid key, WorkflowItemType itemType)
			: base(text, key)
		{
			// Only the type comes from the constructor; the hover flag stays false until
			// IsMouseOver is set.
			workflowItemType = itemType;
		}
	}
}
