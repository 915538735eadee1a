/*
 * Imports Outlook mail items into the item store and links each imported email to an optional
 * parent item. The window-based overload suspends synchronization and shows a cancellable modal
 * progress dialog whose worker runs the loop overload. The form-based overload takes the window,
 * store and parent from a relation grid parent. The loop skips items that fail CanImport and saves
 * each message synchronously inside ExecuteWithClientVersion. When a parent is given and the save
 * succeeded, it writes relations to that parent. Each imported mail item is disposed after its
 * import.
 */
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub;

namespace jalsaRen.Core.GUI.Helpers
{
	public class EmailImporterWithProgressDialog
	{
		public static void ImportEmailItems(IMailItem[] mailItems, IRelationGridParent parentOutlookForm, PermissionsManager permissionsManager)
		{
			ImportEmailItems(parentOutlookForm, parentOutlookForm.ItemStore, mailItems, permissionsManager, (ItemIdentificator) parentOutlookForm.DataItem);
		}

		public static void ImportEmailItems(IWin32Window parentWindow, IUserLicenseLocalItemStore itemStore, IMailItem[] mailItems, PermissionsManager permissionsManager, ItemIdentificator parentItemIdentificator = null)
		{
			// The suspender's scope encloses the dialog, so it is disposed only after the dialog
			// has closed.
			using (new SynchronizationSuspender())
			{
				using (var progressDialog = new ProgressDialog())
				{
					progressDialog.ItemsCount = mailItems.Length;
					progressDialog.CanAbort = true;
					progressDialog.ProgressText = ResourceManager.GetResourceString("DRAG_DROP_EMAILS_IMPORTING");
					// The dialog itself is passed to the loop, which is how abort requests and
					// progress updates reach it.
					progressDialog.DoWork += (sender, e) => ImportEmailItems(mailItems, itemStore, permissionsManager, parentItemIdentificator, progressDialog);
					progressDialog.ShowDialog(parentWindow);
				}
			}
		}

		public static void ImportEmailItems(IMailItem[] mailItems, IUserLicenseLocalItemStore itemStore, PermissionsManager permissionsManager, ItemIdentificator parentItemIdentificator = null, ProgressDialog progressDialog = null)
		{
			for(int i = 0; i < mailItems.Length; i++)
			{
				// Abort is checked only between items, so an item already being imported always
				// finishes first.
				if(progressDialog?.Aborted == true)
				{
					return;
				}

				IMailItem mailItem = mailItems[i];

				if(mailItem.CanImport(permissionsManager))
				{
					// Progress is 1-based, so the third item reports 3. Skipped items report
					// nothing, so the shown count can jump.
					progressDialog?.UpdateProgress(i + 1, mailItem.FileAs);

					var descriptor = mailItem.GetDescriptor();

					itemStore.ExecuteWithClientVersion("ImportFromOutlook", store =>
					{
						bool success = OutlookImportManager.SynchronizeSynchronously(store, descriptor, mailItem).IsSuccessful();

						if(!success || parentItemIdentificator == null)
						{
							return;
						}

						var emailsHelper = new EmailsHelper(itemStore);

						// Superior-item folders get only their own relation and return early, so
						// no GENERAL relation is written for them.
						if(EmailsHelper.IsSuperiorItemFolder(parentItemIdentificator.FolderName))
						{
							emailsHelper.CreateSuperiorItemRelation(parentItemIdentificator.ItemGuid,
								parentItemIdentificator.FolderName, descriptor.ItemGuid.Value);
							return;
						}
						else if(parentItemIdentificator.FolderName == "Tasks")
						{
							// For a task, the email is also linked with type OUTLOOKPROJECT to the
							// task's TOPLEVELPROJECT item, if one exists, before the GENERAL link
							// to the task is written.
							var relatedProjectIdentificator = new jalsaRen.Core.Data.RelationsManager(itemStore)
								.GetSingleRelatedItemIdentificator(parentItemIdentificator.ItemGuid, "TOPLEVELPROJECT");

							if(relatedProjectIdentificator != null)
							{
								//Dodatecne vepsani relace počet emailů v projektech
								var emailProjectRelation = new UniqueRelation(descriptor.ItemGuid.Value, relatedProjectIdentificator.ItemGuid,
									"Emails", relatedProjectIdentificator.FolderName, permissionsManager.UserGuid, "OUTLOOKPROJECT");

								emailProjectRelation.SaveRelation(itemStore);
							}
						}
	  
						// Every other parent, tasks included, gets a GENERAL relation from parent
						// to email, tied to the current user's Guid.
						var relation = new UniqueRelation(parentItemIdentificator.ItemGuid, descriptor.ItemGuid.Value,
							parentItemIdentificator.FolderName, "Emails", permissionsManager.UserGuid, "GENERAL");

						relation.SaveRelation(itemStore);

					});

					// Only imported items are disposed here; items failing CanImport are left
					// untouched.
					mailItem.Dispose();
				}
			}
		}
	}
}
