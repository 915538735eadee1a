/*
 * Imports documents on a background worker behind a cancellable progress dialog, then tells the
 * user how many were imported and offers to open them. Both constructors feed the base importer,
 * and the string-array form maps each path to false before chaining to the dictionary form. Save
 * runs the dialog to completion before the result prompt, which reads the base class's
 * importedDocuments. The dialog is set to raise worker exceptions on the calling thread. Dispose
 * releases the dialog built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Helpers
{
	public class DocumentImporterWithProgress : DocumentImporter, IDisposable
	{
		private readonly BackgroundWorkerProgressDialog progressDialog;
		private readonly IWin32Window parentWindow;

		public DocumentImporterWithProgress(IWin32Window parentWindow, IUserLicenseLocalItemStore itemStore,
			string[] documents, ItemIdentificator parentItemIdentificator = null, Guid? emailGuid = null) : this(parentWindow, itemStore, documents.ToDictionary(x => x, y => false),
			parentItemIdentificator, emailGuid)
		{

		}

		public DocumentImporterWithProgress(IWin32Window parentWindow, IUserLicenseLocalItemStore itemStore,
			Dictionary<string, bool> documents, ItemIdentificator parentItemIdentificator = null,
			Guid? emailGuid = null) : base(itemStore, documents, parentItemIdentificator, emailGuid)
		{
			this.parentWindow = parentWindow;
			this.progressDialog = new BackgroundWorkerProgressDialog(parentWindow, DoSaveDocumentsAction)
			{
				SupportsCancellation = true,
				ReportsProgress = true,
				RaiseExceptionOnCallingThread = true
			};
		}

		public override void Save()
		{
			this.progressDialog.Run();
			this.OpenResultWindow();
		}

		public void Dispose()
		{
			this.progressDialog?.Dispose();
		}

		private void OpenItem(Guid itemGuid)
		{
			WindowManager.OpenWindow("Documents", itemGuid);
		}

		private void OpenResultWindow()
		{
			int resultCount = this.importedDocuments.Count;
			var result = importedDocuments;

			if(resultCount == 0)
			{
				MessageBoxHelper.Inform(this.parentWindow, GetResource("IMPORT_NO_DOCUMENT"), MessageBoxButtons.OK);
				return;
			}

			DialogResult answer;
			// One import gives the singular message and two to four give the plural one. Five or
			// more give a message formatted with the count, so seven imports put 7 in place of its
			// placeholder.
			if(resultCount == 1)
			{
				answer = MessageBoxHelper.Ask(this.parentWindow, GetResource("IMPORT_DOCUMENT_FINISHED"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			}
			else if (resultCount < 5)
			{
				answer = MessageBoxHelper.Ask(this.parentWindow, GetResource("IMPORT_DOCUMENTS_FINISHED"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			}
			else
			{
				answer = MessageBoxHelper.Ask(this.parentWindow, string.Format(GetResource("IMPORT_DOCUMENTS_MANY_FINISHED"), resultCount), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			}

			if(answer != DialogResult.Yes)
			{
				return;
			}

			// Each key of importedDocuments is an item Guid, and one Documents window opens per
			// key only after a Yes answer.
			foreach (Guid guid in result.Keys)
			{
				this.OpenItem(guid);
			}
		}

		private static string GetResource(string resourceKey)
		{
			// Resource strings are looked up in the assembly that holds this class.
			return StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof (DocumentImporterWithProgress)),resourceKey);
		}
	}
}
