namespace jalsaRen.Core.GUI.EventArgs
{
	/// <summary>
	/// Custom CancelEventArgs with one additional property - Handled - which prevent MainForm from deleting opened form after event was handled.
	/// </summary>
	public class HandledCancelEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Copies only the Cancel value from the given arguments; Handled always starts false.
		/// </summary>
		public HandledCancelEventArgs(System.ComponentModel.CancelEventArgs cancelEventArguments) : base(cancelEventArguments.Cancel)
		{
		}

		public bool Handled { get; set; }
	}
}
