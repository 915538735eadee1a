using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DocumentStub;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.DataImport;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.GUI.Printing;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Office.Addins.OutlookAddin;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Telephony;
using jalsaRen.Core.Xml.ItemOperations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.Office
{
	/// <summary>
	/// Provides usefull methods and functions for management and abstraction of 3rd party software level by
	/// for creation and working with different types forms.
	/// </summary>
	public class FormManager : GenericModuleManager<IFormModule>, IFormManager
	{
		#region Private Constants

		private const string FORMS_PREFIX = "EF";
		#endregion Private Constants

		#region Protected Constants

		#endregion Protected Constants

		#region Singleton Implementation

		private static readonly object _initializationLock = new object();

		/// <summary>
		/// Default constructor for the class.
		/// </summary>
		private FormManager()
			: this(ApplicationSettings.InstallPath)
		{ }

		/// <summary>
		/// Default constructor for the class.
		/// </summary>
		protected FormManager(string path)
			: this(path, FORMS_PREFIX)
		{ }
		#endregion Singleton Implementation

		#region Private Members

		#endregion Private Members

		#region Protected Members

		private readonly List<IDataItemDetailForm> forms = new List<IDataItemDetailForm>();

		/// <exclude />
		protected IUserLicenseLocalItemStore itemStore;
		/// <exclude />
		protected PermissionsManager permissionsManager;
		/// <exclude />
		protected ControlPermissions controlPermissions;
		/// <exclude />
		protected GlobalSettingsManager globalSettingsManager;
		#endregion Protected Members

		#region Public Constructors

		/// <summary>
		/// Default constructor for the class.
		/// </summary>
		protected FormManager(string path, string prefix)
			: base(path, typeof(FormAssembly), prefix)
		{
		}
		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// Gets <see cref="IUserLicenseLocalItemStore"/> which can be used for manipulation with items.
		/// </summary>
		public IUserLicenseLocalItemStore ItemStore
		{
			get { return itemStore ?? (itemStore = CreateItemStore()); }
		}

		/// <summary>
		/// Gets <see cref="PermissionsManager"/> object defined for current application, including current user
		/// permissions.
		/// </summary>
		public PermissionsManager PermissionsManager
		{
			get { return permissionsManager ?? (permissionsManager = PermissionsManager.Create(ItemStore)); }
		}

		/// <summary>
		/// Gets <see cref="ControlPermissions"/> object, which defines if current user is allowed to do certain actions
		/// with certain items.
		/// </summary>
		public ControlPermissions ControlPermissions
		{
			get { return controlPermissions ?? (controlPermissions = new ControlPermissions(ItemStore)); }
		}
		/// <summary>
		/// Gets <see cref="GlobalSettingsManager"/> object, which provides access to current set of global settings.
		/// </summary>
		public GlobalSettingsManager GlobalSettingsManager
		{
			get { return globalSettingsManager ?? (globalSettingsManager = new GlobalSettingsManager(ItemStore)); }
		}

		/// <summary>
		/// Gets the singleton instance of the <see cref="FormManager"/> class.
		/// </summary>
		public static FormManager Instance
		{
			get
			{
				if (Modules.GenericModuleManager<IFormModule>.Instance == null)
				{
					lock (_initializationLock)
					{
						if (Modules.GenericModuleManager<IFormModule>.Instance == null)
						{
							// constructor assigns this value to Instance property with lock statment
							new FormManager();
						}
					}
				}

				// Has to be casted because base class holds only the base type
				return Modules.GenericModuleManager<IFormModule>.Instance as FormManager;
			}
		}
		#endregion


		public bool SetApplicationVisualStyle(Enums.ApplicationVisualStyle applicationVisualStyle)
		{
			VisualStyleHelper visualStyleHelper = new VisualStyleHelper(ItemStore);
			bool sucessful = false;
			if (applicationVisualStyle == ApplicationSettings.ApplicationVisualStyle)
			{
				visualStyleHelper.SetVisualStyleUserSetting(applicationVisualStyle, true);
				return true;
			}

			string visualStyle;
			switch (applicationVisualStyle)
			{
				case Enums.ApplicationVisualStyle.Classic:
					visualStyle = nameof(ResourceNames.ApplicationOfOldVisualStyle);
					break;
				case Enums.ApplicationVisualStyle.Modern:
					visualStyle = nameof(ResourceNames.ApplicationOfNewVisualStyle);
					break;
				default:
					throw new NotImplementedException();
			}

			GUI.Common.Design.DisplayWaitPanel(() =>
			{
				sucessful = true;
				// Materialised with ToArray because KillForm below removes entries from the forms
				// list while this array is still being walked.
				var openedItemDetails = forms.Where(form => form is OutlookForm || form is ItemDetailWindow).ToArray();

				var changedValues = new FormDescriptor[openedItemDetails.Length];
				int index = 0;
				foreach (var openedItemDetail in openedItemDetails)
				{
					var formDesc = new FormDescriptor
					{
						ItemIdentificator = new ItemIdentificator(
							!openedItemDetail.IsNewItem ? openedItemDetail.ItemGuid : Guid.Empty,
							openedItemDetail.FolderName)
					};

					var changedValuesDictionary = new Dictionary<string, object>();
					// Only controls flagged as changed are captured; untouched fields come back
					// from the stored record when the window is reopened.
					foreach (var outlookControl in openedItemDetail.Controls.All(x => x is IOutlookControl && ((IOutlookControl)x).IsChanged, true, true))
					{
						ISimpleFieldControl fieldControl = outlookControl as IFieldControl;
						if (fieldControl != null)
						{
							changedValuesDictionary.Add(fieldControl.Field, fieldControl.EditValue);
						}
						else
						{
							// Returning here leaves the windows open and the setting untouched,
							// because the style is only written and the windows only killed after
							// every window has been snapshotted.
							sucessful = false;
							return;
						}
					}

					// Private and GDPR are copied from the data item rather than from a control,
					// so their values survive the switch even when they were not changed in a
					// control.
					foreach (string specialField in new[] { "Private", "GDPR" })
					{
						if (openedItemDetail.DataItem.ContainsField(specialField))
						{
							changedValuesDictionary.Add(specialField, openedItemDetail.DataItem[specialField]);
						}
					}

					if (!changedValuesDictionary.IsEmpty())
					{
						formDesc.Changes = changedValuesDictionary;
					}

					formDesc.GetLocationAndSizeFromForm(openedItemDetail);
					changedValues[index++] = formDesc;
				}

				// The setting must be stored before the windows are recreated, because
				// NewDefaultFormByParent reads ApplicationSettings.ApplicationVisualStyle to pick
				// the window type.
				visualStyleHelper.SetVisualStyleUserSetting(applicationVisualStyle, true);

				foreach (var window in openedItemDetails)
				{
					KillForm(window);
				}

				GUI.Common.Design.SetCurrentStyle(false);

				var parentToDisplay = new List<IDataItemDetailForm>();
				foreach (var windowDescription in changedValues)
				{
					// Enables switch UI: Items edited in UI, shortcuts recreated in UI
					var parent = windowDescription.ItemIdentificator.ItemGuid != Guid.Empty ? OpenRecord(windowDescription.ItemIdentificator, false) : CreateNewForm(windowDescription.ItemIdentificator.FolderName, false, null, null, true);
					windowDescription.ApplyLocationAndSizeToForm(parent);

					if (!windowDescription.Changes.IsEmpty())
					{
						foreach (var change in windowDescription.Changes)
						{
							// The edits are written to the freshly loaded form in dictionary
							// order, which puts them back on top of the stored values.
							parent[change.Key] = change.Value;
						}
					}

					parentToDisplay.Add(parent);
				}



				foreach (var parent in parentToDisplay)
				{
					// Displaying of windows here instead of above 'foreach' enables to switch active window
					// correctly. Unable to switch active window crated in UI.
					parent.DisplayWindowToForeground();
				}
			}, null, this.GetResourceString(visualStyle), true);

			if (!sucessful)
			{
				visualStyleHelper.SetVisualStyleUserSetting(applicationVisualStyle, false);
				MessageBoxHelper.Warn(this.GetResourceString("CannotChangeVisualStyleBecauseOfUndistributableChanges"));
			}

			return sucessful;
		}

		/// <summary>
		/// Creates a new form by parent control.
		/// </summary>
		/// <param name="folderName">Determines form to create.</param>
		/// <param name="isPrintOnly">True, if form is only for printing, otherwise false.</param>
		/// <param name="parentWindow">Parent window of new form.</param>
		/// <param name="parameters">Parameters of new form.</param>
		/// <param name="itemGuid">The object guid.</param>
		/// <returns>New instance of previously determined form.</returns>
		public IDataItemDetailForm NewDefaultFormByParent(string folderName,
			bool isPrintOnly, IWin32Window parentWindow = null, Hashtable parameters = null, Guid? itemGuid = null)
		{
			if (!CheckItemPermissions(folderName, itemGuid, parentWindow))
			{
				return null;
			}

			// Callback parameters are taken out of the hashtable before the factory runs and are
			// attached to the form only if one is created.
			IDataItemDetailForm form = ProcessParametersCommands(parameters, () =>
			{
                switch (ApplicationSettings.ApplicationVisualStyle)
                {
                    case Enums.ApplicationVisualStyle.Classic:
                        return GetAssembly(folderName).Module.CreateForm(ItemStore, this, parameters, itemGuid, isPrintOnly);

                    case Enums.ApplicationVisualStyle.Modern:
                        // Carts always use their module form, even under the new style; every
                        // other folder gets the shared WPF ItemDetailWindow.
                        if (folderName == "Carts")
                        {
                            return GetAssembly(folderName).Module.CreateForm(ItemStore, this, parameters, itemGuid, isPrintOnly);
                        }
                        else
                        {
                            return NewItemDetailWindow(folderName, isPrintOnly, parameters, itemGuid);
                        }
                        
                    default:
                        throw new NotImplementedException();
                }
			});

            if (form == null)
			{
				return null;
			}

			// The Disposed handler removes the form from the list when a user closes it, so the
			// list only holds live windows.
			form.Disposed += OnFormDisposed;
			forms.Add(form);

			var outlookForm = form as OutlookForm;
			if (outlookForm != null)
			{
				// Controls are initialised only after the form has been registered, so
				// GetOpenedFormByItemGuid can already find it at that point.
				outlookForm.InitializeControls();
			}

			return form;
		}

		// The WPF window is made in its own method so that the classic path runs where WPF is absent (Mono).
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IDataItemDetailForm NewItemDetailWindow(string folderName, bool isPrintOnly, Hashtable parameters, Guid? itemGuid)
		{
			return new ItemDetailWindow(ItemStore, folderName, this, parameters, itemGuid, isPrintOnly);
		}

		/// <summary>
		/// Closes all opened forms.
		/// </summary>
		public void CloseAll()
		{
			// The handler is unhooked first because OnFormDisposed would remove items from the
			// list while it is being enumerated. The list is cleared once, at the end.
			foreach (var form in forms)
			{
				form.Disposed -= OnFormDisposed;

				form.Close();
				form.Dispose();
			}

			forms.Clear();
		}

		/// <summary>
		/// Gets specific form assembly determined by <paramref name="folderName"/> attribute from provided hash table.
		/// </summary>
		/// <param name="folderName">Name of the folder with particular form. All forms has its specific object (folder) type.</param>
		/// <returns><see cref="FormAssembly"/> of asked form.</returns>
		public FormAssembly GetAssembly(string folderName)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}
			return GetAssemblyByFolderName(folderName) as FormAssembly;
		}
		/// <summary>
		/// Gets specific form assembly determined by module name (e.g. MarketingManager).
		/// </summary>
		/// <param name="moduleName">Name of the module with particular form (see class AssemblyDescriptionItem)</param>
		/// <returns><see cref="FormAssembly"/> of asked form.</returns>
		public FormAssembly GetAssemblyByModuleName(string moduleName)
		{
			return base.GetAssemblyByModuleName(moduleName) as FormAssembly;
		}

		/// <summary>
		/// Determines form for printing.
		/// </summary>
		/// <param name="itemGuid">Guid of item that will be printed.</param>
		/// <param name="folderName">Folder of item that will be printed.</param>
		/// <returns><see cref="IDataItemDetailForm"/> that will be printed.</returns>
		private IDataItemDetailForm GetFormForPrint(Guid itemGuid, string folderName)
		{
			// An already open window is reused for printing. Because it is not print-only, the
			// finally block in PrintRecords leaves it open.
			IDataItemDetailForm form = GetOpenedFormByItemGuid(itemGuid);
			if (form == null)
			{
				form = CreateNewForm(folderName, true, null, itemGuid, false);
			}

			return form;
		}

		/// <summary>
		/// Prints the records from a provided list.
		/// </summary>
		/// <param name="parentWindow">Window that will be the parent window of print preview.</param>
		/// <param name="records">List of records that will be printed.</param>
		public void PrintRecords(IWin32Window parentWindow, IList<ItemIdentificator> records)
		{
			// Null or empty input prints nothing and shows no dialog.
			if (records == null || records.Count < 1)
			{
				return;
			}

			// identify forms and additional information as asynchronous task with ProgressDialog
			var forms = new List<IDataItemDetailForm>();
			bool aborted = false;

			try
			{
				using(var progressDialog = new ProgressDialog())
				{
					progressDialog.ProgressText = StaticCachedResourceStringManager.GetResourceString(typeof(AgentLoader).Assembly, "PRINTING_TEXT");
					progressDialog.ItemsCount = records.Count;
					progressDialog.DoWork += (sender, e) =>
					{
						int counter = 1;
						foreach (ItemIdentificator record in records)
						{
							// Progress is reported before the abort check, so the dialog shows
							// counter 1 as soon as the first record starts.
							progressDialog.UpdateProgress(counter, null, true);
							if (progressDialog.Aborted)
							{
								aborted = true;
								return;
							}
							var form = GetFormForPrint(record.ItemGuid, record.FolderName);
							if (form != null)
							{
								forms.Add(form);
							}
							counter++;
						}
					};

					ShowProgressDialog(progressDialog);
				}

				if (!aborted && forms.Count > 0)
				{
					// Page-break behaviour is read from the folder of the first record only, even
					// when records from several folders are printed.
					var folderName = records[0].FolderName;
					bool pageBreak = GetTableDefinition(ItemStore, PermissionsManager, ItemStore.UserLicenseHelper, folderName, null).ModuleOptions.PrintPageBreak;

					if (forms.Count == 1)
					{
						OutlookFormPrintManager.PrintForm(parentWindow, forms[0]);
					}
					else
					{
						OutlookFormPrintManager.PrintForms(parentWindow, forms.ToArray(), pageBreak);
					}
				}
			}
			finally
			{
				// Print-only forms built for this job are always disposed, also after an abort or
				// an exception. Reused open windows stay open.
				foreach (var form in forms)
				{
					if (form.IsPrintOnly && !form.IsDisposed)
					{
						form.Close();
						form.Dispose();
					}
				}
			}
		}


		/// <summary>
		/// Executes custom command from modules.
		/// </summary>
		/// <param name="command">Command that will be executed.</param>
		/// <param name="parameters">Collection of all parameters that will be used during command execution.</param>
		/// <returns>Object that can be required from running command (e.g. return a new object that was created).</returns>
		public override object ExecuteFormCommand(Enums.RemoteCommands command, Hashtable parameters)
		{
			try
			{
				switch (command)
				{
					case Enums.RemoteCommands.GoTo:
						{
							if (!parameters.ContainsKey("FolderName"))
							{
								throw new InvalidOperationException("FolderName parameter has to be specified");
							}
							if (!parameters.ContainsKey("Callback"))
							{
								throw new InvalidOperationException("Callback parameter has to be specified");
							}

							OutlookEmbededExplorerHelper.GoToUrl(parameters["FolderName"] as string, (Action)parameters["Callback"]);
							break;
						}
					case Enums.RemoteCommands.PrintItems:
					case Enums.RemoteCommands.Print:
						{
							if (!CheckDatabase())
							{
								return null;
							}
							IWin32Window win = (IWin32Window)parameters["ParentWindow"];
							PrintRecords(win, parameters["ItemIdentificators"] as IList<ItemIdentificator>);
							break;
						}
					case Enums.RemoteCommands.OpenRecord:
					case Enums.RemoteCommands.OpenItem:
					case Enums.RemoteCommands.ViewItem:
					case Enums.RemoteCommands.EditItem:
					case Enums.RemoteCommands.DisplayOutlookItem:
						{
							if (!CheckDatabase())
							{
								return null;
							}
							Guid itemGuid = (Guid)parameters["ItemId"];
							string folderName = (string)parameters["FolderName"];

							// When the record is missing locally, a sync is started and the UI
							// thread pumps messages every 100 ms until LastSynchronized passes the
							// start time, giving up after 90 seconds. The record is then opened in
							// any case, and OpenRecord reports it if it is still missing.
							if (!ApplicationSettings.WorkOffline)
							{
								// provede se kontrola, zda otevrany prvek patri mezi synchronizovane folders:
								if (!ItemStore.ItemExists(itemGuid, folderName))
								{
									// pokud ne, je nutno spustit synchronizaci a doufat, ze stazeni serverova DB nam ukaze hledany prvek
									DateTime synchronizationStart = DateTime.Now;
									SynchronizeNow();

									while (ApplicationSettings.LastSynchronized < synchronizationStart.Ticks && (DateTime.Now - synchronizationStart).TotalSeconds < 90)
									{
										System.Windows.Forms.Application.DoEvents();
										System.Threading.Thread.Sleep(100);
									}
								}
							}

							OpenRecord(itemGuid, folderName, parameters);
							break;
						}
					case Enums.RemoteCommands.NewItem:
					case Enums.RemoteCommands.LaunchNewItemForm:
					case Enums.RemoteCommands.OpenRelatedItemForm:
					case Enums.RemoteCommands.NewRecord:
					case Enums.RemoteCommands.NewOutlookItem:
						{
							if (!CheckDatabase())
							{
								return null;
							}
							string folderName = (string)parameters["FolderName"];
							// we use below hack for creating of outlook item from link dialog
							if (Convert.ToBoolean(GetSupportForFunctionality(folderName, "DisplayWindowInOutlook",
														new Hashtable { { "ItemStore", ItemStore }, { "IsNew", true } })))
							{
								using (var newItem = OutlookApplicationManager.Instance.CreateItem(FolderWrapperFactory.GetOlItemTypeByFolderName(folderName)))
								{
									newItem.Display();
								}
								return null;
							}
							var newForm = CreateNewForm(folderName, false, parameters);

							if (newForm == null)
							{
								return null;
							}

							if (parameters.ContainsKey("LinkEventArguments"))
							{
								var linkEventArgs = (LinkEventArgs)parameters["LinkEventArguments"];

								newForm.OnNewRelatedItemCreated(linkEventArgs.ParentItemDataProvider, linkEventArgs.RelationType);
								newForm.AfterSaved += delegate(object sender, SaveItemEventArgs e)
				                    {
				                    	// The handler closes over newForm, so it has to run for
				                    	// that same instance.
				                    	if (sender != newForm)
				                    	{
				                    		throw new InvalidOperationException("Event handler sender" +
				                    			" should be same object instance as object from which event was invoked");
				                    	}

				                    	LinkWithNewOutlookItemHelper.OnAfterNewLinkedItemSave(itemStore, newForm,
				                    		linkEventArgs.ParentItemDataProvider, linkEventArgs.RelationType);
				                    };
							}
							newForm.Show();
							return newForm.ItemGuid;
						}
					case Enums.RemoteCommands.NewGroup:
						if (!CheckDatabase())
						{
							return false;
						}
						// The result is true when the group form opened, false otherwise. Once the
						// group is saved, the passed items are added to it as members.
						var groupsForm = CreateNewForm("Groups", false, parameters);
						if (groupsForm == null)
						{
							return false;
						}
						groupsForm.AfterSaved += delegate(object sender, SaveItemEventArgs e)
						{
							Guid newObjectGuid = e.OutlookItem.ItemGuid;
							var items = (ItemIdentificator[])parameters["ItemIdentificators"];
							new CategorizationHelper(ItemStore, PermissionsManager).
								AddOrRemoveCategoryRelation(newObjectGuid, items, false);
						};
						// The form is returned without being displayed here.
						return true;

					case Enums.RemoteCommands.CopyRecords:
					case Enums.RemoteCommands.Copy:
						if (!CheckDatabase())
						{
							return null;
						}
						CopyRecords(parameters);
						break;

					case Enums.RemoteCommands.MergeRecords:
						if (!CheckDatabase())
						{
							return null;
						}
						MergeRecordsIntoNewRecord(parameters);
						break;

					case Enums.RemoteCommands.ConvertWmlToPdf:
					case Enums.RemoteCommands.SaveWordFileAsPdf:
					case Enums.RemoteCommands.ConvertWordDocumentToPdf:
						ConvertWordDocumentToPdf(parameters);
						break;

					case Enums.RemoteCommands.ExecExcelImport:
					case Enums.RemoteCommands.ImportDataFromExcel:
						ImportDataFromExcel(parameters);
						break;

					case Enums.RemoteCommands.PrintEnvelopes:
					case Enums.RemoteCommands.PrintLabels:
						if (!CheckDatabase())
						{
							return null;
						}
						Print(parameters);
						break;

					case Enums.RemoteCommands.MergeMailsWithDocument:
						if (!CheckDatabase())
						{
							return null;
						}
						MergeMails(parameters);
						break;

					case Enums.RemoteCommands.ShowWindowNotification:
					{
						var form = GetOpenedFormByItemGuid((Guid)parameters["ItemId"]);
						if (form != null)
						{
							form.ShowWindowNotification((string)parameters["InfoMessageTitle"],
								(string)parameters["InfoMessage"],
								parameters.ContainsKey("WindowNotificationType")
									? (GUI.WPF.Forms.Enums.NotificationType)parameters["WindowNotificationType"]
									: GUI.WPF.Forms.Enums.NotificationType.Info);
						}
						break;
					}
					case Enums.RemoteCommands.ShowFeedbackRequest:
						ShowFeedbackRequest(parameters);
						break;

					case Enums.RemoteCommands.CloseWindow:
					{
						var form = GetOpenedFormByItemGuid((Guid)parameters["ItemId"]);
						if (form != null)
						{
							KillForm(form);
						}
						break;
					}

					case Enums.RemoteCommands.BindDataToForm:
					{
						var form = GetOpenedFormByItemGuid((Guid) parameters["ItemId"]);
						form?.RefreshForm(true, false, false);
						break;
					}

					case Enums.RemoteCommands.RefreshLicenseRestrictions:
						foreach (var form in forms)
						{
							form.RefreshLicenseRestrictions();
						}
						break;

					case Enums.RemoteCommands.RefreshDiagnosticsKey:
						// These branches return their value directly; all other commands fall
						// through to the final return of null.
						AgentLoader._threadSynchronizationInstance.RefreshLicense();
						return true;

					case Enums.RemoteCommands.Close:
						AgentLoader.Close();
						return true;

					case Enums.RemoteCommands.GetAllOpenedAgents:
						return AgentLoader.Initialized;

					case Enums.RemoteCommands.DefragmentIndexes:
						AgentLoader.RequestDefragmentationOfIndexes();
						return true;

					case Enums.RemoteCommands.DownloadUpdate:
						DownloadUpdateProgressDialogRunner.Show(GetOutlookActiveExplorerWindowWrapper());
						break;

					case Enums.RemoteCommands.ProcessHotKey:
						ProcessHotKey(parameters);
						break;

					case Enums.RemoteCommands.IsLineOpen:
					case Enums.RemoteCommands.TapiGetLineStatus:
						return LineManager.IsLineOpen;

					case Enums.RemoteCommands.IsTapiCallFeatureSupported:
					case Enums.RemoteCommands.TapiIsCallFeatureSupported:
						return LineManager.IsCallFeatureSupported((Traysoft.AddTapi.TapiCallFeatures)parameters["TapiCallFeature"]);

					case Enums.RemoteCommands.Dial:
					case Enums.RemoteCommands.TapiPlacePhoneCall:
						CallPhoneNumber(parameters);
						break;

					case Enums.RemoteCommands.SynchronizeNow:
					case Enums.RemoteCommands.SynchDatabase:
					case Enums.RemoteCommands.Synchronize:
						SynchronizeNow();
						break;
					case Enums.RemoteCommands.GetSynchronizationStatus:
					case Enums.RemoteCommands.GetDatabaseReadyStatus:
						return AgentLoader._threadSynchronizationInstance?.CurrentStatusText;

					case Enums.RemoteCommands.ShowApplicationLog:
						new LogViewer().Show(GetOutlookActiveExplorerWindowWrapper());
						break;

					default:
						throw new NotImplementedException(string.Format("Unknown RemoteCommand {0}.", command));
				}

				// Aby se v R na misto hodnoty nevratila List<object>
				return null;
			}
			catch (Exception ex)
			{
				// Every failure, including argument and cast errors for missing parameters, is
				// rethrown wrapped with the command name, keeping the original as inner exception.
				throw new InvalidOperationException(string.Format("Unable to execute '{0}' form command", command), ex);
			}
		}

		private void ShowFeedbackRequest(Hashtable parameters)
		{
			// With no open windows there is nothing to show or hide.
			if(forms.IsEmpty())
			{
				return;
			}

            var now = DateTime.Now;
			var lastErrorEncountered = ApplicationSettings.LastErrorEncountered;
			// A feedback request is allowed only after the postponement minutes since the last
			// error have passed. When no error has been recorded, MinValue makes this always true.
			// For example, an error at 10:00 with a 30-minute postponement blocks requests until
			// 10:30.
			var canShowFeedbackRequest = now > (lastErrorEncountered?.AddMinutes(ApplicationSettings.UserFeedbackRequestPostponementFromLastErrorEncountered) ??
			                                          DateTime.MinValue);

			// With no parameters, only active windows show the request and every other window
			// hides it. With an ItemId, only that record's window may show it.
			if (parameters.IsEmpty())
			{
				foreach (var form in forms)
				{
					var asForm = form as Form;
					if (asForm != null && (asForm.IsDisposed || asForm.Disposing))
					{
						continue;
					}

					if (form.IsActive && canShowFeedbackRequest)
					{
						if (Api.SecuredData.UserFeedbackHelper.CanShowFeedbackRequestOnModule(form.FolderName))
						{
							form.ShowFeedbackRequest();
						}
					}
					else
					{
						form.HideFeedbackRequest();
					}
				}
			}
			else
			{
				if (!parameters.ContainsKey("ItemId"))
				{
					throw new InvalidOperationException("Invalid parameters were given");
				}

				var itemId = (Guid) parameters["ItemId"];

				forms
					.Where(x => x.ItemGuid != itemId || !canShowFeedbackRequest)
					.ForEach(x => x.HideFeedbackRequest());

				if (!canShowFeedbackRequest)
				{
					return;
				}

				var foundForm = GetOpenedFormByItemGuid(itemId);
				foundForm?.ShowFeedbackRequest();
			}
		}

		/// <summary>
		/// Creates a new form and optionally displays it.
		/// </summary>
		/// <param name="folderName">Determines form to create.</param>
		/// <param name="isPrintOnly">True, if form is only for printing, otherwise false.</param>
		/// <param name="parameters">Parameters of new form.</param>
		/// <param name="itemGuid">The object guid.</param>
		/// <param name="show">True, if form should be displayed, otherwise false.</param>
		/// <returns>New instance of previously determined form.</returns>
		private IDataItemDetailForm CreateNewForm(string folderName, bool isPrintOnly, Hashtable parameters = null, Guid? itemGuid = null, bool show = true)
		{
			IDataItemDetailForm form = NewDefaultFormByParent(folderName, isPrintOnly, null, parameters, itemGuid);
			if (form == null)
			{
				return null;
			}

			if (show)
			{
				form.DisplayWindowToForeground();
			}

			return form;
		}

		/// <summary>
		/// Opens form of the record determined by <paramref name="itemIdentificator"/>.
		/// </summary>
		/// <param name="itemIdentificator">Identification of the record.</param>
		/// <param name="show">True, if form should be displayed, otherwise false.</param>
		/// <returns>Form holding the record.</returns>
		public IDataItemDetailForm OpenRecord(ItemIdentificator itemIdentificator, bool show = true)
		{
			return OpenRecord(itemIdentificator.ItemGuid, itemIdentificator.FolderName, show);
		}

		/// <summary>
		/// Opens form of the record determined by <paramref name="itemGuid"/> and <paramref name="folderName"/>.
		/// </summary>
		/// <param name="itemGuid">Guid of the record.</param>
		/// <param name="folderName">Folder of the record.</param>
		/// <param name="show">True, if form should be displayed, otherwise false.</param>
		/// <returns>Form holding the record.</returns>
		public IDataItemDetailForm OpenRecord(Guid itemGuid, string folderName, bool show = true)
		{
			return OpenRecord(itemGuid, folderName, null, show);
		}

		/// <summary>
		/// Opens form of the record determined by <paramref name="itemIdentificator"/>.
		/// </summary>
		/// <param name="itemIdentificator">Identification of the record.</param>
		/// <param name="parameters">Parameters of the form.</param>
		/// <param name="show">True, if form should be displayed, otherwise false.</param>
		/// <returns>Form holding the record.</returns>
		public IDataItemDetailForm OpenRecord(ItemIdentificator itemIdentificator, Hashtable parameters, bool show = true)
		{
			return OpenRecord(itemIdentificator.ItemGuid, itemIdentificator.FolderName, parameters, show);
		}

		/// <summary>
		/// Opens form of the record determined by <paramref name="itemGuid"/> and <paramref name="folderName"/>.
		/// </summary>
		/// <param name="itemGuid">Guid of the record.</param>
		/// <param name="folderName">Folder of the record.</param>
		/// <param name="parameters">Parameters of the form.</param>
		/// <param name="show">True, if form should be displayed, otherwise false.</param>
		/// <returns>Form holding the record.</returns>
		public IDataItemDetailForm OpenRecord(Guid itemGuid, string folderName, Hashtable parameters, bool show = true)
		{
			Logger.LogDebug(string.Format("Opening record '{0}'", itemGuid));
			// The record has to exist in the local store; otherwise an error is shown and null is
			// returned.
			if (!ItemStore.ItemExists(itemGuid, folderName))
			{
				MessageBoxHelper.Error(StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "RECORD_NOT_EXISTS"));
				return null;
			}

			string openAttachment = null;
			if (parameters != null && parameters.ContainsKey("OpenAttachment"))
			{
				openAttachment = parameters["OpenAttachment"].ToString();
				openAttachment = openAttachment.ToLowerInvariant().Trim();
				// The key is removed so that it is not passed on into the form parameters.
				parameters.Remove("OpenAttachment");
			}

			if (openAttachment == "1" || openAttachment == "true")
			{
				var permissionItem = new OutlookItem(itemGuid, folderName, 0);
				permissionItem["OwnerGUID"] = PermissionsManager.UserGuid;
				if (!PermissionsManager.RequestModulePermission(ModulePermission.mpView, permissionItem))
				{
					MessageBoxHelper.Warn(GUI.ResourceManager.GetResourceString("ITEM_DISPLAY_FORBIDDEN"));
					return null;
				}

				var attachmentParameters = new Hashtable
				{
					{ "ItemId", itemGuid },
					{ "ItemStore", ItemStore }
				};
				GetAssembly(folderName).Module.ExecuteFunctionality("OpenAttachment", attachmentParameters);
				return null;
			}

			var displayParameters = new Hashtable { { "ItemStore", ItemStore }, { "IsNew", false } };
			if (Convert.ToBoolean(GetSupportForFunctionality(folderName, "DisplayWindowInOutlook", displayParameters)))
			{
				OutlookApplicationManager.Instance.DisplayItem(ItemStore, itemGuid, folderName);
				return null;
			}

			return ProcessParametersCommands(parameters, () =>
			{
				IDataItemDetailForm form = GetOpenedFormByItemGuid(itemGuid);
				if (form != null)
				{
					var attachedForm = form as Form;
					// This condition parses as (Form and Visible) or WPF Window, so hidden
					// WinForms forms are not brought to the foreground. The form is refreshed from
					// the store only when it holds no unsaved changes.
					if (attachedForm != null && attachedForm.Visible || attachedForm == null && IsWpfWindow(form))
					{
						form.DisplayWindowToForeground();
					}
					form.RefreshFormIfNotChanged();
					return form;
				}

				return CreateNewForm(folderName, false, parameters, itemGuid, show);
			});
		}

		private void MergeMails(Hashtable parameters)
		{
			DataSet items = ItemStore.SearchItemsIntoDataSet(Convert.ToString(parameters["Query"]));
			string databaseFilePath = CreateAndFillDatabase(items, "Marketing");
			parameters.Add("DatabasePath", databaseFilePath);
			parameters.Add("TableName", "Marketing");
			ModuleManager.ExecuteFunctionality(parameters["Folder"] as string, "MergeMails", parameters);
		}

		private void CopyRecords(Hashtable parameters)
		{
			if (!parameters.ContainsKey("ItemIdentificators"))
			{
				return;
			}

			var itemIdentificators = parameters["ItemIdentificators"]
				as IList<ItemIdentificator>;
			// A missing key, null or an empty list is silently ignored.
			if (itemIdentificators.IsEmpty())
			{
				return;
			}

			var newItemsIdentificators = new List<ItemIdentificator>(itemIdentificators.Count);
			RunBackgroundActionWithProgressDialog(GetFormManagerResourceString("DUPLICATING_TEXT"), reporter =>
			{
				int progress = 1;
				foreach (var itemToCopy in itemIdentificators)
				{
					OutlookItem itemCopy = null;

					// Each record is copied in its own item store and transaction, so a failure
					// stops the loop while earlier copies stay committed.
					using (var tempItemStore = CreateItemStore())
					{
						if (!new TransactionRepeater(tempItemStore).RunInTransaction(() =>
						{
							string progressText = string.Format("{0} ({1}/{2})",
								GetFormManagerResourceString("PROGRESS_DUPLICATING"), progress, itemIdentificators.Count);
							// Percent uses integer division. For example, record 2 of 3 gives
							// 200/3, which is 66.
							reporter.ReportProgress((100 * progress) / itemIdentificators.Count, progressText);

							progress++;
							// find form assembly
							IFormModule module = GetAssembly(itemToCopy.FolderName).Module;
							if (module == null)
							{
								throw new lannoVelException("Failed to get form module base from assembly");
							}

							CopyItemRules copyRules = module.GetCopyItemRules();
							// load orignal item
							OutlookItem originalItem = tempItemStore.LoadItem(itemToCopy.ItemGuid, itemToCopy.FolderName);

							//  create a new item into the same folder
							itemCopy = new OutlookItem(originalItem.FolderName);

							// The created and changed compulsory fields are set before copying, so
							// copy rules that allow those fields will overwrite them with the
							// original values.
							ItemManager.SetCreatedItemCompulsoryFields(itemCopy, PermissionsManager.UserGuid);
							ItemManager.SetChangedItemCompulsoryFields(itemCopy, PermissionsManager.UserGuid);

							// copy all field values to the suitable fields in the copy item
							foreach (string fieldName in originalItem.ColumnNames)
							{
								if (copyRules.CanCopyField(fieldName))
								{
									if (copyRules.IsFieldUnique(fieldName))
									{
										// Unique fields get a " - Copy" suffix, numbered as
										// needed. See GetUniqueFieldValue.
										itemCopy.SetString(fieldName, GetUniqueFieldValue(originalItem, fieldName));
									}
									else
									{
										itemCopy.SetFieldValue(fieldName, originalItem.GetField(fieldName));
									}
								}
							}

							// The copy must be saved first, so that its guid exists before
							// relations and enum relations point to it.
							tempItemStore.SaveItem(itemCopy);

							var relationsManager = new Data.RelationsManager(tempItemStore);
							// copy all relations from origin
							relationsManager.CopyRelations(originalItem.ItemGuid, itemCopy.ItemGuid, copyRules);

							EnumValuesRelationsHelper.CopyEnumValuesRelations(tempItemStore, originalItem, itemCopy);

							// save the record into database
							ItemCopyRelationsHelper.CreateRecordInDatabase(tempItemStore,
								itemToCopy.ItemGuid, itemCopy.ItemGuid, itemToCopy.FolderName);

							var functionalityParameters = new Hashtable
							{
								{ "ItemStore", tempItemStore },
								{ "OriginalItemId", itemToCopy.ItemGuid },
								{ "NewItemId", itemCopy.ItemGuid }
							};
							module.GetSupportForFunctionality("ItemCopy", functionalityParameters);

							newItemsIdentificators.Add(itemCopy);
							return true;
						}
						, false))
						{
							throw new InvalidOperationException("Transaction failed");
						}
					}
				}
			}, arguments =>
			{
				DataStorage.NotifyAboutDataUpdate();
				// Above the confirmation threshold, the user is asked before all the duplicates
				// are opened. At or below it, they open without asking.
				if (itemIdentificators.Count > ApplicationSettings.MaximumItemsToProcessWithoutConfirmation
				    && MessageBoxHelper.Ask(GetFormManagerResourceString("AskToOpenDuplicatedItems"),
				        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
				{
					return;
				}

				foreach (var item in newItemsIdentificators)
				{
					OpenRecord(item.ItemGuid, item.FolderName);
				}
			});
		}

		private void MergeRecordsIntoNewRecord(Hashtable parameters)
		{
			if (!parameters.ContainsKey("NewItemFolder"))
			{
				throw new ArgumentException("NewItemFolder");
			}
			var folderName = parameters["NewItemFolder"] as string;

			if (!parameters.ContainsKey("ItemIdentificators"))
			{
				throw new ArgumentException("ItemIdentificators");
			}

			var itemsIdentificators = parameters["ItemIdentificators"] as IList<ItemIdentificator>;
			if (itemsIdentificators.IsEmpty())
			{
				throw new InvalidOperationException("ItemIdentificators can not be empty");
			}

			// All identifiers are loaded from NewItemFolder; each entry's own folder is ignored.
			var itemsToMerge = ItemStore.LoadItems(itemsIdentificators.Select(x => x.ItemGuid).ToArray(), folderName);
			// We can merge only carts, which have same Currency.
			if (!AreAllCartsHavingTheSameCurrency(itemsToMerge))
			{
				MessageBoxHelper.Warn(GUI.ResourceManager.GetResourceString("CARTS_TO_MERGE_HAS_DIFFERENT_CURRENCY"));
				return;
			}

			// Create empty item in the destination folder.
			var newItem = new OutlookItem(folderName);

			RunBackgroundActionWithProgressDialog(
				GetFormManagerResourceString("MERGING_TEXT"), reporter =>
				{
					using (var tempItemStore = CreateItemStore())
					{
						if (!new TransactionRepeater(tempItemStore).RunInTransaction(() =>
						{
							ItemManager.SetCreatedItemCompulsoryFields(newItem, PermissionsManager.UserGuid);
							ItemManager.SetChangedItemCompulsoryFields(newItem, PermissionsManager.UserGuid);

							IFormModule module = GetAssembly(folderName).Module;
							if (module == null)
							{
								throw new lannoVelException("Failed to get form module base from assembly");
							}

							var copyRules = module.GetCopyItemRules();

							// Columns - Fields
							var fieldsToMerge = GetListOfFieldNamesFromItems(itemsToMerge, folderName, newItem.ColumnNames, copyRules);

							var additionalFields = new AdditionalFieldsManager(tempItemStore).
								GetCachedColumnsAdditionalFields(folderName)?.Where(x => x.Type == AdditionalFieldType.ComboBox);
							// Enum relations are copied before the save. Their cached columns are
							// only filled after the save.
							if (!additionalFields.IsEmpty())
							{
								// We need to move relations that currently Enumeration implementation uses to new record.
								EnumValuesRelationsHelper.CopyAndMergeEnumValuesRelations(tempItemStore, itemsToMerge, newItem);
							}

							foreach (var field in fieldsToMerge)
							{
								// The cart goods count is summed over all the merged items instead
								// of being compared.
								if (field == "GoodsInCartCount")
								{
									newItem["GoodsInCartCount"] =
										itemsToMerge.Select(x => x.GetInteger("GoodsInCartCount", 0)).Sum();
								}
								else if (additionalFields?.Any(x => x.ColumnName == field) == true)
								{
									// Additional fields are created by procedures after save of new record.
								}
								else
								{
									// A plain field is set only when all items share the same
									// value; otherwise the merged record leaves it empty.
									if (OutlookItemUtility.HaveAllOutlookItemsSameValueInField(itemsToMerge, field))
									{
										newItem.SetFieldValue(field, itemsToMerge[0].GetField(field));
									}
								}
							}

							// Set 'OriginalExchangeRateDate' and 'IsOriginalExchangeRateManualEntered'
							new CurrencyExchangeRateHelper(tempItemStore, false).SetEmptyPriceChangedFields(newItem);

							// Create new (merged) item.
							tempItemStore.SaveItem(newItem);
							
							if (!additionalFields.IsEmpty())
							{
								// Update after save: cached additional fields, so its value becames available in UI.
								foreach (var field in additionalFields)
								{
									new CacheColumnUpdator(tempItemStore).UpdateSingleCachedColumn(
										field.GetUpdateCachedColumnProcedureName(folderName),
										updatedItemGuid: newItem.ItemGuid);
								}
							}

							// Only relations that all merged items have in common are copied (see
							// GetMergedRelations).
							var mergedRelations = GetMergedRelations(reporter, tempItemStore, itemsToMerge, copyRules);

							var rm = new Data.RelationsManager(tempItemStore);
							// Copy merged relations.
							foreach (var x in mergedRelations)
							{
								rm.CreateRelationCopy(newItem.ItemGuid, x);
							}

							foreach (var originalItem in itemsToMerge)
							{
								ItemCopyRelationsHelper.CreateRecordInDatabase(tempItemStore,
									originalItem.ItemGuid, newItem.ItemGuid, originalItem.FolderName);
							}

							var functionalityParameters = new Hashtable
							{
								{ "ItemStore", tempItemStore },
								{ "OutlookItem", newItem },
								{ "ItemIdentificators", itemsIdentificators }
							};
							// If something must be done after  merging of items, this functionality can do it.
							module.GetSupportForFunctionality("ItemsMerge", functionalityParameters);
							return true;
						}
						, false))
						{
							throw new InvalidOperationException("Transaction failed");
						}
					}
				}, arguments =>
				{
					DataStorage.NotifyAboutDataUpdate();
					OpenRecord(newItem.ItemGuid, newItem.FolderName);
				});
		}

		private void ConvertWordDocumentToPdf(Hashtable parameters)
		{
			if (!parameters.ContainsKey("InputFilePath"))
			{
				throw new ArgumentException("InputFilePath");
			}
			if (!parameters.ContainsKey("OutputFilePath"))
			{
				throw new ArgumentException("OutputFilePath");
			}
			DocumentsConverter.ConvertWordDocumentToPdf((string)parameters["InputFilePath"],
			    (string)parameters["OutputFilePath"]);
		}

		private void ImportDataFromExcel(Hashtable parameters)
		{
			if (parameters?.ContainsKey("FolderName") != true)
			{
				throw new InvalidOperationException("'FolderName' parameter has to be provided");
			}

			var folderName = Convert.ToString(parameters["FolderName"]);
			var excelFileToImportPath = parameters?.ContainsKey("InputFilePath") == true
				? Convert.ToString(parameters["InputFilePath"])
				: null;

			ImportManager.StartImport(folderName, null, excelFileToImportPath, null);
		}

		private void Print(Hashtable parameters)
		{
			string printingType = parameters["Type"] as string;
			FormAssembly assembly = GetAssembly(parameters["Folder"] as string);

			parameters["ItemStore"] = ItemStore;
			var ap = assembly.Module.GetSupportForFunctionality("GetContactInformation", parameters) as DataSet;
			if (ap == null || ap.Tables.Count == 0)
			{
				return;
			}

			// Necessery here to enable excel db import because of mapping of object columns
			// (specialy enumeration in Marketing)
			var databaseFilePath = CreateAndFillDatabase(ap, "DataTable");
			EnvelopesPrinter.PrintItems(ItemStore, printingType, databaseFilePath, "DataTable");
		}

		/// <summary>
		/// Creates and then fills database from provided <see cref="DataSet"/> object.
		/// </summary>
		/// <param name="items"><see cref="DataSet"/> object filled with items that should be imported to a database.</param>
		/// <param name="tableName">Table name which database should have.</param>
		/// <returns>Path to database with imported items.</returns>
		private string CreateAndFillDatabase(DataSet items, string tableName)
		{
			string databaseFilePath;
			// The first table gets the given name and later tables get a numbered suffix, for
			// example Marketing, Marketing1, Marketing2.
			items.Tables[0].TableName = tableName;
			if (items.Tables.Count > 1)
			{
				for (int i = 1; i < items.Tables.Count; i++)
				{
					items.Tables[i].TableName = string.Format("{0}{1}", tableName, i);
				}
			}
			databaseFilePath = PrepareEmptyMdb();

			using (var store = new jalsaRen.Core.AccessDataInterface.AccessItemStore(databaseFilePath))
			{
				store.ImportData(items);
				store.Dispose();
			}
			return databaseFilePath;
		}

		/// <summary>
		/// Prepares new database in temporary folder for further filling.
		/// </summary>
		/// <returns>Path of new database.</returns>
		private string PrepareEmptyMdb()
		{
			string resultPath = FileSystem.GetRandomExportsFilePath(".mdb");

			const string embeddedEmptyAccessDbFilePath = "jalsaRen.Core.AccessDataInterface.empty.mdb";

			Stream embeddedFile = Assembly.GetAssembly(typeof(jalsaRen.Core.AccessDataInterface.AccessItemStore))
				.GetManifestResourceStream(embeddedEmptyAccessDbFilePath);

			using (var resultFile = File.Create(resultPath))
			{
				// The embedded empty database template is copied byte by byte into a new random
				// export path.
				var data = embeddedFile.ReadByte();
				while (data != -1)
				{
					resultFile.WriteByte((byte)data);
					data = embeddedFile.ReadByte();
				}

				resultFile.Close();
			}

			return resultPath;
		}

		private void ProcessHotKey(Hashtable parameters)
		{
			if (!parameters.ContainsKey("HotKeyModificator"))
			{
				return;
			}

			var key = (Keys)parameters["HotKey"];
			var modifier = (APIWrapper.ModifierKeys)parameters["HotKeyModificator"];

			// Hotkeys without Control are ignored. The keys mean different things depending on
			// whether a call is active.
			if ((modifier & APIWrapper.ModifierKeys.Control) == 0)
			{
				return;
			}

			if (!RemoteObjectCaller.IsRemoteServerAliveQuick())
			{
				return;
			}

			if (!CallManager.ActiveCall)
			{
				switch (key)
				{
					case Keys.J:
						if (modifier == (APIWrapper.ModifierKeys.Control | APIWrapper.ModifierKeys.Shift))
						{
							WindowManager.NewWindow("Journal");
						}
						break;

					case Keys.K:
						if (modifier == (APIWrapper.ModifierKeys.Control | APIWrapper.ModifierKeys.Shift))
						{
							WindowManager.NewWindow("Tasks");
						}
						break;
				}
			}
			else
			{
				switch (key)
				{
					case Keys.J:
						if (modifier == (APIWrapper.ModifierKeys.Control | APIWrapper.ModifierKeys.Shift))
						{
							if (CallManager.IsActiveCallOfIncomingType())
							{
								CallManager.AnswerPhoneCall();
							}
							CallManager.CreateNewJournal();
						}
						break;

					// During a call, Ctrl+N answers an incoming call and Ctrl+Shift+N hangs up.
					case Keys.N:
						if (modifier == APIWrapper.ModifierKeys.Control)
						{
							if (CallManager.IsActiveCallOfIncomingType())
							{
								CallManager.AnswerPhoneCall();
							}
						}
						else if (modifier == (APIWrapper.ModifierKeys.Control | APIWrapper.ModifierKeys.Shift))
						{
							CallManager.DisconnectPhoneCall();
						}
						break;
				}
			}
		}

		private void CallPhoneNumber(Hashtable parameters)
		{
			var number = parameters["TelephoneNumber"] as string;
			var item = parameters["OutlookItem"] as OutlookItem;
			var callWithNewJournal = false;

			if (parameters.Contains("CallWithNewJournal"))
			{
				callWithNewJournal = (bool)parameters["CallWithNewJournal"];
			}

			CallManager.PlacePhoneCall(number, item, callWithNewJournal);
		}
		
		// Apart so that the WinForms path runs where WPF is absent (Mono).
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool IsWpfWindow(IDataItemDetailForm form) => form is System.Windows.Window;

		protected virtual IUserLicenseLocalItemStore CreateItemStore()
		{
			return DataStorage.CreateCachedItemStore();
		}

		private void SynchronizeNow()
		{
			AgentLoader._threadSynchronizationInstance?.SynchronizeNow();
		}

		private bool CheckDatabase()
		{
			if (!ApplicationSettings.IsDatabaseReady)
			{
				MessageBoxHelper.Inform(GUI.ResourceManager.GetResourceString("WAIT_FOR_1ST_SYNC_TO_FINISH"),
					MessageBoxButtons.OK);
				return false;
			}

			return true;
		}

		private bool CheckItemPermissions(string folderName, Guid? itemGuid, IWin32Window parentWindow = null)
		{
			if (!itemGuid.HasValue)
			{
				if (PermissionsManager.CanCreateItemsInModule(folderName))
				{
					return true;
				}
				else
				{
					ShowWarning(GUI.ResourceManager.GetResourceString("ITEM_CREATION_FORBIDDEN"));
					return false;
				}
			}

			// A refused display permission also starts a full data sync, with a reason string
			// naming the item.
			if (PermissionsManager.RequestModulePermission(ModulePermission.mpView, itemStore, itemGuid.Value, folderName))
			{
				return true;
			}
			else
			{
				ShowWarning(GUI.ResourceManager.GetResourceString("ITEM_DISPLAY_FORBIDDEN"));
				WindowManager.SynchronizeAllData($"Item '{itemGuid}' cannot be displayed because the user does no longer have access to it.");
				return false;
			}

			void ShowWarning(string message)
			{
				if (parentWindow == null)
				{
					MessageBoxHelper.Warn(message);
				}
				else
				{
					MessageBoxHelper.Warn(parentWindow, message);
				}
			}
		}

		private void KillForm(IDataItemDetailForm form)
		{
			// The handler is unhooked before Dispose so that the removal is not repeated in
			// OnFormDisposed.
			RemoveFormFromCollection(form);
			form.Disposed -= OnFormDisposed;
			form.Dispose();
		}

		private void OnFormDisposed(object sender, EventArgs e)
		{
			var form = sender as IDataItemDetailForm;
			if (form == null)
			{
				return;
			}
			RemoveFormFromCollection(form);
		}

		private void RemoveFormFromCollection(IDataItemDetailForm form)
		{
			if (!forms.Contains(form))
			{
				return;
			}
			forms.Remove(form);
		}

		/// <summary>
		/// Gets form based on guid of item that form is holding.
		/// </summary>
		/// <param name="itemGuid">Guid of item that form is holding.</param>
		/// <returns><see cref="IDataItemDetailForm"/> form that is holding item with specified guid.</returns>
		public IDataItemDetailForm GetOpenedFormByItemGuid(Guid itemGuid)
		{
			foreach (var form in forms)
			{
				var attachedForm = form as Form;
				if (attachedForm != null)
				{
					// Windows that are disposed or being disposed are skipped, as are forms that
					// have no data item yet.
					if (attachedForm.IsDisposed || attachedForm.Disposing)
					{
						continue;
					}
				}

				if (form.DataItem != null)
				{
					if (form.ItemGuid.Equals(itemGuid))
					{
						return form;
					}
				}
			}
			return null;
		}

        private IDataItemDetailForm ProcessParametersCommands(Hashtable parameters, Func<IDataItemDetailForm> getFormAction)
        {
            Action<FormEventArgs> afterSaveAction = null;
            if (parameters != null && parameters.ContainsKey("OnAfterSavedAction"))
            {
                // A value of the wrong type throws before the form is created, so a bad callback
                // never opens a window.
                if (!(parameters["OnAfterSavedAction"] is Action<FormEventArgs>))
                {
                    throw new InvalidOperationException("OnAfterSavedAction parameter value is of invalid type");
                }
				afterSaveAction = (Action<FormEventArgs>)parameters["OnAfterSavedAction"];
                parameters.Remove("OnAfterSavedAction");
            }

            Action<FormEventArgs> afterDeleteAction = null;
            if (parameters != null && parameters.ContainsKey("OnAfterRemovedAction"))
            {
                if (!(parameters["OnAfterRemovedAction"] is Action<FormEventArgs>))
                {
                    throw new InvalidOperationException("OnAfterRemovedAction parameter value is of invalid type");
                }
				afterDeleteAction = (Action<FormEventArgs>)parameters["OnAfterRemovedAction"];
                parameters.Remove("OnAfterRemovedAction");
            }

			var form = getFormAction();
			if (form == null)
			{
				return form;
			}

            if (afterSaveAction != null)
            {
                // The save event arguments are cast to FormEventArgs; an argument of another type
                // throws inside the handler.
                form.AfterSaved += (object sender, SaveItemEventArgs e) => afterSaveAction((FormEventArgs)e);
            }
            if (afterDeleteAction != null)
            {
                form.AfterRemoved += (object sender, FormEventArgs e) => afterDeleteAction(e);
            }

            return form;
        }

		/// <summary>
		/// Gets only possible to merge relations, merged from provided items.
		/// </summary>
		/// <param name="progressReporter">Creates a reporter which can be used for reporting progress during work on progress.</param>
		/// <param name="itemStore">Item store, we are using for data manipulation.</param>
		/// <param name="itemsToMerge">List of items that should be merged.</param>
		/// <param name="copyItemRules">Item copy/merge rules, loaded for folder (name, type?) of items that we are merging.</param>
		/// <returns>List of relations that can be merged.</returns>
		private static OutlookItem[] GetMergedRelations(IProgressReporter progressReporter, ILocalItemStore itemStore, OutlookItem[] itemsToMerge, CopyItemRules copyItemRules)
		{
			var allRelations = new List<List<OutlookItem>>();

			string mergingProgressText = GetFormManagerResourceString("PROGRESS_MERGING");

			int currentItemIndex = 1;
			foreach (var item in itemsToMerge)
			{
				progressReporter.ReportProgress((100 * currentItemIndex) / itemsToMerge.Length, string.Format("{0} {1} ({2}/{3})", mergingProgressText, item.FileAs, currentItemIndex, itemsToMerge.Length));

				currentItemIndex++;

				var mergeableRelations = new List<OutlookItem>();
				foreach (var relation in new Data.RelationsManager(itemStore).GetRelationItems(item.ItemGuid, false))
				{
					// Only relations in which the item is the first side are considered.
					if (relation.GetGuid("ItemGUID1", null) == item.ItemGuid)
					{
						string objectTypeName = ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relation["ObjectTypeID2"]));
						if (copyItemRules.CanCopyRelation(objectTypeName, relation["RelationType"].ToString()))
						{
							mergeableRelations.Add(relation);
						}
					}
				}

				allRelations.Add(mergeableRelations);
			}

			var result = new List<OutlookItem>();
			// This is an intersection: a relation from the first item is kept only when every
			// other item has a match on target guid, type and both object type ids. For example,
			// items sharing contacts A and B, where one also has C, keep A and B.
			foreach (var relation in allRelations[0])
			{
				bool relationIncluded = true;
				for (int relationListsIndex = 1; relationListsIndex < allRelations.Count; relationListsIndex++)
				{
					if (relationIncluded && !IsRelationIncluded(allRelations[relationListsIndex].ToArray(), relation))
					{
						relationIncluded = false;
					}
				}

				if (relationIncluded)
				{
					result.Add(relation);
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Gets list of possible to merge field names from provided items.
		/// </summary>
		/// <param name="items">Items, we are reading fields from.</param>
		/// <param name="folderName">Folder of items that we need to merge.</param>
		/// <param name="systemFields"><see cref="IEnumerable{T}"/> of all system fields, we are not working with.</param>
		/// <param name="copyItemRules">Item copy/merge rules, loaded for folder (name, type?) of items that we are merging.</param>
		/// <returns>Array of names of user fields that should be merged.</returns>
		private string[] GetListOfFieldNamesFromItems(OutlookItem[] items, string folderName, IEnumerable<string> systemFields, CopyItemRules copyItemRules)
		{
			var listOfFields = new List<string>();
			foreach (var originalItem in items)
			{
				foreach (var field in originalItem.ColumnNames)
				{
					// FileAs, fields the rules forbid and fields listed as system fields are
					// excluded. Duplicates across items are added only once.
					if (field != "FileAs" && !listOfFields.Contains(field))
					{
						if (copyItemRules.CanCopyField(field))
						{
							if (!systemFields.Contains(field))
							{
								listOfFields.Add(field);
							}
						}
					}
				}
			}

			return listOfFields.ToArray();
		}

		/// <summary>
		/// Checks if all items that should be merged have same currency on them.
		/// </summary>
		/// <param name="carts">Carts that we want to merge.</param>
		/// <returns>True, if currency on all carts is same, otherwise false.</returns>
		private bool AreAllCartsHavingTheSameCurrency(OutlookItem[] carts)
		{
			return OutlookItemUtility.HaveAllOutlookItemsSameValueInField(carts, "CurrencyEn");
		}

		/// <summary>
		/// Checks if provided relation is included in collection of existing relations.
		/// </summary>
		/// <param name="relations">A list of existing relations.</param>
		/// <param name="relationToCheck">Relation that we want to check.</param>
		/// <returns>True, if relation is already included in collection, otherwise false.</returns>
		private static bool IsRelationIncluded(OutlookItem[] relations, OutlookItem relationToCheck)
		{
			foreach (var relation in relations)
			{
				if (relation.GetString("ItemGUID2") == relationToCheck.GetString("ItemGUID2") 
					&& relation.GetString("RelationType") == relationToCheck.GetString("RelationType") 
					&& relation.GetInteger("ObjectTypeID1") == relationToCheck.GetInteger("ObjectTypeID1") 
					&& relation.GetInteger("ObjectTypeID2") == relationToCheck.GetInteger("ObjectTypeID2"))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets unique value for a particular field that should be in every new item.
		/// </summary>
		/// <param name="originalItem">Orignal item used for creation of new.</param>
		/// <param name="fieldName">Name of field that need to contain unique value.</param>
		/// <returns>Unique value that can be used as a field value.</returns>
		private string GetUniqueFieldValue(OutlookItem originalItem, string fieldName)
		{
			string originalValue = originalItem.GetString(fieldName, string.Empty);

			string devidedWith = StaticCachedResourceStringManager.GetResourceString(typeof(FormManager).Assembly, "Copy");

			// For example, "Acme" becomes "Acme - Copy", then "Acme - Copy (2)"; an empty value
			// starts from the title-cased resource word. Records with ItemState 3 are ignored when
			// testing whether a value is already taken.
			var copyName = !string.IsNullOrEmpty(originalValue) ? originalValue + " - " + devidedWith :
				System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(devidedWith);

			string newValue;
			int count = 1;
			do
			{
				newValue = copyName + (count > 1 ? $" ({count})" : "");
				count++;
			}
			while (ItemStore.CountItems($"[{fieldName}] = N'{Utility.EscapeStringForSQLQuery(newValue)}' AND [ItemState] <> 3", originalItem.FolderName) > 0);

			return newValue;
		}

		protected virtual void ShowProgressDialog(ProgressDialog progressDialog)
		{
			progressDialog.ShowDialog();
		}

		protected void RunBackgroundActionWithProgressDialog(string progressText, BackgroundWorkerProgressDialog.ProgressDoWorkAction action, Action<RunWorkerCompletedEventArgs> workCompleted = null, bool reportsProgress = true, bool supportsCancellation = false)
		{
			var parentWindow = GetOutlookActiveExplorerWindowWrapper();
			RunBackgroundActionWithProgressDialog(parentWindow, progressText, action, workCompleted, reportsProgress, supportsCancellation);
		}

		public virtual void RunBackgroundActionWithProgressDialog(IWin32Window parentWindow, string progressText, BackgroundWorkerProgressDialog.ProgressDoWorkAction action, Action<RunWorkerCompletedEventArgs> workCompleted = null, bool reportsProgress = true, bool supportsCancellation = false, bool raiseExceptionOnCallingThread = false)
		{
			using (var dialog = new StaBackgroundWorkerProgressDialog(parentWindow, action, workCompleted))
			{
				dialog.ProgressText = progressText;
				dialog.ReportsProgress = reportsProgress;
				dialog.SupportsCancellation = supportsCancellation;
				dialog.RaiseExceptionOnCallingThread = raiseExceptionOnCallingThread;
				dialog.Run();
			}
		}

		public virtual WindowWrapper GetOutlookActiveExplorerWindowWrapper()
		{
			var handle = jalsaRen.Core.OutlookAccess.OutlookApplicationManager.Instance.ActiveExplorerHandle;
			if (handle == IntPtr.Zero)
			{
				return null;
			}
			return new WindowWrapper(handle);
		}

		private static string GetFormManagerResourceString(string resourceKey)
		{
			return StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(FormManager)), resourceKey);
		}

		private struct FormDescriptor
		{
			internal ItemIdentificator ItemIdentificator { get; set; }
			internal Dictionary<string, object> Changes { get; set; }
			internal Point Location { get; set; }
			internal Size Size { get; set; }

			internal void GetLocationAndSizeFromForm(IDataItemDetailForm form)
			{
				if (form is OutlookForm formWrapper)
				{
					Location = ((Form)formWrapper).Location;
					Size = ((Form)formWrapper).Size;
					return;
				}

				if (form is ItemDetailWindow window)
				{
					Location = new Point(Convert.ToInt32(window.Left), Convert.ToInt32(window.Top));
					Size = new Size(Convert.ToInt32(window.Width), Convert.ToInt32(window.Height));
					return;
				}
				throw new NotImplementedException();
			}

			internal void ApplyLocationAndSizeToForm(IDataItemDetailForm form)
			{
				var factor = DevExpress.Skins.DpiProvider.Default.DpiScaleFactor;
				if (form is OutlookForm formWrapper)
				{
					((Form) formWrapper).Size = new Size(Convert.ToInt32(Size.Width * factor), Convert.ToInt32(Size.Height * factor));
					((Form)formWrapper).Location = Location;
					return;
				}

				if (form is ItemDetailWindow window)
				{
					// WPF windows receive pixel values divided by the DPI factor. For example,
					// 1500 at a factor of 1.5 gives 1000.
					window.Left = Location.X / factor;
					window.Top = Location.Y / factor;
					window.Width = Size.Width / factor;
					window.Height = Size.Height / factor;
					return;
				}
				throw new NotImplementedException();
			}
		}
	}
}
