using System;
using System.Linq;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Office.Base;
using jalsaRen.Core.Office.Interop.Extensibility;
using jalsaRen.Core.OutlookAccess;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.Office.Addins.OutlookAddin
{
#if IN_OUTLOOK
	/// <summary>
	/// The start of the add-in: Outlook hands over its application in OnConnection, the add-in stores it,
	/// creates the form manager and its item-type add-ins, hooks the Outlook events, builds the navigation
	/// and starts the agent.
	/// </summary>
	public partial class Connect
	{
		public Connect()
		{
			InitializeComponent();
		}

		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			try
			{
				AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
				System.Windows.Forms.Application.ThreadException += Application_ThreadException;
				SystemEvents.TimeChanged += SystemEvents_TimeChanged;

				ApplicationSettings.SetCurrentUICulture();
				RecreateDatabaseStructureAfterClientUpdate();

				outlookApplication = OutlookApplicationManager.RegisterApplication((Outlook.Application)application);
				mainExplorer = outlookApplication.GetActiveExplorer();
				addinSettings = AddinSettings.GetInstance(GetType());
				UpdateOutlookProfileName();

				if (!CheckSqlService())
				{
					return;
				}

				InitializeFormManager();
				ribbonHelper = new OutlookAddinRibbonHelper(outlookApplication, this);

				individualAddinsCollection.Add(CALENDAR_ADDIN_NAME, new CalendarAddin.Connect(outlookApplication, mainExplorer));
				individualAddinsCollection.Add(CONTACTS_ADDIN_NAME, new ContactsAddin.Connect(outlookApplication, mainExplorer));
				individualAddinsCollection.Add(EMAILS_ADDIN_NAME, new EmailsAddin.Connect(outlookApplication, mainExplorer));
				individualAddinsCollection.Add(TASKS_ADDIN_NAME, new TasksAddin.Connect(outlookApplication, mainExplorer));

				outlookApplication.NewInspector += OutlookApplication_NewInspector;
				outlookApplication.Quit += OutlookApplication_Quit;
				outlookApplication.MapiLogonComplete += OutlookApplication_MapiLogonComplete;
				outlookApplication.NewInspectorEventEnabled = true;
				outlookApplication.QuitEventEnabled = true;
				outlookApplication.MapiLogonCompleteEventEnabled = true;

				if (mainExplorer != null)
				{
					explorerEvents = (Outlook.ExplorerEvents_Event)mainExplorer;
					explorerEvents.SelectionChange += Explorer_SelectionChange;
					explorerEvents.Close += Explorer_OnClose;
					CreateNavigationControls();
				}

				StartAgent();
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unable to connect the add-in", ex);
			}
		}

		/// <summary>
		/// Adds a button to a command bar (Outlook 2007 and older); the caption and the tooltip are resource
		/// names unless useResources is false.
		/// </summary>
		private CommandBarButton AddButton(CommandBar commandBar, string caption, string tag, string pictureName, Click click,
			bool beginGroup = false, bool useResources = true, bool createPicture = true, string tooltip = null, int? position = null,
			bool visible = true, bool temporary = true)
		{
			CommandBarButton button = createPicture
				? navigationControlsBuilder.CreateButton(commandBar, tag, pictureName, position, temporary)
				: navigationControlsBuilder.CreateButton(commandBar, tag, position, temporary);
			button.Caption = useResources ? this.GetResourceString(caption) : caption;
			if (tooltip != null)
			{
				button.TooltipText = useResources ? this.GetResourceString(tooltip) : tooltip;
			}
			button.BeginGroup = beginGroup;
			button.Visible = visible;
			button.Enabled = buttonsEnabled;
			button.Click += new _CommandBarButtonEvents_ClickEventHandler(click);
			return button;
		}

		/// <summary>
		/// The full-text search box of the standard toolbar; its tooltip is the text shown while it is empty.
		/// </summary>
		private void CreateCommandBarSearch(CommandBar commandBar)
		{
			CommandBarComboBox search = navigationControlsBuilder.CreateComboBox(commandBar, SEARCH_TOOLBAR_TAG + ".Search");
			search.TooltipText = this.GetResourceString("JALSAREN_MENU_SEARCH");
			search.Text = search.TooltipText;
			search.Enabled = buttonsEnabled;
			search.Change += Search_Changed;
		}
	}
#endif
}
