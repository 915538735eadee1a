using jalsaRen.Core;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Net;
using jalsaRen.Core.Office.Base;
using jalsaRen.Core.Office.Controllers;
using jalsaRen.Core.Office.Import;
using jalsaRen.Core.Office.Interfaces;
using jalsaRen.Core.Office.Interop;
using jalsaRen.Core.Office.Interop.CustomTaskPane;
using jalsaRen.Core.Office.Interop.Extensibility;
using jalsaRen.Core.Office.Interop.Ribbon;
using jalsaRen.Core.Office.Wrappers;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.Telephony;
using jalsaRen.Core.Threading;
using jalsaRen.Resources;
using jalsaRen.Core.Office.Win32;
using jalsaRen.Core.OutlookAccess.Folders;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Resources.Base;
using Microsoft.Win32;
using System.IO;
using Microsoft.VisualBasic;
using System.Drawing;
using OutlookImportThread = jalsaRen.Core.Office.Import.OutlookImportThread;
using Thread = System.Threading.Thread;

namespace jalsaRen.Core.Office.Addins.OutlookAddin
{
#if IN_OUTLOOK
	[GuidAttribute("37E54EC5-478F-4705-A380-C0478BF75898"), ProgId("jalsaRenAddin.Connect"), ComVisible(true)]
	public partial class Connect : Component, IRibbonActionHandler, IDTExtensibility2, jalsaRen.Core.Office.Interop.Ribbon.IRibbonExtensibility,
		jalsaRen.Core.Office.Interop._FormRegionStartup, jalsaRen.Core.Office.Interop.CustomTaskPane.ICustomTaskPaneConsumer
	{
		#region Nested types
		private delegate object ActionWithReturnValue<T>(T obj);
		private delegate void Click(CommandBarButton ctrl, ref bool cancelDefault);
		#endregion
		#region Constants and Fields
		private const string CALENDAR_ADDIN_NAME = "Calendar";
		private const string CONTACTS_ADDIN_NAME = "Contacts";
		private const string EMAILS_ADDIN_NAME = "Emails";
		private const string TASKS_ADDIN_NAME = "Tasks";
		private const string MENU_BAR_CAPTION = "jalsaRen-CRM";
		private const string MENU_TAG = "Menu." + MENU_BAR_CAPTION;
		private static readonly string[] _homeTabNames = new[] { "TabMail", "TabCalendar", "TabContacts", "TabTasks", "TabNotes", "TabJournals" };
		private static readonly string[] _buttonsUpdatingUiOnSelectionChangedIdentifiers = new[] { "jalsaRen_Save", "GTD_Separator", "GTD_Categorize", "GTD_Today", "GTD_Tomorrow", "GTD_Custom" };
		private static readonly Bitmap _emptyImage = new Bitmap(1, 1);
		protected jalsaRen.Core.Office.Interop.Ribbon.IRibbonUI ribbonUI;
		private CommandBar modulesBar;
		private CommandBar standardBar;
		private CommandBar viewPlanBar;
		private CommandBarPopup categorizePopUp;
		private CommandBarButton classicListViewButton;
		private CommandBarButton userWorkCommitmentButton;
		private CommandBarButton userAvailableResourcesButton;
		private CommandBarButton projectResourcePlanButton;
		private AddinSettings addinSettings;
		private jalsaRen.Core.OutlookAccess.Application outlookApplication;
		private OutlookAddinRibbonHelper ribbonHelper;
		private Outlook.ExplorerEvents_Event explorerEvents;
		private Outlook.Explorer mainExplorer;
		private SubclassedWindow subclassedWindow;
		private bool buttonsEnabled;
		private FolderBase[] deletedItemsFolders;
		private System.Windows.Forms.Timer timer;
		private IContainer components;
		private static DomainSetupHelper _domainSetupHelper;
		private readonly Dictionary<string, ConnectBase> individualAddinsCollection = new Dictionary<string, ConnectBase>(4);
		#endregion

		#region Constructor & Initialization

		static Connect()
		{
			_domainSetupHelper = new DomainSetupHelper();
			try
			{
				ProfileOptimization.SetProfileRoot(ApplicationSettings.GetOptimizationProfilesPath());
				ProfileOptimization.StartProfile("jalsaRenAddin.Profile");
			}
			catch
			{
				Logger.LogError("Could not create JIT optimization profile.");
			}
			_domainSetupHelper.SetUp();
		}

		private void InitializeFormManager()
		{
			FormManager formManagerInstance = FormManager.Instance;
		}

		private void RecreateDatabaseStructureAfterClientUpdate()
		{
			string newVersion = RegistrySettings.GetStringSetting("Version", "1.0.0.0", "Software\\Memos\\jalsaRen Outlook Client", false);
			string oldVersion = RegistrySettings.GetStringUserSetting("Version", "1.0.0.0", "Software\\Memos\\jalsaRen Outlook Client", false);

			Logger.LogDebug("Checking client version, local machine version = '" + newVersion + "', current user version = '" + oldVersion + "'");
			if (!newVersion.Equals(oldVersion))
			{
				RegistrySettings.SaveUserSetting("Version", newVersion, "Software\\Memos\\jalsaRen Outlook Client", false);

				ApplicationSettings.DatabaseStructureCreated = false;
				if (VersionManager.IsSynchronizeAllRequiredAfterUpdate(new Version(newVersion), new Version(oldVersion)))
				{
					ApplicationSettings.Synchronized = false;
				}

				if (Directory.Exists(ApplicationSettings.CefCachePath))
				{
					Directory.Delete(ApplicationSettings.CefCachePath, true);
				}
			}
		}

		private bool IsUserNameChangeRequested(out string newUserName)
		{
			newUserName = ApplicationSettings.UserNameChangeRequest;

			if (string.IsNullOrEmpty(newUserName))
			{
				return false;
			}
			return true;
		}

		private bool CheckSqlService()
		{
			if (string.IsNullOrEmpty(ApplicationSettings.DatabaseConnectionString))
			{
				return true;
			}

			bool sqlServiceReady = false;
			using (BackgroundWorkerProgressDialog progressDialog = new BackgroundWorkerProgressDialog(new WindowWrapper(outlookApplication.ActiveExplorerHandle),
				delegate(IProgressReporter reporter)
					{
						SqlServerStarter sqlStarter = new SqlServerStarter(ApplicationSettings.DatabaseConnectionString);
						if (sqlStarter.IsStartRequired())
						{
							sqlServiceReady = sqlStarter.Start();

							if (!sqlServiceReady)
							{
								return;
							}
						}
						sqlServiceReady = DataStorage.TryConnectionToServer(3);
					}))
			{
				progressDialog.ProgressText = this.GetResourceString("CHECKING_DATABASE_CONNECTION");
				progressDialog.Run();
			}

			if (!sqlServiceReady)
			{
				Logger.LogWarning("Unable to start SQL service");
				return false;
			}

			string newUserName;
			if (IsUserNameChangeRequested(out newUserName))
			{
				try
				{
					Utility.ChangeUserName(newUserName);
					ApplicationSettings.RemoveUserNameChangeRequest();
				}
				catch (Exception)
				{
					MessageBoxHelper.Warn(this.GetResourceString("UserNameChangeRequestCouldNotBeProcessed"));
				}
			}

			return true;
		}

		#endregion

		#region IDTExtensibility2 members

		public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
		{
			try
			{
				if (removeMode != ext_DisconnectMode.ext_dm_HostShutdown)
				{
					DisconnectFromInternetExplorer();
				}
				Quit();
			}
			catch (Exception ex)
			{
				Logger.LogError("Error in OnDisconnection method", ex);
			}
		}

		private void DisconnectFromInternetExplorer()
		{
			string currentUrl = GetCurrentUrl();

			if ((currentUrl ?? string.Empty).StartsWith(ApplicationSettings.WebServerAddress))
			{
				GoToUrl(OfficeUtils.GetOutlookTodayUrl(), false);
			}
		}

		public void OnAddInsUpdate(ref Array custom)
		{
		}

		public void OnStartupComplete(ref Array custom)
		{
		}

		public void OnBeginShutdown(ref Array custom)
		{
		}

		#endregion

		private void OnStartupComplete()
		{
			ApplicationSettings.SetCurrentUICulture();

			if (outlookApplication == null)
			{
				return;
			}

			ExecuteForEachIndividualAddin(addin => addin.OnStartupCompleted());

			InitializeDeletedItemsEvent();
		}

		private void UpdateOutlookProfileName()
		{
			string previousOutlookProfileName = ApplicationSettings.OutlookProfileName;
			string currentOutlookProfileName = outlookApplication.OutlookProfileName;

			if (previousOutlookProfileName != currentOutlookProfileName)
			{
				// different Outlook profile = recreate rules, sender in envelop is per profile
				ApplicationSettings.TrackingRuleCreated = false;
			}

			ApplicationSettings.OutlookProfileName = currentOutlookProfileName;
		}

		private void StartTimer()
		{
			timer.Enabled = true;
		}

		private void OutlookApplication_NewInspector(object sender, GenericEventArgs<Inspector> e)
		{
			ExecuteForEachIndividualAddin(addin => addin.InvokeNewInspector(e.Argument));
		}

		private void Explorer_SelectionChange()
		{
			try
			{
				if (outlookApplication.OutlookVersionType <= OfficeVersionType.Office2007)
				{
					SetMenuAndToolbarButtonsState();
				}
				else
				{
					OnSelectionChanged();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unknown error in Explorer_SelectionChange", ex);
			}
		}

		private void OutlookApplication_Quit()
		{
			try
			{
				Quit();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unknown error in OutlookApplication_Quit", ex);
			}
		}

		private void SystemEvents_TimeChanged(object sender, EventArgs e)
		{
			CultureInfo.CurrentCulture.ClearCachedData();
		}

		private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			ErrorForm.DumpException("Unhandled exception", e.Exception);
		}

		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			ErrorForm.DumpException("Unhandled exception", e.ExceptionObject as Exception);
		}

		private void StartAgent()
		{
			AgentLoader.Start(!ApplicationSettings.IsDatabaseReady || (!ApplicationSettings.SynchronizeContactsOnStart && !ApplicationSettings.SynchronizeTasksOnStart));

			agentLoader.WorkerSupportsCancellation = false;
			agentLoader.DoWork += agentLoader_DoWork;
			agentLoader.RunWorkerCompleted += agentLoader_RunWorkerCompleted;
			agentLoader.RunWorkerAsync(null);
		}

