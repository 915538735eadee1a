namespace jalsaRen.Core.GUI.Enums
{
	/// <summary>
	/// Describes the type of the resulted data in GridView.
	/// </summary>
	public enum GridViewType
	{
		/// <summary>
		/// The system object from database with secured (registry) filter.
		/// </summary>
		SystemViews,
		/// <summary>
		/// The user's private view from database.
		/// </summary>
		UserViews,
		/// <summary>
		/// The user's shared view from database.
		/// </summary>
		SharedUserViews
	}
}
