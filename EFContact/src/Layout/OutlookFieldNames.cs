using jalsaRen.Core.Constants;

namespace EFContact.Layout
{
	/// <summary>
	/// Contact fields that the detail container reads and writes; the enum fields hold the chosen
	/// enum value, the plain fields its text.
	/// </summary>
	internal static class OutlookFieldNames
	{
		public const string WebPage = Column.WebPage;
		public const string PrefixEn = NameFields.PrefixEn;
		public const string SuffixEn = NameFields.SuffixEn;
		public const string Prefix = "Prefix";
		public const string Suffix = "Suffix";
	}
}
