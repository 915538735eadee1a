/*
 * Exposes the COM entry points that the Outlook add-in calls, and turns each toolbar action or
 * item-change event into work for an `OutlookImportThread`. `ProcessAction` is the hub: it picks
 * the mail direction, import flags, progress default and import type for each action id, then
 * queues the item on `_importThread`. The one exception is "CreateLead", which works inline: it
 * synchronizes the selected mail, looks up a matching contact person and company, saves relations
 * to the stored email, and opens a new lead form prefilled from the mail. Errors are logged or
 * dumped instead of being passed back to the COM caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Threading;
using MSOutlook = Microsoft.Office.Interop.Outlook;

using Application=jalsaRen.Core.OutlookAccess.Application;
using MailItem=jalsaRen.Core.OutlookAccess.MailItem;
using OutlookItem=jalsaRen.Core.DataInterface.OutlookItem;


namespace jalsaRen.Core.OutlookStub
{
	internal enum AssigningOutgoingMails
	{
		SavingOutgoingMailsAskBefore, 

		SavingOutgoingMailsAuto
	}

	internal enum CanImportStatus
	{
		Cannot_FirstSynchronization, 

		Can
	}

	/// <summary>
	/// Immutable pair of an action id and the item it applies to; both values are fixed at
	/// construction.
	/// </summary>
	internal class StartActionsThreadParameter
	{
		#region Fields

		private readonly string _actionId;

		private readonly object _item;

		#endregion Fields

		#region Constructors (1) 

		public StartActionsThreadParameter(string actionId, object item)
		{
			_actionId = actionId;
			_item = item;
		}

		#endregion Constructors 

		#region Properties (2) 

		public string ActionId
		{
			get { return _actionId; }
		}

		public object Item
		{
			get { return _item; }
		}

		#endregion Properties 
	}

	/// <summary>
	///	The COM class that implements the OutlookStub interface and that can
	///	be instantiated by COM clients.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), ProgId("jalsaRenOutlookClient.OutlookStub"), Guid("D9DE40D5-157F-420e-BB9D-7A85A00BF6DB")]
	public partial class OutlookStub : IOutlookStub, IDisposable
	{
		#region Fields (3) 

		private bool _disposed;

		/// <summary>
		/// Receives every queued and synchronous import from this class. `TerminateImport` disposes
		/// it and resets it to null.
		/// </summary>
		private OutlookImportThread _importThread;

		private readonly SyncLock syncLock = new SyncLock("OutlookStubLock");

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Must stay parameterless so COM clients can create the class through its ProgId.
		/// </summary>
		public OutlookStub()
		{
			// The handlers are attached before setup runs, so later unhandled exceptions are
			// dumped through `ErrorForm`. `Dispose` detaches them again.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			System.Windows.Forms.Application.ThreadException += Application_ThreadException;

			// Setup failures are caught and dumped, because an exception escaping the constructor
			// would make the COM activation fail.
			try
			{
				Configurator.RegisterClient();
				Design.SetCurrentStyle();
				ApplicationSettings.SetCurrentCulture();
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException(null, ex);
			}

			_disposed = false;
		}

		#endregion Constructors 

		#region Destructors (1) 

		/// <summary>
		/// `Dispose(false)` does the same cleanup as `Dispose(true)`, since `Dispose(bool)` ignores
		/// its flag.
		/// </summary>
		~OutlookStub()
		{
			// Implement a finalizer in case the client doesn't call Dispose.
			Dispose(false);
		}

		#endregion Destructors 

		#region Methods (18) 

		// Public Methods (6) 

		public void Dispose()
		{
			Dispose(true);
		}

		public bool IsAgentRunning()
		{
			return WindowManager.IsAgentRunning();
		}

		/// <summary>
		/// Called by the add-in when an Outlook item changes. The caller's progress flag replaces
		/// the default that `ProcessAction` would use for "Synchronize".
		/// </summary>
		public void ItemChanged(object outlookItem, bool showProgressNotification)
		{
			// A null item is ignored silently, and nothing is queued.
			if (outlookItem == null)
			{
				return;
			}

			try
			{
				ProcessAction("Synchronize", outlookItem, showProgressNotification);
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException(null, ex);
			}
		}

		/// <summary>
		/// Returns the import thread's result directly instead of queuing the item.
		/// `StartImportThread` runs first so that `_importThread` is set before it is used.
		/// </summary>
		public ImportResult RemoveItemSynchronously(OutlookItemDescriptor itemDescriptor)
		{
			StartImportThread();
			return _importThread.RemoveSynchronously(itemDescriptor);
		}

		/// <summary>
		/// Used by `ProcessEmailItem` so the email exists in the store before the lead is built
		/// from it.
		/// </summary>
		public ImportResult SynchronizeItemSynchronously(ILocalItemStore itemStore, OutlookItemDescriptor itemDescriptor)
		{
			StartImportThread();
			return _importThread.SynchronizeSynchronously(itemStore, itemDescriptor);
		}
		
		/// <summary>
		/// Passes no progress flag, so each action falls back to the default chosen in
		/// `ProcessAction`.
		/// </summary>
		public void ToolbarAction(string actionId, object selectedItem)
		{
			try
			{
				ProcessAction(actionId, selectedItem, null);
			}
			catch (Exception e)
			{
				ErrorForm.DumpException(null, e);
			}
		}

		// Private Methods (7) 

		private void CreateLead(object item2Import)
		{
			// Set only when the input is an Outlook Selection; it then holds that selection's
			// first item and is released in the finally block.
			object nativeOutlookItem = null;
			var itemStore = new CachedItemStore(DataStorage.GetLocalItemStore(), null);
			itemStore.OutlookAutoSave = false;
			var pd = new ProgressDialog();
			pd.Text = ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), "UPLOADING_EMAIL_TEXT");
			pd.ProgressText = ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), "UPLOADING_EMAIL_TEXT");
			pd.Show();
			// Pumps pending window messages so the progress dialog is painted before the long
			// synchronous work begins.
			System.Windows.Forms.Application.DoEvents();
			try
			{
				// Synchronizes the mail into the local store first; the email lookup by `ItemId`
				// further down depends on this.
				ImportItemBase importItem = ProcessEmailItem(itemStore, item2Import, ref nativeOutlookItem);
				if (importItem == null)
				{
					throw new NullReferenceException("ImportItem is null");
				}

				// Uses the item pulled from the selection when there is one, and otherwise the
				// item that was passed in.
				MailItem mailItem = Application.GetMailItem(nativeOutlookItem ?? item2Import);
				if (mailItem == null)
				{
					throw new NullReferenceException("MailItem is null");
				}

				var dic = new Hashtable();

				// Only the first sender address is used, here and in every lookup below.
				dic.Add("Email", mailItem.SenderEmailAddress[0]);
				dic.Add("FileAs", mailItem.Subject);
				dic.Add("ReceiveDate", mailItem.SentOn);
				dic.Add("ParentId", "Leads");
				// The lead origin is the enumeration entry whose text is "email", compared
				// case-insensitively. If there is no such entry, `LeadOriginEn` is left out.
				var enumerations = new jalsaRenEnumerations();
				DataBindingItem[] leadOrigins = enumerations.LoadEnumeration("LeadOrigin");
				foreach (var origin in leadOrigins)
				{
					if (origin.Text.ToLower() == "email")
					{
						dic.Add("LeadOriginEn", origin.Key);
						break;
					}
				}

				// Collects the relations that the new lead form should create: contact person,
				// company and email.
				var cpis = new List<CopyItemRelationInfo>();

				// The contact lookup has to run first, because the company lookup starts from the
				// relations of the found contact person.
				string contactPersonId = ProcessContactPerson(itemStore, mailItem, dic, cpis);
				string companyId = ProcessCompany(itemStore, mailItem, dic, contactPersonId, cpis);

				// The stored email is linked both to the lead, through `cpis`, and directly to the
				// found contact and company through saved `Relation` objects. Each saved relation
				// is owned by the email's owner.
				if (!String.IsNullOrEmpty(importItem.Descriptor.ItemId))
				{
					OutlookItem email = itemStore.LoadItem(importItem.Descriptor.ItemId, "EMAILS");
					if (email != null)
					{
						var cpi = new CopyItemRelationInfo("Leads", importItem.Descriptor.ItemId, "Emails",
						                                   "GENERAL");
						cpis.Add(cpi);

						if (!String.IsNullOrEmpty(contactPersonId))
						{
							var rel = new Relation(itemStore, contactPersonId, email.ItemID,
							                       ObjectTypeItem.ObjectTypeId(itemStore, "Contacts"),
							                       ObjectTypeItem.ObjectTypeId(itemStore, "Emails"));
							rel.RelationType = "GENERAL";
							rel.UserId = email["OwnerGUID"].ToString();
							rel.SaveRelation();
						}
						if (!String.IsNullOrEmpty(companyId))
						{
							var rel = new Relation(itemStore, companyId, email.ItemID,
							                       ObjectTypeItem.ObjectTypeId(itemStore, "Companies"),
							                       ObjectTypeItem.ObjectTypeId(itemStore, "Emails"));
							rel.RelationType = "GENERAL";
							rel.UserId = email["OwnerGUID"].ToString();
							rel.SaveRelation();
						}
					}
				}

				//Add the link to the email (relations in the client to the lead created)
				dic.Add("RELATIONS", cpis);

				// Opens the new-lead form filled from `dic`. The lead itself is created by that
				// form, not here.
				var formManager = new FormManager();
				formManager.ExecuteCommand(RemoteCommands.NewFormWithParameters, dic);
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException(null, ex);
			}
			finally
			{
				// Runs on success and on failure alike, so the COM reference and the progress
				// dialog never outlive the call.
				InteropUtils.ReleaseComObject(nativeOutlookItem);
				pd.Close();
			}
		}

		/// <summary>
		/// Returns the id of the company to link, or an empty string. When no company is found, it
		/// adds a "Customer" name derived from the sender address instead.
		/// </summary>
		private static string ProcessCompany(CachedItemStore itemStore, MailItem mailItem, Hashtable parameters,
		                                     string contactPersonId, List<CopyItemRelationInfo> relations)
		{
			//search in the relations for any Company that has a relationship with this contact person.
			string companyId = String.Empty;
			// With no known contact person, the company can only be found by the sender's email,
			// through `GetCompany`.
			if (!String.IsNullOrEmpty(contactPersonId))
			{
				OutlookItem[] outlookItems = RelationsManager.GetRelationItems(itemStore, contactPersonId,
				                                                               "GENERAL");
				if (outlookItems != null && outlookItems.Length > 0)
				{
					// Finds the most recently created "GENERAL" relation whose either side is a
					// company. For example, of relations created on the 1st and the 5th, the one
					// from the 5th wins. Because the comparison is strict, a later relation with
					// the same timestamp does not replace an earlier one.
					var latestDate = DateTime.MinValue;
					OutlookItem latestInfo = null;
					for (int i = 0; i < outlookItems.Length; i++)
					{
						if (Convert.ToInt32(outlookItems[i]["ObjectTypeID2"]) ==
						    ObjectTypeItem.ObjectTypeId(itemStore, "Companies") ||
						    Convert.ToInt32(outlookItems[i]["ObjectTypeID1"]) ==
						    ObjectTypeItem.ObjectTypeId(itemStore, "Companies"))
						{
							OutlookItem relationInfo = outlookItems[i];
							// `ItemCreated` is cast directly to `DateTime`, so a relation without
							// that value throws, and the whole lead creation is dumped.
							if ((DateTime) relationInfo["ItemCreated"] > latestDate)
							{
								latestDate = (DateTime) relationInfo["ItemCreated"];
								latestInfo = relationInfo;
							}
						}
					}

					// The company id can be either GUID of the relation, so both are searched, and
					// the first hit is used. If the search finds nothing, the method returns an
					// empty id and adds no "Customer" value.
					if (latestInfo != null)
					{
						ItemVersion[] itemVersions = itemStore.SearchItemsIdentifiers(
							string.Format("ItemID='{0}' OR ItemID='{1}'", latestInfo["ItemGUID1"], latestInfo["ItemGUID2"]),
							"Companies");
						if (itemVersions != null && itemVersions.Length > 0)
						{
							var cpi = new CopyItemRelationInfo("Leads", itemVersions[0].ItemID, "Companies",
							                                   "CUSTOMER");
							relations.Add(cpi);
							companyId = itemVersions[0].ItemID;
						}
					}
					else
					{
						// The contact has relations, but none to a company, so the form only gets
						// a suggested company name.
						string companyName = NamingStandards.GetCompanyNameFromEmail(mailItem.SenderEmailAddress[0]);
						parameters.Add("Customer", companyName);
					}
				}
				else
				{
					// The contact exists but has no relations at all, so the lookup falls back to
					// the sender email.
					companyId = GetCompany(itemStore, relations, mailItem, parameters);
				}
			}
			else
			{
				companyId = GetCompany(itemStore, relations, mailItem, parameters);
			}

			return companyId;
		}


		private static string GetCompany(CachedItemStore itemStore, List<CopyItemRelationInfo> relations,
		                                 MailItem mailItem, Hashtable parameters)
		{
			string companyId = String.Empty;

			// Matches a company whose `Email` field equals the sender address; if several match,
			// only the first one is used.
			ItemVersion[] itemVersions = itemStore.SearchItemsIdentifiers(
				String.Format("Email='{0}'", EscapeFilterValue(mailItem.SenderEmailAddress[0])), "Companies");
			if (itemVersions != null && itemVersions.Length > 0)
			{
				var cpi = new CopyItemRelationInfo("Leads", itemVersions[0].ItemID, "Companies", "CUSTOMER");
				relations.Add(cpi);
				companyId = itemVersions[0].ItemID;
			}
			else
			{
				string companyName = NamingStandards.GetCompanyNameFromEmail(mailItem.SenderEmailAddress[0]);
				parameters.Add("Customer", companyName);
			}

			return companyId;
		}

		/// <summary>
		/// Returns the first contact whose `Email1Address`, `Email2Address` or `Email3Address`
		/// matches the sender. If none matches, it returns "" and adds a suggested "ContactPerson"
		/// name.
		/// </summary>
		private static string ProcessContactPerson(CachedItemStore itemStore, MailItem mailItem, Hashtable parameters,
		                                            List<CopyItemRelationInfo> relations)
		{
			string condition = String.Format("Email1Address='{0}' OR Email2Address='{0}' OR Email3Address='{0}'",
			                                  EscapeFilterValue(mailItem.SenderEmailAddress[0]));
			ItemVersion[] itemVersions = itemStore.SearchItemsIdentifiers(condition, "Contacts");
			string contactPersonId = "";
			if (itemVersions != null && itemVersions.Length > 0)
			{
				contactPersonId = itemVersions[0].ItemID;
				var cpi = new CopyItemRelationInfo("Leads", itemVersions[0].ItemID, "Contacts", "CONTACTPERSON");
				relations.Add(cpi);
			}
			else
			{
				string contactPersonName = NamingStandards.GetContactNameFromEmail(mailItem.SenderEmailAddress[0]);
				parameters.Add("ContactPerson", contactPersonName);
			}

			return contactPersonId;
		}

		private static string EscapeFilterValue(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		/// <summary>
		/// Builds a descriptor with unknown mail direction and synchronizes it on the calling
		/// thread. It then returns the factory's import item, which may be null.
		/// </summary>
		private ImportItemBase ProcessEmailItem(CachedItemStore itemStore, object item2Import, ref object mailItemObject)
		{
			OutlookItemDescriptor desc = null;
			var table = new Hashtable(1);
			table.Add("MailDirection", MailDirection.Unknown);

			// For a Selection, only the first item is used, and the loop stops after it. That item
			// is handed back through `mailItemObject` so the caller can release it.
			var selection = item2Import as MSOutlook.Selection;
			if (selection != null)
			{
				foreach (object t in selection)
				{
					mailItemObject = t;
					desc = OutlookItemDescriptor.FromMSOutlookItem(t, table);
					break;
				}
			}
			else
			{
				desc = OutlookItemDescriptor.FromMSOutlookItem(item2Import, table);
			}


			SynchronizeItemSynchronously(itemStore, desc);
			ImportItemBase importItem = ImportItemsFactory.GetItem(desc, Application.Instance);

			if (importItem == null)
			{
				return null;
			}

			return importItem;
		}

		/// <summary>
		/// Returns false when queuing fails or throws. It returns true for "CreateLead" and
		/// "About", and otherwise returns the result of `_importThread.Add`.
		/// </summary>
		private bool ProcessAction(string actionId, object selectedItem, bool? showProgressNotification)
		{
			StartImportThread();

			try
			{
				// Each case sets its own dictionary. "Synchronize" and the contact actions pass
				// null, so no mail direction is sent with them.
				var gDic = default(IDictionary);
				switch (actionId)
				{
					case "MailReceived":
						gDic = new Hashtable(1);
						gDic.Add("MailDirection", MailDirection.Incoming);
						// Mails from the folder handlers carry a fixed direction and default to no
						// progress notification. The explorer and inspector actions below default
						// to showing it.
						return _importThread.Add(selectedItem, gDic as Hashtable, false, true,
						                         showProgressNotification.HasValue
						                         	? showProgressNotification.Value
						                         	: false, OutlookImportType.FromFolderHandler);
					case "MailSent":
						gDic = new Hashtable(1);
						gDic.Add("MailDirection", MailDirection.Outgoing);
						return _importThread.Add(selectedItem, gDic as Hashtable, false, true,
						                         showProgressNotification.HasValue
						                         	? showProgressNotification.Value
						                         	: false, OutlookImportType.FromFolderHandler);
					case "AddEmail":
						gDic = new Hashtable(1);
						gDic.Add("MailDirection", MailDirection.Unknown);
						return _importThread.Add(selectedItem, gDic as Hashtable, true, false,
						                         showProgressNotification.HasValue
						                         	? showProgressNotification.Value
						                         	: true, OutlookImportType.MailFromExplorer);
					// Runs on the calling thread, with its own progress dialog, instead of going
					// through the import thread.
					case "CreateLead":
						CreateLead(selectedItem);
						break;
					case "AddSingleEmail":
						gDic = new Hashtable(1);
						gDic.Add("MailDirection", MailDirection.Unknown);
						return _importThread.Add(selectedItem, gDic as Hashtable, true, false,
						                         showProgressNotification.HasValue
						                         	? showProgressNotification.Value
						                         	: true, OutlookImportType.MailFromInspector);
					case "Synchronize":
						return _importThread.Add(selectedItem, null, false, true,
						                         showProgressNotification.HasValue ? showProgressNotification.Value : false,
						                         OutlookImportType.FromFolderHandler);
					case "Remove":
						// Remove takes its parent and id from the jalsaRenItem. Any other type
						// throws, so the call returns false.
						var item = selectedItem as jalsaRenItem;
						if (item == null)
						{
							throw new Exception("Action:Remove, selectedItem should be jalsaRenItem");
						}
						gDic = new Hashtable(3);
						gDic.Add("Action", "Remove");
						gDic.Add("Parent", item.ParentId);
						gDic.Add("ItemId", item.ItemId);
						return _importThread.Add(null, gDic as Hashtable, false, true,
						                         showProgressNotification.HasValue
						                         	? showProgressNotification.Value
						                         	: false, OutlookImportType.FromFolderHandler);
					case "AddContact":
						return _importThread.Add(selectedItem, null, true, false,
						                         showProgressNotification.HasValue ? showProgressNotification.Value : true,
						                         OutlookImportType.ContactFromExplorer);
					case "AddSingleContact":
						return _importThread.Add(selectedItem, null, true, false,
						                         showProgressNotification.HasValue ? showProgressNotification.Value : true,
						                         OutlookImportType.ContactFromInspector);
					case "RemoveContact":
						gDic = new Hashtable(3);
						gDic.Add("Action", "Remove");
						gDic.Add("Parent", "Contacts");
						// The item itself is taken as the contact id, as text. A null item throws
						// here, which the catch turns into a false result.
						gDic.Add("ItemId", selectedItem.ToString());
						return _importThread.Add(null, gDic as Hashtable, false, true,
						                         showProgressNotification.HasValue
						                         	? showProgressNotification.Value
						                         	: false, OutlookImportType.FromFolderHandler);
					// The About dialog is modal, and it is disposed as soon as it closes.
					case "About":
						var aboutDialog = new AboutDialog();
						aboutDialog.ShowDialog();
						aboutDialog.Dispose();
						return true;
					// An unknown action id ends up in the catch below, so it is logged and returns
					// false instead of throwing to the caller.
					default:
						throw new NotImplementedException(String.Format("Outlook stub Action {0} is not implemented.", actionId));
				}
			}
			catch (Exception ex)
			{
				// Every failure in the switch is logged with this same message, whichever action
				// caused it.
				Logger.LogEntry("Faied to add an outlook item to import thread.", ex, LogEntryType.Error);
				return false;
			}

			return true;
		}

		// Public Methods (1) 

		public void Dispose(bool disposing)
		{
			// The cleanup runs only once; later calls just set the flag again.
			if (!_disposed)
			{
				TerminateImport();

				// Remove handler references.
				System.Windows.Forms.Application.ThreadException -= Application_ThreadException;
				AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
			}

			_disposed = true;
		}

		// Private Methods (4) 

		private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// Handle exception
			ErrorForm.DumpException(null, e.Exception);
		}

		/// <summary>
		/// `ExceptionObject` may be a non-Exception object, in which case null is passed on to
		/// `DumpException`.
		/// </summary>
		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// Handle exception
			ErrorForm.DumpException(null, e.ExceptionObject as Exception);
		}

		/// <summary>
		/// Stops the import thread before the local item store is disposed.
		/// </summary>
		private void Outlook_Quit()
		{
			TerminateImport();
			DataStorage.LocalItemStore.Dispose();
		}

		/// <summary>
		/// Setting the field to null makes repeated calls harmless.
		/// </summary>
		private void TerminateImport()
		{
			if (_importThread != null)
			{
				_importThread.Dispose();
				_importThread = null;
			}
		}

		#endregion Methods 
	}
}