		private void agentLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				Logger.LogError("Unable to initialize Agent", e.Error);
				return;
			}

			if (!AgentLoader.Initialized)
			{
				Logger.LogError("AgentLoader is not initialized");
				return;
			}

			OnAgentLoaded();
		}

		private void agentLoader_DoWork(object sender, DoWorkEventArgs e)
		{
			while (!AgentLoader.Initialized)
			{
				Thread.Sleep(500);
			}
		}

		private bool tryCreateRule = true;
		private readonly jalsaRen.Core.Threading.BackgroundWorker agentLoader = new jalsaRen.Core.Threading.BackgroundWorker();

		private void OnAgentLoaded()
		{
			buttonsEnabled = true;
			UpdateAllButtons();

			if (ApplicationSettings.IsDatabaseReady)
			{
				DoInitialImportOfAutomaticallySynchronizedItems();
			}

			AgentLoader.InitializeTelephony();
		}

		private void DoInitialImportOfAutomaticallySynchronizedItems()
		{
			if (!ApplicationSettings.SynchronizeContactsOnStart && !ApplicationSettings.SynchronizeTasksOnStart)
			{
				return;
			}

			BackgroundWorkerProgressDialog.ProgressDoWorkAction doWorkAction = delegate(IProgressReporter reporter)
			{
				try
				{
					ControlPermissions controlPermissions = new ControlPermissions(FormManager.Instance.ItemStore);
					if (ApplicationSettings.SynchronizeContactsOnStart && controlPermissions.IsExportEnabled(CONTACTS_ADDIN_NAME))
					{
						reporter.ReportProgress(0, StaticCachedResourceStringManager.GetResourceString(typeof(OutlookImportManager).Assembly, "MESSAGE_FIRST_CONTACT_SYNC_TITLE"));

						InitialContactSynchronizator contactSynchronizator = null;
						FormManager.Instance.ItemStore.ExecuteWithClientVersion("ImportFromOutlook", delegate(IItemStore itemStore)
							{
								contactSynchronizator =
								new InitialContactSynchronizator(OutlookApplicationManager.GetInstanceWhenAvailable(), itemStore as IOutlookItemStore, reporter);
								contactSynchronizator.Start();
							});

						if (contactSynchronizator.ImportedOutlookContacts.Any())
						{
							AgentLoader.ExecuteActionInGuiThread(delegate
							{
								CategorizeContacts.ShowCategorizeDialog(FormManager.Instance.ItemStore, contactSynchronizator.ImportedOutlookContacts.ToArray(), true);
							});
						}
					}

					if (ApplicationSettings.SynchronizeTasksOnStart && controlPermissions.IsExportEnabled(TASKS_ADDIN_NAME))
					{
						reporter.ReportProgress(0, StaticCachedResourceStringManager.GetResourceString(typeof(OutlookImportManager).Assembly, "MESSAGE_FIRST_TASKS_SYNC_TITLE"));

						FormManager.Instance.ItemStore.ExecuteWithClientVersion("ImportFromOutlook", delegate(IItemStore itemStore)
							{
								new InitialTaskSynchronizator(OutlookApplicationManager.GetInstanceWhenAvailable(), itemStore as IOutlookItemStore, reporter).Start();
							});
					}
					AgentLoader.StartSynchronizationThread();
				}
				finally
				{
					OutlookApplicationManager.DisposeCurrentThreadInstance();
				}
			};

			BackgroundWorkerProgressDialog progressDialog = new StaBackgroundWorkerProgressDialog(new WindowWrapper(outlookApplication.ActiveExplorerHandle),
				doWorkAction);

			progressDialog.SupportsCancellation = false;
			progressDialog.ReportsProgress = true;
			progressDialog.Run();
		}

		private void UpdateAllButtons()
		{
			if (outlookApplication.OutlookVersionType >= OfficeVersionType.Office2010)
			{
				if (ribbonUI != null)
				{		
					ribbonUI.Invalidate();
					return;
				}
			}
			else
			{
				SetMenuAndToolbarButtonsState();
			}
		}

		private readonly NavigationControlsBuilder navigationControlsBuilder = new NavigationControlsBuilder(true);

		private void CreateNavigationControls()
		{
			if (outlookApplication.OutlookVersionType <= OfficeVersionType.Office2007)
			{
				CreateMenu();
				CreateToolbars();
			}
			else
			{
				Assembly officeAssembly = Assembly.GetExecutingAssembly();
				StaticCachedResourceStringManager.CacheResourceStrings(officeAssembly, "jalsaRen.Core.Office");
				ImageResourceManager.CacheResourceImages(officeAssembly, "jalsaRen.Core.Office.Resources");
			}
		}

		private void CreateMenu()
		{
			CommandBar standardMenuBar = ((CommandBars)mainExplorer.CommandBars)["Menu Bar"];
			CommandBarPopup menu = navigationControlsBuilder.CreatePopUp(standardMenuBar, MENU_TAG, standardMenuBar.Controls.Count, true, true);
			menu.Enabled = buttonsEnabled;
			menu.Caption = MENU_BAR_CAPTION;
			CreateCommandBarNew(menu.CommandBar, MENU_TAG);
			CreateCommandBarGoTo(menu);
			CreateCommandBarTools(menu, MENU_TAG);
			CreateCommandBarOptions(menu, MENU_TAG);
			CreateCommandBarHelp(menu, MENU_TAG);
		}

		private const string SEARCH_TOOLBAR_TAG = "SearchMenu.jalsaRen-CRM";
		private const string QUICK_TOOLBAR_TAG = "QuickToolbar";

		private void CreateToolbars()
		{
			standardBar = navigationControlsBuilder.CreateCommandBar(mainExplorer.CommandBars, "jalsaRen Standard");
			standardBar.Visible = false;
			CommandBarPopup menu = navigationControlsBuilder.CreatePopUp(standardBar, SEARCH_TOOLBAR_TAG);
			menu.Caption = MENU_BAR_CAPTION;
			menu.TooltipText = "jalsaRen Toolbar";
			menu.Enabled = buttonsEnabled;

			CreateCommandBarTools(menu, SEARCH_TOOLBAR_TAG);
			CreateCommandBarOptions(menu, SEARCH_TOOLBAR_TAG);
			CreateCommandBarHelp(menu, SEARCH_TOOLBAR_TAG);

			CreateCommandBarSearch(standardBar);
			CreateCommandBarHub(standardBar);
			CreateCommandBarGtdControls(standardBar);

			modulesBar = navigationControlsBuilder.CreateCommandBar(mainExplorer.CommandBars, "jalsaRen Modules");
			modulesBar.Visible = false;
			CreateCommandBarNew(modulesBar, QUICK_TOOLBAR_TAG);
			CreateQuickToolbar(modulesBar);

			viewPlanBar = navigationControlsBuilder.CreateCommandBar(mainExplorer.CommandBars, "jalsaRen Folder Views");
			viewPlanBar.Visible = false;
			CreateCommandBarViewPlan(viewPlanBar);

			LoadToolBarsPosition();

			standardBar.Visible = true;
			modulesBar.Visible = true;
		}

		private void SaveToolBarsPosition()
		{
			SaveToolBarPosition(modulesBar, "Modules");
			SaveToolBarPosition(standardBar, "Standard");
			SaveToolBarPosition(viewPlanBar, "ViewPlan");
		}

		private void SaveToolBarPosition(CommandBar commandBar, string commandBarName)
		{
			RegistrySettings.SaveUserSetting("ToolBar" + commandBarName + "Left", commandBar.Left, "Software\\Memos\\jalsaRen Outlook Client\\Layouts");
			RegistrySettings.SaveUserSetting("ToolBar" + commandBarName + "Top", commandBar.Top, "Software\\Memos\\jalsaRen Outlook Client\\Layouts");
			RegistrySettings.SaveUserSetting("ToolBar" + commandBarName + "RowIndex", commandBar.RowIndex, "Software\\Memos\\jalsaRen Outlook Client\\Layouts");
			RegistrySettings.SaveUserSetting("ToolBar" + commandBarName + "Position", GetPositionEnumValue(commandBar.Position), "Software\\Memos\\jalsaRen Outlook Client\\Layouts", false);
		}

		private void LoadToolBarsPosition()
		{
			LoadToolBarPosition(standardBar, "Standard", 0);
			LoadToolBarPosition(modulesBar, "Modules", 1);
			LoadToolBarPosition(viewPlanBar, "ViewPlan", 1);
		}

		private void LoadToolBarPosition(CommandBar commandBar, string commandBarName, int defaultLeftValue)
		{
			commandBar.RowIndex = RegistrySettings.GetDWordUserSetting("ToolBar" + commandBarName + "RowIndex", 3, "Software\\Memos\\jalsaRen Outlook Client\\Layouts");
			commandBar.Position = GetPositionEnumValue(RegistrySettings.GetStringUserSetting("ToolBar" + commandBarName + "Position", "Top", "Software\\Memos\\jalsaRen Outlook Client\\Layouts", false));
			commandBar.Top = RegistrySettings.GetDWordUserSetting("ToolBar" + commandBarName + "Top", 50, "Software\\Memos\\jalsaRen Outlook Client\\Layouts");
			commandBar.Left = RegistrySettings.GetDWordUserSetting("ToolBar" + commandBarName + "Left", defaultLeftValue, "Software\\Memos\\jalsaRen Outlook Client\\Layouts");
		}

		private MsoBarPosition GetPositionEnumValue(object position)
		{
			switch ((string)position)
			{
				case "Left":
					return MsoBarPosition.msoBarLeft;
				case "Top":
					return MsoBarPosition.msoBarTop;
				case "Right":
					return MsoBarPosition.msoBarRight;
				case "Bottom":
					return MsoBarPosition.msoBarBottom;
				case "Popup":
					return MsoBarPosition.msoBarPopup;
				case "Floating":
					return MsoBarPosition.msoBarFloating;
				case "MenuBar":
					return MsoBarPosition.msoBarMenuBar;
				default:
					return MsoBarPosition.msoBarTop;
			}
		}

		private string GetPositionEnumValue(MsoBarPosition position)
		{
			switch (position)
			{
				case MsoBarPosition.msoBarLeft:
					return "Left";
				case MsoBarPosition.msoBarTop:
					return "Top";
				case MsoBarPosition.msoBarRight:
					return "Right";
				case MsoBarPosition.msoBarBottom:
					return "Bottom";
				case MsoBarPosition.msoBarPopup:
					return "Popup";
				case MsoBarPosition.msoBarFloating:
					return "Floating";
				case MsoBarPosition.msoBarMenuBar:
					return "MenuBar";
				default:
					return string.Empty;
			}
		}

		private void CreateCommandBarViewPlan(CommandBar commandBar)
		{
			classicListViewButton = AddButton(commandBar, "JALSAREN_FOLDER_VIEW_CLASSIC", "jalsaRen_Folder_Views_Classic", "List", GoToViewPlan_Click, false, true, true, "JALSAREN_FOLDER_VIEW_CLASSIC", null, false);
			userWorkCommitmentButton = AddButton(commandBar, "JALSAREN_USERS_VIEW_PLAN", "jalsaRen_Folder_Views_WorkCommitment", "UserCommitment", GoToViewPlan_Click, false, true, true, "JALSAREN_USERS_VIEW_PLAN", null, false);
			userAvailableResourcesButton = AddButton(commandBar, "JALSAREN_USERS_VIEW_AVAILABLERESOURCES", "jalsaRen_Folder_Views_AvailableResources", "UserAvailableResources", GoToViewPlan_Click, false, true, true, "JALSAREN_USERS_VIEW_AVAILABLERESOURCES", null, false);
			projectResourcePlanButton = AddButton(commandBar, "JALSAREN_PROJECTS_VIEW_PLAN", "jalsaRen_Folder_Views_ResourcePlan", "ProjectAssignments", GoToViewPlan_Click, false, true, true, "JALSAREN_PROJECTS_VIEW_PLAN", null, false);
		}

		private void CreateCommandBarHub(CommandBar commandBar)
		{
			AddButton(commandBar, "JALSAREN_MENU_JALSAREN_TODAY", SEARCH_TOOLBAR_TAG + ".jalsaRenToday", "Hub", GoTo_Click, true, true, true, "JALSAREN_MENU_JALSAREN_TODAY");
		}

		private void CreateCommandBarGtdControls(CommandBar commandBar)
		{
			categorizePopUp = navigationControlsBuilder.CreatePopUp(commandBar, QUICK_TOOLBAR_TAG + ".GTD_Categorize");
			categorizePopUp.Caption = this.GetResourceString("GTD_Categorize_Label");
			categorizePopUp.TooltipText = this.GetResourceString("GTD_Today_SuperTip");
			categorizePopUp.Enabled = buttonsEnabled;
			categorizePopUp.BeginGroup = true;

			AddButton(commandBar, "GTD_Today_Label", QUICK_TOOLBAR_TAG + ".GTD_Today", "FlagToday", OnGtdControlClick, false, true, true, "GTD_Today_SuperTip");
			AddButton(commandBar, "GTD_Tomorrow_Label", QUICK_TOOLBAR_TAG + ".GTD_Tomorrow", "FlagTomorrow", OnGtdControlClick, false, true, true, "GTD_Tomorrow_SuperTip");
			AddButton(commandBar, "GTD_Custom_Label", QUICK_TOOLBAR_TAG + ".GTD_Custom", "FlagToday", OnGtdControlClick, false, true, true, "GTD_Custom_SuperTip");
		}

		private void CreateQuickToolbar(CommandBar quickBar)
		{
			string keyTemplate = QUICK_TOOLBAR_TAG + ".";
			for (int i = 0; i < addinSettings.MainToolbar.Main.Length; i++)
			{
				AddinSettings.ButtonView button = addinSettings.MainToolbar.Main[i];
				AddinSettings.ToolbarItemButton folder = addinSettings.GetButton(button.Folder);
				bool beginGroup = button.BeginGroup;
				bool isEnabled = IsModuleEnabled(button.Folder);

				if (i == 0)
				{
					beginGroup = true;
				}
				AddButton(quickBar, folder.DisplayName, keyTemplate + button.Folder, folder.Folder, GoTo_Click, beginGroup, false, true, folder.DisplayName, null, isEnabled);
			}

			if (AddinsHelper.IsModuleAccessible("Reports"))
			{
				AddButton(quickBar, "JALSAREN_MENU_JALSAREN_REPORTS", keyTemplate + "jalsaRenReports", "Reports", GoTo_Click, true);
			}
		}

		private void CreateCommandBarHelp(CommandBarPopup menu, string menuBar)
		{
			string key = menuBar + ".Help";
			CommandBarPopup help = navigationControlsBuilder.CreatePopUp(menu.CommandBar, key);
			help.Caption = this.GetResourceString("JALSAREN_MENU_HELP");
			help.BeginGroup = true;
			AddWebButton(help, "JALSAREN_MENU_SUPPORT_CENTER", key + ".SupportCenter", "Help");
			AddWebButton(help, "JALSAREN_MENU_JALSAREN_ONLINE", key + ".Online", "jalsaRenOnline", true);
			AddAboutButton(help, "JALSAREN_MENU_ABOUT_JALSAREN", key + ".AboutJalsaren", true);
		}

		private void CreateCommandBarOptions(CommandBarPopup menu, string menuBar)
		{
			string key = menuBar + ".Options";
			CommandBarPopup options = navigationControlsBuilder.CreatePopUp(menu.CommandBar, key);
			options.Caption = this.GetResourceString("JALSAREN_MENU_OPTIONS");

			AddSettingsButton(options, "JALSAREN_MENU_JALSAREN_SETTINGS", key + ".Settings", "Settings");
			AddAdministrationSettingsButton(options, "JALSAREN_MENU_ADMINISTRATION_SETTINGS", key + ".AdministrationSettings", "AdministrationSettings", true);
			AddCommercialOfferBrowserButton(options, "JALSAREN_MENU_COMMERCIAL_OFFER_BROWSER", key + ".CommercialOfferBrowser", "CommercialOfferBrowser", true);
		}

		private void CreateCommandBarTools(CommandBarPopup menu, string menuBar)
		{
			string key = menuBar + ".Tools";
			CommandBarPopup tools = navigationControlsBuilder.CreatePopUp(menu.CommandBar, key);
			tools.Enabled = buttonsEnabled;
			tools.Caption = this.GetResourceString("JALSAREN_MENU_TOOLS");
			tools.BeginGroup = true;

			CommandBarPopup importButton = navigationControlsBuilder.CreatePopUp(tools.CommandBar, key + ".Import");
			importButton.Caption = this.GetResourceString("JALSAREN_MENU_IMPORT");
			AddImportButton(importButton, "JALSAREN_MENU_SELECTED_CONTACTS", key + ".Import.AddContact", "SaveToeWay");
			AddImportButton(importButton, "JALSAREN_MENU_SELECTED_EMAILS", key + ".Import.AddEmail", "SaveToeWay");
			AddImportButton(importButton, "JALSAREN_MENU_IMPORT_XLS", key + ".Import.ImportFromXLS", "ImportXls");
			AddActionButton(importButton, "JALSAREN_IMPORT_CREATE_TEMPLATE", key + ".Import.XlsTemplateExport", "SaveXlsTemplate", true);

			CommandBarPopup exportButton = navigationControlsBuilder.CreatePopUp(tools.CommandBar, key + ".Export");
			exportButton.Caption = this.GetResourceString("JALSAREN_MENU_EXPORT");
			AddActionButton(exportButton, "JALSAREN_MENU_XLS_FORMAT", key + ".Export.XlsExport", "ExportXls");
			AddActionButton(exportButton, "JALSAREN_MENU_XML_FORMAT", key + ".Export.XmlExport", "ExportXml");

			AddActionButton(tools, "JALSAREN_MENU_BULK_PRINT", key + ".Print", "BulkPrint", true);
		}

		private void CreateCommandBarNew(CommandBar commandBar, string menuBar)
		{
			string key = menuBar + ".New";
			CommandBarPopup newItem = navigationControlsBuilder.CreatePopUp(commandBar, key);
			newItem.Enabled = buttonsEnabled;
			newItem.Caption = this.GetResourceString("JALSAREN_MENU_NEW");
			newItem.TooltipText = "jalsaRen Toolbar";

			foreach (AddinSettings.ButtonView button in addinSettings.MainToolbar.New)
			{
				AddinSettings.ToolbarItemButton folder = addinSettings.GetButton(button.Folder);
				bool isEnabled = IsModuleEnabled(button.Folder);
				AddNewFileButton(newItem, folder.ItemDisplayName, key + "." + button.Folder, folder.Folder, button.BeginGroup, true, isEnabled);
			}
		}

		private void CreateCommandBarGoTo(CommandBarPopup menu)
		{
			const string key = "Menu." + MENU_BAR_CAPTION + ".GoTo";
			CommandBarPopup goTo = navigationControlsBuilder.CreatePopUp(menu.CommandBar, key);
			goTo.Caption = this.GetResourceString("JALSAREN_MENU_GO_TO");

			AddGoToButton(goTo, "JALSAREN_MENU_JALSAREN_TODAY", key + ".jalsaRenToday", "Hub", true, false);
			for (int i = 0; i < addinSettings.MainToolbar.GoTo.Length; i++)
			{
				AddinSettings.ButtonView button = addinSettings.MainToolbar.GoTo[i];
				AddinSettings.ToolbarItemButton folder = addinSettings.GetButton(button.Folder);
				bool beginGroup = i == 0 || button.BeginGroup;
				bool isEnabled = IsModuleEnabled(button.Folder);

				AddGoToButton(goTo, folder.DisplayName, key + "." + button.Folder, folder.Folder, false, beginGroup, true, isEnabled);
			}

			if (AddinsHelper.IsModuleAccessible("Reports"))
			{
				AddGoToButton(goTo, "JALSAREN_MENU_JALSAREN_REPORTS", key + ".jalsaRenReports", "Reports", true, true);
			}
		}

		private void AddAdministrationSettingsButton(CommandBarPopup commandBar, string caption, string tag, string pictureName, bool beginGroup = false, bool temporary = true)
		{
			AddButton(commandBar.CommandBar, caption, tag, pictureName, AdministrationSettings_Click, beginGroup, true, true, null, null, true, temporary);
		}

		private void AddCommercialOfferBrowserButton(CommandBarPopup commandBar, string caption, string tag, string pictureName, bool beginGroup = false, bool temporary = true)
		{
			AddButton(commandBar.CommandBar, caption, tag, pictureName, CommercialOfferBrowser_Click, beginGroup, true, true, null, null, true, temporary);
		}

		private void AddSettingsButton(CommandBarPopup commandBar, string caption, string tag, string pictureName, bool beginGroup = false, bool temporary = true)
		{
			AddButton(commandBar.CommandBar, caption, tag, pictureName, Settings_Click, beginGroup, true, true, null, null, true, temporary);
		}

		private void AddWebButton(CommandBarPopup commandBar, string caption, string tag, string pictureName, bool beginGroup = false, bool temporary = true)
		{
			AddButton(commandBar.CommandBar, caption, tag, pictureName, GoToWeb_Click, beginGroup, true, true, null, null, true, temporary);
		}

		private void AddActionButton(CommandBarPopup commandBar, string caption, string tag, string pictureName, bool beginGroup = false, bool temporary = true, bool createPicture = true)
		{
			AddButton(commandBar.CommandBar, caption, tag, pictureName, DoAction_Click, beginGroup, true, createPicture, null, null, true, temporary);
		}

		private void AddNewFileButton(CommandBarPopup commandBar, string caption, string tag, string pictureName, bool beginGroup = false, bool temporary = true, bool visible = true)
		{
			AddButton(commandBar.CommandBar, caption, tag, pictureName, NewFile_Click, beginGroup, false, true, null, null, visible, temporary);
		}

		private void AddGoToButton(CommandBarPopup commandBar, string caption, string tag, string pictureName, bool useResources = true, bool beginGroup = false, bool temporary = true, bool visible = true)
		{
			AddButton(commandBar.CommandBar, caption, tag, pictureName, GoTo_Click, beginGroup, useResources, true, null, null, visible, temporary);
		}

		private void AddAboutButton(CommandBarPopup commandBar, string caption, string tag, bool beginGroup = false, bool temporary = true)
		{
			AddButton(commandBar.CommandBar, caption, tag, null, About_Click, beginGroup, true, true, null, null, true, temporary);
		}

		private CommandBarButton AddImportButton(CommandBarPopup commandBar, string caption, string tag, string pictureName, bool beginGroup = false, bool temporary = true, bool createPicture = true)
		{
			return AddButton(commandBar.CommandBar, caption, tag, pictureName, Import_Click, beginGroup, true, createPicture, null, null, true, temporary);
		}

		private string LoadRibbons()
		{
			string addinOutlookRibbon = jalsaRenResources.LoadStringFromResource(GetType(), "AddinOutlookRibbon.xml");
			string homeTabRibbon = jalsaRenResources.LoadStringFromResource(GetType(), "HomeTab.xml");

			AddinsHelper.AddGtdPanel(ref addinOutlookRibbon, AddinsHelper.GtdSeparatorPosition.AtTheBegining, false);
			AddinsHelper.AddGtdPanel(ref homeTabRibbon, AddinsHelper.GtdSeparatorPosition.None, true);

			PrepareNewTab(ref addinOutlookRibbon, "<!-- @@TAB_MAIL@@ -->", homeTabRibbon, "TabMail", "GroupMailRespond");
			PrepareNewTab(ref addinOutlookRibbon, "<!-- @@TAB_CALENDAR@@ -->", homeTabRibbon, "TabCalendar", "GroupCalendarArrange");
			PrepareNewTab(ref addinOutlookRibbon, "<!-- @@TAB_CALENDAR_TABLE_VIEW@@ -->", homeTabRibbon, "TabCalendarTableView", "GroupCalendarShare");
			PrepareNewTab(ref addinOutlookRibbon, "<!-- @@TAB_CONTACTS@@ -->", homeTabRibbon, "TabContacts", "GroupContactsOptions");
			PrepareNewTab(ref addinOutlookRibbon, "<!-- @@TAB_TASKS@@ -->", homeTabRibbon, "TabTasks", "GroupFollowUp");
			PrepareNewTab(ref addinOutlookRibbon, "<!-- @@TAB_NOTES@@ -->", homeTabRibbon, "TabNotes", "GroupNotesOptions");
			PrepareNewTab(ref addinOutlookRibbon, "<!-- @@TAB_JOURNALS@@ -->", homeTabRibbon, "TabJournals", "GroupJournalOptions");

			return addinOutlookRibbon;
		}

		private void UpdateRibbonsFolderViewsGroups()
		{
			ribbonUI.InvalidateControl("jalsaRen_Export_Import_Group");
			ribbonUI.InvalidateControl("jalsaRen_Export_To_Excel");
			ribbonUI.InvalidateControl("jalsaRen_Import_From_Excel");
			ribbonUI.InvalidateControl("jalsaRen_Import_Create_Template");
			ribbonUI.InvalidateControl("jalsaRen_Folder_Views");
			ribbonUI.InvalidateControl("jalsaRen_Folder_Views_Classic");
			ribbonUI.InvalidateControl("jalsaRen_Folder_Views_WorkCommitment");
			ribbonUI.InvalidateControl("jalsaRen_Folder_Views_AvailableResources");
			ribbonUI.InvalidateControl("jalsaRen_Folder_Views_ResourcePlan");

			InvalidateHomeTabsControls();
			InvalidateJalsarenTabControls();
		}

		#region IRibbonActionHandler implementation

		public void RibbonOnLoad(jalsaRen.Core.Office.Interop.Ribbon.IRibbonUI ribbon)
		{
			try
			{
				ribbonUI = ribbon;

				ExecuteForEachIndividualAddin(addin => addin.RibbonOnLoad(ribbon));
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unable to load ribbon", ex);
			}
		}

		public void RibbonOnAction(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control, bool pressed = false)
		{
			try
			{
				using (Inspector inspector = new Inspector(outlookApplication, (Outlook.Inspector)control.Context))
				{
					individualAddinsCollection.Values.Single(x => x.ItemTypeName == inspector.ItemTypeName).RibbonOnAction(inspector, control.Tag, pressed);
				}
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("RibbonOnAction failed", ex);
			}
		}

		public void RibbonOnMenuAction(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control, bool pressed = false)
		{
			try
			{
				using (Selection selection = new Selection(outlookApplication, (Outlook.Selection)control.Context))
				{
					var item = selection.GetItems<ItemBase>();
					var itemTypes = GetItemTypeNames(item);

					foreach (var itemTypeName in itemTypes)
					{
						individualAddinsCollection.Values.FirstOrDefault(x => x.ItemTypeName == itemTypeName).RibbonOnMenuAction(selection, control.Tag, pressed);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("RibbonOnMenuAction failed", ex);
			}
		}

		public void OnAttacmentMenuAction(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control, bool pressed = false)
		{
			try
			{
				using (Selection selection = new Selection(outlookApplication, (Outlook.Selection)control.Context))
				{
					individualAddinsCollection.Values.Single(x => x.ItemTypeName == "MailItem").RibbonOnMenuAction(selection, control.Tag, pressed);
				}
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("OnAttacmentMenuAction failed", ex);
			}
		}

		public stdole.IPictureDisp GetImage(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				string resourceImageName = ribbonHelper.GetImageResourceName(control.Tag);
				Image image;
				if (!string.IsNullOrEmpty(resourceImageName))
				{
					image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(resourceImageName, GetRibbonButtonNativeImageSize(control.Tag));
				}
				else
				{
					image = (ExecuteOnAddin(control, addin => addin.GetImage(control.Tag)) as Image) ?? _emptyImage;
				}
				return ImageConverter.ImageToIPicture(image);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get image", ex);

				return null;
			}
		}

		public string GetMenuLabel(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				using (Selection selection = new Selection(outlookApplication, (Outlook.Selection)control.Context))
				{
					return ExecuteOnAddin(selection, addin => addin.GetMenuLabel(control.Tag)) as string;
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get menu label", ex);

				return null;
			}
		}

		public string GetInspectorLabel(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				using (Inspector inspector = new Inspector(outlookApplication, (Outlook.Inspector)control.Context))
				{
					return ExecuteOnAddin(inspector.ItemTypeName, addin => addin.GetInspectorLabel(inspector, control.Tag)) as string;
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get inspector label", ex);

				return null;
			}
		}

		public bool GetButtonVisible(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				return ribbonHelper.GetVisible(control.Tag);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get button visibility status", ex);

				return false;
			}
		}

		public bool GetGtdRibbonControlEnabled(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				string controlTag = control.Tag;

				if (!buttonsEnabled)
				{
					return false;
				}

				bool isMaximumSelectedItemsCountExceeded;
				IEnumerable<IItemBase> items = GetContextItems(control, out isMaximumSelectedItemsCountExceeded);
				if (isMaximumSelectedItemsCountExceeded || items.IsEmpty())
				{
					return false;
				}

				return GtdBarControlsHelper.IsGtdButtonEnabled(FormManager.Instance.ItemStore, items, controlTag);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get GTD control enable state", ex);

				return false;
			}
		}

		public bool GetGtdRibbonControlVisible(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				if (!AddinsHelper.IsModuleAccessible(TASKS_ADDIN_NAME))
				{
					return false;
				}

				bool isMaximumSelectedItemsCountExceeded;
				IEnumerable<IItemBase> items = GetContextItems(control, out isMaximumSelectedItemsCountExceeded);

				if (isMaximumSelectedItemsCountExceeded || items.IsEmpty())
				{
					return false;
				}

				return IsGtdControlVisible(items);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get GTD control visible state", ex);

				return false;
			}
		}

		public bool GetNewMenuItemVisible(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				return ribbonHelper.GetNewMenuItemVisible(control.Tag);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get new menu item visible state", ex);

				return false;
			}
		}

		public bool GetNewMenuItemEnabled(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				return ribbonHelper.GetNewMenuItemEnabled(control.Tag);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get new menu item enabled state", ex);

				return false;
			}
		}

		public bool GetSeparatorVisible(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				switch (control.Tag)
				{
					case "Home_New_jalsaRen_Separator":
					case "Tab_New_jalsaRen_Separator":
						return OutlookAddinRibbonHelper.IsNewItemMenuVisible();
					case "Home_jalsaRen_CRM_MarketingLeadsProjects_Separator":
						return AddinsHelper.IsAnyOfModulesAccessible("Marketing", "Leads", "Projects");
					case "Home_jalsaRen_CRM_Companies_Separator":
						return AddinsHelper.IsAnyOfModulesAccessible("Companies", CONTACTS_ADDIN_NAME, TASKS_ADDIN_NAME);
					case "Tab_jalsaRen_CRM_Companies_Separator":
						return AddinsHelper.IsAnyOfModulesAccessible("Marketing", "Leads", "Projects");
					case "Tab_jalsaRen_CRM_Journal_Separator":
						return AddinsHelper.IsAnyOfModulesAccessible(CONTACTS_ADDIN_NAME, "Companies");
				}
				return false;
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get splitter visibility status", ex);

				return false;
			}
		}

		public string GetLabel(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			return ribbonHelper.GetLabel(control.Tag);
		}

		private IconSizes GetRibbonButtonNativeImageSize(string tag)
		{
			switch (tag)
			{
				case "Home_jalsaRen_Save":
				case "Home_jalsaRen_CRM_Tasks":
				case "Home_jalsaRen_CRM_Reports":
				case "GTD_Today":
				case "GTD_Custom":
				case "GTD_Tomorrow":
				case "jalsaRen_Preferences_Settings":
				case "jalsaRen_Preferences_AdministrationSettings":
				case "jalsaRen_Preferences_About":
				case "jalsaRen_CRM_Journals":
				case "jalsaRen_CRM_Documents":
				case "jalsaRen_CRM_Emails":
				case "jalsaRen_CRM_WorkReports":
				case "jalsaRen_CRM_Users":
				case "jalsaRen_CRM_Goods":
				case "jalsaRen_CRM_SalePrices":
				case "jalsaRen_CRM_Carts":
				case "jalsaRen_CRM_CurrencyExchangeRates":
				case "jalsaRen_CRM_Today":
				case "jalsaRen_Import_From_Excel":
				case "jalsaRen_Import_Create_Template":
				case "Home.NewContent.Leads":
				case "Home.NewContent.Projects":
				case "Home.NewContent.Companies":
				case "Home.NewContent.Contacts":
				case "Home.NewContent.Journal":
				case "Home.NewContent.WorkReports":
				case "Home.NewContent.Vacation":
				case "Home.NewContent.Users":
				case "Home.NewContent.Documents":
				case "Home.NewContent.Emails":
				case "Home.NewContent.Marketing":
				case "Home.NewContent.Goods":
				case "Home.NewContent.SalePrices":
				case "Home.NewContent.Carts":
				case "Home.NewContent.Tasks":
					return IconSizes.Size16;
				case "jalsaRen_Export_Import_Group":
				case "jalsaRen_Preferences_QuickSteps_Group":
				case "jalsaRen_CRM_Group":
				case "jalsaRen_Preferences_Group":
				case "jalsaRen_Folder_Views":
				case "Home_Group_jalsaRen_Modules":
				case "Home_Group_jalsaRen_GTD":
				case "Home_Group_jalsaRen_Actions":
				case "NewItem":
				case "Home_jalsaRen_CRM_New":
				case "Home_jalsaRen_CRM_Marketing":
				case "Home_jalsaRen_CRM_Leads":
				case "Home_jalsaRen_CRM_Projects":
				case "Home_jalsaRen_CRM_Companies":
				case "Home_jalsaRen_CRM_Contacts":
				case "Tab_jalsaRen_CRM_Companies":
				case "Tab_jalsaRen_CRM_Contacts":
				case "Tab_jalsaRen_CRM_Tasks":
				case "GTD_Categorize":
				case "jalsaRen_Preferences_CommercialOfferBrowser":
				case "jalsaRen_Preferences_SupportCenter":
				case "jalsaRen_Preferences_UserFeedback":
				case "jalsaRen_Export_To_Excel":
				case "jalsaRen_Folder_Views_Classic":
				case "jalsaRen_Folder_Views_WorkCommitment":
				case "jalsaRen_Folder_Views_AvailableResources":
				case "jalsaRen_Folder_Views_ResourcePlan":
					return IconSizes.Size32;
			}

			throw new InvalidOperationException("Image size for ribbon object with identifier '" + tag + "' is not specified");
		}

		private string GetRibbonTabName()
		{
			return outlookApplication.OutlookVersionType != OfficeVersionType.Office2013 ? MENU_BAR_CAPTION : "JALSAREN-CRM";
		}

		public bool GetExplorerPressed(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				return ribbonHelper.GetPressed(control.Tag);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get pressed state", ex);

				return false;
			}
		}

		public bool GetGtdButtonPressed(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				bool isMaximumSelectedItemsCountExceeded;
				IEnumerable<IItemBase> items = GetContextItems(control, out isMaximumSelectedItemsCountExceeded);

				if (isMaximumSelectedItemsCountExceeded || items.IsEmpty())
				{
					return false;
				}

				return IsGtdButtonPressed(items, control.Tag);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get pressed state on GTD toggle button", ex);

				return false;
			}
		}

		public bool GetFolderViewVisible(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			return ribbonHelper.GetFolderViewVisible(control.Tag);
		}

		public bool GetMenuPressed(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
				{
					return false;
				}

				using (Selection selection = new Selection(outlookApplication, (Outlook.Selection)control.Context))
				{
					return ((bool?)ExecuteOnAddin(selection, addin => addin.GetMenuPressed(selection, control.Tag))).GetValueOrDefault();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get pressed state", ex);

				return false;
			}
		}

		public bool GetPressed(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
				{
					return false;
				}

				if (control.Tag.StartsWith("Gtd.CategorizeMenuItem."))
				{
					string categoryName = control.Tag.Split(new[] { "." }, StringSplitOptions.None)[2];

					bool isMaximumSelectedItemsCountExceeded;
					IEnumerable<IItemBase> items = GetContextItems(control, out isMaximumSelectedItemsCountExceeded);
					if (isMaximumSelectedItemsCountExceeded || items.IsEmpty())
					{
						return false;
					}

					return GtdBarControlsHelper.GetCheckedCategories(FormManager.Instance.ItemStore, items).Contains(categoryName);
				}

				using (Inspector inspector = new Inspector(outlookApplication, (Outlook.Inspector)control.Context))
				{
					return ((bool?)ExecuteOnAddin(control, addin => addin.GetPressed(inspector, control.Tag))).GetValueOrDefault();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get pressed state", ex);

				return false;
			}
		}

		public bool GetEnabled(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
				{
					return false;
				}

				using (Inspector inspector = new Inspector(outlookApplication, (Outlook.Inspector)control.Context))
				{
					return ((bool?)ExecuteOnAddin(inspector.ItemTypeName, addin => addin.GetEnabled(inspector, control.Tag))).GetValueOrDefault();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get enabled state", ex);

				return false;
			}
		}

		public bool GetMenuEnabled(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				if (!(control.Context is Outlook.Selection))
				{
					return false;
				}

				if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
				{
					return false;
				}

				using (Selection selection = new Selection(outlookApplication, (Outlook.Selection)control.Context))
				{
					return ((bool?)ExecuteOnAddin(selection, addin => addin.GetMenuEnabled(selection, control.Tag))).GetValueOrDefault();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get enabled state", ex);

				return false;
			}
		}

		public bool GetMenuVisible(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				if (!(control.Context is Outlook.Selection))
				{
					return false;
				}

				using (Selection selection = new Selection(outlookApplication, (Outlook.Selection)control.Context))
				{
					return ((bool?)ExecuteOnAddin(selection, addin => addin.GetMenuVisible(control.Tag, selection))).GetValueOrDefault();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get menu visible state", ex);

				return false;
			}
		}

		public bool GetAllMenuVisible(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{		
				using (Selection selection = new Selection(outlookApplication, (Outlook.Selection)control.Context))
				{
					return ((bool?)ExecuteOnAddin(selection, addin => addin.GetMenuVisible(control.Tag, selection))).GetValueOrDefault();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get all menu visible state", ex);

				return false;
			}
		}

		public bool GetVisible(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				using (Inspector inspector = new Inspector(outlookApplication, (Outlook.Inspector)control.Context))
				{
					return ((bool?)ExecuteOnAddin(inspector.ItemTypeName, addin => addin.GetVisible(inspector, control.Tag))).GetValueOrDefault();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get visible state", ex);

				return false;
			}
		}

		public bool GetGroupVisible(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				switch (control.Tag)
				{
					case "Home_Group_jalsaRen_Actions":
						return ApplicationSettings.IsDatabaseReady && new GlobalSettingsManager(FormManager.Instance.ItemStore).ShowActionsGroupInHomeRibbon;
					case "jalsaRen_Folder_Views":
						return ribbonHelper.IsFolderViewsGroupVisible();
					case "jalsaRen_Export_Import_Group":
						string folderName;
						return IsImportForCurrentFolderSupported(out folderName) || OutlookAddinRibbonHelper.IsExportSupported(GetCurrentFolder());
				}

				return false;
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get group visible state", ex);

				return false;
			}
		}

		public bool GetGdprSeparatorVisible(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				if (!ApplicationSettings.IsDatabaseStructureReady)
				{
					return false;
				}

				using (Inspector inspector = new Inspector(outlookApplication, (Outlook.Inspector)control.Context))
				{
					return ((bool?)ExecuteOnAddin(inspector.ItemTypeName, addin => addin.GetGdprSeparatorVisible(inspector))) ?? true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get visible state", ex);

				return false;
			}
		}

		public bool GetShowImage(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			return true;
		}

		public string Home_jalsaRen_CRM_New_Content(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				return ribbonHelper.GetDynamicMenuContent("Home_jalsaRen_CRM_New_Content");
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unhandled exception in the Home_jalsaRen_CRM_New_Content method", ex);

				return null;
			}
		}

		public string GTD_Categorize_Content(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				StringBuilder menu = new StringBuilder("<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\" >");

				bool activeExplorerIsVisible = true;
				if (control.Context is Outlook.Inspector && ((Outlook._Inspector)(Outlook.Inspector)control.Context).CurrentItem is Outlook.TaskItem)
				{
					activeExplorerIsVisible = false;
				}

				ReadOnlyDictionary<Guid, CategoryItem> categories =
					new CategoriesManager(FormManager.Instance.ItemStore, FormManager.Instance.PermissionsManager, activeExplorerIsVisible).GetCategoriesList();

				int itemCounter = 0;
				if (!categories.IsEmpty())
				{
					foreach (KeyValuePair<Guid, CategoryItem> pair in categories)
					{
						string categoryNameString = pair.Value.CategoryName.ReplaceXmlEscapeCharacters().Replace("&amp;", "&amp;&amp;");

						menu.Append(string.Format("<checkBox id=\"MenuItem{0}\" label=\"{1}\" tag=\"Gtd.CategorizeMenuItem.{1}.{2}\"", itemCounter++, categoryNameString, pair.Key));
						menu.Append(" visible=\"true\" onAction=\"OnCategorizeMenuItemClick\" getPressed=\"GetPressed\" />");
					}
				}

				menu.AppendLine("</menu>");
				return menu.ToString();
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unhandled exception in the GTD_Categorize_Content method", ex);

				return null;
			}
		}

		public void OnClick(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control, bool pressed = false)
		{
			try
			{
				switch (control.Tag)
				{
					case "Home_jalsaRen_Save":
						DoImport();
						break;
					case "GTD_Today":
						SetFollowUpOnItems(control, TaskFollowUpType.Today);
						break;
					case "GTD_Tomorrow":
						SetFollowUpOnItems(control, TaskFollowUpType.Tomorrow);
						break;
					case "GTD_Custom":
						SetFollowUpOnItems(control, TaskFollowUpType.Custom);
						break;
					case "jalsaRen_Folder_Views_WorkCommitment":
					case "jalsaRen_Folder_Views_AvailableResources":
					case "jalsaRen_Folder_Views_ResourcePlan":
						ribbonHelper.OnClick(control.Tag);
						ribbonUI.InvalidateControl(control.Tag);
						break;
					default:
						ribbonHelper.OnClick(control.Tag);
						break;
				}
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unhandled exception in the OnClick method", ex);
			}
		}

		public void ActivateTab(string tabId)
		{
			using (jalsaRen.Core.OutlookAccess.Ribbon ribbon = outlookApplication.GetRibbon())
			{
				if (ribbon.ActivateTab(GetRibbonTabName()))
				{
					return;
				}
			}
			try
			{
				ribbonUI.ActivateTab(tabId);
			}
			catch (ArgumentException)
			{ /*Some weird but not interesting exception*/ }
		}

		public void NewItem_Click(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				try
				{
					ribbonHelper.OnCreateNewItemClick(control.Tag);
				}
				catch (Exception ex)
				{
					ErrorForm.DumpException("Unhandled exception in the NewItem_Click method", ex);
				}
			});
		}

		public void OnCategorizeMenuItemClick(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control, bool isPressed)
		{
			try
			{
				Guid categoryGuid = GetUniqueIdentifierFromTagEnd(control.Tag);

				if (control.Context is Outlook.Inspector)
				{
					ExecuteForEachIndividualAddin(
						connect =>
						{
							using (Inspector inspector = new Inspector(outlookApplication, (Outlook.Inspector)control.Context))
							{
								connect.ExecuteAction(inspector, jalsaRenActions.CategorizeItem,
									new Hashtable { { ActionParameterNames.CategoryGuid, categoryGuid }, { ActionParameterNames.RemoveCategory, !isPressed } });
							}
						});
				}
				else
				{
					bool isMaximumSelectedItemsCountExceeded;
					IEnumerable<IItemBase> items = GetContextItems(control, out isMaximumSelectedItemsCountExceeded);

					if (items.IsEmpty())
					{
						return;
					}

					if (isMaximumSelectedItemsCountExceeded)
					{
						throw new InvalidOperationException("Selected items count exceeded limit, categorization menu item should not be visible.");
					}

					GtdBarControlsHelper.CategorizeSelectedItems(FormManager.Instance.ItemStore, items, categoryGuid, !isPressed);
				}
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unhandled exception in the OnCategorizeMenuItemClick method", ex);
			}
		}

		public void Home_jalsaRen_Search_Changed(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control, ref string searchString)
		{
			try
			{
				ribbonHelper.FullTextSearch(searchString, control.Tag);
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unhandled exception in the Home_jalsaRen_Search_Changed method", ex);
			}
		}

		public int Home_jalsaRen_Search_GetCount(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				return ribbonHelper.GetFullTextSearchedValues().Length;
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unhandled exception in the Home_jalsaRen_Search_GetCount method", ex);

				return 0;
			}
		}

		public string Home_jalsaRen_Search_GetItemLabel(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control, ref int number)
		{
			try
			{
				return ribbonHelper.GetFullTextSearchedValues()[number];
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unhandled exception in the Home_jalsaRen_Search_GetItemLabel method", ex);

				return null;
			}
		}

		public bool EnableDisable(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			if (!buttonsEnabled)
			{
				return false;
			}

			return ribbonHelper.GetEnabled(control.Tag);
		}

		public bool EnableDisableSaveButton(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				if (!ApplicationSettings.IsDatabaseReady)
				{
					return false;
				}

				if (!buttonsEnabled || !HasOutlookSelectedItems())
				{
					return false;
				}

				using (Selection selection = outlookApplication.GetSelection())
				{
					if (selection.Count > ApplicationSettings.MaximumSupportedSelectedOutlookItemsCount)
					{
						return false;
					}

					if (selection == null)
					{
						return false;
					}

					if (!selection.Any(x => x is ContactItem || x is MailItem))
					{
						return false;
					}

					if (selection.Select(x => x.FolderName).Distinct().Any(x => !AddinsHelper.IsModuleAccessible(x)))
					{
						return false;
					}

					if (selection.Any(x => !x.CanImport(FormManager.Instance.PermissionsManager)))
					{
						return false;
					}

					return true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get enabled state", ex);

				return false;
			}
		}

		#endregion

		private static readonly string[] _gtdGroupSupportedItemTypes = new[] { "MailItem", "TaskItem" };

		private void OnSelectionChanged()
		{
			if (ribbonUI == null)
			{
				return;
			}

			InvalidateHomeTabsControls();
			InvalidateJalsarenTabControls();

			UpdateRibbonsFolderViewsGroups();
		}

		private void InvalidateHomeTabsControls()
		{
			foreach (string tabName in _homeTabNames)
			{
				foreach (string buttonId in _buttonsUpdatingUiOnSelectionChangedIdentifiers)
				{
					ribbonUI.InvalidateControl(tabName + "_" + buttonId);
				}
			}
		}

		private void InvalidateJalsarenTabControls()
		{
			_buttonsUpdatingUiOnSelectionChangedIdentifiers.ForEach(buttonId =>
				{
					ribbonUI.InvalidateControl(buttonId);
				});
		}

		public string GetSupertip(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control)
		{
			try
			{
				string result = ribbonHelper.GetSuperTip(control.Tag);
				if (result != null)
				{
					return result;
				}
				string superTip = ExecuteOnAddin(control, addin => addin.GetSupertip(control.Tag)) as string;

				return superTip;
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get supertip", ex);

				return null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				TasksRemindersManager.StopNotificationEngine();

				if (timer != null)
				{
					timer.Enabled = false;
					timer.Stop();
					timer.Dispose();
					timer = null;
				}

				if (subclassedWindow != null)
				{
					subclassedWindow.ReleaseHandle();
					subclassedWindow = null;
				}

				if (components != null)
				{
					components.Dispose();
					components = null;
				}

				if (agentLoader != null)
				{
					agentLoader.DoWork -= agentLoader_DoWork;
					agentLoader.RunWorkerCompleted -= agentLoader_RunWorkerCompleted;
					agentLoader.Dispose();
				}

				if (!deletedItemsFolders.IsEmpty())
				{
					foreach (FolderBase folder in deletedItemsFolders)
					{
						folder.Dispose();
					}
					deletedItemsFolders = null;
				}

				if (navigationControlsBuilder != null)
				{
					navigationControlsBuilder.Dispose();
				}

				if (outlookApplication != null)
				{
					outlookApplication.ItemSendEventEnabled = false;
					outlookApplication.NewInspectorEventEnabled = false;
					outlookApplication.QuitEventEnabled = false;
					outlookApplication.MapiLogonCompleteEventEnabled = false;
					outlookApplication.Dispose();
					outlookApplication = null;
				}

				_domainSetupHelper.UnsubsribeEvents();
				
				AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
				System.Windows.Forms.Application.ThreadException -= Application_ThreadException;

				SystemEvents.TimeChanged -= SystemEvents_TimeChanged;
			}

			InteropUtils.ReleaseComObject(mainExplorer);
			InteropUtils.ReleaseComObject(explorerEvents);
			mainExplorer = null;
			explorerEvents = null;

			base.Dispose(disposing);
		}

		private bool isClosing;

		private void Quit()
		{
			if (isClosing)
			{
				return;
			}

			isClosing = true;

			LineManager.Shutdown();

			log4net.LogManager.Shutdown();

			AgentLoader.Close();

			Utility.KillAgent(ApplicationSettings.InstallPath);

			ProfileOptimization.StartProfile("jalsaRenAddin.QuitProfiling");

			base.Dispose();
		}

		public string GetCustomUI(string ribbonId)
		{
			try
			{
				if (ribbonId == "Microsoft.Outlook.Explorer")
				{
					return LoadRibbons();
				}
				return ExecuteUntilFirstAddinResponse(addin => addin.GetCustomUI(ribbonId)) as string;
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get custom UI definition", ex);

				return null;
			}
		}

		private void InitializeDeletedItemsEvent()
		{
			deletedItemsFolders = outlookApplication.GetDefaultFolders(Outlook.OlDefaultFolders.olFolderDeletedItems);

			foreach (FolderBase folder in deletedItemsFolders)
			{
				folder.EnableItemAddTracking(false);
				folder.EnableItemChangedTracking(false);
				folder.ItemAdded += DeletedItemsFolder_ItemAddedChanged;
				folder.ItemChanged += DeletedItemsFolder_ItemAddedChanged;
				Logger.LogDebug("Deleted items folder initialized on '" + folder.FolderPath + "'");
			}
		}

		private void DeletedItemsFolder_ItemAddedChanged(ItemBase itemBase, string folderName)
		{
			try
			{
				ExecuteForEachIndividualAddin(addin => addin.OnDeletedItemsItemAdd(itemBase));
			}
			catch (Exception ex)
			{
				Logger.LogError("Error when processing DeletedItemsFolder_ItemAdd event", ex);
			}
		}

		private void ExecuteForEachIndividualAddin(Action<ConnectBase> action)
		{
			foreach (ConnectBase addin in individualAddinsCollection.Values)
			{
				action.Invoke(addin);
			}
		}

		private object ExecuteOnAddin(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control, ActionWithReturnValue<ConnectBase> action)
		{
			if (control.Context is Outlook.Inspector)
			{
				object item = ((Outlook._Inspector)(Outlook.Inspector)control.Context).CurrentItem;
				if (item != null)
				{
					try
					{
						return ExecuteOnAddin(Information.TypeName(item), action);
					}
					finally
					{
						InteropUtils.ReleaseComObject(item);
					}
				}
			}
			else if (control.Context is Outlook.Selection)
			{
				using (Selection selection = new Selection(outlookApplication, (Outlook.Selection)control.Context))
				{
					return ExecuteOnAddin(selection, action);
				}
			}
			return ExecuteUntilFirstAddinResponse(action);
		}

		private object ExecuteOnAddin(Selection selection, ActionWithReturnValue<ConnectBase> action)
		{
			if (selection.Count > ApplicationSettings.MaximumSupportedSelectedOutlookItemsCount)
			{
				return null;
			}

			string[] itemTypes = GetItemTypeNames(selection.GetItems<ItemBase>());

			if (itemTypes.IsEmpty())
			{
				return ExecuteUntilFirstAddinResponse(action);
			}
			if (itemTypes.Length == 1)
			{
				return ExecuteOnAddin(itemTypes.First(), action);
			}

			IEnumerable<object> results = itemTypes.Select(x => ExecuteOnAddin(x, action));
			if (results.Distinct().Count() == 1)
			{
				return results.First();

			}
			return null;
		}

		private object ExecuteOnAddin(string itemTypeName, ActionWithReturnValue<ConnectBase> action)
		{
			if(itemTypeName == "Nothing")
			{
				return null;
			}
			ConnectBase addin = individualAddinsCollection.Values.FirstOrDefault(x => x.ItemTypeName == itemTypeName);
			if (addin == null)
			{
				throw new InvalidOperationException("Could not found addin accepting " + itemTypeName + " ItemType");
			}
			return action.Invoke(addin);
		}

		private object ExecuteUntilFirstAddinResponse(ActionWithReturnValue<ConnectBase> action)
		{
			foreach (ConnectBase addin in individualAddinsCollection.Values)
			{
				var result = action.Invoke(addin);
				if (result != null)
				{
					return result;
				}
			}
			return null;
		}

		private void PrepareNewTab(ref string addinOutlookRibbon, string replaceTabComment, string newTabRibbon, string newRibbonName, string insertAfter)
		{
			addinOutlookRibbon =
					addinOutlookRibbon.Replace(replaceTabComment, newTabRibbon.Replace("@@TABNAME@@", newRibbonName)
						.Replace("@@INSERT_AFTER@@", insertAfter));
		}

		private void Explorer_OnClose()
		{
			try
			{
				SaveToolBarsPosition();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unknown error in Explorer_OnClose", ex);
			}
		}

		private void SetMenuAndToolbarButtonsState()
		{
			List<string> usedButtonNames = new List<string>();

			EnableDisableXmlAndXlsExport(usedButtonNames);
			EnableDisableBulkPrint(usedButtonNames);
			EnableDisableAddContactAndAddEmail(usedButtonNames);
			EnableDisableXlsImportAndXlsTemplateExport(usedButtonNames);

			string currentFolderName = GetCurrentFolder() ?? string.Empty;

			if (categorizePopUp.Visible && ApplicationSettings.Synchronized)
			{
				Func<KeyValuePair<Guid, CategoryItem>, CommandBarButton> createCategoryMenuItem =
					categoryItem =>
					{
						string key = string.Format("Gtd.CategorizeMenuItem.{0}.{1}", categoryItem.Value.CategoryName, categoryItem.Key);
						return AddButton(
							categorizePopUp.CommandBar,
							categoryItem.Value.CategoryName,
							key,
							null,
							OnCategoryMenuItemClick,
							false,
							false);
					};

				using (Selection selection = outlookApplication.GetSelection())
				{
					if (selection != null)
					{
						GtdBarControlsHelper.FillCategorizeMenu(FormManager.Instance.ItemStore, categorizePopUp, selection.GetItems<ItemBase>(), createCategoryMenuItem, true);
					}
				}
			}

			navigationControlsBuilder.UpdateAllButtonsStatusExcept(
				usedButtonNames.ToArray(),
				itemTag =>
				{
					switch (itemTag)
					{
						case "jalsaRen_Folder_Views_Classic":
							return currentFolderName == "Projects" || currentFolderName == "Users";
						case "jalsaRen_Folder_Views_WorkCommitment":
						case "jalsaRen_Folder_Views_AvailableResources":
							return currentFolderName == "Users";
						case "jalsaRen_Folder_Views_ResourcePlan":
							return currentFolderName == "Projects";
						case "Menu." + MENU_BAR_CAPTION + ".GoTo.jalsaRenToday":
							return true;
						case "QuickToolbar.New":
						case "Menu." + MENU_BAR_CAPTION + ".New":
							return OutlookAddinRibbonHelper.IsNewItemMenuVisible();
						case "QuickToolbar.jalsaRenReports":
						case "Menu." + MENU_BAR_CAPTION + ".GoTo.jalsaRenReports":
							return AddinsHelper.IsModuleAccessible("Reports");
						case "Menu." + MENU_BAR_CAPTION + ".GoTo." + TASKS_ADDIN_NAME:
						case "Menu." + MENU_BAR_CAPTION + ".New." + TASKS_ADDIN_NAME:
						case "QuickToolbar.New." + TASKS_ADDIN_NAME:
						case "QuickToolbar." + TASKS_ADDIN_NAME:
							return OutlookAddinRibbonHelper.GetTasksButtonVisibilityStatus();
						case "Menu." + MENU_BAR_CAPTION + ".GoTo.CurrencyExchangeRates":
							return OutlookAddinRibbonHelper.GetCurrencyExchangeRatesVisibilityStatus();
						case "QuickToolbar.GTD_Categorize":
						case "QuickToolbar.GTD_Today":
						case "QuickToolbar.GTD_Tomorrow":
						case "QuickToolbar.GTD_Custom":
							using (Selection selection = outlookApplication.GetSelection())
							{
								if (selection == null)
								{
									return false;
								}
								return IsGtdControlVisible(selection.GetItems<ItemBase>());
							}
					}

					if (!itemTag.StartsWith("Menu." + MENU_BAR_CAPTION + ".New.") &&
						!itemTag.StartsWith("Menu." + MENU_BAR_CAPTION + ".GoTo.") &&
						!itemTag.StartsWith("QuickToolbar.New.") &&
						!itemTag.StartsWith("QuickToolbar."))
					{
						return true;
					}

					string folderName = itemTag.Split(new[] { '.' }).Last();
					if (!ObjectTypeItem.IsFolderNameCorrect(folderName))
					{
						throw new InvalidOperationException(string.Concat("'", folderName, "' is unknown folder name."));
					}

					return AddinsHelper.IsModuleAccessible(folderName);
				},
				itemTag =>
				{
					if (itemTag.StartsWith("QuickToolbar.New.") || itemTag.StartsWith("Menu." + MENU_BAR_CAPTION + ".New."))
					{
						return AddinsHelper.CanCreateNewRecordInModule(itemTag.Split(new[] { '.' }).Last());
					}

					if (itemTag == "QuickToolbar.GTD_Categorize" || itemTag == "QuickToolbar.GTD_Today" ||
						itemTag == "QuickToolbar.GTD_Tomorrow" || itemTag == "QuickToolbar.GTD_Custom")
					{
						using (Selection selection = outlookApplication.GetSelection())
						{
							if (selection == null)
							{
								return false;
							}

							return GtdBarControlsHelper.IsGtdButtonEnabled(FormManager.Instance.ItemStore, selection.GetItems<ItemBase>(), itemTag.Remove(0, QUICK_TOOLBAR_TAG.Length + 1));
						}
					}

					return buttonsEnabled;
				},
				itemTag =>
				{
					if (itemTag == "QuickToolbar.GTD_Categorize" || itemTag == "QuickToolbar.GTD_Today" ||
						itemTag == "QuickToolbar.GTD_Tomorrow" || itemTag == "QuickToolbar.GTD_Custom")
					{
						using (Selection selection = outlookApplication.GetSelection())
						{
							if (selection == null)
							{
								return false;
							}

							return IsGtdButtonPressed(selection.GetItems<ItemBase>(), itemTag.Remove(0, QUICK_TOOLBAR_TAG.Length + 1));
						}
					}

					return false;
				});

			navigationControlsBuilder.UpdateNewItemsMenuGroupsBegining(addinSettings.MainToolbar.New);

			ShowHideViewPlans(currentFolderName);
		}

		private void EnableDisableXlsImportAndXlsTemplateExport(List<string> usedButtonNames)
		{
			string[] importXlsTags = { "Menu." + MENU_BAR_CAPTION + ".Tools.Import.ImportFromXLS", "SearchMenu." + MENU_BAR_CAPTION + ".Tools.Import.ImportFromXLS" };
			string[] importTemplateContorls = { "Menu." + MENU_BAR_CAPTION + ".Tools.Import.XlsTemplateExport", "SearchMenu." + MENU_BAR_CAPTION + ".Tools.Import.XlsTemplateExport" };
			usedButtonNames.AddRange(importXlsTags);
			usedButtonNames.AddRange(importTemplateContorls);

			string folderName;
			string messageKey = "JALSAREN_MENU_IMPORT_XLS";
			bool importForFolderSupported = IsImportForCurrentFolderSupported(out folderName);
			if (importForFolderSupported)
			{
				messageKey = GetImportButtonCaptionKey(folderName);
			}

			navigationControlsBuilder.SetCaptionByTag(this.GetResourceString(messageKey), importXlsTags);
			navigationControlsBuilder.SetButtonsEnabledByTag(importForFolderSupported, importXlsTags);
			navigationControlsBuilder.SetButtonsEnabledByTag(importForFolderSupported, importTemplateContorls);
		}

		private string GetImportButtonCaptionKey(string folderName)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			switch (folderName)
			{
				case "Companies":
					return "JALSAREN_MENU_IMPORT_COMPANIES_XLS";
				case CONTACTS_ADDIN_NAME:
					return "JALSAREN_MENU_IMPORT_CONTACTS_XLS";
				case "Goods":
					return "JALSAREN_MENU_IMPORT_GOODS_XLS";
				case "Leads":
					return "JALSAREN_MENU_IMPORT_LEADS_XLS";
				case "Projects":
					return "MenuImportProjectsXls";
				case "Journal":
					return "MenuImportJournalsXls";
				default:
					throw new NotImplementedException();
			}
		}

		private void EnableDisableAddContactAndAddEmail(List<string> usedButtonNames)
		{
			string[] addContactControlTags = { "Menu." + MENU_BAR_CAPTION + ".Tools.Import.AddContact", "SearchMenu." + MENU_BAR_CAPTION + ".Tools.Import.AddContact" };
			string[] addEmailControlTags = { "Menu." + MENU_BAR_CAPTION + ".Tools.Import.AddEmail", "SearchMenu." + MENU_BAR_CAPTION + ".Tools.Import.AddEmail" };

			usedButtonNames.AddRange(addContactControlTags);
			usedButtonNames.AddRange(addEmailControlTags);

			bool isContactSelected = false;
			bool isEmailSelected = false;

			if (ApplicationSettings.Synchronized && HasOutlookSelectedItems())
			{
				using (Selection selection = outlookApplication.GetSelection())
				{
					isContactSelected = (selection != null) && selection.IsAnyOfType<ContactItem>();
					isEmailSelected = (selection != null) && selection.IsAnyOfType<MailItem>();
				}
			}

			navigationControlsBuilder.SetButtonsEnabledByTag(isContactSelected, addContactControlTags);
			navigationControlsBuilder.SetButtonsEnabledByTag(isEmailSelected, addEmailControlTags);
		}

		private void EnableDisableXmlAndXlsExport(List<string> usedButtonNames)
		{
			string[] exportControlTags = {
																		 "Menu." + MENU_BAR_CAPTION + ".Tools.Export.XlsExport",
																		 "Menu." + MENU_BAR_CAPTION + ".Tools.Export.XmlExport",
																		 "SearchMenu." + MENU_BAR_CAPTION + ".Tools.Export.XlsExport",
																		 "SearchMenu." + MENU_BAR_CAPTION + ".Tools.Export.XmlExport"
																	 };
			usedButtonNames.AddRange(exportControlTags);
			bool isExportToExcelAllowed = OutlookAddinRibbonHelper.IsExportToExcelAllowed(this);
			navigationControlsBuilder.SetButtonsEnabledByTag(isExportToExcelAllowed, exportControlTags);
		}

		private void EnableDisableBulkPrint(List<string> usedButtonNames)
		{
			string[] bulkPrintControlTags = { "Menu." + MENU_BAR_CAPTION + ".Tools.Print", "SearchMenu." + MENU_BAR_CAPTION + ".Tools.Print" };
			usedButtonNames.AddRange(bulkPrintControlTags);
			string currentFolderName = GetCurrentFolder();
			bool isEnabled = !string.IsNullOrEmpty(currentFolderName) && OutlookAddinRibbonHelper.IsExportEnabled(currentFolderName);
			navigationControlsBuilder.SetButtonsEnabledByTag(isEnabled, bulkPrintControlTags);
		}

		private void ShowHideViewPlans(string folderName)
		{
			if (viewPlanBar == null)
			{
				return;
			}

			bool visible = FolderViewHelper.HasCurrentFolderViews(folderName) & (ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence || !UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.FolderViews));
			viewPlanBar.Visible = visible;
		}

		private bool IsModuleEnabled(string folderName)
		{
			if (folderName == TASKS_ADDIN_NAME)
			{
				return OutlookAddinRibbonHelper.GetTasksButtonVisibilityStatus();
			}
			return AddinsHelper.IsModuleAccessible(folderName);
		}

		private bool GetCurrencyExchangeRatesVisibilityStatus()
		{
			if (!AddinsHelper.IsModuleAccessible("CurrencyExchangeRates"))
			{
				return false;
			}

			return AddinsHelper.IsAnyOfModulesAccessible("Goals", "Carts", "Goods", "IndividualDiscounts", "Leads",
			                                             "Projects", "Bonuses", "Salaries");
		}

		private bool IsImportForCurrentFolderSupported(out string folderName)
		{
			folderName = GetCurrentFolder();
			if (string.IsNullOrEmpty(folderName) || !ModulesSettings.Instance.IsModule(folderName))
			{
				return false;
			}
			return Convert.ToBoolean(ModuleManager.ExecuteFunctionality(folderName, "IsImportSupported"))
						 && !new FolderViewHelper(GetCurrentUrl()).IsFolderViewActive();
		}

		private void Search_Changed(CommandBarComboBox ctrl)
		{
			try
			{
				if (!string.IsNullOrEmpty(ctrl.Text) && ctrl.Text != ctrl.TooltipText)
				{
					bool isNew = false;
					for (int i = 0; i < ctrl.ListCount; i++)
					{
						if (ctrl.Text == ctrl.get_List(i + 1))
						{
							isNew = true;
							break;
						}
					}

					if (!isNew)
					{
						ctrl.AddItem(ctrl.Text);
					}

					ribbonHelper.FullTextSearch(ctrl.Text, ctrl.Tag);

					ctrl.Text = ctrl.TooltipText;
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in the Search_Changed method", ex);
			}
		}

		private void GoTo_Click(CommandBarButton ctrl, ref bool cancelDefault)
		{
			try
			{
				string link = GetTagEnd(ctrl.Tag);
				if (string.Equals(link, "Projects", StringComparison.InvariantCultureIgnoreCase))
				{
					GoToUrl(FolderViewHelper.GetLastFolderViewUrl("Projects"), true);
					SetViewPlanButtonState("Projects");
				}
				else if (string.Equals(link, "Users", StringComparison.InvariantCultureIgnoreCase))
				{
					GoToUrl(FolderViewHelper.GetLastFolderViewUrl("Users"), true);
					SetViewPlanButtonState("Users");
				}
				else
				{
					GoToUrl(link, true);
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in the GoTo_Click method", ex);
			}
		}

		private void OnGtdControlClick(CommandBarButton ctrl, ref bool cancelDefault)
		{
			using (Selection selection = outlookApplication.GetSelection())
			{
				switch (ctrl.Tag)
				{
					case "QuickToolbar.GTD_Today":
						SetFollowUpOnItems(selection.GetItems<ItemBase>(), TaskFollowUpType.Today);
						break;
					case "QuickToolbar.GTD_Tomorrow":
						SetFollowUpOnItems(selection.GetItems<ItemBase>(), TaskFollowUpType.Tomorrow);
						break;
					case "QuickToolbar.GTD_Custom":
						SetFollowUpOnItems(selection.GetItems<ItemBase>(), TaskFollowUpType.Custom);
						break;
					default:
						throw new InvalidOperationException("'" + ctrl.Tag + "' is unrecognized control Tag.");
				}
			}
		}

		private void ResetViewPlanButtonState()
		{
			if (viewPlanBar == null || viewPlanBar.Controls == null || viewPlanBar.Controls.Count == 0)
			{
				return;
			}
			foreach (object control in viewPlanBar.Controls)
			{
				var button = control as CommandBarButton;

				if (control != null)
				{
					button.State = MsoButtonState.msoButtonUp;
				}
			}
		}

		private void SetViewPlanButtonState(string folder)
		{
			if (viewPlanBar == null || viewPlanBar.Controls == null || viewPlanBar.Controls.Count == 0)
			{
				return;
			}
			ResetViewPlanButtonState();

			FolderViewType type = FolderViewHelper.GetLastFolderViewType(folder);

			CommandBarButton buttonToPress = null;
			if (type == FolderViewType.Classic)
			{
				buttonToPress = classicListViewButton;
			}
			else if (folder == "Projects")
			{
				buttonToPress = projectResourcePlanButton;
			}
			else if (folder == "Users")
			{
				if (type == FolderViewType.WorkCommitment)
				{
					buttonToPress = userWorkCommitmentButton;
				}
				else if (type == FolderViewType.AvailableResources)
				{
					buttonToPress = userAvailableResourcesButton;
				}
			}

			if (buttonToPress != null)
			{
				buttonToPress.State = MsoButtonState.msoButtonDown;
			}
		}

		private void GoToViewPlan_Click(CommandBarButton ctrl, ref bool cancelDefault)
		{
			try
			{
				switch (ctrl.Tag)
				{
					case "jalsaRen_Folder_Views_Classic":
						ribbonHelper.GoToClassicView();
						break;
					case "jalsaRen_Folder_Views_WorkCommitment":
						ribbonHelper.GoToFolderView("Users", FolderViewType.WorkCommitment);
						break;
					case "jalsaRen_Folder_Views_AvailableResources":
						ribbonHelper.GoToFolderView("Users", FolderViewType.AvailableResources);
						break;
					case "jalsaRen_Folder_Views_ResourcePlan":
						ribbonHelper.GoToFolderView("Projects", FolderViewType.ResourcePlan);
						break;
					default:
						throw new NotImplementedException("Unknown button");

				}
				ResetViewPlanButtonState();
				ctrl.State = MsoButtonState.msoButtonDown;
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unhandled exception in the GoToViewPlan_Click method", ex);
			}
		}

		private void GoToWeb_Click(CommandBarButton ctrl, ref bool cancelDefault)
		{
			try
			{
				ribbonHelper.GoToWeb(GetTagEnd(ctrl.Tag));
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in the GoToWeb_Click method", ex);
			}
		}

		private void About_Click(CommandBarButton ctrl, ref bool cancelDefault)
		{
			try
			{
				GoAbouteWay();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in the About_Click method", ex);
			}
		}

		private void GoAbouteWay()
		{
			using (AboutDialog dialog = new AboutDialog())
			{
				dialog.ShowDialog(new WindowWrapper(outlookApplication.ActiveExplorerHandle));
			}
		}

		private void AdministrationSettings_Click(CommandBarButton ctrl, ref bool cancelDefault)
		{
			try
			{
				if (System.Windows.Forms.Control.ModifierKeys == Keys.Shift)
				{
					AdminAppHelper.StartAdministrationApplication();
					return;
				}
				AdminAppHelper.StartAdministrationPortal();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in the AdministrationSettings_Click method", ex);
			}
		}

		private void CommercialOfferBrowser_Click(CommandBarButton ctrl, ref bool cancelDefault)
		{
			try
			{
				AdminAppHelper.StartAdminPortalOnCommercialOfferPage();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in the CommercialOfferBrowser_Click method", ex);
			}
		}

		private void Settings_Click(CommandBarButton ctrl, ref bool cancelDefault)
		{
			try
			{
				OpenSettings();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in the Settings_Click method", ex);
			}
		}

		private void OpenSettings()
		{
			new SettingsLoader().ShowDialog();
		}

		private void DoAction_Click(CommandBarButton ctrl, ref bool cancelDefault)
		{
			try
			{
				UpdateCurrentUrlActionParameter(GetTagEnd(ctrl.Tag));
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in the DoAction_Click method", ex);
			}
		}
		private void OnCategoryMenuItemClick(CommandBarButton ctrl, ref bool cancelDefault)
		{
			try
			{
				Guid categoryGuid = GetUniqueIdentifierFromTagEnd(ctrl.Tag);
				bool categoriesAreChecked = ctrl.Style == MsoButtonStyle.msoButtonIconAndCaption;

				using (Selection selection = outlookApplication.GetSelection())
				{
					if (selection == null)
					{
						return;
					}

					GtdBarControlsHelper.CategorizeSelectedItems(FormManager.Instance.ItemStore, selection.GetItems<ItemBase>(), categoryGuid, categoriesAreChecked);
				}

				GtdBarControlsHelper.ChangeBarButtonItemCheckedStyle(ctrl, !categoriesAreChecked);
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unhandled exception in the OnCategorizeMenuItemClick method", ex);
			}
		}

		private void UpdateCurrentUrlActionParameter(string action)
		{
			string url;
			if (AddActionToCurrentUrl(action, out url))
			{
				GoToUrl(url, false);
			}
		}

		private bool AddActionToCurrentUrl(string action, out string url)
		{
			url = GetCurrentUrl();
			if (string.IsNullOrEmpty(url))
			{
				return false;
			}

			HttpUrlBuilder urlBuilder = HttpUrlBuilder.Create(url);
			urlBuilder["action"] = action;
			url = urlBuilder.Url;

			return true;
		}

		private void NewFile_Click(CommandBarButton ctrl, ref bool cancelDefault)
		{
			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				try
				{
					ribbonHelper.OnCreateNewItemClick(ctrl.Tag);
				}
				catch (Exception ex)
				{
					Logger.LogError("Unhandled exception in the NewFile_Click method", ex);
				}
			});
		}

		private void Import_Click(CommandBarButton ctrl, ref bool cancelDefault)
		{
			try
			{
				switch (GetTagEnd(ctrl.Tag))
				{
					case "AddContact":
					case "AddEmail":
						DoImport();
						break;
					case "ImportFromXLS":
						DoImportFromExcel();
						break;
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in the Import_Click method", ex);
			}
		}
		
		private void DoImport()
		{
			using (Selection selection = outlookApplication.GetSelection())
			{
				if (selection == null)
				{
					return;
				}

				var contacts = selection.GetItems<ContactItem>();
				if(!contacts.IsEmpty())
				{
					FormManager.Instance.ItemStore.ExecuteWithClientVersion("ImportFromOutlook", 
						itemStore => OutlookImportThread.Instance.AddContacts(outlookApplication, itemStore, contacts));
				}

				var emails = selection.GetItems<MailItem>();
				if(!emails.IsEmpty())
				{
					FormManager.Instance.ItemStore.ExecuteWithClientVersion("ImportFromOutlook", 
						itemStore => OutlookImportThread.Instance.AddEmails(outlookApplication, itemStore, emails));
				}
			}
		}

		private void DoImportFromExcel()
		{
			string folderName = GetCurrentFolder();
			if (string.IsNullOrEmpty(folderName))
			{
				return;
			}
			jalsaRen.Core.GUI.DataImport.ImportManager.StartImport(folderName, null, null);
		}

		private bool mapiLogonCompleted;

		private void timer_Tick(object sender, EventArgs e)
		{
			try
			{
				if ((outlookApplication == null) || (outlookApplication.IsClosing))
				{
					return;
				}
				if (!ApplicationSettings.IsDatabaseReady)
				{
					return;
				}

				OutlookImportThread.Instance.ProcessPostImportChanges(outlookApplication, FormManager.Instance.ItemStore);

				CreateEmailTrackingRule();
				System.Windows.Forms.Application.RaiseIdle(EventArgs.Empty);
			}
			catch (Exception ex)
			{
				timer.Enabled = false;
				Logger.LogError("Unhandled exception in timer_Tick", ex);
			}
		}

		private Outlook.OlExchangeConnectionMode previousExchangeConnectionState = Outlook.OlExchangeConnectionMode.olDisconnected;
		private void CreateEmailTrackingRule()
		{
			if(!outlookApplication.IsDefaultStoreInExchangeCachedMode())
			{
				return;
			}

			if(previousExchangeConnectionState == outlookApplication.ExchangeConnectionMode)
			{
				return;
			}

			if(tryCreateRule && !outlookApplication.IsExchangeOfflineOrDisconnected())
			{
				tryCreateRule = false;
				ApplicationSettings.TrackingRuleCreated = outlookApplication.CreateEmailTrackingRule();
			}

			previousExchangeConnectionState = outlookApplication.ExchangeConnectionMode;
		}

		public void OutlookApplication_MapiLogonComplete()
		{	
			Logger.LogDebug("MapiLogonComplete called");

			if (mapiLogonCompleted)
			{
				return;
			}

			mapiLogonCompleted = true;

			StartTimer();
			OnStartupComplete();
		}

		#region IFormRegionStartup Members

		public object GetFormRegionStorage(string formRegionName, object item, int lcId, Interop.OlFormRegionMode formRegionMode, Interop.OlFormRegionSize formRegionSize)
		{
			try
			{
				string addinFolderName = formRegionName.Replace("jalsaRen.", null).Replace(".SuperiorItem", null);
				if (addinFolderName == CALENDAR_ADDIN_NAME || addinFolderName == EMAILS_ADDIN_NAME || addinFolderName == TASKS_ADDIN_NAME)
				{
					if (!IsFormRegionSupportedByAddin(addinFolderName))
					{
						return null;
					}
					string resourceName = (int)outlookApplication.OutlookVersionType >= (int)OfficeVersionType.Office2016 ? "SuperiorItem_2016.ofs" : "SuperiorItem.ofs";
					return byteResourceManager.LoadResource("jalsaRen.Core.Office.Regions", resourceName);
				}
				return null;
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to load EmailsSuperiorItem.ofs resource", ex);

				return null;
			}
		}

		private readonly ByteCachedResourceManager byteResourceManager = new ByteCachedResourceManager(typeof(Connect).Assembly);

		public void BeforeFormRegionShow(Interop._FormRegion formRegion)
		{
			try
			{
				Logger.LogDebug("BeforeFormRegionShow called");

				Microsoft.Vbe.Interop.Forms.UserForm form = (Microsoft.Vbe.Interop.Forms.UserForm)formRegion.Form;
				if (form.Controls.Count == 0)
				{
					Logger.LogDebug("No controls on the FormRegion found");

					return;
				}

				Microsoft.Vbe.Interop.Forms.IControl panelToResize = (Microsoft.Vbe.Interop.Forms.IControl)form.Controls.Item("gbxMain");
				IntPtr formRegionHandle = new IntPtr(panelToResize._GethWnd());
				FormRegionAttachController attachController = new FormRegionAttachController(
					SafeNativeMethods.GetInspectorWindowHandle(((Outlook._Inspector)formRegion.Inspector).Caption),
					formRegionHandle);

				string addinFolderName = null;
				switch (Information.TypeName(formRegion.Item))
				{
					case "MailItem":
						addinFolderName = EMAILS_ADDIN_NAME;
						break;
					case "AppointmentItem":
						addinFolderName = CALENDAR_ADDIN_NAME;
						break;
					case "TaskItem":
						addinFolderName = TASKS_ADDIN_NAME;
						break;
				}

				if(string.IsNullOrEmpty(addinFolderName))
				{
					Logger.LogDebug("There is no panel for '" + Information.TypeName(formRegion.Item) + "' item defined");

					return;
				}

				formRegion.EnableAutoLayout = true;

				ConnectBase addin;
				bool extendFormRegion = false;
				try
				{
					if (!individualAddinsCollection.TryGetValue(addinFolderName, out addin))
					{
						Logger.LogDebug("Addin '" + addinFolderName + "' not found in the collection");
						extendFormRegion = true;
						return;
					}

					WindowWrapperBase control = addin.AttachToFormRegion(formRegion, attachController);
					if(control != null)
					{
						panelToResize.Height = control.PanelExtendedHeight;
					}
					else
					{
						extendFormRegion = true;
					}
				}
				finally
				{
					if (extendFormRegion)
					{
						panelToResize.Height = 0;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to display custom panel", ex);
			}
		}

		public object GetFormRegionManifest(string formRegionName, int lcId)
		{
			switch (formRegionName)
			{
				case "jalsaRen.Emails.SuperiorItem":
					return jalsaRenResources.LoadXmlResourcesAsText("jalsaRen.Core.Office.Regions.EmailsSuperiorItem.xml");
				case "jalsaRen.Calendar.SuperiorItem":
					return jalsaRenResources.LoadXmlResourcesAsText("jalsaRen.Core.Office.Regions.CalendarSuperiorItem.xml");
				case "jalsaRen.Tasks.SuperiorItem":
					return jalsaRenResources.LoadXmlResourcesAsText("jalsaRen.Core.Office.Regions.TasksSuperiorItem.xml");
			}
			return null;
		}

		public object GetFormRegionIcon(string formRegionName, int lcId, Interop.OlFormRegionIcon icon)
		{
			return null;
		}

		private bool IsFormRegionSupportedByAddin(string addinFolderName)
		{
			string[] moduleNames = null;
			switch (addinFolderName)
			{
				case CALENDAR_ADDIN_NAME:
					moduleNames = new[] { "Projects", "Companies", CONTACTS_ADDIN_NAME, "Leads", "Marketing" };
					break;
				case TASKS_ADDIN_NAME:
					moduleNames = new[] { "Projects", TASKS_ADDIN_NAME, "Companies", CONTACTS_ADDIN_NAME, "Leads", "Marketing" };
					break;
				case EMAILS_ADDIN_NAME:
					return true;
				default:
					return false;
			}

			if (!ApplicationSettings.IsDatabaseStructureReady)
			{
				return false;
			}

			PermissionsManager permissionsManger = FormManager.Instance.PermissionsManager;
			return moduleNames.Any(x => permissionsManger.IsModuleAccessible(x));
		}

		#endregion IFormRegionStartup Members

		#region ICustomTaskPaneConsumer Members

		public void CTPFactoryAvailable(jalsaRen.Core.Office.Interop.CustomTaskPane.ICTPFactory ctpFactoryInst)
		{
		}

		#endregion //ICustomTaskPaneConsumer Members

		public void GoToUrl(string url, bool addWebServerAdress = true)
		{
			bool shouldOpenOutlookWindow = System.Windows.Forms.Control.ModifierKeys == Keys.Shift;

			OutlookEmbededExplorerHelper.GoToUrl(url, () =>
				{
					if (outlookApplication.OutlookVersionType >= OfficeVersionType.Office2010)
					{
						UpdateRibbonsFolderViewsGroups();
					}
					else
					{
						SetMenuAndToolbarButtonsState();
					}
				},
				addWebServerAdress, shouldOpenOutlookWindow);
		}

		public string GetCurrentUrl()
		{
			if (ApplicationSettings.OpenActiveXOutsideOutlook)
			{
				return null;
			}

			CommandBarComboBox addressComboBox = OutlookEmbededExplorerHelper.GetAddressBoxControl();
			string urlToReturn;
			try
			{
				if (addressComboBox == null)
				{
					urlToReturn = new EmbeddedExplorerUrlSwitcher(outlookApplication).GetUrl();
				}
				else
				{
					string address = addressComboBox.Text;

					if (string.IsNullOrEmpty(address) && addressComboBox.ListCount > 0)
					{
						int itemsCount = addressComboBox.ListCount;
						urlToReturn = addressComboBox.get_List(itemsCount);
					}
					else
					{
						urlToReturn = address;
					}
				}
			}
			finally
			{
				InteropUtils.ReleaseComObject(addressComboBox);
			}

			return urlToReturn;
		}

		private string GetCurrentFolder()
		{
			string currentUrl = GetCurrentUrl();
			if (string.IsNullOrEmpty(currentUrl))
			{
				return null;
			}
			return new FolderViewHelper(currentUrl).GetCurrentFolder();
		}

		private bool IsGtdControlVisible(IEnumerable<IItemBase> items)
		{
			if (!ApplicationSettings.Synchronized)
			{
				return false;
			}

			if (!FormManager.Instance.GlobalSettingsManager.EnableExtendedTasksFunctionality)
			{
				return false;
			}

			if (!string.IsNullOrEmpty(GetCurrentFolder()))
			{
				return false;
			}

			string[] itemTypes = GetItemTypeNames(items);
			if (itemTypes.IsEmpty() || itemTypes.Any(x => !_gtdGroupSupportedItemTypes.Contains(x)))
			{
				return false;
			}

			if (itemTypes.Length == 1 && itemTypes.First() == "MailItem" && !AddinsHelper.IsModuleAccessible(EMAILS_ADDIN_NAME))
			{
				return false;
			}

			return true;
		}

		private IEnumerable<IItemBase> GetContextItems(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control, out bool isMaximumSelectedItemsCountExceeded)
		{
			isMaximumSelectedItemsCountExceeded = false;

			if (control.Context is Outlook.Inspector)
			{
				return outlookApplication.GetWrapperObject(((Outlook._Inspector)(Outlook.Inspector)control.Context).CurrentItem).ToEnumerable();
			}

			Selection selection = outlookApplication.GetSelection();

			if (selection == null)
			{
				return null;
			}

			if (selection.Count > ApplicationSettings.MaximumSupportedSelectedOutlookItemsCount)
			{
				isMaximumSelectedItemsCountExceeded = true;
				return null;
			}

			return selection.GetItems<ItemBase>();
		}

		private bool IsGtdButtonPressed(IEnumerable<IItemBase> items, string controlTag)
		{
			if (!buttonsEnabled)
			{
				return false;
			}

			return GtdBarControlsHelper.IsGtdButtonPressed(FormManager.Instance.ItemStore, items, controlTag);
		}

		private string GetTagEnd(string tag)
		{
			return tag.Substring(tag.LastIndexOf('.') + 1);
		}

		private Guid GetUniqueIdentifierFromTagEnd(string controlTag)
		{
			return GetTagEnd(controlTag).ToNullableGuid().Value;
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer( components );
			this.timer.Enabled = false;
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler( this.timer_Tick );
		}

		private bool HasOutlookSelectedItems()
		{
			string currentUrl = GetCurrentUrl();
			if (currentUrl != null && !currentUrl.StartsWith("outlook:"))
			{
				return false;
			}

			using (Selection selection = outlookApplication.GetSelection())
			{
				if (selection == null)
				{
					return false;
				}
				return selection.Count > 0;
			}
		}

		private string[] GetItemTypeNames(IEnumerable<IItemBase> selectedItems)
		{
			string[] itemTypes = selectedItems.Select(x => Information.TypeName(x)).Distinct().ToArray();

			if (itemTypes.IsEmpty())
			{
				return null;
			}

			return itemTypes;
		}

		private void SetFollowUpOnItems(jalsaRen.Core.Office.Interop.Ribbon.IRibbonControl control, TaskFollowUpType taskFollowUpType)
		{
			bool isMaximumSelectedItemsCountExceeded;
			IEnumerable<IItemBase> items = GetContextItems(control, out isMaximumSelectedItemsCountExceeded);

			if (items.IsEmpty())
			{
				return;
			}

			if (isMaximumSelectedItemsCountExceeded)
			{
				throw new InvalidOperationException("Selected items count exceeded limit, follow up functionality should be disabled.");
			}

			SetFollowUpOnItems(items, taskFollowUpType);
		}

		private void SetFollowUpOnItems(IEnumerable<IItemBase> items, TaskFollowUpType taskFollowUpType)
		{
			GtdBarControlsHelper.SetFollowUpOnItems(FormManager.Instance.ItemStore, items, taskFollowUpType);

			UpdateAllButtons();
		}

		private void OnButtonsStateChanged(object sender, EventArgs e)
		{
			UpdateAllButtons();
		}
	}
#endif
}
