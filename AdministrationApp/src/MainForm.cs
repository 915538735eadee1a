/*
 * Hosts the administration application's main window: a ribbon form whose navigation bar lists
 * administration pages built by a ModuleManager and whose content panel shows the selected page.
 * The constructors only build, translate and decorate the UI. FinishInitialization must follow,
 * with the item store, to wire the web-service status, licence captions, pages, saved layout and
 * inactivity timer, in that order. Ribbon buttons forward to the page held in currentPage, which
 * SelectNode switches by unselecting the old page before selecting the new one. An
 * application-wide message filter records the last mouse or keyboard activity, and a one-second
 * timer logs out and restarts the application once the configured idle minutes have passed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Deployment.Application;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.InternalItems;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using jalsaRen.Core;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Licences;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.WebService;
using jalsaRen.Resources;
using ResourceManager = jalsaRen.Resources.ResourceManager;

namespace AdministrationApp
{
    /// <summary>
    /// Main ribbon window that also serves pages as their IAdministrationInterface, giving them the
    /// content panel, the ribbon button states, the busy panel and navigation calls.
    /// </summary>
    public class MainForm : RibbonForm, IAdministrationInterface
    {
        #region Private Members

        /// <summary>
        /// Set once in the public constructor; when true, the inactivity timer is never enabled,
        /// whatever logout time is configured.
        /// </summary>
        private readonly bool isPasswordStoredInRegistry;
        /// <summary>
        /// Supplies the optional initial page opened by LoadRegistrySettings; it stays null only
        /// when the private constructor is used alone, which FinishInitialization rejects.
        /// </summary>
        private readonly Arguments applicationArguments;
        private string userName;
        /// <summary>
        /// Idle limit in minutes; zero switches off both the timer and the activity recording in
        /// ActivityMonitor.
        /// </summary>
        private int inactivityAutomaticLogoutTime;
        private ModuleManager moduleManager;
        /// <summary>
        /// The page whose OnNew, OnEdit, OnDelete, OnCopy and OnDownloadLicenceKey the ribbon
        /// buttons call; only SelectNode assigns it, and it stays null until the first page is
        /// selected that way.
        /// </summary>
        private IAdministrationPage currentPage;
        /// <summary>
        /// Created in FinishInitialization and read by the timer tick, so the timer must not run
        /// before that call.
        /// </summary>
        private ActivityMonitor activityMonitor;

        /// <summary>
        /// Orders the links inside one navigation group by each page's Index, using the caption
        /// only to break the tie when both indexes are zero.
        /// </summary>
        private class NavBarItemSorter : IComparer
        {
            public int Compare(object x, object y)
            {
                // Both arguments must be navigation links whose item Tag holds an
                // AdministrationPageBase; any other argument fails here, and a Tag of another type
                // fails at the cast below.
                if (!(x is NavBarItemLink))
                {
                    throw new ArgumentException("Invalid paramter type", "x");
                }

                if (!(y is NavBarItemLink))
                {
                    throw new ArgumentException("Invalid paramter type", "y");
                }

                AdministrationPageBase pageX = (AdministrationPageBase) ((NavBarItemLink) x).Item.Tag;
                AdministrationPageBase pageY = (AdministrationPageBase) ((NavBarItemLink) y).Item.Tag;

                // Example: Index 0 and 0 compare as captions "Groups" then "Users"; Index 0 and 3
                // put the Index 0 page first; Index 2 and 5 keep numeric order.
                if (pageX.Index == 0 && pageY.Index == 0)
                {
                    return pageX.PageCaption.CompareTo(pageY.PageCaption);
                }

                return pageX.Index.CompareTo(pageY.Index);
            }
        }

        /// <summary>
        /// Message filter registered for the whole application that timestamps the latest mouse or
        /// keyboard message, so the timer tick can measure idle time.
        /// </summary>
        private class ActivityMonitor : IMessageFilter
        {
            /// <summary>
            /// Message codes treated as user activity; any message not listed here leaves the
            /// timestamp unchanged.
            /// </summary>
            private static readonly int[] _mouseMessages = { 0x200, 0x20a, 0x020E };
            private static readonly int[] _keyBoardMessages = { 0x100, 0x101 };
            /// <summary>
            /// Starts at construction time, so idle time is counted from FinishInitialization until
            /// the first input arrives.
            /// </summary>
            private long lastActivity = DateTime.Now.Ticks;

            private readonly MainForm mainForm;

            public ActivityMonitor(MainForm mainForm)
            {
                this.mainForm = mainForm;
            }

            public bool PreFilterMessage(ref Message m)
            {
                // Timer is turned off.
                if (mainForm.inactivityAutomaticLogoutTime == 0)
                {
                    return false;
                }

                if (_mouseMessages.Contains(m.Msg) || _keyBoardMessages.Contains(m.Msg))
                {
                    // Mouse or keyboard activity, update internal variable
                    // Always return false because we don't want to actually intercept the message
                    lastActivity = DateTime.Now.Ticks;
                }

                return false;
            }

            internal int GetInactivityTimeInMinutes()
            {
                // The elapsed ticks become a DateTime counted from day one, so the days, hours and
                // minutes of that date are the elapsed span; seconds are dropped.
                var dataTime = DateTime.Now.Ticks - lastActivity;
                var date = new DateTime(dataTime);
                // Example: 90 minutes of ticks gives day 1, hour 1, minute 30, so (1 - 1) * 1440 +
                // 60 + 30 = 90.
                return (date.Day - 1) * 24 * 60 + date.Hour * 60 + date.Minute;
            }
        }

        #endregion Private Members

        #region Properties

        /// <summary>
        /// Current user we are logged in
        /// </summary>
        public string UserName
        {
            get { return this.userName; }
        }

        ///<summary>
        /// Gets or sets the state of the visibility of create new button
        ///</summary>
        public bool CreateNewEnabled
        {
            get { return mnuNew.Enabled; }
            set { mnuNew.Enabled = value; }
        }

        ///<summary>
        /// Gets or sets the state of the visibility of delete button
        ///</summary>
        public bool DeleteEnabled
        {
            get { return mnuDelete.Enabled; }
            set { mnuDelete.Enabled = value; }
        }

        /// <summary>
        /// Gets or sets the caption of the delete button
        /// </summary>
        public string DeleteCaption
        {
            get { return mnuDelete.Caption; }
            set { mnuDelete.Caption = value; }
        }

        ///<summary>
        /// Gets or sets the state of the visibility of edit button
        ///</summary>
        public bool EditEnabled
        {
            get { return mnuEdit.Enabled; }
            set { mnuEdit.Enabled = value; }
        }

        ///<summary>
        /// Gets or sets the state of the visibility of cpy button
        ///</summary>
        public bool CopyEnabled
        {
            get { return mnuCopy.Enabled; }
            set { mnuCopy.Enabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show busy panel].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show busy panel]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowBusyPanel
        {
            get { return pnlBusy.Visible; }
            set
            {
                if (value)
                {
                    // Showing moves pnlBusy from the form into the content panel and fills it,
                    // covering the page; hiding only clears Visible and leaves the panel parented
                    // there.
                    ContentPanel.Controls.Add(pnlBusy);
                    pnlBusy.Dock = DockStyle.Fill;
                }
                
                pnlBusy.Visible = value;
            }
        }

        /// <summary>
        /// Displays a custom text in <see cref="busyPanel">after a time-consuming action finishes</see>.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="caption">The caption of the <see cref="busyPanel"/></param>
        /// <param name="description">The description of the <see cref="busyPanel"/></param>
        public void ShowBusyPanelTextOnAction(Action action, string caption = null, string description = null)
        {
            // The current texts are kept so the finally block can restore them even when the
            // action throws.
            var oldCaption = busyPanel.Caption;
            var oldDescription = busyPanel.Description;
            var setBusyPanel = false;
            try
            {
                // A null argument keeps the text already shown, so a caller may replace only the
                // caption or only the description.
                busyPanel.Caption = caption ?? busyPanel.Caption;
                busyPanel.Description = description ?? busyPanel.Description;
                // Only the call that made the panel visible hides it again, so a nested call
                // inside an already shown busy panel leaves it showing for the outer caller.
                if (!pnlBusy.Visible)
                {
                    ShowBusyPanel = setBusyPanel = true;
                }
                // Do the action.
                action();
            }
            finally
            {
                busyPanel.Caption = oldCaption;
                busyPanel.Description = oldDescription;
                if (setBusyPanel)
                {
                    ShowBusyPanel = false;
                }
            }
        }

        ///<summary>
        /// Sets the title of current page
        ///</summary>
        public string ApplicationCaption
        {
            // Returns the whole window text, title prefix included, not only the value last
            // assigned.
            get { return Text; }
            set
            {
                // Example: assigning "Users" gives "<title> - Users", where the title may carry
                // the standalone suffix from GetTitle.
                Text = GetTitle() + " - " + value;
            }
        }

        /// <summary>
        /// The item store
        /// </summary>
        public jalsaRenWSManagementStore ItemStore { get; private set; }

        /// <summary>
        /// Gets the content panel
        /// </summary>
        public PanelControl ContentPanel
        {
            get { return this.pnlContent; }
        }

        /// <summary>
        /// Gets the TreeView
        /// </summary>
        public TreeView ContentTree
        {
            get { return this.treeFolders; }
        }

        /// <summary>
        /// Gets the NavBar
        /// </summary>
        public NavBarControl ContentNavBar
        {
            get { return this.navMenu; }
        }

        /// <summary>
        /// Gets the local images collection
        /// </summary>
        public ImageCollection Images
        {
            get { return this.pagesIconsImageCollection; }
        }

        /// <summary>
        /// Gets or sets the automatic logout time.
        /// </summary>
        public int InactivityAutomaticLogoutTime
        {
            get { return inactivityAutomaticLogoutTime; }
            set
            {
                // Stored before the timer changes, so a tick always sees the new limit; a value of
                // zero or below disables the timer.
                inactivityAutomaticLogoutTime = value;
                tmrActivityMonitor.Enabled = !isPasswordStoredInRegistry && (value > 0);
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Base constructor of AdministrationApplication form. It does not load any settings or pages.
        /// </summary>
        private MainForm()
        {
            // Builds every control first; the public constructor's body runs only after all of
            // this has finished.
            InitializeComponent();

            // Only the constructor with parameters can be used.
            if (this.DesignMode)
            {
                return;
            }

            // The texts below replace the designer defaults with resource strings; the group
            // captions set here are also the base of the registry keys for group expansion.
            Icon = ResourceManager.Instance.GetIcon("AdministrationSettings");

            busyPanel.Caption = this.GetResourceString("BusyPanelPageLoadingCaption");
            busyPanel.Description = this.GetResourceString("BusyPanelPageLoadingDescription");

            //Translate group caption
            navBarGroupUsersAndPermissions.Caption = this.GetResourceString("UsersAndPermissions");
            navBarGroupModuleSettings.Caption = this.GetResourceString("ModuleSettings");
            navBarGroupGeneralSettings.Caption = this.GetResourceString("GeneralSettings");

            TranslateRibbonMenu();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class.
        /// </summary>
        /// <param name="isPasswordStoredInRegistry">if set to <c>true</c> [is password stored in registry].</param>
        /// <param name="applicationArguments">The application arguments.</param>
        public MainForm(bool isPasswordStoredInRegistry, Arguments applicationArguments) : this()
        {
            // Assigned after this() has run, so the private constructor cannot read these two
            // fields.
            this.applicationArguments = applicationArguments;
            this.isPasswordStoredInRegistry = isPasswordStoredInRegistry;

            // Runs after InitializeComponent, so the appended bitmaps follow any images loaded
            // from the designer's image streams.
            AddRibbonImages();
        }

        /// <summary>
        /// Second initialization step that needs a connected item store; the form is not usable
        /// before it, since pages, captions and the timer are set up only here.
        /// </summary>
        public void FinishInitialization(jalsaRenWSManagementStore itemStore, bool isConnectionSecured)
        {
            // Guards against a form built by the private constructor, which leaves
            // applicationArguments unset.
            if (applicationArguments == null)
            {
                throw new ArgumentNullException("applicationArguments");
            }

            // It's correct to assign the same instance since we need for lifetime of the application.
            this.activityMonitor = new ActivityMonitor(this);
            // Attach the mouse and keyboard monitor
            Application.AddMessageFilter(this.activityMonitor);

            // ItemStore must be assigned before SetWebServiceInfo and SetBarItemLicenceCaption,
            // which both read it.
            this.userName = itemStore.UserName;
            // Registry of Items
            this.ItemStore = itemStore;
            // When the web-service address changes, the status-bar connection text is rebuilt at
            // once and the licence captions are refreshed on a pool thread.
            this.ItemStore.WebServiceUrlUpdated += (sender, args) =>
            {
                SetWebServiceInfo(isConnectionSecured);
                UpdateBarItemLicenceCaptionAsync();
            };

            // Pages load before the registry settings because LoadRegistrySettings may call
            // NavigateToPage, which needs moduleManager.
            SetWebServiceInfo(isConnectionSecured);

            //Get current options from license file
            SetBarItemLicenceCaption();

            // Load the pages, fire up the system
            LoadPages();

            // Load settings from registry
            LoadRegistrySettings();

            // Set last, because enabling the timer lets ticks read activityMonitor and ItemStore,
            // both ready only by now.
            InactivityAutomaticLogoutTime = new GlobalSettingsManager(itemStore).AdminAppInactiveLogoutTime;
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Scales the control.
        /// </summary>
        /// <param name="factor">The factor.</param>
        /// <param name="specified">The specified.</param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // Keeps the minimum window size in step with DPI after each scaling pass, in place of
            // the designer's fixed minimum.
            MinimumSize = DevExpressGuiHelper.GetDpiScaledSize(1024, 742);
        }

        #endregion Public Methods

        #region Functions

        /// <summary>
        /// Loads the ribbon icons; the trailing numbers on each call are the indexes that the
        /// ImageIndex and LargeImageIndex settings in InitializeComponent point at, so reordering
        /// these calls changes which icon each button shows.
        /// </summary>
        private void AddRibbonImages()
        {
            if (DevExpressGuiHelper.IsHigherDpiScaledUsed())
            {
                // Example: a DPI scale factor of 1.5 gives 48 by 48 large icons and 24 by 24 small
                // ones, in place of 32 and 16.
                int iconSizeHighResLarge = (int) (32 * DpiProvider.Default.DpiScaleFactor);
                int iconSizeHighDpi = (int) (16 * DpiProvider.Default.DpiScaleFactor);

                ribbonImageCollectionLarge.ImageSize =
                    new Size(iconSizeHighResLarge, iconSizeHighResLarge);
                ribbonImageCollection.ImageSize = new Size(iconSizeHighDpi, iconSizeHighDpi);
            }
            ResourceManager instance = ResourceManager.Instance;
            ribbonImageCollection.AddImage(instance.GetIconAsBitmap("About", IconSizes.Size16)); //0
            ribbonImageCollection.AddImage(instance.GetIconAsBitmap("Refresh", IconSizes.Size16)); //1
            ribbonImageCollectionLarge.AddImage(instance.GetIconAsBitmap("Copy", IconSizes.Size32)); //0
            ribbonImageCollectionLarge.AddImage(instance.GetIconAsBitmap("DeleteFile", IconSizes.Size32)); //1
            ribbonImageCollectionLarge.AddImage(instance.GetIconAsBitmap("Edit", IconSizes.Size32)); //2
            ribbonImageCollectionLarge.AddImage(instance.GetIconAsBitmap("Help", IconSizes.Size32)); //3
            ribbonImageCollectionLarge.AddImage(instance.GetIconAsBitmap("New", IconSizes.Size32)); //4
            ribbonImageCollectionLarge.AddImage(instance.GetIconAsBitmap("About", IconSizes.Size32)); //5
            ribbonImageCollectionLarge.AddImage(instance.GetIconAsBitmap("Close", IconSizes.Size32)); //6
            ribbonImageCollectionLarge.AddImage(instance.GetIconAsBitmap("jalsaRen", IconSizes.Size32)); //7
            ribbonImageCollectionLarge.AddImage(instance.GetIconAsBitmap("DownloadLicenceKey", IconSizes.Size32)); // 8
            ribbonImageCollectionLarge.AddImage(instance.GetIconAsBitmap("Refresh", IconSizes.Size32)); // 9
        }

        /// <summary>
        /// Translates the ribbon in place: the designer stores resource keys such as RI_New as
        /// captions, and each is replaced with its text.
        /// </summary>
        private void TranslateRibbonMenu()
        {
            ribbonControl.ApplicationButtonText = this.GetResourceString("RP_File");

            foreach (RibbonPage page in ribbonControl.Pages)
            {
                page.Text = this.GetResourceString(page.Text);
                foreach (RibbonPageGroup group in page.Groups)
                {
                    group.Text = this.GetResourceString(group.Text);
                }
            }

            // For every item the tooltip key is the caption key plus "_TOOLTIP", so the
            // description must be read before the caption is overwritten.
            foreach (BarItem item in ribbonControl.Items)
            {
                //Skip menu items with some special needs
                if (item == ribbonControl.ExpandCollapseItem ||
                    item is AutoHiddenPagesMenuItem)
                {
                    continue;
                }

                //Translate RibbonForm caption
                item.Description = this.GetResourceString(item.Caption + "_TOOLTIP");
                item.Caption = this.GetResourceString(item.Caption);

                //Setup super tips
                SuperToolTip sTooltip = new SuperToolTip();
                SuperToolTipSetupArgs args = new SuperToolTipSetupArgs();
                args.Title.Text = item.Caption;
                args.Contents.Text = item.Description;
                sTooltip.Setup(args);
                item.SuperTip = sTooltip;
            }
        }

        /// <summary>
        /// Sets a value indicating whether connection to the web service is secured or not.
        /// </summary>
        private void SetWebServiceInfo(bool isConnectionSecured)
        {
            // The secure flag picks which format string is used; the base URL is its only
            // argument.
            barStaticItemWebServiceURL.Caption = string.Format(this.GetResourceString(isConnectionSecured ? "SecurelyConnectedTo" : "UnsecurelyConnectedTo"),
                ItemStore.WebServiceBaseUrl);

            barStaticItemUserName.Caption = this.GetResourceString("User") + ": " + ItemStore.UserName;
        }

        /// <summary>
        /// Loads the registry settings.
        /// </summary>
        private void LoadRegistrySettings()
        {
            // Sets the plain title; the page part is added later through ApplicationCaption when a
            // page is selected.
            Text = GetTitle();

            //Restore value of the splitter from Registry
            int position = RegistryUtility.ReadRegistryInt("MainFormSplitterPosition");
            // Negative readings keep the designer's splitter position of 229.
            splitMain.SplitterPosition = (position > -1) ? position : splitMain.SplitterPosition;

            //Restore value of the group expansions from Registry
            foreach (NavBarGroup group in navMenu.Groups)
            {
                // Example: a caption of "Module Settings" gives the key "ModuleSettingsExpanded";
                // the caption is the translated one, so a different language reads a different
                // key.
                string regKeyName = group.Caption.Replace(" ", string.Empty) + "Expanded";
                object value = RegistryUtility.ReadRegistryValue(regKeyName);
                if (value != null)
                {
                    // A group is expanded only when the stored text is exactly "True"; a missing
                    // value leaves the designer state.
                    group.Expanded = value.ToString() == "True";
                }
            }

            if (!string.IsNullOrEmpty(applicationArguments.InitialPage))
            {
                PageTypes requestedPage;
                // Names that do not parse as a PageTypes member are ignored; a parsed name whose
                // page is not loaded makes NavigateToPage throw.
                if (Enum.TryParse(applicationArguments.InitialPage, out requestedPage))
                {
                    NavigateToPage(requestedPage);
                }
            }
        }

        /// <summary>
        /// Re-reads the licence key on a pool thread and rebuilds the licence captions there; only
        /// the final status-bar update in SetBarItemLicenceCaption is posted back through
        /// BeginInvoke.
        /// </summary>
        public void UpdateBarItemLicenceCaptionAsync()
        {
            ThreadPool.QueueUserWorkItem(x =>
                {
                    //Re-read the license
                    this.ItemStore.GetLicenseKey();

                    //Update licence captions
                    SetBarItemLicenceCaption();
                }
            );
        }

        /// <summary>
        /// Fills the three access-licence items with active and licensed counts, shows or hides the
        /// two integration items, and writes the database-size text.
        /// </summary>
        private void SetBarItemLicenceCaption()
        {
            UserActiveLicences customerActiveLicences = ItemStore.GetUserLicencesOfActiveUsers();
            LicenseKeyManager licenses = ItemStore.LicenseKeyManager;

            // The licence names passed in these three calls are literal texts and are not looked
            // up as resources.
            WriteAccessLicenseToStatusBar(barStaticItemOutlookLicence,
                customerActiveLicences.NumberOfCustomerActiveOutlookAccessLicence, licenses.OutlookAccessLicences,
                licenses.ExpirationDate, "Outlook Access");
            WriteAccessLicenseToStatusBar(barStaticItemWebAccessLicence,
                customerActiveLicences.NumberOfCustomerActiveWebAccessLicence, licenses.WebAccessLicences,
                licenses.ExpirationDate, "Web Access");
            WriteAccessLicenseToStatusBar(barStaticItemMobileLicence,
                customerActiveLicences.NumberOfCustomerActiveMobileAccessLicence, licenses.MobileAccessLicences,
                licenses.ExpirationDate, "Mobile Access");

            WriteOtherLicenseToStatusBar(barStaticItemPohodaLicense, licenses.IsPohodaLicensed, licenses.ExpirationDate,
                this.GetResourceString("PohodaIntegrationLicensed"));
            WriteOtherLicenseToStatusBar(barStaticItemQuickBooksLicense, licenses.IsQuickBooksLicensed,
                licenses.ExpirationDate, this.GetResourceString("QuickBooksIntegrationLicensed"));

            // With a licensed capacity the caption shows used and licensed size, both divided by
            // 1024; example: 5120 licensed megabytes show as 5.
            if (licenses.DatabaseLicensedMegabytes.HasValue)
            {
                var dbSize = ItemStore.GetCurrentDbSize();
                // The expiry date is left out for SiteLicenceForeign businesses and when no date
                // is set.
                var expirationText = licenses.ExpirationDate.HasValue && licenses.BusinessType != BusinessType.SiteLicenceForeign
                    ? this.GetResourceString("LicenceValidUntil") + licenses.ExpirationDate.Value.ToShortDateString()
                    : string.Empty;

                barStaticItemDatabaseCapacityLicense.Caption = string.Format(
                    this.GetResourceString("DatabaseCapacityLicenseFormatString"),
                    dbSize / 1024,
                    (decimal) licenses.DatabaseLicensedMegabytes.Value / 1024,
                    expirationText);
                
                barStaticItemDatabaseCapacityLicense.Visibility = BarItemVisibility.Always;
            }
            else
            {
                // Without a licensed capacity, a failed size query is logged and the item is
                // hidden instead of stopping the caption update.
                try
                {
                    var dbSize = ItemStore.GetCurrentDbSize();
                    barStaticItemDatabaseCapacityLicense.Caption = string.Format(this.GetResourceString("DatabaseCapacityFormatString"), dbSize / 1024);
                    barStaticItemDatabaseCapacityLicense.Visibility = BarItemVisibility.Always;
                }
                catch (Exception ex)
                {
                    Logger.LogError("Caught exception while loading DB size for the unlicensed (outside cloud) customer. The GBs won't be shown.", ex);
                    barStaticItemDatabaseCapacityLicense.Caption = string.Empty;
                    barStaticItemDatabaseCapacityLicense.Visibility = BarItemVisibility.Never;
                }
            }

            // Posted to the UI thread because this method also runs on a pool thread from
            // UpdateBarItemLicenceCaptionAsync; BeginInvoke needs the window handle to exist.
            this.BeginInvoke(new MethodInvoker(() => {
                UpdateHiddenItemsBarLinkContainerItem();
            }));
        }

        private void WriteAccessLicenseToStatusBar(BarStaticItem barItem, int numberOfActiveAccesses,
            int numberOfLicensesIncludingExpired, DateTime? expirationDate, string licenseName)
        {
            // Same expiry rule as the database caption: omitted for SiteLicenceForeign or when
            // there is no date.
            var expirationText = expirationDate.HasValue && ItemStore.LicenseKeyManager.BusinessType != BusinessType.SiteLicenceForeign
                ? this.GetResourceString("LicenceValidUntil") + expirationDate.Value.ToShortDateString()
                : string.Empty;
            // Passes the licence name, active count, licence count and expiry text, in that order,
            // to the resource format string.
            barItem.Caption = string.Format(this.GetResourceString("LicencesStatusText"), licenseName,
                numberOfActiveAccesses, numberOfLicensesIncludingExpired, expirationText);
        }

        private void WriteOtherLicenseToStatusBar(BarStaticItem barItem, bool isLicensed, DateTime? expirationDate,
            string licenseName)
        {
            // Unlike the access licences, the expiry text here is shown for every business type
            // whenever a date exists.
            if (isLicensed)
            {
                var expirationText = expirationDate.HasValue
                    ? this.GetResourceString("LicenceValidUntil") + expirationDate.Value.ToShortDateString()
                    : string.Empty;
                barItem.Caption = licenseName + expirationText;
                barItem.Visibility = BarItemVisibility.Always;
            }
            else
            {
                // Unlicensed integrations are hidden and blanked so they take no room in the
                // status bar.
                barItem.Caption = string.Empty;
                barItem.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Gets the title of the main form.
        /// </summary>
        private string GetTitle()
        {
            string title = AdministrationPageBase.ApplicationTitle;

            // Standalone installations get a translated suffix after the base application title.
            if (Settings.IsStandaloneVersion)
            {
                title = title + " " + this.GetResourceString("AdminAppTitleStandaloneSuffix");
            }

            return title;
        }

        /// <summary>
        /// Loads in all the administration pages and starts up the administration application
        /// </summary>
        private void LoadPages()
        {
            try
            {
                // Layout is suspended while the tree, navigation bar and groups fill, and resumed
                // in finally even if a page fails to load.
                SuspendLayout();

                // Create the so-called root node of a treeview. We are not going to have different ones.
                TreeNode rootNode = treeFolders.Nodes.Add("jalsaRen");

                // module manager takes care of loading the pages into treeview and navigation bar.
                moduleManager = new ModuleManager(this);

                // Expand the root node.
                rootNode.ExpandAll();
                // Selecting the first child raises treeFolders_AfterSelect, which selects that
                // page.
                if (rootNode.Nodes.Count > 0)
                {
                    // Activate the first page in the modules.
                    treeFolders.SelectedNode = rootNode.Nodes[0];
                }

                // Sorts after ModuleManager has added every link; links added later stay unsorted.
                SortGroupsItems();
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Applies NavBarItemSorter to each group separately; links never move between groups.
        /// </summary>
        private void SortGroupsItems()
        {
            foreach (NavBarGroup group in navMenu.Groups)
            {
                group.ItemLinks.Sort(new NavBarItemSorter());
            }
        }

        /// <summary>
        /// Performed when a treenode in the tree is selected
        /// We want to load the controls that need to be
        /// loaded when clicking on this node and set editmenu
        /// to state disabled since we have no item selected in grid
        /// </summary>
        private void treeFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes without a page in Tag, such as the root, are ignored.
            if (e.Node.Tag == null)
            {
                return;
            }

            IAdministrationPage page = e.Node.Tag as IAdministrationPage;

            if (page == null)
            {
                return;
            }

            // Selection through the hidden tree calls OnSelect directly and leaves currentPage and
            // the ribbon buttons unchanged, unlike SelectNode.
            ApplicationCaption = page.Node.Text;
            page.OnSelect();
        }

        /// <summary>
        /// Performed when a navigation bar item is selected
        /// We want to load up the controls that need to be
        /// loaded when clicking on this navigation bar item
        /// </summary>
        private void navMenu_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Links without a Tag do nothing and leave the current page selected.
            if (e.Link.Item.Tag == null)
            {
                return;
            }

            // Stops any asynchronous load of the old page before SelectNode unselects it.
            if (currentPage != null)
            {
                // Asynchronous loading of the page can be canceled
                currentPage.StopLoading();
            }
            // A Tag that is not a page arrives here as null, which unselects the current page and
            // leaves none selected.
            SelectNode(e.Link.Item.Tag as IAdministrationPage);
        }

        /// <summary>
        /// Refreshes the selected page, no matter what it is explicitly.
        /// </summary>
        private void SelectNode(IAdministrationPage newPage)
        {
            // Unselect the current page
            if (currentPage != null)
            {
                // The old page is always told first, even when the new page is null.
                currentPage.OnUnselect();
            }

            // Select new page.
            currentPage = newPage;

            if (currentPage == null)
            {
                // With no new page the ribbon buttons keep their previous visibility.
                return;
            }

            // Resets the delete caption, since pages may rename the button through DeleteCaption.
            DeleteCaption = this.GetResourceString("RI_Delete");
            ApplicationCaption = currentPage.Node.Text;
            actionsRibbonPageGroup.Visible = true;

            // Runs before OnSelect, so a page can still disable buttons there after
            // SetMenuVisibility has enabled them all.
            SetMenuVisibility(currentPage.EditAbility);

            // Then notify it that it's been selected.
            currentPage.OnSelect();
        }

        /// <summary>
        /// Finds the module whose PageType matches the current page's module and returns its icon
        /// for the current style; null when no module matches or none are loaded.
        /// </summary>
        public Icon GetCurrentModuleIcon()
        {
            if (moduleManager.Modules.IsEmpty())
            {
                return null;
            }

            foreach (AdministrationModule module in moduleManager.Modules)
            {
                if (module.PageType == currentPage.AdministrationModule.PageType)
                {
                    return module.GetIconByCurrentStyle();
                }
            }

            return null;
        }

        /// <summary>
        /// Selects page according to the caption
        /// </summary>
        /// <param name="nodeName">Caption of the page</param>
        /// <param name="groupName">Name of the group the page is placed in</param>
        public void SelectNode(string nodeName, string groupName)
        {
            // When no group caption matches, the previously active group is searched instead.
            foreach (NavBarGroup group in navMenu.Groups)
            {
                if (group.Caption == groupName)
                {
                    navMenu.ActiveGroup = group;
                    break;
                }
            }

            // Every link with a matching caption is selected in turn, so with duplicates the last
            // one stays selected.
            foreach (NavBarItemLink link in navMenu.ActiveGroup.ItemLinks)
            {
                if (link.Item.Caption == nodeName && link.Item.Tag != null)
                {
                    SelectNode(link.Item.Tag as IAdministrationPage);
                }
            }
        }

        /// <summary>
        /// Sets the visibility of the Create new, Edit and Delete menuitems
        /// </summary>
        private void SetMenuVisibility(AdminPageEditAbilityEnum editAbility)
        {
            // All four action buttons are enabled first; the page's edit-ability flags then decide
            // only which of them are shown.
            EditEnabled = DeleteEnabled = CreateNewEnabled = CopyEnabled = true;
            mnuNew.Visibility = editAbility.HasFlag(AdminPageEditAbilityEnum.New) ? BarItemVisibility.Always : BarItemVisibility.Never;
            mnuEdit.Visibility = editAbility.HasFlag(AdminPageEditAbilityEnum.Edit) ? BarItemVisibility.Always : BarItemVisibility.Never;
            mnuDelete.Visibility = editAbility.HasFlag(AdminPageEditAbilityEnum.Delete) ? BarItemVisibility.Always : BarItemVisibility.Never;
            mnuCopy.Visibility = editAbility.HasFlag(AdminPageEditAbilityEnum.Copy) ? BarItemVisibility.Always : BarItemVisibility.Never;
            mnuDownloadLicenceKey.Visibility = editAbility.HasFlag(AdminPageEditAbilityEnum.DownloadLicenceKey) ? BarItemVisibility.Always : BarItemVisibility.Never;
            // Refresh is drawn large only when it is the sole visible action; example: flags New
            // plus Edit leave two other visible buttons, so Refresh becomes small with text.
            mnuRefresh.RibbonStyle = actionsRibbonPageGroup.ItemLinks.Count(x => x.Item.Visibility == BarItemVisibility.Always && !ReferenceEquals(x.Item, mnuRefresh)) > 0 ? RibbonItemStyles.SmallWithText : RibbonItemStyles.Large;
        }

        /// <summary>
        /// Edit button click event handler
        /// </summary>
        private void mnuEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // These handlers need currentPage to be set; the buttons live in
            // actionsRibbonPageGroup, which SelectNode first makes visible.
            currentPage.OnEdit();
        }

        /// <summary>
        /// Create new button click event handler
        /// </summary>
        private void mnuNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            currentPage.OnNew();
        }

        /// <summary>
        /// Delete button click event handler
        /// </summary>
        private void mnuDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            currentPage.OnDelete();
        }

        /// <summary>
        /// Main form closing event handler
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The page is unselected before closing so it can finish its own work while the form
            // still exists.
            if (currentPage != null)
            {
                // Notice that the page is not visible any more.
                currentPage.OnUnselect();
            }

            //Save the splitter position of the containers
            RegistryUtility.CreateRegistryValue("MainFormSplitterPosition", splitMain.SplitterPosition);

            //Save the group expansions
            foreach (NavBarGroup group in navMenu.Groups)
            {
                // Same key rule as in LoadRegistrySettings, so each group's state is read back
                // next start under the caption current at closing.
                string regKeyName = group.Caption.Replace(" ", string.Empty) + "Expanded";
                RegistryUtility.CreateRegistryValue(regKeyName, group.Expanded);
            }
        }

        /// <summary>
        /// Exit button click event handler
        /// </summary>
        private void mnuExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Copy button click event handler
        /// </summary>
        private void mnuCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            currentPage.OnCopy();
        }

        /// <summary>
        /// About box button click event handler
        /// </summary>
        private void mnuAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (AboutDialog dialog = new AboutDialog())
            {
                dialog.ShowDialog();
            }
        }

        private void mnuKb_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the knowledge-base address through the shell, which normally means the default
            // browser.
            Process.Start(ApplicationSettings.GetAdminKnowledgeBaseUrl());
        }

        private void mnuDownloadLicenceKey_ItemClick(object sender, ItemClickEventArgs e)
        {
            currentPage.OnDownloadLicenceKey();
        }

        /// <summary>
        /// Every invalidation of the status bar re-checks which items were clipped off for lack of
        /// width.
        /// </summary>
        private void OnRibbonStatusBarInvalidated(object sender, InvalidateEventArgs e)
        {
            UpdateHiddenItemsBarLinkContainerItem();
        }

        private void UpdateHiddenItemsBarLinkContainerItem()
        {
            // The container shows when any status-bar link has no on-screen size, and stays hidden
            // when all fit.
            hiddenItemsBarLinkContainerItem.Visibility = ribbonStatusBar.ItemLinks.Any(x => !IsBarLinkVisible(x))
                ? BarItemVisibility.Always
                : BarItemVisibility.Never;

            if (hiddenItemsBarLinkContainerItem.Visibility == BarItemVisibility.Never)
            {
                return;
            }

            // Inside the container only the items missing from the status bar are shown, so each
            // item appears in exactly one place.
            foreach (BarItemLink barItemLink in hiddenItemsBarLinkContainerItem.ItemLinks)
            {
                // Single expects exactly one status-bar link per item; InitializeComponent adds
                // each once.
                barItemLink.Visible = !IsBarLinkVisible(StatusBar.ItemLinks.Single(x => x.Item == barItemLink.Item));
            }
        }

        private bool IsBarLinkVisible(BarItemLink barItemLink)
        {
            // A zero width or height counts as not shown.
            return barItemLink.ScreenBounds.Width != 0 && barItemLink.ScreenBounds.Height != 0;
        }
        #endregion Functions

        #region IAdministrationInterface Members

        /// <summary>
        /// Check whether the user with the specified name can be deactivated
        /// </summary>
        /// <param name="userName">User name</param>
        public bool CanDeactivateUser(string userName)
        {
            // The signed-in user and the "admin" account can never be deactivated; both
            // comparisons are case-sensitive.
            if (userName == this.UserName || userName == "admin")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disables only the navigation bar; ribbon buttons stay usable.
        /// </summary>
        public void LockNavigation()
        {
            navMenu.Enabled = false;
        }

        public void UnlockNavigation()
        {
            navMenu.Enabled = true;
        }

        #endregion

        /// <summary>
        /// Shows the contextual ribbon control.
        /// </summary>
        /// <param name="contextualRibbonControl">The contextual ribbon control.</param>
        public void ShowContextualRibbonControl(IPageContextualRibbonControl contextualRibbonControl)
        {
            // A null control removes any merged contextual ribbon, returning to the main ribbon
            // alone.
            if (contextualRibbonControl != null)
            {
                ribbonControl.MergeRibbon(contextualRibbonControl.RibbonControl);

                // WORKAROUND for defect in DevExpress Ribbon control:
                // Sometimes RibbonControl.SelectedPage remains set to the main RibbonPage even though it is no longer available (here we add a new page)
                // In that case, we need to select the new contextual page
                ribbonControl.SelectedPage = contextualRibbonControl.RibbonControl.SelectedPage;
            }
            else
            {
                ribbonControl.UnMergeRibbon();
            }
        }

        public void NavigateToPage(PageTypes pageType, AdminPageEditAbilityEnum? action = null)
        {
            // Searches the pages of all loaded modules; SingleOrDefault throws if two pages share
            // the same type.
            var page = moduleManager.Modules.SelectMany(module => module.Pages).SingleOrDefault(candidate => candidate.PageType == pageType);

            if (page == null)
            {
                throw new ArgumentException("There is no page with the name '" + Enum.GetName(typeof(PageTypes), pageType) + "' loaded.", "pageType");
            }

            // The page is selected before the action is checked, so an unsupported action throws
            // with the page already shown.
            SelectNode(page);

            if (action != null)
            {
                // Example: a page allowing New and Edit asked for Delete gives a bitwise and of
                // zero and throws.
                if ((page.EditAbility & action.Value) == 0)
                {
                    throw new ArgumentException(string.Format("The page '{0}' does not support '{1}' action.", Enum.GetName(typeof(PageTypes), pageType), action), "action");
                }

                // The switch matches single flags only, so a combined value such as New plus Edit
                // passes the check above but reaches the default case.
                switch (action)
                {
                    case AdminPageEditAbilityEnum.New:
                        page.OnNew();
                        break;
                    case AdminPageEditAbilityEnum.Edit:
                        page.OnEdit();
                        break;
                    case AdminPageEditAbilityEnum.Delete:
                        page.OnDelete();
                        break;
                    case AdminPageEditAbilityEnum.Copy:
                        page.OnCopy();
                        break;
                    case AdminPageEditAbilityEnum.DownloadLicenceKey:
                        page.OnDownloadLicenceKey();
                        break;
                    default:
                        throw new ArgumentException(string.Format("Administration main form does not support invocation of '{0}' action.", action), "action");
                }
            }
        }

        private void mnuRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Refresh stops loading and selects the same page again without calling OnUnselect
            // first.
            currentPage?.StopLoading();

            currentPage?.OnSelect();
        }

        private void tmrActivityMonitor_Tick(object sender, EventArgs e)
        {
            // The setter disables the timer when the limit is zero, so a tick with zero counts as
            // a broken state.
            if (InactivityAutomaticLogoutTime == 0)
            {
                throw new InvalidOperationException(string.Format("Timer should be stopped when {0} equals to zero.",
                    InactivityAutomaticLogoutTime));
            }

            // Checked once a second; example: a limit of 15 with 15 idle minutes logs out the
            // connection and restarts the application.
            if (activityMonitor.GetInactivityTimeInMinutes() >= InactivityAutomaticLogoutTime)
            {
                ItemStore.Connection.LogOut();
                Application.Restart();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The item store is owned by the form and disposed with it.
                ItemStore?.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }

            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container that owns the image collections, the timer and the application menu so they
        /// are disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pnlMain;
        private DevExpress.XtraEditors.SplitContainerControl splitMain;
        private DevExpress.XtraNavBar.NavBarControl navMenu;
        private DevExpress.XtraEditors.PanelControl pnlContent;
        /// <summary>
        /// Kept hidden; it only holds the page nodes whose selection drives
        /// treeFolders_AfterSelect.
        /// </summary>
        private System.Windows.Forms.TreeView treeFolders;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupUsersAndPermissions;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupGeneralSettings;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupModuleSettings;
        /// <summary>
        /// Form-specific ribbon type whose Items list is walked by TranslateRibbonMenu and which
        /// MergeRibbon joins with contextual ribbons.
        /// </summary>
        private jalsaRen.Core.GUI.Bars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpHome;
        /// <summary>
        /// Starts hidden and becomes visible at the first SelectNode with a page.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup actionsRibbonPageGroup;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu ribbonFileMenu;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup helpRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem mnuNew;
        private DevExpress.XtraBars.BarButtonItem mnuEdit;
        private DevExpress.XtraBars.BarButtonItem mnuDelete;
        private DevExpress.XtraBars.BarButtonItem mnuKb;
        private DevExpress.XtraBars.BarButtonItem aboutBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem mnuExit;
        private DevExpress.XtraBars.BarStaticItem barStaticItemWebServiceURL;
        private DevExpress.XtraBars.BarStaticItem barStaticItemUserName;
        private DevExpress.XtraBars.BarStaticItem barStaticItemOutlookLicence;
        private DevExpress.XtraBars.BarButtonItem mnuCopy;
        private DevExpress.Utils.ImageCollection pagesIconsImageCollection;
        private DevExpress.Utils.ImageCollection ribbonImageCollectionLarge;
        private DevExpress.Utils.ImageCollection ribbonImageCollection;
        /// <summary>
        /// Panel that holds busyPanel; ShowBusyPanel moves it into the content panel when shown.
        /// </summary>
        private System.Windows.Forms.Panel pnlBusy;
        private jalsaRen.Core.Administration.AdministrationPage.BusyPanel busyPanel;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        private DevExpress.XtraBars.BarButtonItem mnuRefresh;
        /// <summary>
        /// Runs every 1000 ms; it starts disabled and is switched only through
        /// InactivityAutomaticLogoutTime.
        /// </summary>
        private System.Windows.Forms.Timer tmrActivityMonitor;
        private DevExpress.XtraBars.BarButtonItem mnuDownloadLicenceKey;
        private DevExpress.XtraBars.BarStaticItem barStaticItemWebAccessLicence;
        private DevExpress.XtraBars.BarStaticItem barStaticItemMobileLicence;
        private DevExpress.XtraBars.BarStaticItem barStaticItemPohodaLicense;
        private DevExpress.XtraBars.BarStaticItem barStaticItemQuickBooksLicense;
        private DevExpress.XtraBars.BarStaticItem barStaticItemDatabaseCapacityLicense;
        /// <summary>
        /// Overflow entry on the right of the status bar that repeats the status items which no
        /// longer fit.
        /// </summary>
        private DevExpress.XtraBars.BarLinkContainerItem hiddenItemsBarLinkContainerItem;

        /// <summary>
        /// Builds the controls with resource keys as captions, which the constructor translates
        /// afterwards; the three navigation groups start hidden, and pnlBusy is added to the form,
        /// hidden, until ShowBusyPanel moves it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitMain = new DevExpress.XtraEditors.SplitContainerControl();
            this.navMenu = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroupUsersAndPermissions = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupModuleSettings = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupGeneralSettings = new DevExpress.XtraNavBar.NavBarGroup();
            this.pagesIconsImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.pnlContent = new DevExpress.XtraEditors.PanelControl();
            this.treeFolders = new System.Windows.Forms.TreeView();
            this.pnlMain = new DevExpress.XtraEditors.PanelControl();
            this.ribbonControl = new jalsaRen.Core.GUI.Bars.Ribbon.RibbonControl();
            this.ribbonFileMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.mnuKb = new DevExpress.XtraBars.BarButtonItem();
            this.aboutBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.mnuExit = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.ribbonImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.mnuNew = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEdit = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItemWebServiceURL = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemUserName = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemOutlookLicence = new DevExpress.XtraBars.BarStaticItem();
            this.mnuCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDownloadLicenceKey = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItemWebAccessLicence = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemMobileLicence = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemPohodaLicense = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemQuickBooksLicense = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemDatabaseCapacityLicense = new DevExpress.XtraBars.BarStaticItem();
            this.hiddenItemsBarLinkContainerItem = new DevExpress.XtraBars.BarLinkContainerItem();
            this.ribbonImageCollectionLarge = new DevExpress.Utils.ImageCollection(this.components);
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.actionsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.helpRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.pnlBusy = new System.Windows.Forms.Panel();
            this.busyPanel = new jalsaRen.Core.Administration.AdministrationPage.BusyPanel();
            this.tmrActivityMonitor = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain.Panel1)).BeginInit();
            this.splitMain.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain.Panel2)).BeginInit();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pagesIconsImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonFileMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonImageCollectionLarge)).BeginInit();
            this.pnlBusy.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Location = new System.Drawing.Point(0, 0);
            this.splitMain.Name = "splitMain";
            this.splitMain.Panel1.Controls.Add(this.navMenu);
            this.splitMain.Panel1.Text = "Panel1";
            this.splitMain.Panel2.Controls.Add(this.pnlContent);
            this.splitMain.Panel2.Controls.Add(this.treeFolders);
            this.splitMain.Panel2.Text = "Panel2";
            this.splitMain.Size = new System.Drawing.Size(1016, 559);
            this.splitMain.SplitterPosition = 229;
            this.splitMain.TabIndex = 1;
            this.splitMain.Text = "splitContainerControl1";
            // 
            // navMenu
            // 
            this.navMenu.ActiveGroup = this.navBarGroupUsersAndPermissions;
            this.navMenu.AllowDrop = false;
            this.navMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navMenu.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroupUsersAndPermissions,
            this.navBarGroupModuleSettings,
            this.navBarGroupGeneralSettings});
            this.navMenu.Location = new System.Drawing.Point(0, 0);
            this.navMenu.Name = "navMenu";
            this.navMenu.OptionsNavPane.ExpandedWidth = 229;
            this.navMenu.Size = new System.Drawing.Size(229, 559);
            this.navMenu.SmallImages = this.pagesIconsImageCollection;
            this.navMenu.TabIndex = 0;
            this.navMenu.Text = "navBarControl1";
            this.navMenu.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navMenu_LinkClicked);
            // 
            // navBarGroupUsersAndPermissions
            // 
            this.navBarGroupUsersAndPermissions.Caption = "Users and Permissions";
            this.navBarGroupUsersAndPermissions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroupUsersAndPermissions.Name = "navBarGroupUsersAndPermissions";
            this.navBarGroupUsersAndPermissions.Visible = false;
            // 
            // navBarGroupModuleSettings
            // 
            this.navBarGroupModuleSettings.Caption = "Module Settings";
            this.navBarGroupModuleSettings.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroupModuleSettings.Name = "navBarGroupModuleSettings";
            this.navBarGroupModuleSettings.Visible = false;
            // 
            // navBarGroupGeneralSettings
            // 
            this.navBarGroupGeneralSettings.Caption = "General Settings";
            this.navBarGroupGeneralSettings.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroupGeneralSettings.Name = "navBarGroupGeneralSettings";
            this.navBarGroupGeneralSettings.Visible = false;
            // 
            // pagesIconsImageCollection
            // 
            this.pagesIconsImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("pagesIconsImageCollection.ImageStream")));
            // 
            // pnlContent
            // 
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(777, 559);
            this.pnlContent.TabIndex = 3;
            // 
            // treeFolders
            // 
            this.treeFolders.Location = new System.Drawing.Point(0, 249);
            this.treeFolders.Name = "treeFolders";
            this.treeFolders.Size = new System.Drawing.Size(375, 249);
            this.treeFolders.TabIndex = 0;
            this.treeFolders.Visible = false;
            this.treeFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeFolders_AfterSelect);
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMain.Controls.Add(this.splitMain);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 158);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1016, 559);
            this.pnlMain.TabIndex = 1;
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonDropDownControl = this.ribbonFileMenu;
            this.ribbonControl.ApplicationButtonImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ribbonControl.ApplicationButtonImageOptions.Image")));
            this.ribbonControl.ApplicationButtonText = "File";
            this.ribbonControl.Controller = this.barAndDockingController;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Images = this.ribbonImageCollection;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.ribbonControl.SearchEditItem,
            this.mnuNew,
            this.mnuEdit,
            this.mnuDelete,
            this.mnuKb,
            this.aboutBarButtonItem,
            this.mnuExit,
            this.barStaticItemWebServiceURL,
            this.barStaticItemUserName,
            this.barStaticItemOutlookLicence,
            this.mnuCopy,
            this.mnuRefresh,
            this.mnuDownloadLicenceKey,
            this.barStaticItemWebAccessLicence,
            this.barStaticItemMobileLicence,
            this.barStaticItemPohodaLicense,
            this.barStaticItemQuickBooksLicense,
            this.barStaticItemDatabaseCapacityLicense,
            this.hiddenItemsBarLinkContainerItem});
            this.ribbonControl.ItemsVertAlign = DevExpress.Utils.VertAlignment.Top;
            this.ribbonControl.LargeImages = this.ribbonImageCollectionLarge;
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 12;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome});
            this.ribbonControl.Size = new System.Drawing.Size(1016, 158);
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // ribbonFileMenu
            // 
            this.ribbonFileMenu.ItemLinks.Add(this.mnuKb, true);
            this.ribbonFileMenu.ItemLinks.Add(this.aboutBarButtonItem);
            this.ribbonFileMenu.ItemLinks.Add(this.mnuExit, true);
            this.ribbonFileMenu.Name = "ribbonFileMenu";
            this.ribbonFileMenu.Ribbon = this.ribbonControl;
            // 
            // mnuKb
            // 
            this.mnuKb.Caption = "RI_KnowledgeBase";
            this.mnuKb.Description = "Documentation and tutorial videos";
            this.mnuKb.Id = 4;
            this.mnuKb.ImageOptions.LargeImageIndex = 3;
            this.mnuKb.Name = "mnuKb";
            this.mnuKb.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.mnuKb.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuKb_ItemClick);
            // 
            // aboutBarButtonItem
            // 
            this.aboutBarButtonItem.Caption = "RI_About";
            this.aboutBarButtonItem.Description = "System version";
            this.aboutBarButtonItem.Id = 5;
            this.aboutBarButtonItem.ImageOptions.ImageIndex = 0;
            this.aboutBarButtonItem.ImageOptions.LargeImageIndex = 5;
            this.aboutBarButtonItem.Name = "aboutBarButtonItem";
            this.aboutBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.aboutBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuAbout_ItemClick);
            // 
            // mnuExit
            // 
            this.mnuExit.Caption = "RI_Exit";
            this.mnuExit.Description = "Quits the application";
            this.mnuExit.Id = 6;
            this.mnuExit.ImageOptions.LargeImageIndex = 6;
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuExit_ItemClick);
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController.PropertiesBar.ScaleIcons = false;
            this.barAndDockingController.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
            // 
            // ribbonImageCollection
            // 
            this.ribbonImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ribbonImageCollection.ImageStream")));
            // 
            // mnuNew
            // 
            this.mnuNew.Caption = "RI_New";
            this.mnuNew.Id = 1;
            this.mnuNew.ImageOptions.LargeImageIndex = 4;
            this.mnuNew.Name = "mnuNew";
            this.mnuNew.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.mnuNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuNew_ItemClick);
            // 
            // mnuEdit
            // 
            this.mnuEdit.Caption = "RI_Edit";
            this.mnuEdit.Id = 2;
            this.mnuEdit.ImageOptions.LargeImageIndex = 2;
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.mnuEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEdit_ItemClick);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Caption = "RI_Delete";
            this.mnuDelete.Id = 3;
            this.mnuDelete.ImageOptions.LargeImageIndex = 1;
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.mnuDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuDelete_ItemClick);
            // 
            // barStaticItemWebServiceURL
            // 
            this.barStaticItemWebServiceURL.Id = 1;
            this.barStaticItemWebServiceURL.Name = "barStaticItemWebServiceURL";
            // 
            // barStaticItemUserName
            // 
            this.barStaticItemUserName.Id = 1;
            this.barStaticItemUserName.Name = "barStaticItemUserName";
            // 
            // barStaticItemOutlookLicence
            // 
            this.barStaticItemOutlookLicence.Id = 2;
            this.barStaticItemOutlookLicence.Name = "barStaticItemOutlookLicence";
            // 
            // mnuCopy
            // 
            this.mnuCopy.Caption = "RI_Copy";
            this.mnuCopy.Id = 3;
            this.mnuCopy.ImageOptions.LargeImageIndex = 0;
            this.mnuCopy.Name = "mnuCopy";
            this.mnuCopy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.mnuCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopy_ItemClick);
            // 
            // mnuRefresh
            // 
            this.mnuRefresh.Caption = "RI_Refresh";
            this.mnuRefresh.Id = 1;
            this.mnuRefresh.ImageOptions.ImageIndex = 1;
            this.mnuRefresh.ImageOptions.LargeImageIndex = 9;
            this.mnuRefresh.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
            this.mnuRefresh.Name = "mnuRefresh";
            this.mnuRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuRefresh_ItemClick);
            // 
            // mnuDownloadLicenceKey
            // 
            this.mnuDownloadLicenceKey.Caption = "RI_DownloadLicenceKey";
            this.mnuDownloadLicenceKey.Id = 2;
            this.mnuDownloadLicenceKey.ImageOptions.LargeImageIndex = 8;
            this.mnuDownloadLicenceKey.Name = "mnuDownloadLicenceKey";
            this.mnuDownloadLicenceKey.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.mnuDownloadLicenceKey.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuDownloadLicenceKey_ItemClick);
            // 
            // barStaticItemWebAccessLicence
            // 
            this.barStaticItemWebAccessLicence.Id = 3;
            this.barStaticItemWebAccessLicence.Name = "barStaticItemWebAccessLicence";
            // 
            // barStaticItemMobileLicence
            // 
            this.barStaticItemMobileLicence.Id = 4;
            this.barStaticItemMobileLicence.Name = "barStaticItemMobileLicence";
            // 
            // barStaticItemPohodaLicense
            // 
            this.barStaticItemPohodaLicense.Id = 6;
            this.barStaticItemPohodaLicense.Name = "barStaticItemPohodaLicense";
            // 
            // barStaticItemQuickBooksLicense
            // 
            this.barStaticItemQuickBooksLicense.Id = 8;
            this.barStaticItemQuickBooksLicense.Name = "barStaticItemQuickBooksLicense";
            // 
            // barStaticItemDatabaseCapacityLicense
            // 
            this.barStaticItemDatabaseCapacityLicense.Id = 9;
            this.barStaticItemDatabaseCapacityLicense.Name = "barStaticItemDatabaseCapacityLicense";
            // 
            // hiddenItemsBarLinkContainerItem
            // 
            this.hiddenItemsBarLinkContainerItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.hiddenItemsBarLinkContainerItem.Id = 10;
            this.hiddenItemsBarLinkContainerItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemWebServiceURL),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemUserName),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemOutlookLicence),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemWebAccessLicence),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemMobileLicence),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemPohodaLicense),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemQuickBooksLicense),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemDatabaseCapacityLicense)});
            this.hiddenItemsBarLinkContainerItem.Name = "hiddenItemsBarLinkContainerItem";
            // 
            // ribbonImageCollectionLarge
            // 
            this.ribbonImageCollectionLarge.ImageSize = new System.Drawing.Size(32, 32);
            this.ribbonImageCollectionLarge.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ribbonImageCollectionLarge.ImageStream")));
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.actionsRibbonPageGroup,
            this.helpRibbonPageGroup});
            this.rpHome.Name = "rpHome";
            this.rpHome.Text = "RP_Home";
            // 
            // actionsRibbonPageGroup
            // 
            this.actionsRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.actionsRibbonPageGroup.ItemLinks.Add(this.mnuNew, true);
            this.actionsRibbonPageGroup.ItemLinks.Add(this.mnuEdit);
            this.actionsRibbonPageGroup.ItemLinks.Add(this.mnuDelete);
            this.actionsRibbonPageGroup.ItemLinks.Add(this.mnuCopy, true);
            this.actionsRibbonPageGroup.ItemLinks.Add(this.mnuDownloadLicenceKey, true);
            this.actionsRibbonPageGroup.ItemLinks.Add(this.mnuRefresh);
            this.actionsRibbonPageGroup.Name = "actionsRibbonPageGroup";
            this.actionsRibbonPageGroup.Text = "RG_Actions";
            this.actionsRibbonPageGroup.Visible = false;
            // 
            // helpRibbonPageGroup
            // 
            this.helpRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.helpRibbonPageGroup.ItemLinks.Add(this.mnuKb);
            this.helpRibbonPageGroup.ItemLinks.Add(this.aboutBarButtonItem);
            this.helpRibbonPageGroup.Name = "helpRibbonPageGroup";
            this.helpRibbonPageGroup.Text = "RG_Help";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemWebServiceURL);
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemUserName, true);
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemOutlookLicence, true);
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemWebAccessLicence, true);
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemMobileLicence, true);
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemPohodaLicense, true);
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemQuickBooksLicense, true);
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemDatabaseCapacityLicense, true);
            this.ribbonStatusBar.ItemLinks.Add(this.hiddenItemsBarLinkContainerItem);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 717);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1016, 24);
            this.ribbonStatusBar.Invalidated += new System.Windows.Forms.InvalidateEventHandler(this.OnRibbonStatusBarInvalidated);
            // 
            // pnlBusy
            // 
            this.pnlBusy.Controls.Add(this.busyPanel);
            this.pnlBusy.Location = new System.Drawing.Point(482, 407);
            this.pnlBusy.Name = "pnlBusy";
            this.pnlBusy.Size = new System.Drawing.Size(310, 190);
            this.pnlBusy.TabIndex = 2;
            this.pnlBusy.Visible = false;
            // 
            // busyPanel
            // 
            this.busyPanel.Appearance.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            this.busyPanel.Appearance.Options.UseForeColor = true;
            this.busyPanel.Caption = "Please stand by";
            this.busyPanel.Description = "The page is being generated ...";
            this.busyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.busyPanel.Location = new System.Drawing.Point(0, 0);
            this.busyPanel.Name = "busyPanel";
            this.busyPanel.Size = new System.Drawing.Size(310, 190);
            this.busyPanel.TabIndex = 0;
            // 
            // tmrActivityMonitor
            // 
            this.tmrActivityMonitor.Interval = 1000;
            this.tmrActivityMonitor.Tick += new System.EventHandler(this.tmrActivityMonitor_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 741);
            this.Controls.Add(this.pnlBusy);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControl);
            this.MinimumSize = new System.Drawing.Size(1018, 742);
            this.Name = "MainForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "jalsaRen Administration Application";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain.Panel1)).EndInit();
            this.splitMain.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain.Panel2)).EndInit();
            this.splitMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
            this.splitMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pagesIconsImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonFileMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonImageCollectionLarge)).EndInit();
            this.pnlBusy.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
