/*
 * Runs a multi-page first-run wizard inside one borderless, skinned form that covers signing in,
 * signing up for a new hosted account, and choosing what data to load. All page controls are
 * created up front and stacked in a dictionary keyed by page enum. SwitchToPage shows one page at
 * a time and pushes forward moves onto a stack that the Back button pops. When the user finishes,
 * StartFinalization runs ProcessPagesData on a background worker, which creates the local database
 * and optionally imports data and applies settings. The two reset events passed to the constructor
 * report the outcome to whoever waits on the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ServiceModel;
using System.Threading;
using Thread = System.Threading.Thread;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Forms;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WelcomeScreen;
using jalsaRen.Core.GUI.WelcomeScreen.Controls;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Threading;
using jalsaRen.Core.WebService;

namespace jalsaRen.Core.GUI.Dialogs
{
	/// <summary>
	/// Also acts as the host that the pages call back into, through members such as GetPage,
	/// SwitchToPage, ShowNextButton, EnableNextButton and CloseDialog.
	/// </summary>
	public class WelcomeScreen : XtraForm
	{
		/// <summary>
		/// These option keys are stored in DatabaseTransferOption to record which data path
		/// finalization took.
		/// </summary>
		private const string BASIC_DATA = "optBasicTransfer";
		private const string FONT_NAME = "Segoe UI";
		private const string SAMPLE_DATA = "optSampleData";
		private const string NO_DATA = "optBlankDatabase";
		/// <summary>
		/// Captured at construction so that Cancel can restore the culture after the user has tried
		/// other languages in the footer lookup.
		/// </summary>
		private readonly string defaultLanguageCulture = ApplicationSettings.Culture;
		/// <summary>
		/// Holds one instance of every page for the lifetime of the form; GetPage casts entries
		/// from here and throws on a wrong type argument.
		/// </summary>
		private readonly Dictionary<WelcomeScreenPages, IWelcomeScreenPage> pages = new Dictionary<WelcomeScreenPages, IWelcomeScreenPage>();
		/// <summary>
		/// Holds only pages left by a forward move, so it is the Back history. IsSignUp and
		/// IsCustomizeSettings read it to learn which branch the user went through.
		/// </summary>
		private readonly Stack<WelcomeScreenPages> pagesStack = new Stack<WelcomeScreenPages>();
		/// <summary>
		/// Width in pixels of the edge band where dragging resizes instead of moving the form; for
		/// example, at 150% DPI the scale factor 1.5 times 12 gives 18.
		/// </summary>
		private static readonly int _resizeHandleSize = Convert.ToInt32(DpiProvider.Default.DpiScaleFactor * 12f);
		private StaBackgroudWorker backgroundWorker;
		/// <summary>
		/// Starts as the welcome page to match AddPages, which marks only that page visible.
		/// </summary>
		private WelcomeScreenPages currentPage = WelcomeScreenPages.WelcomePage;
		/// <summary>
		/// Set by a real culture change and read by Start, which then offers a restart, and by
		/// Cancel, which then reverts the culture.
		/// </summary>
		private bool languageChanged;
		/// <summary>
		/// Filled by CreateHosting on the worker thread and handed to the sign-up success page
		/// after the worker completes.
		/// </summary>
		private HostingService.NewTrialHostingCreatedResponse newHostingResponse;
		private HostingService.HostingInfoResponse getInfoResponse;
		private System.ComponentModel.IContainer components;
		protected internal LangButton btnNext;
		protected internal LangButton btnBack;
		protected internal LangButton btnStart;
		protected internal PanelControl pnlFooterPanel;
		private LangButton btnCancel;
		protected internal LookUpEdit lueLanguagesSelection;
		private DraggablePictureBox pbxeWayLogo;
		private PanelControl pnlHeaderPanel;
		private CorporateOrangeColorDragAbleLabel lblDescription;
		private CorporateOrangeColorDragAbleLabel lblHeader;
		protected internal LangProgressPanel pnlProgress;
		protected internal LangButton btnCopyToClipboard;
		private string DatabaseTransferOption { get; set; }
		/// <summary>
		/// Set by Cancel before anything else so that page validation is suppressed and the
		/// worker's completion handler knows to close the form.
		/// </summary>
		private bool CancellationProgress { get; set; }
		public int SampleDataOption { get; set; }
		public int DatabaseSelectionOption { get; set; }
		public bool DatabaseCrendialsDialogShown { get; set; }
		/// <summary>
		/// Signalled when setup finishes, or early when ProcessPagesData must wait for the first
		/// synchronization; FormClosed also sets it when the dialog result is OK.
		/// </summary>
		public RemotingManualResetEvent InitializationCompleted { get; private set; }
		public RemotingManualResetEvent InitializationFailed { get; private set; }
		public BasicVersionDataImporter.Importer DataImporter { get; } = new BasicVersionDataImporter.Importer();
		/// <summary>
		/// RaiseShowCommercialOfferPage requires at least one subscriber, or it throws.
		/// </summary>
		public event EventHandler ShowCommercialOfferPage;

		/// <summary>
		/// Builds only the designer controls, without pages, events or skin; public callers must
		/// use the other constructor.
		/// </summary>
		protected WelcomeScreen()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Both events are required because the completion and closing paths call Set on them
		/// without null checks.
		/// </summary>
		public WelcomeScreen(RemotingManualResetEvent initializationCompleted, RemotingManualResetEvent initializationFailed) : this()
		{
			if (initializationCompleted == null)
			{
				throw new ArgumentNullException(nameof(initializationCompleted));
			}

			if (initializationFailed == null)
			{
				throw new ArgumentNullException(nameof(initializationFailed));
			}

			this.InitializationCompleted = initializationCompleted;
			this.InitializationFailed = initializationFailed;

			pbxeWayLogo.SvgImage = jalsaRen.Resources.ResourceManager.Instance.GetScalableBitmap("Logo").SvgImage;

			AddPages();

			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.LookAndFeel.SetSkinStyle(Common.Office2016.GetOfficeSkinName(Common.Enums.Office2016Schemes.White));

			this.Icon = jalsaRen.Resources.ResourceManager.Instance.GetIcon("jalsaRen");
			SetWindowTitle();
		}
		/// <summary>
		/// Every page is docked to fill the form, and visibility decides which one shows.
		/// SwitchToPage depends on exactly one being visible, so only the welcome page starts with
		/// Visible set.
		/// </summary>
		private void AddPages()
		{
			this.pages.Add(WelcomeScreenPages.WelcomePage, new WelcomePage(this) { Visible = true });
			this.pages.Add(WelcomeScreenPages.SignInPage, new SignInPage(this));
			this.pages.Add(WelcomeScreenPages.ForcePasswordChangePage, new ForcePasswordChangePage(this));
			this.pages.Add(WelcomeScreenPages.SignUpSelectPage, new SignUpSelectPage(this));
			this.pages.Add(WelcomeScreenPages.SignUpInfoPage, new SignUpInfoPage(this));
			this.pages.Add(WelcomeScreenPages.DatabaseSelectionPage, new DatabaseSelectionPage(this));
			this.pages.Add(WelcomeScreenPages.BusinessTypePage, new BusinessTypePage(this));
			this.pages.Add(WelcomeScreenPages.FeaturesPage, new FeaturesPage());
			this.pages.Add(WelcomeScreenPages.CustomizeSettingsPage, new CustomizeSettingsPage());
			this.pages.Add(WelcomeScreenPages.FinalizationPage, new FinalizationPage(this));
			this.pages.Add(WelcomeScreenPages.FinalizationSignUpSuccessfulPage, new FinalizationSignUpSuccessfulPage());
			this.pages.Add(WelcomeScreenPages.FinalizationSignInSuccessfulPage, new FinalizationSignInSuccessfulPage());
			this.pages.Add(WelcomeScreenPages.FinalizationFailedPage, new FinalizationFailedPage());
			this.pages.Add(WelcomeScreenPages.CloudStorageFullPage, new CloudStorageFullPage(this));
			this.pages.Add(WelcomeScreenPages.CloudStorageIsAlmostFullPage, new CloudStorageIsAlmostFullPage());
			this.pages.Add(WelcomeScreenPages.FreeVersionNotification, new FreeVersionNotificationPage(this));
			this.pages.Add(WelcomeScreenPages.UpdateRequiredNotification, new UpdateRequiredNotificationPage());
			this.pages.Add(WelcomeScreenPages.OfflineNotification, new OfflineNotificationPage());
			this.pages.Add(WelcomeScreenPages.WhatIsNewNotification, new WhatIsNewNotificationPage());

			// Layout is suspended while the page controls are added and resumed in finally, so a
			// failing Add still leaves the form able to lay out.
			SuspendLayout();
			try
			{
				foreach (XtraUserControl page in this.pages.Values)
				{
					page.Dock = DockStyle.Fill;
					Controls.Add(page);
				}
			}
			finally
			{
				ResumeLayout(false);
			}
		}

		/// <summary>
		/// Load runs inside ShowDialog, after ShowPage may already have switched pages. The welcome
		/// page's visibility callback is therefore raised only when it is still current, because
		/// SwitchToPage has already notified any other page.
		/// </summary>
		private void WelcomeScreen_Load(object sender, System.EventArgs e)
		{
			CenterToScreen();
			FillLanguages();

			// When the preferred font is missing, all controls are moved to a fallback font before
			// the mouse handlers are attached.
			if (!this.IsFontInstalled(FONT_NAME))
			{
				ChangeAllControlsFont(this.Controls);
			}

			this.MouseDown += this.OnMouseDown;
			this.MouseMove += this.OnMouseMove;
			this.MouseLeave += this.FormMouseLeave;
			this.AddMouseDownEventForControls(this.Controls);

			if (this.currentPage == WelcomeScreenPages.WelcomePage)
			{
				this.pages[this.currentPage].OnPageVisibleChanged(true, true);
			}
		}

		/// <summary>
		/// The result is set before Close so that FormClosed sees it; OK also signals
		/// InitializationCompleted there.
		/// </summary>
		public void CloseDialog(DialogResult dialogResult = DialogResult.OK)
		{
			DialogResult = dialogResult;
			Close();  
		}
		/// <summary>
		/// Copies the free-or-paid choice from the selection page before switching, so the info
		/// page already has it when its visibility callback runs.
		/// </summary>
		public void GoToSignUpInfoPage()
		{
			SignUpSelectPage signUpSelectPage = this.GetPage<SignUpSelectPage>(WelcomeScreenPages.SignUpSelectPage);
			SignUpInfoPage signUpInfoPage = this.GetPage<SignUpInfoPage>(WelcomeScreenPages.SignUpInfoPage);
			signUpInfoPage.IsFreeVersion = signUpSelectPage.IsFree;

			SwitchToPage(WelcomeScreenPages.SignUpInfoPage);
		}
		/// <summary>
		/// The description label follows the header colour, so a page that sets this recolours both
		/// labels together.
		/// </summary>
		public Color HeaderColor
		{
			get => this.lblHeader.ForeColor;
			set
			{
				this.lblHeader.ForeColor = value;
				this.lblDescription.ForeColor = value;
			}
		}
		/// <summary>
		/// Pages call this before validating their controls; hidden pages and a cancel in progress
		/// must not show validation errors or block closing.
		/// </summary>
		internal bool ShouldSuppressControlsValidation(IWelcomeScreenPage page)
		{
			if (!page.Visible)
			{
				return true;
			}

			if (this.CancellationProgress)
			{
				return true;
			}

			return false;
		}
		/// <summary>
		/// True once the user has moved forward from the sign-up info page, because only forward
		/// moves push onto the stack.
		/// </summary>
		private bool IsSignUp()
		{
			return this.pagesStack.Contains(WelcomeScreenPages.SignUpInfoPage);
		}
		private bool IsCustomizeSettings()
		{
			return this.pagesStack.Contains(WelcomeScreenPages.CustomizeSettingsPage);
		}
		/// <summary>
		/// Each case picks the next page for the current one, and nothing happens unless the
		/// current page validates. The sign-up select and business type pages do nothing here; they
		/// move on through their own calls into this form.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			if (!this.pages[this.currentPage].ValidatePage())
			{
				return;
			}

			switch (this.currentPage)
			{
				case WelcomeScreenPages.SignInPage:
					this.ContinueSignIn();
					break;
				// Tries to change the password first. On failure, a returned message is shown on
				// the page and the user stays there.
				case WelcomeScreenPages.ForcePasswordChangePage:

					var signInPage1 = this.GetPage<SignInPage>(WelcomeScreenPages.SignInPage);
					var forcePasswordChangePage = this.GetPage<ForcePasswordChangePage>(WelcomeScreenPages.ForcePasswordChangePage);
					if (!signInPage1.ChangeUserAccountPassword(forcePasswordChangePage.Password, out var erroMessage))
					{
						if (!string.IsNullOrEmpty(erroMessage))
						{
							forcePasswordChangePage.PasswordErrorText = erroMessage;
							
						}
						return;
					}

					// After a successful change the sign-in page is checked again. If it is
					// invalid or still needs a change, the user goes back to it; otherwise sign-in
					// goes on as usual.
					if (!signInPage1.ValidatePage() || signInPage1.IsPasswordChangeForced)
					{
						this.ShowPreviousPage();
						return;
					}

					this.ContinueSignIn();
					break;
				case WelcomeScreenPages.SignUpInfoPage:
					this.SwitchToPage(WelcomeScreenPages.DatabaseSelectionPage);
					break;
				case WelcomeScreenPages.DatabaseSelectionPage:
					// Sign-in goes straight to finalization from database selection, while sign-up
					// goes on to the features and settings pages first.
					if (!IsSignUp())
					{
						this.NextPageSelection();
					}
					else
					{
						this.SwitchToPage(WelcomeScreenPages.FeaturesPage);
					}

					break;
				case WelcomeScreenPages.FeaturesPage:
					this.SwitchToPage(WelcomeScreenPages.CustomizeSettingsPage);
					break;
				case WelcomeScreenPages.CustomizeSettingsPage:
					this.NextPageSelection();
					break;
				case WelcomeScreenPages.SignUpSelectPage:
				case WelcomeScreenPages.BusinessTypePage:

					break;
			}
		}
		/// <summary>
		/// Runs after credentials pass and routes to a forced password change, to data selection,
		/// or straight to finalization, depending on the account state and an application setting.
		/// </summary>
		private void ContinueSignIn()
		{
			var signInPage = this.GetPage<SignInPage>(WelcomeScreenPages.SignInPage);

			if (signInPage.IsPasswordChangeForced)
			{
				SwitchToPage(WelcomeScreenPages.ForcePasswordChangePage);
				return;
			}

			if (ApplicationSettings.AllowImportDuringWelcomeScreenSignIn)
			{
				// check if import is possible and switch page accordingly
				this.SwitchToPage(WelcomeScreenPages.DatabaseSelectionPage);
			}
			else
			{
				this.GoToFinalizationWithoutImport();
			}
		}
		private void btnBack_Click(object sender, System.EventArgs e)
		{
			this.ShowPreviousPage();
		}
		/// <summary>
		/// Pops the page that was left by the most recent forward move. SwitchToPage does not push
		/// on a backward move, so repeated Back clicks walk the history down.
		/// </summary>
		private void ShowPreviousPage()
		{
			var pageToShow = this.pagesStack.Pop();
			this.SwitchToPage(pageToShow);
		}
		/// <summary>
		/// Start also carries DialogResult OK, so FormClosed signals completion. Declining the
		/// restart prompt leaves the form open.
		/// </summary>
		private void btnStart_Click(object sender, System.EventArgs e)
		{
			if (this.languageChanged)
			{
				if (MessageBoxHelper.Ask(this, ResourceManager.GetResourceString("LanguageChanged"), MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				Utility.RestartOutlook(ApplicationSettings.InstallPath);
			}
			Close();
		}
		/// <summary>
		/// Option 1 leads to the sample-data import; any other value finalizes with no import.
		/// </summary>
		private void NextPageSelection()
		{
			if (this.DatabaseSelectionOption == 1)
			{
				DatabaseTransferOption = SAMPLE_DATA;
				if (this.SwitchToPage(WelcomeScreenPages.FinalizationPage))
				{
					this.StartFinalization(true, false);
				}
			}
			else
			{
				this.GoToFinalizationWithoutImport();
			}
		}
		/// <summary>
		/// Used by sign-in when import is not allowed and by any non-sample database choice. It
		/// hides Next and shows the progress panel because the worker is about to run.
		/// </summary>
		private void GoToFinalizationWithoutImport()
		{
			DatabaseTransferOption = NO_DATA;

			if (SwitchToPage(WelcomeScreenPages.FinalizationPage))
			{
				btnNext.Visible = false;
				pnlProgress.Visible = true;

				StartFinalization(false, false);
			}
		}
		/// <summary>
		/// Worker events run in this order: progress updates the panel text, and completion chooses
		/// between the cancel, failure and success outcomes. The worker is kept in a field so that
		/// Cancel can abort it and so that helpers can report progress through it.
		/// </summary>
		private void StartFinalization(bool importSampleData, bool importBasicData)
		{
			this.backgroundWorker = new StaBackgroudWorker(this) { WorkerReportsProgress = true };
			this.backgroundWorker.DoWork += (sender, args) =>
			{
				this.ProcessPagesData(importSampleData, importBasicData);
			};
			this.backgroundWorker.RunWorkerCompleted += (sender, args) =>
			{
				// An aborted worker completes as cancelled; the CancellationProgress flag tells
				// that apart from other cancellations, and the form is closed without changing
				// pages.
				if (args.Cancelled && this.CancellationProgress)
				{
					// workaround to close an initialization window if user clicks "CANCEL" at the end of the import process
					Close();
					return;
				}

				// Any exception thrown in ProcessPagesData, including the
				// InvalidOperationException from CreateHosting, arrives here and leads to the
				// failure page instead of being thrown again.
				if (args.Error != null)
				{
					Logger.LogError("Unable to finish initialization", args.Error);
					SwitchToPage(WelcomeScreenPages.FinalizationFailedPage);

				}
				else
				{
					if (this.IsSignUp())
					{
						var signUpInfoPage = GetPage<SignUpInfoPage>(WelcomeScreenPages.SignUpInfoPage);
						var finalizationPage = GetPage<FinalizationSignUpSuccessfulPage>(WelcomeScreenPages.FinalizationSignUpSuccessfulPage);

						finalizationPage.IsFree = signUpInfoPage.IsFreeVersion;
						finalizationPage.NewHostingResponse = this.newHostingResponse;
						finalizationPage.HostingInfoResponse = this.getInfoResponse;
						
						SwitchToPage(WelcomeScreenPages.FinalizationSignUpSuccessfulPage);
						btnCopyToClipboard.Visible = true;
					}
					else
					{
						SwitchToPage(WelcomeScreenPages.FinalizationSignInSuccessfulPage);
					}

					btnStart.Visible = true;
					btnStart.Focus();
					btnCancel.Visible = false;

					// Set on success even if ProcessPagesData already set it early; a reset event
					// tolerates repeated sets.
					this.InitializationCompleted.Set();
				}
			};
			this.backgroundWorker.ProgressChanged += (sender, args) =>
			{
				this.UpdateProgress((string)args.UserState);
			};
			this.backgroundWorker.RunWorkerAsync();
		}
		/// <summary>
		/// Runs on the worker thread. Sign-in creates the local database from the sign-in page
		/// credentials. Sign-up first creates hosting and then uses the first account login it
		/// returns. Imports and settings need a synchronized database, so they run only after
		/// WaitForInitialSynchronization.
		/// </summary>
		private void ProcessPagesData(bool importSampleData, bool importBasicData)
		{
			var customizeSettingsPage = this.GetPage<CustomizeSettingsPage>(WelcomeScreenPages.CustomizeSettingsPage);
			if (!this.IsSignUp())
			{
				var signInPage = GetPage<SignInPage>(WelcomeScreenPages.SignInPage);
				SignUpHelper.CreateLocalDatabase(this.backgroundWorker, signInPage.WebServiceInfo, signInPage.WebService, signInPage.UserName, signInPage.Password, signInPage.RememberPassword);
			}
			else
			{
				var signUpInfoPage = GetPage<SignUpInfoPage>(WelcomeScreenPages.SignUpInfoPage);
				var featuresPage = GetPage<FeaturesPage>(WelcomeScreenPages.FeaturesPage);
				this.CreateHosting(signUpInfoPage, customizeSettingsPage, featuresPage, out this.newHostingResponse, out this.getInfoResponse);
				// Only the first returned login is used; an empty array would throw here and
				// surface as a failed finalization.
				string accountName = this.newHostingResponse.accountLogins[0].UserName;
				string accountPassword = this.newHostingResponse.accountLogins[0].Password;

				ServiceInfo serviceInfo = SignUpHelper.GetWebServiceInfo(this.getInfoResponse.jalsaRenWebServiceUrl, accountName, accountPassword);

				SignUpHelper.CreateLocalDatabase(this.backgroundWorker, serviceInfo, this.getInfoResponse.jalsaRenWebServiceUrl, accountName, accountPassword, true);
				ApplicationSettings.SignUpPassword = accountPassword;
			}

			// With no import and no customization there is nothing to wait for; completion is then
			// signalled by RunWorkerCompleted.
			var customizeSettings = this.IsCustomizeSettings();
			if (!importSampleData && !importBasicData && !customizeSettings)
			{
				// if user decided to skip loading and do not want to customize settings, 
				// we do not need to wait
				return;
			}

			// Signalled before the wait, so whoever waits on this event can proceed while
			// synchronization and imports continue here.
			this.InitializationCompleted.Set();
			SignUpHelper.WaitForInitialSynchronization(this.backgroundWorker);

			// Synchronization is suspended while imports and settings write to the store and
			// resumes when this block disposes.
			using (new SynchronizationSuspender())
			{
				if (importSampleData)
				{
					new SampleDataImporter(this.DataImporter, this.backgroundWorker).ImportSampleData(customizeSettingsPage.DefaultLanguage, this.DatabaseSelectionOption == 0);
				}

				if (importBasicData)
				{
					this.DataImporter.ImportData(this.backgroundWorker, customizeSettingsPage.DefaultLanguage, true);
				}

				if (customizeSettings)
				{
					using (IOutlookItemStore itemStore = DataStorage.CreateCachedItemStore(true, ApplicationSettings.DatabaseConnectionString) as IOutlookItemStore)
					{
						this.CustomizeSettings(itemStore);
					}
				}
			}
		}
		/// <summary>
		/// Copies the wizard answers into global settings in the store and into application
		/// settings. Contacts are synchronized at the end, only when the user asked for it.
		/// </summary>
		private void CustomizeSettings(IOutlookItemStore itemStore)
		{
			this.backgroundWorker.ReportProgress(ResourceManager.GetResourceString("WelcomeScreenCustomizingSettings"));

			CustomizeSettingsPage customizeSettingsPage = this.GetPage<CustomizeSettingsPage>(WelcomeScreenPages.CustomizeSettingsPage);
			SignUpInfoPage signUpInfoPage = this.GetPage<SignUpInfoPage>(WelcomeScreenPages.SignUpInfoPage);
			DatabaseSelectionPage databaseSelectionPage = this.GetPage<DatabaseSelectionPage>(WelcomeScreenPages.DatabaseSelectionPage);

			GlobalSettingsManager globalSettingsManager = new GlobalSettingsManager(itemStore, null);

			globalSettingsManager.DefaultLanguage = customizeSettingsPage.DefaultLanguage;
			globalSettingsManager.DefaultCurrency = customizeSettingsPage.CurrencyCode;
			globalSettingsManager.MyCompanyCountry = signUpInfoPage.CountryText;
			globalSettingsManager.MyCompanyName = customizeSettingsPage.Company;
			globalSettingsManager.MyCompanyStreet = customizeSettingsPage.Street;
			globalSettingsManager.MyCompanyCity = customizeSettingsPage.City;
			globalSettingsManager.MyCompanyState = customizeSettingsPage.State;
			globalSettingsManager.MyCompanyZIP = customizeSettingsPage.Zip;
			globalSettingsManager.MyCompanyID = customizeSettingsPage.IdentificationNumber;
			globalSettingsManager.MyCompanyVAT = customizeSettingsPage.VatNumber;
			globalSettingsManager.CreateCompanyWhileImportingContactFromOutlook = databaseSelectionPage.SynchronizeCompanies;
			globalSettingsManager.ApplyGeneralDataProtectionRules = customizeSettingsPage.ApplyGeneralDataProtectionRules;

			EnumerationsManager enumerationsManager = new EnumerationsManager(itemStore, false);
			// A currency chosen in the wizard might be hidden in the enumeration list, so its enum
			// item is made visible and saved before it becomes the default.
			EnumValueItem currencyEnumValue = enumerationsManager.GetEnumValueItemByValue(customizeSettingsPage.CurrencyCode, "Currency");
			if (!currencyEnumValue.Visible)
			{
				OutlookItem item = itemStore.LoadItem(currencyEnumValue.ItemGuid, "EnumValues");
				item.SetBoolean("Visible", true);
				itemStore.SaveItem(item);
			}

			bool synchronizeContacts = databaseSelectionPage.SynchronizeContacts;
			ApplicationSettings.AutomaticContactSynchronization = synchronizeContacts;
			ApplicationSettings.SynchronizeContactsOnStart = synchronizeContacts;
			ApplicationSettings.DoNotSyncNewContactsFromOutlook = false;

			bool logInformationAboutIncomingAndOutgoingMails = customizeSettingsPage.TrackEmailsFromContacts;
			ApplicationSettings.SavingOutgoingMailsEnableToContacts = logInformationAboutIncomingAndOutgoingMails;
			ApplicationSettings.SavingIncomingMailsEnableAutoFromContacts = logInformationAboutIncomingAndOutgoingMails;

			ApplicationSettings.SendErrorInformation = customizeSettingsPage.SendErrorLogs;

			if (databaseSelectionPage.SynchronizeContacts)
			{
				SignUpHelper.SynchronizeContacts(this.backgroundWorker, itemStore);
			}
		}
		/// <summary>
		/// Requests a new trial hosting, then polls its status until it reports running, showing
		/// each creation stage as progress. Any response of an unexpected type, or an error flag,
		/// throws InvalidOperationException, which the worker turns into the failure page.
		/// </summary>
		private void CreateHosting(
			SignUpInfoPage signUpInfoPage,
			CustomizeSettingsPage customizeSettingsPage,
			FeaturesPage featuresPage,
			out HostingService.NewTrialHostingCreatedResponse newHostingResponse,
			out HostingService.HostingInfoResponse getInfoResponse)
		{
			this.backgroundWorker.ReportProgress(ResourceManager.GetResourceString("SendingRequestForNewHosting"));
			
			var client = new HostingService.HostingServiceClient(
				new WSHttpBinding(SecurityMode.Transport), 
				new EndpointAddress("https://hosting-service.example/HostingDaemon/HostingService.svc"));
			
			// The same UI culture drives the request language and each status query, so the
			// service replies in the language the wizard shows.
			string communicationLanguage = ApplicationSettings.GetSupportedTwoLetterCultureString(System.Threading.Thread.CurrentThread.CurrentUICulture);
			var newHostingRequest = new HostingService.TrialHostingRequest
			{
				PreferredOutlookClientVersion = ApplicationSettings.Version,
				ClearDatabaseLanguage = customizeSettingsPage.DefaultLanguage,
				AcceptedEulaText = SignUpHelper.GetAcceptedEulaText(signUpInfoPage.AcceptedEulaUrl),
				SendEmailAfterCreation = true,
				CommunicationLanguage = communicationLanguage,
				SendTipsAndTricksCampaign = signUpInfoPage.SendTips,

				Company = signUpInfoPage.Company,
				Country = signUpInfoPage.CountryCode,
				Email = signUpInfoPage.Email,
				Name = (signUpInfoPage.FirstName + " " + signUpInfoPage.LastName).Trim(), // FirstName and LastName are optional
				Phone = signUpInfoPage.Phone,
				jalsaRenLeadTypeFileAs = signUpInfoPage.IsFreeVersion ? "Free version" : "Opportunity-Type",
				CallerIdentifier = GetHostingRequestCallerIdentifier(signUpInfoPage.IsFreeVersion),
				HostingFeatures = featuresPage.GetHostingFeatures(),
				TimeZone = TimeZoneInfo.Local.Id
			};

			var response = client.RequestNewTrialHostingCreation(newHostingRequest);
			newHostingResponse = response as HostingService.NewTrialHostingCreatedResponse;

			// A response of another type means the request was refused; its message goes into the
			// exception thrown at the end.
			if (newHostingResponse != null)
			{
				bool hostingIsRunning;
				// The error check runs before the progress report, so a failed stage throws
				// instead of being shown as progress.
				do
				{
					response = client.GetInfoAboutHosting(newHostingResponse.newItemGuid, communicationLanguage);

					getInfoResponse = response as HostingService.HostingInfoResponse;

					if (getInfoResponse == null)
					{
						throw new InvalidOperationException("Get hosting info request failed: " + response.message);
					}

					hostingIsRunning = getInfoResponse.IsHostingRunning;

					if (getInfoResponse.HasErrorOccurred)
					{
						throw new InvalidOperationException("There has been an error while creating hosting, last step was: " + getInfoResponse.CurrentCreationStadiumDescription);
					}

					string hostingState = getInfoResponse.CurrentCreationStadiumDescription;
					this.backgroundWorker.ReportProgress(ResourceManager.GetResourceString("WelcomeScreenCreatingAccount") + @": " + hostingState);
				}
				while (!hostingIsRunning);

				return;
			}

			throw new InvalidOperationException("New hosting request failed: " + response.message);
		}
		/// <summary>
		/// For example, a German UI culture with a free sign-up gives WEB_DE_FREEFORM, and the paid
		/// form with an English UI gives WEB_EN_TRIALFORM.
		/// </summary>
		private string GetHostingRequestCallerIdentifier(bool isFree)
        {
            return "WEB_" + Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant() + "_" + (isFree ? "FREEFORM" : "TRIALFORM");
        }
		/// <summary>
		/// Strips ellipses from worker messages; for example, a message ending in three dots is
		/// shown without them, because the panel already animates.
		/// </summary>
		private void UpdateProgress(string progressText)
		{
			this.pnlProgress.Description = progressText.Replace("...", string.Empty);
		}
		/// <summary>
		/// Entry point for opening the wizard on a specific page. Parameters are passed after the
		/// switch, so the page's visibility callback runs before it receives them.
		/// </summary>
		public void ShowPage(WelcomeScreenPages pageToShow, IWin32Window parentWindow = null, Hashtable parameters = null)
		{
			this.SwitchToPage(pageToShow);

			if (parameters != null)
			{
				this.pages[this.currentPage].AddParameters(parameters);
			}

			if (parentWindow != null)
			{
				this.ShowDialog(parentWindow);
			}
			else
			{
				this.ShowDialog();
			}

		}
		/// <summary>
		/// Moves the single visible page to pageToShow and copies that page's header, footer,
		/// title, minimum size and border style onto the form. It throws ArgumentException if the
		/// target is already visible, which includes switching to the current page. Otherwise it
		/// returns true. The wait cursor is restored in finally.
		/// </summary>
		internal bool SwitchToPage(WelcomeScreenPages pageToShow)
		{
			var origCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				var oldPageControl = this.pages[this.currentPage];
				var newPageControl = this.pages[pageToShow];

				// Direction comes from the enum values. For example, moving from a page with a
				// lower value to one with a higher value counts as forward and pushes the old
				// page; the reverse counts as going back.
				var goNext = this.currentPage < pageToShow;

				if (newPageControl.Visible)
				{
					throw new ArgumentException("Page is already visible", nameof(pageToShow));
				}

				oldPageControl.Visible = false;
				newPageControl.Visible = true;

				this.pnlHeaderPanel.Visible = newPageControl.IsHeaderVisible;
				this.pnlFooterPanel.Visible = newPageControl.IsFooterVisible;
				
				if (newPageControl.IsHeaderVisible)
				{
					this.lblHeader.Text = ResourceManager.GetResourceString(newPageControl.HeaderTranslationKey);
					this.lblDescription.Text = ResourceManager.GetResourceString(newPageControl.HeaderDescriptionTranslationKey);
				}
				
				if (newPageControl.ApplyHeaderTextToWindowTitle)
				{
					this.Text = lblHeader.Text;
				}
				
				// Setting MinimumSize can shrink the form, so the width is saved and restored
				// around it.
				if (MinimumSize != newPageControl.ParentFormMinimumSize)
				{
					// we need to save width to be able to restore it when welcome screen is smaller
					// and setting MinimumSize after setting Size causes automatic shrinking
					var oldWidth = Width;
					MinimumSize = newPageControl.ParentFormMinimumSize;
					Width = oldWidth;
				}
				
				if (FormBorderStyle != newPageControl.ParentFormBorder)
				{
					FormBorderStyle = newPageControl.ParentFormBorder;
				}

				if (goNext)
				{
					this.pagesStack.Push(this.currentPage);
				}

				this.currentPage = pageToShow;

				((Control)newPageControl).Focus();

				// Callbacks run after currentPage is updated, so a page that calls back into the
				// form during its callback sees the new state.
				oldPageControl.OnPageVisibleChanged(false, goNext);
				newPageControl.OnPageVisibleChanged(true, goNext);
				return true;
			}
			finally
			{
				Cursor.Current = origCursor;
			}
		}
		/// <summary>
		/// T must match the concrete page type registered in AddPages, or the cast throws
		/// InvalidCastException.
		/// </summary>
		public T GetPage<T>(WelcomeScreenPages page) where T : XtraUserControl
		{
			return (T)this.pages[page];
		}
		public void ShowNextButton(bool show)
		{
			this.btnNext.Visible = show;
		}
		public void EnableNextButton(bool enable)
		{
			this.btnNext.Enabled = enable; 
		}
        /// <summary>
        /// Throws rather than doing nothing when no one has subscribed, so a missing handler shows
        /// up at once.
        /// </summary>
        internal void RaiseShowCommercialOfferPage()
        {
            if (this.ShowCommercialOfferPage == null)
                throw new InvalidOperationException("ShowCommercialOfferPage event is not handled");
            this.ShowCommercialOfferPage(this, System.EventArgs.Empty);
        }
        /// <summary>
        /// If the worker is busy it is aborted and the form stays open; the completion handler then
        /// closes it. The culture is reverted in either case.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.CancellationProgress = true;
			bool closeForm = StopImportProgress();

			if (this.languageChanged)
			{
				ApplicationSettings.Culture = defaultLanguageCulture;
			}

			if (closeForm)
			{
				Close();
			}
		}
		/// <summary>
		/// EditValue is set from the current culture, which can raise the change handler. The flag
		/// is cleared afterwards, so loading the list never counts as a user change.
		/// </summary>
		private void FillLanguages()
		{
			lueLanguagesSelection.Properties.DataSource = Languages.LoadLanguages();
			lueLanguagesSelection.Properties.ValueMember = "CultureName";
			lueLanguagesSelection.Properties.DisplayMember = "LanguageName";
			lueLanguagesSelection.EditValue = ApplicationSettings.CurrentCultureString;
			this.languageChanged = false;
		}
		/// <summary>
		/// Walks the whole control tree depth-first, refreshing every control that supports
		/// translation.
		/// </summary>
		private void RefreshControlCultureText(Control control)
		{
			if (control is ILangControl)
			{
				((ILangControl)control).SetCultureText();
				control.Refresh();
			}

			if (control.Controls.Count > 0)
			{
				foreach (Control ctr in control.Controls)
				{
					RefreshControlCultureText(ctr);
				}
			}
		}
		/// <summary>
		/// Ignores values equal to the stored culture. Otherwise it stores the new culture, applies
		/// it to the UI thread, and then retranslates the title, the controls and every page,
		/// including hidden ones.
		/// </summary>
		private void OnLanguagesSelectionValueChanged(object sender, System.EventArgs e)
		{
			string culture = lueLanguagesSelection.EditValue.ToString();

			if (ApplicationSettings.Culture == culture)
			{
				return;
			}

			ApplicationSettings.Culture = culture;
			ApplicationSettings.SetCurrentUICulture(lueLanguagesSelection.EditValue.ToString());

			Common.Design.DisplayWaitCursor(() =>
			{
				this.SetWindowTitle();
				foreach (Control ctr in Controls)
				{
					this.RefreshControlCultureText(ctr);
				}

				foreach (var welcomeScreenPage in this.pages.Values)
				{
					welcomeScreenPage.OnLanguageChanged();
				}
			});

			this.languageChanged = true;
		}
		/// <summary>
		/// Returns true when no worker is running, so the caller can close at once. A running
		/// worker is aborted instead, and closing is left to its completion handler.
		/// </summary>
		private bool StopImportProgress()
		{
			bool closeForm = true;
			if ((this.backgroundWorker != null) && this.backgroundWorker.IsBusy)
			{
				closeForm = false;
				this.backgroundWorker.Abort();
			}

			return closeForm;
		}
		private void SetWindowTitle()
		{
			this.Text = ResourceManager.GetResourceString("WelcomeHeader");
		}
		/// <summary>
		/// Handles left-button presses for window dragging and resizing. Presses on controls
		/// showing the hand cursor, such as links, are left alone.
		/// </summary>
		private void OnMouseDown(object sender, MouseEventArgs mouseEvent)
		{
			if (mouseEvent.Button != MouseButtons.Left || (sender as Control)?.Cursor == DXCursors.GetCursor(Cursors.Hand))
			{
				return;
			}

			// we want sizing behaviour only for the empty background het
			if ((sender == this || sender is IWelcomeScreenPage) && (this.FormBorderStyle == FormBorderStyle.Sizable || this.FormBorderStyle == FormBorderStyle.SizableToolWindow))
			{
				// A non-null result means the press landed within the resize band; for example, a
				// 12-pixel band near the lower-right corner resizes from that corner.
				IntPtr? mouseLocation = BorderlessWindowHelper.GetCursorLocationPointer(this, mouseEvent.Location, _resizeHandleSize);

				if (mouseLocation != null)
				{
					this.Cursor = BorderlessWindowHelper.GetMouseCursorByLocation(mouseLocation.Value);
					BorderlessWindowHelper.ResizeWindow(this.Handle, mouseLocation.Value);
					return;
				}
			}

			// Anywhere outside the resize band, the press drags the whole window.
			BorderlessWindowHelper.MoveWindow(this.Handle);
		}
		/// <summary>
		/// Only the form and page backgrounds on a sizable border update the cursor, so it shows
		/// the resize arrows near the edges.
		/// </summary>
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (sender != this && !(sender is IWelcomeScreenPage))
			{
				return;
			}

			if (this.FormBorderStyle != FormBorderStyle.Sizable && this.FormBorderStyle != FormBorderStyle.SizableToolWindow)
			{
				return;
			}

			IntPtr? mouseLocation = BorderlessWindowHelper.GetCursorLocationPointer(this, e.Location, _resizeHandleSize);

			this.Cursor = mouseLocation != null 
				? BorderlessWindowHelper.GetMouseCursorByLocation(mouseLocation.Value) 
				: Cursors.Default;
		}
		/// <summary>
		/// While the left button is down, a resize may be in progress, so the resize cursor is
		/// kept.
		/// </summary>
		private void FormMouseLeave(object sender, System.EventArgs e)
		{
			if (Control.MouseButtons != MouseButtons.Left)
			{
				this.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// Attaches the drag handlers to background-like controls at any depth. Interactive
		/// controls are skipped unless they are marked draggable, and so are their children. Only
		/// page controls also get the mouse-leave handler.
		/// </summary>
		private void AddMouseDownEventForControls(Control.ControlCollection controls)
		{
			foreach (Control control in controls)
			{
				if (!(control is IDraggableControl) && (control is RadioGroup || control is HyperLinkEdit || control is LangButton || control is LookUpEdit || control is TextEdit || control is CheckEdit || control is LangLabel || control is DevExpress.XtraLayout.LayoutControl || control is PictureBox || control is FeatureButton || control is DevExpress.XtraEditors.VScrollBar || control is DevExpress.XtraEditors.HScrollBar))
				{
					continue;
				}

				if (control.Controls.Count > 0)
				{
					this.AddMouseDownEventForControls(control.Controls);
				}

				control.MouseDown += this.OnMouseDown;
				control.MouseMove += this.OnMouseMove;

				if (control is WelcomeScreenPageBase)
				{
					control.MouseLeave += this.FormMouseLeave;
				}
			}
		}
		/// <summary>
		/// If the named font is missing, the font created is a substitute with a different name, so
		/// comparing names detects a missing font.
		/// </summary>
		private bool IsFontInstalled(string fontName)
		{
			using (var testFont = new Font(fontName, 12))
			{
				return testFont.Name == fontName;
			}
		}
		/// <summary>
		/// Only controls with text that use the preferred font are changed, to a fallback that is
		/// half a point smaller; for example, 8.25 becomes 7.75 points.
		/// </summary>
		private void ChangeAllControlsFont(Control.ControlCollection controls)
		{
			foreach (Control c in controls)
			{
				if (c.Controls.Count > 0)
				{
					ChangeAllControlsFont(c.Controls);
				}

				if (c.Text != string.Empty && c.Font.FontFamily.Name == FONT_NAME)
				{
					c.Font = new Font("Microsoft Sans Serif", c.Font.Size - 0.5f, c.Font.Style, c.Font.Unit, c.Font.GdiCharSet);
				}
			}
		}
		/// <summary>
		/// InitializationFailed is set on every close, and InitializationCompleted is also set when
		/// the result is OK.
		/// </summary>
		private void WelcomeScreen_FormClosed(object sender, FormClosedEventArgs e)
        {
			if (this.DialogResult == DialogResult.OK)
            {
				this.InitializationCompleted.Set();
            }
			this.InitializationFailed.Set();
        }
        /// <summary>
        /// The copy button is shown only after a successful sign-up, so the success page is filled
        /// in by then.
        /// </summary>
        private void btnCopyToClipboard_Click(object sender, System.EventArgs e)
		{
			FinalizationSignUpSuccessfulPage finalizationPage = GetPage<FinalizationSignUpSuccessfulPage>(WelcomeScreenPages.FinalizationSignUpSuccessfulPage);
			finalizationPage.CopyInfoToClipboard();
		}
		protected override bool GetAllowSkin()
		{
			return true;
		}
		/// <summary>
		/// Supplies the custom painter that colours the caption area, drawn because GetAllowSkin
		/// returns true.
		/// </summary>
		protected override FormPainter CreateFormBorderPainter()
		{
			return new CustomColorBorderFormPainter(this, LookAndFeel);
		}
		/// <summary>
		/// DataImporter is disposed together with the designer components, before the base form
		/// disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
                this.DataImporter.Dispose();
                components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Next is the accept button and Cancel the cancel button. Start and Cancel share a
		/// position, and success swaps their visibility. The copy button and the language lookup
		/// share the left slot with Back.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnNext = new LangButton();
			this.btnBack = new LangButton();
			this.btnStart = new LangButton();
			this.pnlFooterPanel = new PanelControl();
			this.btnCopyToClipboard = new LangButton();
			this.lueLanguagesSelection = new LookUpEdit();
			this.btnCancel = new LangButton();
			this.pnlHeaderPanel = new PanelControl();
			this.lblDescription = new CorporateOrangeColorDragAbleLabel();
			this.lblHeader = new CorporateOrangeColorDragAbleLabel();
			this.pbxeWayLogo = new DraggablePictureBox();
			this.pnlProgress = new LangProgressPanel();
			((System.ComponentModel.ISupportInitialize)(this.pnlFooterPanel)).BeginInit();
			this.pnlFooterPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lueLanguagesSelection.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlHeaderPanel)).BeginInit();
			this.pnlHeaderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbxeWayLogo.Properties)).BeginInit();
			this.SuspendLayout();

			this.btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnNext.Appearance.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.btnNext.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
			this.btnNext.Appearance.Options.UseFont = true;
			this.btnNext.Appearance.Options.UseForeColor = true;
			this.btnNext.Location = new Point(454, 13);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new Size(75, 23);
			this.btnNext.TabIndex = 2;
			this.btnNext.Text = "Next";
			this.btnNext.Translate = "Next";
			this.btnNext.Visible = false;
			this.btnNext.Click += new EventHandler(this.btnNext_Click);

			this.btnBack.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnBack.Appearance.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.btnBack.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
			this.btnBack.Appearance.Options.UseFont = true;
			this.btnBack.Appearance.Options.UseForeColor = true;
			this.btnBack.CausesValidation = false;
			this.btnBack.Location = new Point(30, 13);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new Size(75, 23);
			this.btnBack.TabIndex = 4;
			this.btnBack.Text = "Back";
			this.btnBack.Translate = "Back";
			this.btnBack.Visible = false;
			this.btnBack.Click += new EventHandler(this.btnBack_Click);

			this.btnStart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnStart.Appearance.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.btnStart.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
			this.btnStart.Appearance.Options.UseFont = true;
			this.btnStart.Appearance.Options.UseForeColor = true;
			this.btnStart.DialogResult = DialogResult.OK;
			this.btnStart.Location = new Point(535, 13);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new Size(75, 23);
			this.btnStart.TabIndex = 2;
			this.btnStart.Text = "Start";
			this.btnStart.Translate = "Start";
			this.btnStart.Visible = false;
			this.btnStart.Click += new EventHandler(this.btnStart_Click);

			this.pnlFooterPanel.Appearance.BackColor = SystemColors.ControlLight;
			this.pnlFooterPanel.Appearance.Options.UseBackColor = true;
			this.pnlFooterPanel.BorderStyle = BorderStyles.NoBorder;
			this.pnlFooterPanel.CausesValidation = false;
			this.pnlFooterPanel.Controls.Add(this.btnCopyToClipboard);
			this.pnlFooterPanel.Controls.Add(this.lueLanguagesSelection);
			this.pnlFooterPanel.Controls.Add(this.btnCancel);
			this.pnlFooterPanel.Controls.Add(this.btnStart);
			this.pnlFooterPanel.Controls.Add(this.btnBack);
			this.pnlFooterPanel.Controls.Add(this.btnNext);
			this.pnlFooterPanel.Dock = DockStyle.Bottom;
			this.pnlFooterPanel.Location = new Point(0, 428);
			this.pnlFooterPanel.Name = "pnlFooterPanel";
			this.pnlFooterPanel.Padding = new System.Windows.Forms.Padding(30, 0, 30, 0);
			this.pnlFooterPanel.Size = new Size(640, 52);
			this.pnlFooterPanel.TabIndex = 0;

			this.btnCopyToClipboard.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnCopyToClipboard.Appearance.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.btnCopyToClipboard.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
			this.btnCopyToClipboard.Appearance.Options.UseFont = true;
			this.btnCopyToClipboard.Appearance.Options.UseForeColor = true;
			this.btnCopyToClipboard.Location = new Point(30, 13);
			this.btnCopyToClipboard.Name = "btnCopyToClipboard";
			this.btnCopyToClipboard.Size = new Size(172, 23);
			this.btnCopyToClipboard.TabIndex = 5;
			this.btnCopyToClipboard.Text = "CopyToClipboard";
			this.btnCopyToClipboard.Translate = "CopyToClipboard";
			this.btnCopyToClipboard.Visible = false;
			this.btnCopyToClipboard.Click += new EventHandler(this.btnCopyToClipboard_Click);

			this.lueLanguagesSelection.Location = new Point(30, 15);
			this.lueLanguagesSelection.Name = "lueLanguagesSelection";
			this.lueLanguagesSelection.Properties.Appearance.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lueLanguagesSelection.Properties.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
			this.lueLanguagesSelection.Properties.Appearance.Options.UseFont = true;
			this.lueLanguagesSelection.Properties.Appearance.Options.UseForeColor = true;
			this.lueLanguagesSelection.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			this.lueLanguagesSelection.Properties.Columns.AddRange(new LookUpColumnInfo[] {
				new LookUpColumnInfo("CultureName", "CultureName", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
				new LookUpColumnInfo("LanguageName", "LanguageName")});
			this.lueLanguagesSelection.Properties.ShowFooter = false;
			this.lueLanguagesSelection.Properties.ShowHeader = false;
			this.lueLanguagesSelection.Size = new Size(84, 20);
			this.lueLanguagesSelection.TabIndex = 1;
			this.lueLanguagesSelection.EditValueChanged += new EventHandler(this.OnLanguagesSelectionValueChanged);

			this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Appearance.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.btnCancel.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
			this.btnCancel.Appearance.Options.UseFont = true;
			this.btnCancel.Appearance.Options.UseForeColor = true;
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(535, 13);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Translate = "Cancel";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

			this.pnlHeaderPanel.Appearance.BackColor = Color.White;
			this.pnlHeaderPanel.Appearance.Options.UseBackColor = true;
			this.pnlHeaderPanel.BorderStyle = BorderStyles.NoBorder;
			this.pnlHeaderPanel.Controls.Add(this.lblDescription);
			this.pnlHeaderPanel.Controls.Add(this.lblHeader);
			this.pnlHeaderPanel.Controls.Add(this.pbxeWayLogo);
			this.pnlHeaderPanel.Dock = DockStyle.Top;
			this.pnlHeaderPanel.Location = new Point(0, 0);
			this.pnlHeaderPanel.Name = "pnlHeaderPanel";
			this.pnlHeaderPanel.Size = new Size(640, 100);
			this.pnlHeaderPanel.TabIndex = 0;
			this.pnlHeaderPanel.Visible = false;

			this.lblDescription.Appearance.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lblDescription.Appearance.ForeColor = Color.FromArgb(228, 48, 37);
			this.lblDescription.Appearance.Options.UseFont = true;
			this.lblDescription.Appearance.Options.UseForeColor = true;
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.AutoEllipsis = true;
			this.lblDescription.Location = new Point(30, 55);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new Size(106, 21);
			this.lblDescription.TabIndex = 1;
			this.lblDescription.Text = "FinalizationInfo";
			this.lblDescription.Translate = "";

			this.lblHeader.AllowHtmlString = true;
			this.lblHeader.Appearance.Font = new Font("Segoe UI", 18.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lblHeader.Appearance.ForeColor = Color.FromArgb(228, 48, 37);
			this.lblHeader.Appearance.Options.UseFont = true;
			this.lblHeader.Appearance.Options.UseForeColor = true;
			this.lblHeader.Appearance.Options.UseTextOptions = true;
			this.lblHeader.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.lblHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblHeader.AutoEllipsis = true;
			this.lblHeader.Location = new Point(30, 20);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new Size(205, 35);
			this.lblHeader.TabIndex = 0;
			this.lblHeader.Text = "FinalizationHeader";
			this.lblHeader.Translate = "";

			this.pbxeWayLogo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.pbxeWayLogo.Location = new Point(454, 7);
			this.pbxeWayLogo.Name = "pbxeWayLogo";
			this.pbxeWayLogo.Properties.AllowFocused = false;
			this.pbxeWayLogo.Properties.BorderStyle = BorderStyles.NoBorder;
			this.pbxeWayLogo.Properties.ReadOnly = true;
			this.pbxeWayLogo.Properties.ShowEditMenuItem = DevExpress.Utils.DefaultBoolean.False;
			this.pbxeWayLogo.Properties.ShowMenu = false;
			this.pbxeWayLogo.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
			this.pbxeWayLogo.Properties.SizeMode = PictureSizeMode.Zoom;
			this.pbxeWayLogo.Size = new Size(159, 93);
			this.pbxeWayLogo.TabIndex = 12;

			this.pnlProgress.Appearance.BackColor = Color.Transparent;
			this.pnlProgress.Appearance.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.pnlProgress.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
			this.pnlProgress.Appearance.Options.UseBackColor = true;
			this.pnlProgress.Appearance.Options.UseFont = true;
			this.pnlProgress.Appearance.Options.UseForeColor = true;
			this.pnlProgress.AppearanceCaption.Font = new Font("Segoe UI", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.pnlProgress.AppearanceCaption.ForeColor = Color.FromArgb(111, 111, 111);
			this.pnlProgress.AppearanceCaption.Options.UseFont = true;
			this.pnlProgress.AppearanceCaption.Options.UseForeColor = true;
			this.pnlProgress.AppearanceDescription.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.pnlProgress.AppearanceDescription.ForeColor = Color.FromArgb(111, 111, 111);
			this.pnlProgress.AppearanceDescription.Options.UseFont = true;
			this.pnlProgress.AppearanceDescription.Options.UseForeColor = true;
			this.pnlProgress.Caption = "PleaseWait";
			this.pnlProgress.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.pnlProgress.Description = "Loading";
			this.pnlProgress.Location = new Point(30, 192);
			this.pnlProgress.Name = "pnlProgress";
			this.pnlProgress.Size = new Size(586, 95);
			this.pnlProgress.TabIndex = 1;
			this.pnlProgress.Visible = false;
			this.pnlProgress.WaitAnimationType = DevExpress.Utils.Animation.WaitingAnimatorType.Line;

			this.AcceptButton = this.btnNext;
			this.Appearance.BackColor = SystemColors.ControlLightLight;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.pnlProgress);
			this.Controls.Add(this.pnlHeaderPanel);
			this.Controls.Add(this.pnlFooterPanel);
			this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Default;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WelcomeScreen";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "WelcomeScreen";
			this.FormClosed += new FormClosedEventHandler(this.WelcomeScreen_FormClosed);
			this.Load += new EventHandler(this.WelcomeScreen_Load);
			((System.ComponentModel.ISupportInitialize)(this.pnlFooterPanel)).EndInit();
			this.pnlFooterPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.lueLanguagesSelection.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlHeaderPanel)).EndInit();
			this.pnlHeaderPanel.ResumeLayout(false);
			this.pnlHeaderPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbxeWayLogo.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Replaces the inherited caption background with a solid fill of the corporate orange.
		/// </summary>
		private class CustomColorBorderFormPainter : Common.Forms.OrangeBorderFormPainter
		{
			public CustomColorBorderFormPainter(WelcomeScreen welcomeScreen, ISkinProvider provider) : base(welcomeScreen, provider)
			{
			}
			/// <summary>
			/// Fills only the caption bounds from GetCaptionInfo; the rest of the border is left to
			/// the base painter.
			/// </summary>
			protected override void DrawBackground(GraphicsCache cache)
			{
				ObjectInfoArgs info = this.GetCaptionInfo();
				cache.FillRectangle(new SolidBrush(Constants.CorporateIdentityColors.jalsaRenOrange), info.Bounds);
			}
		}
	}
}
