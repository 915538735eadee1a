using jalsaRen.Core.Constants;

namespace jalsaRen.Core.OutlookStub.Helpers
{
	/// <summary>
	/// Names of the local folders that the convert helpers create items in or read from.
	/// </summary>
	internal static class LocalItemFolderNames
	{
		public const string Companies = Tables.Companies;
		public const string Contacts = Tables.Contacts;
		public const string Journal = Tables.Journal;
		public const string Leads = Tables.Leads;
		public const string Projects = Tables.Projects;
		public const string Tasks = Tables.Tasks;
		public const string WorkReports = "WorkReports";
	}

	/// <summary>
	/// Keys of the parameters passed to the new-object command and to the import: the item's field
	/// names, and the dialog parameters that the form reads.
	/// </summary>
	internal static class Strings
	{
		public const string ItemId = Parameters.ItemGuid;
		public const string FolderName = Parameters.FolderName;
		public const string Relations = Parameters.CopyRelationsInfo;
		public const string MailDirection = "MailDirection";
		public const string GdprRelevant = "GdprRelevant";
		public const string EventStart = "EventStart";
		public const string EventEnd = "EventEnd";
		public const string FileAs = "FileAs";
		public const string Note = "Note";
		public const string CalendarEntryID = "CalendarEntryID";
		public const string Private = "Private";
		public const string Date = "Date";
		public const string FromTime = "FromTime";
		public const string ToTime = "ToTime";
		public const string Subject = "Subject";
	}
}
