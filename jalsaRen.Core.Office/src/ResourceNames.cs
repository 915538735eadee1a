namespace jalsaRen.Core.Office
{
	/// <summary>
	/// Names of the add-in's resource strings that the code refers to by name.
	/// </summary>
	internal static class ResourceNames
	{
		public const string ApplicationOfOldVisualStyle = nameof(ApplicationOfOldVisualStyle);
		public const string ApplicationOfNewVisualStyle = nameof(ApplicationOfNewVisualStyle);
	}
}
