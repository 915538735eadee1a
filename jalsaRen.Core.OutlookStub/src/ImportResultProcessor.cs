/*
 * Turns the per-outcome counts of a finished Outlook import batch into feedback for the user.
 * ProcessImportResult checks its arguments, wraps them in a private instance and runs the
 * notifications in a fixed order: first the urgent error or summary notification, then the import
 * report dialog, each gated by its own flag on the batch. When the report dialog returns true,
 * each batch item that has an ItemId is opened through a FormManager edit command. A separate
 * static helper shows a progress message built from a folder-specific resource key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;

namespace jalsaRen.Core.OutlookStub
{
	class ImportResultProcessor
	{
		private ImportBatch _batch;
		private IDictionary<ImportResult, int> _batchResult;

		private ImportResultProcessor()
		{
		}

		private ImportResultProcessor(ImportBatch batch, IDictionary<ImportResult, int> batchResult)
		{
			_batch = batch;
			_batchResult = batchResult;
		}

		/// <summary>
		/// Both arguments must be non-null, otherwise ArgumentNullException is thrown; each call
		/// builds a fresh processor that is used once.
		/// </summary>
		public static void ProcessImportResult(ImportBatch batch, IDictionary<ImportResult, int> batchResult)
		{
			if (batch == null) throw new ArgumentNullException("batch");
			if (batchResult == null) throw new ArgumentNullException("batchResult");

			ImportResultProcessor processor = new ImportResultProcessor(batch, batchResult);
			processor.ProcessResult();
		}

		private void ProcessResult()
		{
			DoPostImportNotifications();
		}

		private void DoPostImportNotifications()
		{
			if (_batch.ShowErrorResultNotification)
			{
				ShowErrorResultNotification();
			}

			if (_batch.ShowImportResultDialog)
			{
				ShowBatchImportResultDialog();
			}
		}

		private void ShowBatchImportResultDialog()
		{
			// An empty batch returns early because the folder name is read from _batch[0].
			if (_batch.Count < 1) return;

			int errCount = 0;
			int sucCount = 0; // сработавших импортов
			// A missing outcome key counts as zero, so a result holding only Success=3 gives
			// errCount 0 and sucCount 3; Success_NoAction is not counted in this dialog.
			if (_batchResult.ContainsKey(ImportResult.Failed)) 
			{
				errCount = _batchResult[ImportResult.Failed];
			}
			if (_batchResult.ContainsKey(ImportResult.Success))
			{
				sucCount = _batchResult[ImportResult.Success];
			}

			// The first item's folder name stands for the whole batch; a true result opens every
			// item with a non-null ItemId.
			if (Utility.ShowImportReportMessage(_batch[0].FolderName, errCount, sucCount))
			{
				foreach (OutlookItemDescriptor itemDescriptor in _batch)
				{
					if (itemDescriptor.ItemId != null) OpenOutlookItem(itemDescriptor.ItemId, itemDescriptor.FolderName);
				}
			}
		}

		private void ShowErrorResultNotification()
		{
			if (_batch.Count < 1) return;


			string message = null;
			bool showNotification = false;

            // A permission failure takes precedence over the counts: for Emails the MailDirection
            // parameter picks the received or sent text, while Contacts, other folders, a missing
            // parameter or another direction fall back to the generic text below, and the
            // notification is always shown.
            if (_batchResult.ContainsKey(ImportResult.Failed_PermissionForbiden)) {
                switch (_batch[0].FolderName) {
					case "Contacts":
						break;
					case "Emails":
						if (!_batch[0].Params.ContainsKey("MailDirection")) break;
                        
						if ((MailDirection) _batch[0].Params["MailDirection"] == MailDirection.Received)
							message = LangResource.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "MESSAGE_RECEIVED_ITEMS_CREATION_FORBIDDEN");
						else if ((MailDirection)_batch[0].Params["MailDirection"] == MailDirection.Sent)
							message = LangResource.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "MESSAGE_SENT_ITEMS_CREATION_FORBIDDEN");
						break;
                }

                if (message == null) message = LangResource.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "MESSAGE_ITEM_CREATION_FORBIDDEN");
				
				showNotification = true;
			}
			else
			{
				int mailCount = _batch.Count;
				int errCount = 0;
				int sucCount = 0;
				int noActionCount = 0;

				// Only the presence of a Failed entry turns showNotification on, so a batch
				// without one builds a message that is never shown.
				if (_batchResult.ContainsKey(ImportResult.Failed)) 
				{
					errCount = _batchResult[ImportResult.Failed];
					showNotification = true;
				}
				if (_batchResult.ContainsKey(ImportResult.Success))
				{
					sucCount = _batchResult[ImportResult.Success];
				}
				if (_batchResult.ContainsKey(ImportResult.Success_NoAction))
				{
					noActionCount = _batchResult[ImportResult.Success_NoAction];
				}

				if (errCount > 0)
				{
					message = LangResource.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "ITEMS_IMPORT_DONE_WITH_FAILURES");
					// The format gets the success count, then the failure count, for example 5 and
					// 2.
					message = string.Format(message, sucCount, errCount);
				}
				else
				{
					message = LangResource.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "ITEMS_IMPORT_DONE_SUCCESS");
					// No-action items count as successes here, so 4 Success plus 1
					// Success_NoAction gives 5.
					message = string.Format(message, sucCount + noActionCount);
				}
			}

			if (showNotification)
			{
				jalsaRen.Core.Remoting.Notificator notificator = new Notificator();
				notificator.ShowNotification(message, NotifyInfoFlags.Urgent);
			}
		}


		private void OpenOutlookItem(string itemId, string parentId)
		{
			// The descriptor's folder name is passed under the ParentId key.
			Hashtable eventInfo = new Hashtable(3);
			eventInfo.Add("ParentId", parentId);
			eventInfo.Add("ItemId", itemId);

			FormManager fm = new FormManager();
			fm.ExecuteCommand(RemoteCommands.EditItem, eventInfo);
		}

		internal static void ShowProgressNotification(string importItemFolder, int batchImportItemsCount, int processedItemsCount)
		{
			string messageFormat;
			// The key is built from the folder name, so "Emails" gives PROGRESS_IMPORT_Emails; the
			// format then gets the processed count and the total, for example 3 and 10.
			string messageResourceKey = "PROGRESS_IMPORT_" + importItemFolder;
			
			messageFormat = LangResource.GetResourceString(Assembly.GetAssembly(typeof(Utility)), messageResourceKey);

			string message = string.Format(messageFormat, processedItemsCount, batchImportItemsCount);


			Notificator info = new Notificator();
			info.ShowNotification(message, NotifyInfoFlags.WideStyle);
		}
	}
}
