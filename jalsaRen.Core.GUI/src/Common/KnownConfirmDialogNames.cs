namespace jalsaRen.Core.GUI.Common
{
	/// <summary>
	/// Resource keys of the questions the user confirms before an operation.
	/// </summary>
	public static class KnownConfirmDialogNames
	{
		/// <summary>
		/// Asks before several items are sent by e-mail zipped into one attachment.
		/// </summary>
		public const string CONFIRM_SENDBYMAIL = "CONFIRM_SENDBYMAIL";
	}
}
