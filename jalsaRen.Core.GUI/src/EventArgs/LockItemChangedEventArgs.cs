/*
 * Carries the lock state an item is changing to, fixed at construction.
 */
namespace jalsaRen.Core.GUI.EventArgs
{
	public class LockItemChangedEventArgs : System.EventArgs
	{
		public bool NewLockItemState { get; private set; }

		public LockItemChangedEventArgs(bool newLockItemState)
		{
			NewLockItemState = newLockItemState;
		}
	}
}
