namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    /// <summary>
    /// Specifies which action should be executed by Pohoda
    /// </summary>
	public enum ImportActionType
	{
		/// <summary>
		/// Tell Pohoda to create new item.
		/// </summary>
		Create,
		/// <summary>
		/// Tell Pohoda to update existing item.
		/// </summary>
		Update,
		/// <summary>
		/// Tell Pohoda to delete existing item.
		/// </summary>
		Delete
	}
}
