/*
 * Carries a proposed new value and a Cancel flag for handlers to set.
 */
namespace jalsaRen.Core.GUI.EventArgs
{
	public class WorkflowChangingEventArgs : System.EventArgs
	{
		public object NewValue { get; private set; }
		public bool Cancel { get; set; }

		public WorkflowChangingEventArgs(object newValue)
		{
			NewValue = newValue;
		}
	}
}
