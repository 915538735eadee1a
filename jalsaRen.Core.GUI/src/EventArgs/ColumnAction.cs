namespace jalsaRen.Core.GUI.EventArgs
{
	/// <summary>
	/// Specifies values that describe the action that occured to field (column in people grid).
	/// </summary>
	public enum ColumnAction
	{
		/// <summary>
		/// Field is going to be shown.
		/// </summary>
		Shown,
		/// <summary>
		/// Field is going to be hidden.
		/// </summary>
		Hidden
	}
}
