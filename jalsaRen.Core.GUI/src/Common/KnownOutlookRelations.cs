namespace jalsaRen.Core.GUI.Common
{
	/// <summary>
	/// Relation types given to Outlook items linked to an item.
	/// </summary>
	public static class KnownOutlookRelations
	{
		/// <summary>
		/// The plain relation, the one used when no other type is chosen.
		/// </summary>
		public const string GENERAL = "GENERAL";
	}
}
