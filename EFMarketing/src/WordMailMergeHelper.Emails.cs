using System;

using Microsoft.Office.Interop.Word;

namespace EFMarketing
{
	internal static partial class WordMailMergeHelper
	{
		/// <summary>
		/// Opens a new Word document over the marketing list's table as a mail merge to e-mail, with
		/// the list's columns mapped, and shows it, so the user writes the message and sends it
		/// from Word. One Word instance is kept per data file.
		/// </summary>
		public static bool MergeEmails(string databasePath, string tableName)
		{
			if (!_wordApplications.TryGetValue(databasePath, out Application wrdApp))
			{
				wrdApp = new ApplicationClass();
				_wordApplications[databasePath] = wrdApp;
			}

			object missing = Type.Missing;
			object readOnly = true;
			object confirmConversions = false;
			object sqlStatement = CreateSqlStatement(tableName, wrdApp);

			_Document wrdDoc = wrdApp.Documents.Add(ref missing, ref missing, ref missing, ref missing);
			wrdDoc.MailMerge.MainDocumentType = WdMailMergeMainDocType.wdFormLetters;
			wrdDoc.MailMerge.OpenDataSource(databasePath, ref missing, ref confirmConversions, ref readOnly, ref missing, ref missing, ref missing,
				ref missing, ref missing, ref missing, ref missing, ref missing, ref sqlStatement, ref missing, ref missing, ref missing);
			WordMapData(wrdDoc);
			wrdDoc.MailMerge.Destination = WdMailMergeDestination.wdSendToEmail;

			wrdApp.Visible = true;
			return true;
		}
	}
}
