/*
 * Carries the value held before a change, fixed at construction.
 */
namespace jalsaRen.Core.GUI.EventArgs
{
	public class ChangedEventArgs : System.EventArgs
	{
		public object PreviousValue { get; private set; }

		public ChangedEventArgs(object previousValue)
		{
			PreviousValue = previousValue;
		}
	}
}
