/*
 * Hosts the administration screen for synchronizing with Pohoda: editors for the executable path,
 * login, accounting unit, database, interval, timeout and maintenance window, plus one tab per
 * synchronization object. InitUserInterface builds the shared item store, settings provider, data
 * provider and synchronization manager once per instance. LoadPage then runs either a full
 * InitializePage or a lighter ReInitializePage. The editors are handed to one another through
 * their Initialize calls, and the database box reports the result of the check chain through
 * events. A success rebuilds the object tabs and enables activation, while a failure clears the
 * tabs and turns synchronization off. Ribbon buttons reset mappings, and leaving the page asks
 * whether to save pending changes.
 */
namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage
{
    using MessageBoxHelper = jalsaRen.Core.Administration.AdministrationPage.MessageBoxHelper;
    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using DevExpress.XtraTab;
    using jalsaRen.Core.Administration.AdministrationPage;
    using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls;
    using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Helpers;
    using jalsaRen.Core.Api.Pohoda;
    using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects;
    using jalsaRen.Core.Api.Pohoda.Enumerations;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.GUI.Common.Lang;
    using jalsaRen.Core.Licence.Enumerations;
    using jalsaRen.Core.Licence.Restrictions;
    using jalsaRen.Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// A Panel dispaying Pohoda and Connecta Synchronization administration interface.
    /// </summary>
    public class SynchronizationPohodaPage : AdministrationPage.AdministrationPageBase
    {
        /// <summary>
        /// Chooses between InitializePage and ReInitializePage in LoadPage. It starts true and is
        /// cleared only by InitUserInterface once the providers already exist.
        /// </summary>
        private bool pageFirstInitialization = true;
        /// <summary>
        /// A single instance is created with the page and returned as the contextual ribbon on
        /// every visit. The state of its buttons therefore carries over between visits unless
        /// LoadPage resets it.
        /// </summary>
        private readonly MappingsRibbonControl mappingsRibbonControl = new MappingsRibbonControl();
        /// <summary>
        /// These four stay null until the first InitUserInterface, which creates them in dependency
        /// order. A non-null settingsProvider is what marks the page as already set up.
        /// </summary>
        private SynchronizationItemStore itemStore;
        private PohodaSynchronizationManager synchronizationManager;
        private AdministrationInterfacePohodaDataProvider dataProvider;
        private AdministrationInterfacePohodaSettingsProvider settingsProvider;

        private System.ComponentModel.IContainer components = null;
        private PanelControl pnlMain;
        private LangLabel lblTitle;
        private SimpleButton btnActivateSynchronization;
        private PohodaExecutablePathBox txtPohodaPath;
        private DividingLine dividingLine;
        private SpinEdit numInterval;
        private PasswordBox passwordControl;
        private TextEdit txtUserName;
        private CheckStatusBox pohodaExecutableCheckStatus;
        private LangLabel lblHintMessage;
        private LangLayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private LangLayoutControlItem layoutControlItem6;
        /// <summary>
        /// Holds one tab per synchronization object. UpdateSynchronizationObjects rebuilds it, and
        /// a failed database check empties it.
        /// </summary>
        private XtraTabControl tabSynchronizationObjects;
        private LangLayoutControlItem layoutControlItem5;
        private EmptySpaceItem emptySpaceItem4;
        private AccountingUnitListBox accountingControl;
        private LangLayoutControlItem layoutControlItem3;
        private LangLayoutControlItem layoutControlItem2;
        private LangLayoutControlItem layoutControlItem1;
        private TimeoutControl timeoutControl;
        private LangLayoutControlItem layoutControlItem4;
        private CheckStatusBox loginCheckStatus;
        private LangLayoutControlItem layoutControlItem7;
        private EmptySpaceItem emptySpaceItem3;
        private CheckStatusBox accountingUnitsCheckStatus;
        private LangLayoutControlItem layoutControlItem8;
        private DatabaseBox databaseBox;
        private LangLayoutControlItem layoutControlItem10;
        private CheckStatusBox databaseCheckStatus;
        private LangLayoutControlItem layoutControlItem11;
        private LangLayoutControlItem layoutControlItem12;
        /// <summary>
        /// Its layout item is shown only after Initialized becomes true. See
        /// UpdateIntervalTypeControlVisibility.
        /// </summary>
        private WeekIntervalControl cmbIntervalType;
        private LangLayoutControlItem lciIntervalType;
        private LangLayoutControlItem layoutControlItem9;
        private EmptySpaceItem emptySpaceItem11;
        private LangLayoutControlItem layoutControlItem16;
        private LangLayoutControlItem layoutControlItem17;
        /// <summary>
        /// Both time editors allow an empty value. Each one writes the whole window through
        /// OnMaintenanceWindowChanged when it loses focus.
        /// </summary>
        private MaintananceWindowTimeEdit tieMaintenanceWindowFrom;
        private MaintananceWindowTimeEdit tieMaintenanceWindowTo;
        private EmptySpaceItem emptySpaceItem7;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlGroup layoutControlGroup3;

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizationPohodaPage"/> class.
        /// </summary>
        public SynchronizationPohodaPage()
        {
            this.InitializeComponent();
            // The ribbon control comes from a field initializer, so it already exists here. Both
            // click handlers use itemStore and synchronizationManager, which InitUserInterface
            // creates.
            this.mappingsRibbonControl.ResetToDefaultOnCurrentModuleBarButtonItem.ItemClick += this.ResetToDefaultOnCurrentModuleBarButtonItem_ItemClick;
            this.mappingsRibbonControl.ResetToDefaultOnAllModulesBarButtonItem.ItemClick += this.ResetToDefaultOnAllModulesBarButtonItem_ItemClick;
        }

        /// <summary>
        /// The page is listed only when the Pohoda license is present.
        /// </summary>
        public override bool Visible => AdministrationInterface.ItemStore.LicenseKeyManager.IsPohodaLicensed;

        /// <summary>
        /// Settings on this page are written through the settings provider and the embedded
        /// controls rather than through an edit ability of the base page.
        /// </summary>
        public override AdministrationPage.AdminPageEditAbilityEnum EditAbility => AdministrationPage.AdminPageEditAbilityEnum.None;

        /// <summary>
        /// Shows the locked-accounting-unit warning. The method is static, so it can be called
        /// without a page instance.
        /// </summary>
        public static void OnOutdatedDatabaseException()
        {
            // Resolves the resource from this class's assembly, because a static method has no
            // instance to call GetResourceString on.
            MessageBoxHelper.ShowError(jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(typeof(SynchronizationPohodaPage).Assembly, "WarnAccountingUnitIsLocked"));
        }

        /// <summary>
        /// Must run before LoadPage. InitializePage and ReInitializePage dereference
        /// settingsProvider, itemStore and synchronizationManager without null checks.
        /// </summary>
        public override void InitUserInterface()
        {
            // Runs on every call, the first included, so the accounting unit list is always
            // fetched again when the page is selected.
            accountingControl.ClearCache();
            // The providers are created only once per page instance. On later selections the page
            // only clears the accounting cache and flags that LoadPage must take the
            // ReInitializePage path.
            if (settingsProvider is not null)
            {
                // The flag is cleared on the second call, not the first. The first LoadPage after
                // construction therefore still runs the full InitializePage.
                pageFirstInitialization = false;
                return;
            }

            // Order matters here. Each object takes the one created before it, so the item store
            // must exist before the settings provider, and so on down to the manager.
            itemStore = new(AdministrationInterface.ItemStore.Connection);
            // The settings provider also receives the administration interface's own item store,
            // next to the page's new one built on the same connection.
            settingsProvider = new(itemStore, AdministrationInterface.ItemStore);
            dataProvider = new(settingsProvider, itemStore);
            synchronizationManager = new(settingsProvider, dataProvider);

            // LicenseChanged may be raised off the UI thread, so the refresh is marshalled through
            // SafeInvoke before it touches controls.
            itemStore.LicenseChanged += (sender, e) => this.SafeInvoke(new MethodInvoker(this.RefreshLicenseRestrictions));
        }

        public override void LoadPage()
        {
            // Both reset buttons start disabled on every load. Tab selection and a completed
            // object load enable them again.
            mappingsRibbonControl.ResetToDefaultOnCurrentModuleBarButtonItem.Enabled = false;
            mappingsRibbonControl.ResetToDefaultOnAllModulesBarButtonItem.Enabled = false;
            // Trace: on the first selection InitUserInterface creates the providers and leaves the
            // flag true, so InitializePage runs. On the second selection the providers exist, the
            // flag becomes false, and ReInitializePage runs from then on.
            if (pageFirstInitialization)
            {
                InitializePage();
            }
            else
            {
                ReInitializePage();
            }
        }

        /// <summary>
        /// Returns the same ribbon instance each time, whose two reset buttons act on the tabs of
        /// this page.
        /// </summary>
        protected override IPageContextualRibbonControl GetContextualRibbonControl()
        {
            return mappingsRibbonControl;
        }

        /// <summary>
        /// Fills the editors from the settings provider, wires the check controls to each other,
        /// applies the interval license restriction and sets up the maintenance window. It then
        /// starts the first executable check, but only when initial configuration is complete.
        /// </summary>
        private void InitializePage()
        {
            // Called first, so the button already shows the license lock or the Activate or
            // Deactivate text before any check runs.
            UpdateActivateDeactivateButtonText();

            txtUserName.EditValue = settingsProvider.PohodaUserName;

            // The order matches the dependencies. Each check control receives the controls
            // initialized just before it, together with its own status box: the path box goes to
            // the password box, that goes to the accounting list, and the list goes to the
            // database box.
            timeoutControl.Initialize(settingsProvider);
            cmbIntervalType.Initialize(settingsProvider, itemStore);
            txtPohodaPath.Initialize(settingsProvider, dataProvider, AdministrationInterface, pohodaExecutableCheckStatus);
            passwordControl.Initialize(settingsProvider, txtPohodaPath, txtUserName, accountingControl, loginCheckStatus);
            accountingControl.Initialize(synchronizationManager, settingsProvider, AdministrationInterface, passwordControl, accountingUnitsCheckStatus);
            databaseBox.Initialize(settingsProvider, dataProvider, AdministrationInterface, accountingControl, databaseCheckStatus);

            // When the functionality is not restricted, the stored interval is shown. Otherwise
            // the out parameter carries the restriction used for the tooltip and the lock.
            if (!itemStore.LicenseKeyManager.IsFunctionalityGloballyRestrictedByLicense(Functionality.PohodaSynchronizationIntervalCustomization, out LicenseRestriction intervalRestriction))
            {
                numInterval.Value = settingsProvider.SynchronizationInterval;
            }
            else
            {
                LockSynchronizationIntervalEditor(intervalRestriction);
            }

            // The window is read through a global settings manager built on the same item store.
            // The settings provider writes it back in OnMaintenanceWindowChanged.
            MaintenanceWindowHelper maintenanceWindow = new(new GlobalSettingsManager(itemStore));
            // The stored window is held as time spans. Adding them to today gives the time editors
            // a DateTime, for example 22:30 becomes today at 22:30.
            tieMaintenanceWindowFrom.EditValue = DateTime.Today.Add(maintenanceWindow.Start);
            tieMaintenanceWindowTo.EditValue = DateTime.Today.Add(maintenanceWindow.End);

            // These handlers are attached only in InitializePage, which runs once per page
            // instance. Re-initialization relies on the same subscriptions and does not add
            // duplicates.
            databaseBox.OnConfigurationChanged += this.databaseBox_OnConfigurationChanged;
            databaseBox.OnSuccessfulCheck += this.databaseBox_SynchronizationObjectsLoadRequested;
            databaseBox.OnFailedCheck += this.databaseBox_OnFailedCheck;
            // Without a completed initial configuration the first executable check is skipped. No
            // database check runs from here, so no object tabs load and the activate button stays
            // disabled as set in the designer.
            if (!CheckPohodaInitialConfiguration())
                return;

            // The executable check is started through SafeInvoke on the path box, so it runs on
            // that control's thread even when this method is reached from elsewhere.
            txtPohodaPath.SafeInvoke(new MethodInvoker(() =>
            {
                // Passing false forces the executable check even if an earlier check did not
                // succeed. ReInitializePage uses the default instead.
                txtPohodaPath.UpdateCheckStatus(checkOnlyIfExecutableCheckWasSuccessful: false);
            }));
        }

        /// <summary>
        /// Used on every later visit. It reloads the path, user name and password from the settings
        /// provider and restarts the check chain without subscribing to events again.
        /// </summary>
        private void ReInitializePage()
        {
            // Both caches are purged before the fields are refilled, so the check chain started by
            // UpdateCheckStatus reads fresh data instead of results from the previous visit.
            synchronizationManager.PurgeCache();
            SynchronizationObjectsHelper.PurgeCache();

            // All the writes and the check start share one invoke, so the fields are refilled
            // before UpdateCheckStatus reads them.
            this.txtPohodaPath.SafeInvoke(new MethodInvoker(() =>
            {
                UpdateActivateDeactivateButtonText();

                // The path, user name and password are written straight into the editors here.
                // Their Initialize calls ran only once, in InitializePage.
                this.txtPohodaPath.Text = this.settingsProvider.PohodaExecutablePath;
                this.txtUserName.EditValue = this.settingsProvider.PohodaUserName;
                this.passwordControl.EditValue = this.settingsProvider.PohodaUserPassword;
                this.txtPohodaPath.UpdateCheckStatus();
            }));
        }

        /// <summary>
        /// Syncs the interval type layout item with the editor's Initialized flag once the base
        /// page has finished setting up the interface.
        /// </summary>
        public override void EndInitUserInterface()
        {
            this.UpdateIntervalTypeControlVisibility();
        }

        /// <summary>
        /// Does nothing unless the settings provider flags changes that still wait for
        /// confirmation, for example after a failed check turned synchronization off.
        /// </summary>
        public override void OnUnselect()
        {
            // Declining the prompt discards pending changes rather than keeping them. Either way
            // the flag is reset, so the user is asked only once per unsaved batch.
            if (!settingsProvider.PromptToSaveChanges)
                return;

            if (MessageBoxHelper.Ask(this.GetResourceString("PromptSaveUnsavedChanges"), null, MessageBoxDefaultButton.Button1, MessageBoxIcon.Question) == DialogResult.Yes)
                settingsProvider.SaveChanges();
            else
                settingsProvider.ClearChanges();

            settingsProvider.PromptToSaveChanges = false;
        }

        /// <summary>
        /// Shows the warning each time it returns false. It is called only from InitializePage, so
        /// at most once per page instance.
        /// </summary>
        private bool CheckPohodaInitialConfiguration()
        {

            if (!settingsProvider.IsInitialConfigurationCompleted)
            {
                MessageBoxHelper.ShowWarning(this.GetResourceString("WarnInitialConfigurationWasNotCompleted"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Flips the stored activation state, makes sure the interval type editor is usable, and
        /// saves pending changes only when the new state is active. It then refreshes the button
        /// and the hint.
        /// </summary>
        private void ChangeActivationStatus()
        {
            // Toggling first and saving afterwards means pending changes are saved only on
            // activation. On deactivation they stay pending until the page prompts on unselect.
            settingsProvider.IsSynchronizationActive = !settingsProvider.IsSynchronizationActive;

            // The interval type editor may not have been initialized during page setup. It is
            // initialized lazily here, and its layout item is shown only once Initialized is true.
            if (!cmbIntervalType.Initialized)
            {
                cmbIntervalType.Initialize(settingsProvider, itemStore);
                UpdateIntervalTypeControlVisibility();
            }

            // Trace: from inactive with pending changes, the toggle makes the state active, so the
            // changes are saved and the flag cleared. From active, the state becomes inactive and
            // nothing is saved.
            if (settingsProvider.IsSynchronizationActive && settingsProvider.PromptToSaveChanges)
            {
                settingsProvider.SaveChanges();
                settingsProvider.PromptToSaveChanges = false;
            }

            UpdateActivateDeactivateButtonText();
            UpdateHintMessage();
        }

        private void UpdateIntervalTypeControlVisibility()
        {
            // Never removes the item from the layout, so the neighbouring items take its space
            // until the editor is initialized.
            lciIntervalType.Visibility = cmbIntervalType.Initialized ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        /// <summary>
        /// Rebuilds the object tabs from the synchronization manager. It removes and disposes the
        /// old pages, creates one page per object, links the dependent settings, and starts each
        /// page's asynchronous load under a wait cursor.
        /// </summary>
        private void UpdateSynchronizationObjects()
        {
            this.mappingsRibbonControl.ResetToDefaultOnCurrentModuleBarButtonItem.Enabled = false;
            this.mappingsRibbonControl.ResetToDefaultOnAllModulesBarButtonItem.Enabled = false;

            // Remove pages from tabControl
            int numberOfTabs = this.tabSynchronizationObjects.TabPages.Count - 1;

            // Trace with three tabs: indexes 2, 1 and 0 are removed in turn, and the loop stops
            // when the count reaches zero. Working from the end keeps each index valid after a
            // removal.
            while (this.tabSynchronizationObjects.TabPages.Count > 0)
            {
                XtraTabPage tabPageToDispose = this.tabSynchronizationObjects.TabPages[numberOfTabs];
                this.tabSynchronizationObjects.TabPages.RemoveAt(numberOfTabs);
                // Disposing a removed page also disposes its child controls, the settings control
                // among them.
                tabPageToDispose.Dispose();

                numberOfTabs--;
            }

            // After a failed database check the old tabs are still removed, but no new ones are
            // built. The all-modules reset button then ends up disabled by the finally block.
            if (this.databaseCheckStatus.CheckStatus == CheckStatusBox.CheckStatusType.Failed)
                return;

            try
            {
                // Create Synchronization tabs
                Dictionary<string, SynchronizationObjectSettings> synchronizationObjectSettings = new();
                // Names must be unique. A duplicate makes Add throw, and the catch block then
                // removes every tab created so far.
                foreach (SynchronizationObjectBase synchronizationObject in synchronizationManager.GetSynchronizationObjects())
                    synchronizationObjectSettings.Add(synchronizationObject.Name, this.CreateSynchronizationObjectPage(synchronizationObject));

                // Make Management Roles dependent to other synchronization objects
                synchronizationObjectSettings[SynchronizationObject.ManagementRole.ToString()].ParentControl = synchronizationObjectSettings[SynchronizationObject.SubmodulePermissions.ToString()];
                // Each line makes one object's settings the parent control of another's. If either
                // object is missing from the manager's list, the indexer throws and the catch
                // removes all tabs.
                synchronizationObjectSettings[SynchronizationObject.ItemType.ToString()].ParentControl = synchronizationObjectSettings[SynchronizationObject.InternalStockPricesForWebPriceLists.ToString()];
                synchronizationObjectSettings[SynchronizationObject.ItemAttribute.ToString()].ParentControl = synchronizationObjectSettings[SynchronizationObject.ItemAttributeOption.ToString()];
                synchronizationObjectSettings[SynchronizationObject.PriceListWeb.ToString()].ParentControl = synchronizationObjectSettings[SynchronizationObject.PersonalPricesForWebPriceLists.ToString()];

                // The cursor in effect before the load is kept so the last Initialized handler can
                // put it back.
                Cursor previousCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                // A single counter is captured by every handler closure below, and the total is
                // fixed before any handler can run.
                int initializedObjects = 0;
                var synchronizationObjectsCount = synchronizationObjectSettings.Count;

                // A snapshot of the values is taken before iteration, so the work happens over an
                // array rather than over the live dictionary.
                Array.ForEach(synchronizationObjectSettings.Values.ToArray(), synchronizationObjectSetting =>
                {
                    // Initialization starts before the Initialized handler is attached. The
                    // counter therefore depends on the event being raised later, not during this
                    // call.
                    synchronizationObjectSetting.InitializeSynchronizationObjectAsynchronously();
                    synchronizationObjectSetting.Initialized += (sender, e) =>
                    {
                        // The counter is shared by all the handlers, so the wait cursor is
                        // restored only when the last of the objects reports Initialized. If any
                        // object never raises the event, the wait cursor stays.
                        if (++initializedObjects < synchronizationObjectsCount) return;
                        Cursor.Current = previousCursor;
                    };
                });
            }
            catch (Exception ex)
            {
                // One resource string serves both as the log message and as the text shown to the
                // user.
                string message = this.GetResourceString("WarnSynchronizationObjectsLoadingFailed");
                Logger.LogError(message, ex);
                MessageBoxHelper.ShowError(message);
                // Any partly built set of tabs is dropped, so the user never works with an
                // incomplete list of objects.
                this.tabSynchronizationObjects.TabPages.Clear();
            }
            finally
            {
                // The all-modules reset is enabled only when at least one tab exists. The
                // current-module reset is driven separately by tab selection.
                this.mappingsRibbonControl.ResetToDefaultOnAllModulesBarButtonItem.Enabled = this.tabSynchronizationObjects.TabPages.Count > 0;
            }
        }

        /// <summary>
        /// Creates one disabled tab page and its settings control for an object and adds the page
        /// to the tab control. The tab title comes from the resource key "SynchronizationObject"
        /// plus the object name, so an object named ItemType reads "SynchronizationObjectItemType".
        /// </summary>
        private SynchronizationObjectSettings CreateSynchronizationObjectPage(SynchronizationObjectBase synchronizationObject)
        {
            // Each page starts disabled and shows a loading image. The settings control is
            // expected to enable it once its asynchronous initialization completes.
            jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls.PohodaSetitngsTabPage page = new()
            {
                Name = synchronizationObject.Name,
                Size = new System.Drawing.Size(672, 252),
                Text = this.GetResourceString("SynchronizationObject" + synchronizationObject.Name),
                Image = new System.Drawing.Bitmap(this.GetType(), "Controls.Resources.Loading.gif"),
                PageEnabled = false
            };

            // The settings control receives both providers, the object, the item store and its own
            // page, so it can manage that page's state.
            SynchronizationObjectSettings synchronizationObjectSettings = new(settingsProvider, dataProvider, synchronizationObject, itemStore, page)
            {
                Left = 5,
                Top = 5,
                Dock = DockStyle.Fill
            };

            // The back-reference lets OnSynchronizationObjectsTabIndexChanged read the mapping
            // flags straight from the page.
            page.SynchronizationObjectSettings = synchronizationObjectSettings;
            page.Controls.Add(synchronizationObjectSettings);
            // Pages are added in the order the manager returns the objects, which sets the tab
            // order.
            tabSynchronizationObjects.TabPages.Add(page);

            return synchronizationObjectSettings;
        }

        /// <summary>
        /// Updates btnActivateSynchronization according to <see cref="AdministrationInterfacePohodaSettingsProvider.IsSynchronizationActive"/>.
        /// </summary>
        private void UpdateActivateDeactivateButtonText()
        {
            // When activation is not licensed the button shows a lock icon and always reads
            // Activate, even if the stored state is active.
            bool syncLicensed = !itemStore.LicenseKeyManager.IsFunctionalityGloballyRestrictedByLicense(Functionality.PohodaIntegration);

            // The lock image sits to the right of the text and uses the editor button image size,
            // the same as the interval lock glyph.
            if (!syncLicensed)
            {
                this.btnActivateSynchronization.ImageOptions.SvgImage = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap("FeatureLock").SvgImage;
                this.btnActivateSynchronization.ImageOptions.SvgImageSize = DevExpressGuiHelper.GetEditorButtonImageSize();
                this.btnActivateSynchronization.ImageOptions.ImageToTextAlignment = ImageAlignToText.RightCenter;
            } else
            {
                // Clearing the image undoes an earlier lock once a license change lifts the
                // restriction.
                this.btnActivateSynchronization.ImageOptions.SvgImage = null;
            }

            // Trace: unlicensed gives Activate whatever the stored state. Licensed and active
            // gives Deactivate. Licensed and inactive gives Activate.
            bool deactivate = syncLicensed && settingsProvider.IsSynchronizationActive;

            btnActivateSynchronization.Text = this.GetResourceString(deactivate ? "Deactivate" : "Activate");
            // A successful activation clears the red colour that databaseBox_OnFailedCheck sets on
            // the hint.
            if (deactivate)
                lblHintMessage.ResetForeColor();
        }

        /// <summary>
        /// Picks one of four texts: the license restriction message, a prompt to finish the
        /// configuration, or the active or inactive status.
        /// </summary>
        private void UpdateHintMessage()
        {
            // The license message takes priority over every other hint. Otherwise the hint depends
            // on whether the button is enabled, which only a successful database check turns on.
            if (itemStore.LicenseKeyManager.IsFunctionalityGloballyRestrictedByLicense(Functionality.PohodaIntegration, out LicenseRestriction synchronizationRestriction))
            {
                this.lblHintMessage.Text = synchronizationRestriction.GetRestrictionUserFriendlyString(LicenseRestriction.MoreInfoTypeHint.Small);
                return;
            }

            // A disabled button means no database check has succeeded yet, so the user is asked to
            // set up the configuration first. Otherwise the stored activation state decides the
            // status text.
            this.lblHintMessage.Text = !this.btnActivateSynchronization.Enabled
                ? jalsaRen.Core.Extensions.ComponentExtensions.GetResourceString(this, "PromptSetUpPohodaConfigurationToActivateSynchronization")
                : jalsaRen.Core.Extensions.ComponentExtensions.GetResourceString(this, this.settingsProvider.IsSynchronizationActive ? "ActiveStatus" : "InactiveStatus");
        }

        /// <summary>
        /// A restricted interval is shown as 60 and made read-only. The spin button is hidden and a
        /// lock glyph is added at most once, since the method returns early if a second button
        /// already exists.
        /// </summary>
        private void LockSynchronizationIntervalEditor(LicenseRestriction restriction)
        {
            // Only the editor shows 60. The stored interval is written only from
            // numInterval_LostFocus.
            numInterval.Value = 60;
            // ReadOnly stops typing, so LostFocus writes back the shown 60 as the stored interval.
            numInterval.ReadOnly = true;
            numInterval.SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(restriction);
            // Index 0 is the spin button added in InitializeComponent. Hiding it blocks changes
            // with the mouse while leaving the button in place for RefreshLicenseRestrictions to
            // show again.
            numInterval.Properties.Buttons[0].Visible = false;
            // A second button can only be the lock glyph from an earlier call.
            // RefreshLicenseRestrictions hides it but never removes it.
            if (numInterval.Properties.Buttons.Count > 1)
                return;

            EditorButton button = new(ButtonPredefines.Glyph);
            button.ImageOptions.SvgImage = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap("FeatureLock").SvgImage;
            button.ImageOptions.SvgImageSize = DevExpressGuiHelper.GetEditorButtonImageSize();
            // Clicking the glyph offers a license upgrade for interval customization, the same
            // functionality the lock stands for.
            button.Click += (sender, e) => itemStore.ShowUpgradeLicenceWhenFunctionalityIsRestricted(Functionality.PohodaSynchronizationIntervalCustomization);
            numInterval.Properties.Buttons.Add(button);
        }

        #region Event Handlers

        /// <summary>
        /// Wired in InitializeComponent. The button becomes enabled only after a successful
        /// database check.
        /// </summary>
        private void btnActivateSynchronization_Click(object sender, EventArgs e)
        {
            // ShowUpgradeLicenceWhenFunctionalityIsRestricted returns true when the functionality
            // is restricted, so the status toggles only under a valid license.
            if (itemStore.ShowUpgradeLicenceWhenFunctionalityIsRestricted(Functionality.PohodaIntegration))
                return;
            this.ChangeActivationStatus();
        }

        /// <summary>
        /// Any change in the button's enabled state switches the hint between the setup prompt and
        /// the status text.
        /// </summary>
        private void btnActivateSynchronization_EnabledChanged(object sender, EventArgs e)
        {
            UpdateHintMessage();
        }

        private void numInterval_LostFocus(object sender, EventArgs e)
        {
            // The value is committed on focus loss, not on each spin. Convert.ToInt32 is exact
            // because IsFloatValue is false and the range is 1 to 1440 minutes.
            settingsProvider.SynchronizationInterval = Convert.ToInt32(numInterval.Value);
        }

        /// <summary>
        /// A changed database or unit invalidates cached objects and mappings, so both caches are
        /// purged before the next check reloads the tabs.
        /// </summary>
        private void databaseBox_OnConfigurationChanged(object sender, EventArgs e)
        {
            // Only the caches are purged here. Tabs are rebuilt later, by the successful-check
            // handler.
            synchronizationManager.PurgeCache();
            SynchronizationObjectsHelper.PurgeCache();
        }

        /// <summary>
        /// The check may complete on another thread. Rebuilding tabs and enabling activation are
        /// marshalled to the UI thread together.
        /// </summary>
        private void databaseBox_SynchronizationObjectsLoadRequested(object sender, EventArgs e)
        {
            // Marshals to the page's thread, where the old tabs are disposed and new ones created.
            this.SafeInvoke(new MethodInvoker(() =>
            {
                this.UpdateSynchronizationObjects();
                this.btnActivateSynchronization.Enabled = true;
            }));
        }

        /// <summary>
        /// Handles a failed database check. It turns active synchronization off, marks the hint
        /// red, disables activation and removes every object tab.
        /// </summary>
        private void databaseBox_OnFailedCheck(object sender, EventArgs e)
        {
            // A failed check with active synchronization deactivates it. Setting
            // PromptToSaveChanges first makes ChangeActivationStatus skip its save, because the
            // status is now inactive, and leaves the change to be confirmed on unselect.
            if (settingsProvider.IsSynchronizationActive)
            {
                settingsProvider.PromptToSaveChanges = true;
                this.ChangeActivationStatus();
                lblHintMessage.ForeColor = System.Drawing.Color.Red;
            }

            // Disabling the button raises EnabledChanged, which refreshes the hint text.
            btnActivateSynchronization.Enabled = false;
            // Tabs are cleared without UpdateSynchronizationObjects, so the reset buttons keep
            // whatever state they had before.
            this.tabSynchronizationObjects.TabPages.Clear();
        }

        /// <summary>
        /// Both editors share this LostFocus handler, so leaving either one writes both ends of the
        /// window at once.
        /// </summary>
        private void OnMaintenanceWindowChanged(object sender, EventArgs e)
        {
            // An empty time editor passes null for that end of the window. Only the time part of
            // each value is used, so the date chosen in InitializePage does not matter.
            settingsProvider.SetMaintenanceWindow(tieMaintenanceWindowFrom.EditValue == null ? (DateTime?)null : tieMaintenanceWindowFrom.Time, tieMaintenanceWindowTo.EditValue == null ? (DateTime?)null : tieMaintenanceWindowTo.Time);
        }

        /// <summary>
        /// The event handler on ribbon button to reset mapping to default in current admin interface page.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void ResetToDefaultOnCurrentModuleBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The settings control is looked up among the selected page's child controls, not
            // through the PohodaSetitngsTabPage property.
            SynchronizationObjectSettings synchronizationObjectSettings = this.tabSynchronizationObjects.SelectedTabPage.Controls.OfType<Control>().FirstOrDefault(x => x is SynchronizationObjectSettings) as SynchronizationObjectSettings;

            // Users for whom IsLoggedUserJalsarenAdmin is true bypass the license check for
            // resetting mappings.
            if(!this.itemStore.IsLoggedUserJalsarenAdmin && this.itemStore.ShowUpgradeLicenceWhenFunctionalityIsRestricted(synchronizationObjectSettings.RestrictingFunctionality))
            {
                // Restricted users who are not admins get the upgrade offer and no reset.
                return;
            }

            if(synchronizationObjectSettings == null)
            {
                return;
            }

            // Nothing is reset unless the user answers Yes.
            if (MessageBoxHelper.Ask(this.GetResourceString("PromptResetMapingOnModule"), this, MessageBoxDefaultButton.Button1, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // The mapping is reset by object name, and only the selected page then reloads its
            // mappings.
            this.synchronizationManager.ResetSynchronizationMappingToDefault(synchronizationObjectSettings.SynchronizationObjectName);
            // Only the selected page reloads, because the reset was limited to that object's name.
            synchronizationObjectSettings.RefreshMappings();
        }

        /// <summary>
        /// Runs through SafeInvoke whenever the item store raises LicenseChanged. It applies every
        /// license-dependent state again: the button, the hint and the interval editor.
        /// </summary>
        internal void RefreshLicenseRestrictions()
        {
            this.UpdateActivateDeactivateButtonText();
            this.UpdateHintMessage();

            // When the restriction is lifted, the stored interval and the spin button are restored
            // and the lock glyph is hidden rather than removed. LockSynchronizationIntervalEditor
            // can then reuse the glyph without adding another.
            if (!itemStore.LicenseKeyManager.IsFunctionalityGloballyRestrictedByLicense(Functionality.PohodaSynchronizationIntervalCustomization, out LicenseRestriction intervalRestriction))
            {
                // The stored interval replaces the 60 that the lock showed.
                numInterval.Value = settingsProvider.SynchronizationInterval;
                numInterval.ReadOnly = false;
                numInterval.SuperTip = null;
                numInterval.Properties.Buttons[0].Visible = true;
                if (numInterval.Properties.Buttons.Count > 1)
                    numInterval.Properties.Buttons[1].Visible = false;
            }
            else
            {
                LockSynchronizationIntervalEditor(intervalRestriction);
            }
        }

        /// <summary>
        /// The event handler on ribbon button to reset mapping to default in all admin interface pages,
        /// whose mapping can be customized.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void ResetToDefaultOnAllModulesBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Checked against field mapping customization as a whole, while the single-module
            // reset checks the selected object's own restricting functionality.
            if (!itemStore.IsLoggedUserJalsarenAdmin && itemStore.ShowUpgradeLicenceWhenFunctionalityIsRestricted(Functionality.PohodaSynchronizationFieldMappingCustomization))
                return;

            if (MessageBoxHelper.Ask(this.GetResourceString("PromptResetMapingOnAllModules"), this, MessageBoxDefaultButton.Button1, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Passing null resets the mappings of all objects. Every tab is then refreshed, and
            // tabs without a settings control are skipped.
            this.synchronizationManager.ResetSynchronizationMappingToDefault(null);

            // Each tab is looked up through its child controls. Pages without a settings control
            // are skipped by the null-conditional call.
            foreach (XtraTabPage tabPage in this.tabSynchronizationObjects.TabPages)
            {
                (tabPage.Controls.OfType<Control>().FirstOrDefault(x => x is SynchronizationObjectSettings) as SynchronizationObjectSettings)?.RefreshMappings();
            }
        }

        /// <summary>
        /// Runs each time the selected tab changes, the rebuild and clearing of tabs included.
        /// </summary>
        private void OnSynchronizationObjectsTabIndexChanged(object sender, TabPageChangedEventArgs e)
        {
            // Starts false, so a null page, as after all tabs are removed, or any other page type
            // leaves the button disabled.
            var resetMapingOnCurrentModuleButtonCanBePresented = false;
            if (e.Page is PohodaSetitngsTabPage page)
            {
                // The current-module reset is offered only for customizable mappings that are not
                // license-restricted. Any other page type disables it.
                resetMapingOnCurrentModuleButtonCanBePresented = page.SynchronizationObjectSettings.IsMappingCustomizable && !page.SynchronizationObjectSettings.IsMappingCustomizationRestrictedByLicense;
            }

            this.mappingsRibbonControl.ResetToDefaultOnCurrentModuleBarButtonItem.Enabled = resetMapingOnCurrentModuleButtonCanBePresented;
        }
        #endregion

        /// <summary>
        /// Disposes the designer container, then lets the base class dispose the controls, the
        /// dynamically added tab pages among them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The BeginInit and SuspendLayout calls bracket all property settings so
        /// that layout runs once at the end. It also wires the button, interval, tab and
        /// maintenance window handlers. The activation button starts disabled, the interval editor
        /// is limited to whole minutes, and both maintenance editors accept an empty value with an
        /// HH:mm mask.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchronizationPohodaPage));
            this.pnlMain = new PanelControl();
            this.lblHintMessage = new LangLabel();
            this.dividingLine = new DividingLine();
            this.btnActivateSynchronization = new SimpleButton();
            this.lblTitle = new LangLabel();
            this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.cmbIntervalType = new WeekIntervalControl();
            this.numInterval = new SpinEdit();
            this.databaseCheckStatus = new CheckStatusBox();
            this.databaseBox = new DatabaseBox();
            this.accountingUnitsCheckStatus = new CheckStatusBox();
            this.loginCheckStatus = new CheckStatusBox();
            this.timeoutControl = new TimeoutControl();
            this.passwordControl = new PasswordBox();
            this.accountingControl = new AccountingUnitListBox();
            this.txtUserName = new TextEdit();
            this.tabSynchronizationObjects = new XtraTabControl();
            this.pohodaExecutableCheckStatus = new CheckStatusBox();
            this.txtPohodaPath = new PohodaExecutablePathBox();
            this.tieMaintenanceWindowFrom = new MaintananceWindowTimeEdit();
            this.tieMaintenanceWindowTo = new MaintananceWindowTimeEdit();
            this.layoutControlGroup1 = new LangLayoutControlGroup();
            this.layoutControlItem5 = new LangLayoutControlItem();
            this.emptySpaceItem4 = new EmptySpaceItem();
            this.emptySpaceItem11 = new EmptySpaceItem();
            this.layoutControlGroup2 = new LayoutControlGroup();
            this.layoutControlItem9 = new LangLayoutControlItem();
            this.layoutControlItem7 = new LangLayoutControlItem();
            this.layoutControlItem8 = new LangLayoutControlItem();
            this.layoutControlItem11 = new LangLayoutControlItem();
            this.layoutControlItem6 = new LangLayoutControlItem();
            this.layoutControlItem2 = new LangLayoutControlItem();
            this.layoutControlItem3 = new LangLayoutControlItem();
            this.layoutControlItem1 = new LangLayoutControlItem();
            this.layoutControlItem10 = new LangLayoutControlItem();
            this.layoutControlGroup3 = new LayoutControlGroup();
            this.layoutControlItem12 = new LangLayoutControlItem();
            this.layoutControlItem4 = new LangLayoutControlItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.layoutControlItem16 = new LangLayoutControlItem();
            this.layoutControlItem17 = new LangLayoutControlItem();
            this.emptySpaceItem7 = new EmptySpaceItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.lciIntervalType = new LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIntervalType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabSynchronizationObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPohodaPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tieMaintenanceWindowFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tieMaintenanceWindowTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIntervalType)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Appearance.BackColor = System.Drawing.Color.White;
            this.pnlMain.Appearance.Options.UseBackColor = true;
            this.pnlMain.BorderStyle = BorderStyles.NoBorder;
            this.pnlMain.Controls.Add(this.lblHintMessage);
            this.pnlMain.Controls.Add(this.dividingLine);
            this.pnlMain.Controls.Add(this.btnActivateSynchronization);
            this.pnlMain.Controls.Add(this.lblTitle);
            this.pnlMain.Controls.Add(this.LayoutControl);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(20);
            this.pnlMain.Size = new System.Drawing.Size(801, 475);
            this.pnlMain.TabIndex = 0;
            // 
            // lblHintMessage
            // 
            this.lblHintMessage.AutoEllipsis = true;
            this.lblHintMessage.Enabled = false;
            this.lblHintMessage.Location = new System.Drawing.Point(20, 46);
            this.lblHintMessage.Name = "lblHintMessage";
            this.lblHintMessage.Size = new System.Drawing.Size(89, 13);
            this.lblHintMessage.TabIndex = 28;
            this.lblHintMessage.Text = "InactiveStatusHint";
            this.lblHintMessage.Translate = "InactiveStatusHint";
            // 
            // dividingLine
            // 
            this.dividingLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dividingLine.Location = new System.Drawing.Point(20, 66);
            this.dividingLine.Margin = new System.Windows.Forms.Padding(0);
            this.dividingLine.Name = "dividingLine";
            this.dividingLine.Size = new System.Drawing.Size(761, 1);
            this.dividingLine.TabIndex = 22;
            // 
            // btnActivateSynchronization
            // 
            this.btnActivateSynchronization.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnActivateSynchronization.Enabled = false;
            this.btnActivateSynchronization.Location = new System.Drawing.Point(681, 20);
            this.btnActivateSynchronization.Name = "btnActivateSynchronization";
            this.btnActivateSynchronization.Size = new System.Drawing.Size(100, 23);
            this.btnActivateSynchronization.TabIndex = 1;
            this.btnActivateSynchronization.Text = "Activate";
            this.btnActivateSynchronization.EnabledChanged += new EventHandler(this.btnActivateSynchronization_EnabledChanged);
            this.btnActivateSynchronization.Click += new EventHandler(this.btnActivateSynchronization_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F);
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.Location = new System.Drawing.Point(20, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(181, 23);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "STORMWARE Pohoda";
            // 
            // LayoutControl
            // 
            this.LayoutControl.AllowCustomization = false;
            this.LayoutControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LayoutControl.Controls.Add(this.cmbIntervalType);
            this.LayoutControl.Controls.Add(this.numInterval);
            this.LayoutControl.Controls.Add(this.databaseCheckStatus);
            this.LayoutControl.Controls.Add(this.databaseBox);
            this.LayoutControl.Controls.Add(this.accountingUnitsCheckStatus);
            this.LayoutControl.Controls.Add(this.loginCheckStatus);
            this.LayoutControl.Controls.Add(this.timeoutControl);
            this.LayoutControl.Controls.Add(this.passwordControl);
            this.LayoutControl.Controls.Add(this.accountingControl);
            this.LayoutControl.Controls.Add(this.txtUserName);
            this.LayoutControl.Controls.Add(this.tabSynchronizationObjects);
            this.LayoutControl.Controls.Add(this.pohodaExecutableCheckStatus);
            this.LayoutControl.Controls.Add(this.txtPohodaPath);
            this.LayoutControl.Controls.Add(this.tieMaintenanceWindowFrom);
            this.LayoutControl.Controls.Add(this.tieMaintenanceWindowTo);
            this.LayoutControl.Location = new System.Drawing.Point(20, 70);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(893, 204, 483, 596);
            this.LayoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.LayoutControl.Root = this.layoutControlGroup1;
            this.LayoutControl.Size = new System.Drawing.Size(761, 385);
            this.LayoutControl.TabIndex = 29;
            // 
            // cmbIntervalType
            // 
            this.cmbIntervalType.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbIntervalType.Location = new System.Drawing.Point(646, 2);
            this.cmbIntervalType.MaximumSize = new System.Drawing.Size(150, 0);
            this.cmbIntervalType.Name = "cmbIntervalType";
            this.cmbIntervalType.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cmbIntervalType.Size = new System.Drawing.Size(103, 20);
            this.cmbIntervalType.StyleController = this.LayoutControl;
            this.cmbIntervalType.TabIndex = 41;
            // 
            // numInterval
            // 
            this.numInterval.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.numInterval.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.numInterval.Location = new System.Drawing.Point(572, 2);
            this.numInterval.MaximumSize = new System.Drawing.Size(70, 0);
            this.numInterval.Name = "numInterval";
            this.numInterval.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.numInterval.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.numInterval.Properties.IsFloatValue = false;
            this.numInterval.Properties.Mask.EditMask = "#### Min";
            this.numInterval.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.numInterval.Properties.MaxValue = new decimal(new int[] { 1440, 0, 0, 0 });
            this.numInterval.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.numInterval.Size = new System.Drawing.Size(70, 20);
            this.numInterval.StyleController = this.LayoutControl;
            this.numInterval.TabIndex = 14;
            this.numInterval.LostFocus += new EventHandler(this.numInterval_LostFocus);
            // 
            // databaseCheckStatus
            // 
            this.databaseCheckStatus.BackgroundImage = (System.Drawing.Image)resources.GetObject("databaseCheckStatus.BackgroundImage");
            this.databaseCheckStatus.BackgroundImageLayout = ImageLayout.Center;
            this.databaseCheckStatus.ErrorText = "";
            this.databaseCheckStatus.Location = new System.Drawing.Point(399, 80);
            this.databaseCheckStatus.Name = "databaseCheckStatus";
            this.databaseCheckStatus.Size = new System.Drawing.Size(26, 20);
            this.databaseCheckStatus.TabIndex = 40;
            this.databaseCheckStatus.TabStop = false;
            // 
            // databaseBox
            // 
            this.databaseBox.Location = new System.Drawing.Point(101, 80);
            this.databaseBox.Name = "databaseBox";
            this.databaseBox.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.databaseBox.Size = new System.Drawing.Size(294, 20);
            this.databaseBox.StyleController = this.LayoutControl;
            this.databaseBox.TabIndex = 39;
            // 
            // accountingUnitsCheckStatus
            // 
            this.accountingUnitsCheckStatus.BackgroundImage = (System.Drawing.Image)resources.GetObject("accountingUnitsCheckStatus.BackgroundImage");
            this.accountingUnitsCheckStatus.BackgroundImageLayout = ImageLayout.Center;
            this.accountingUnitsCheckStatus.ErrorText = "";
            this.accountingUnitsCheckStatus.Location = new System.Drawing.Point(399, 54);
            this.accountingUnitsCheckStatus.Name = "accountingUnitsCheckStatus";
            this.accountingUnitsCheckStatus.Size = new System.Drawing.Size(26, 20);
            this.accountingUnitsCheckStatus.TabIndex = 38;
            this.accountingUnitsCheckStatus.TabStop = false;
            // 
            // loginCheckStatus
            // 
            this.loginCheckStatus.BackgroundImage = (System.Drawing.Image)resources.GetObject("loginCheckStatus.BackgroundImage");
            this.loginCheckStatus.BackgroundImageLayout = ImageLayout.Center;
            this.loginCheckStatus.ErrorText = "";
            this.loginCheckStatus.Location = new System.Drawing.Point(399, 28);
            this.loginCheckStatus.Name = "loginCheckStatus";
            this.loginCheckStatus.Size = new System.Drawing.Size(26, 20);
            this.loginCheckStatus.TabIndex = 37;
            this.loginCheckStatus.TabStop = false;
            // 
            // timeoutControl
            // 
            this.timeoutControl.EditValue = new decimal(new int[] { 45, 0, 0, 0 });
            this.timeoutControl.Location = new System.Drawing.Point(572, 28);
            this.timeoutControl.MaximumSize = new System.Drawing.Size(70, 0);
            this.timeoutControl.Name = "timeoutControl";
            this.timeoutControl.Properties.Mask.EditMask = "#### s";
            this.timeoutControl.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.timeoutControl.Size = new System.Drawing.Size(70, 20);
            this.timeoutControl.StyleController = this.LayoutControl;
            this.timeoutControl.TabIndex = 36;
            // 
            // passwordControl
            // 
            this.passwordControl.Location = new System.Drawing.Point(267, 28);
            this.passwordControl.Name = "passwordControl";
            this.passwordControl.ShowGenerateNewPasswordButton = false;
            this.passwordControl.Size = new System.Drawing.Size(128, 20);
            this.passwordControl.StyleController = this.LayoutControl;
            this.passwordControl.TabIndex = 7;
            // 
            // accountingControl
            // 
            this.accountingControl.Location = new System.Drawing.Point(101, 54);
            this.accountingControl.Name = "accountingControl";
            this.accountingControl.Size = new System.Drawing.Size(294, 20);
            this.accountingControl.TabIndex = 35;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(101, 28);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(102, 20);
            this.txtUserName.StyleController = this.LayoutControl;
            this.txtUserName.TabIndex = 5;
            // 
            // tabSynchronizationObjects
            // 
            this.tabSynchronizationObjects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabSynchronizationObjects.Location = new System.Drawing.Point(2, 114);
            this.tabSynchronizationObjects.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.tabSynchronizationObjects.Name = "tabSynchronizationObjects";
            this.tabSynchronizationObjects.Size = new System.Drawing.Size(757, 269);
            this.tabSynchronizationObjects.TabIndex = 27;
            this.tabSynchronizationObjects.SelectedPageChanged += new TabPageChangedEventHandler(this.OnSynchronizationObjectsTabIndexChanged);
            // 
            // pohodaExecutableCheckStatus
            // 
            this.pohodaExecutableCheckStatus.BackgroundImage = (System.Drawing.Image)resources.GetObject("pohodaExecutableCheckStatus.BackgroundImage");
            this.pohodaExecutableCheckStatus.BackgroundImageLayout = ImageLayout.Center;
            this.pohodaExecutableCheckStatus.ErrorText = "";
            this.pohodaExecutableCheckStatus.Location = new System.Drawing.Point(399, 2);
            this.pohodaExecutableCheckStatus.Name = "pohodaExecutableCheckStatus";
            this.pohodaExecutableCheckStatus.Size = new System.Drawing.Size(26, 20);
            this.pohodaExecutableCheckStatus.TabIndex = 32;
            this.pohodaExecutableCheckStatus.TabStop = false;
            // 
            // txtPohodaPath
            // 
            this.txtPohodaPath.Location = new System.Drawing.Point(101, 2);
            this.txtPohodaPath.Name = "txtPohodaPath";
            this.txtPohodaPath.Size = new System.Drawing.Size(294, 20);
            this.txtPohodaPath.StyleController = this.LayoutControl;
            this.txtPohodaPath.TabIndex = 3;
            // 
            // tieMaintenanceWindowFrom
            // 
            this.tieMaintenanceWindowFrom.EditValue = null;
            this.tieMaintenanceWindowFrom.Location = new System.Drawing.Point(572, 54);
            this.tieMaintenanceWindowFrom.MaximumSize = new System.Drawing.Size(70, 0);
            this.tieMaintenanceWindowFrom.Name = "tieMaintenanceWindowFrom";
            this.tieMaintenanceWindowFrom.Properties.AllowNullInput = DefaultBoolean.True;
            this.tieMaintenanceWindowFrom.Properties.Appearance.Options.UseTextOptions = true;
            this.tieMaintenanceWindowFrom.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.tieMaintenanceWindowFrom.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.tieMaintenanceWindowFrom.Properties.MaskSettings.Set("mask", "HH:mm");
            this.tieMaintenanceWindowFrom.Size = new System.Drawing.Size(70, 20);
            this.tieMaintenanceWindowFrom.StyleController = this.LayoutControl;
            this.tieMaintenanceWindowFrom.TabIndex = 42;
            this.tieMaintenanceWindowFrom.LostFocus += new EventHandler(this.OnMaintenanceWindowChanged);
            // 
            // tieMaintenanceWindowTo
            // 
            this.tieMaintenanceWindowTo.EditValue = null;
            this.tieMaintenanceWindowTo.Location = new System.Drawing.Point(679, 54);
            this.tieMaintenanceWindowTo.MaximumSize = new System.Drawing.Size(70, 0);
            this.tieMaintenanceWindowTo.Name = "tieMaintenanceWindowTo";
            this.tieMaintenanceWindowTo.Properties.AllowNullInput = DefaultBoolean.True;
            this.tieMaintenanceWindowTo.Properties.Appearance.Options.UseTextOptions = true;
            this.tieMaintenanceWindowTo.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.tieMaintenanceWindowTo.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.tieMaintenanceWindowTo.Properties.MaskSettings.Set("mask", "HH:mm");
            this.tieMaintenanceWindowTo.Size = new System.Drawing.Size(70, 20);
            this.tieMaintenanceWindowTo.StyleController = this.LayoutControl;
            this.tieMaintenanceWindowTo.TabIndex = 43;
            this.tieMaintenanceWindowTo.LostFocus += new EventHandler(this.OnMaintenanceWindowChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem5,
            this.emptySpaceItem4,
            this.emptySpaceItem11,
            this.layoutControlGroup2,
            this.layoutControlGroup3});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 6;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(761, 385);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.tabSynchronizationObjects;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 112);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(761, 273);
            this.layoutControlItem5.Text = "layoutControlItem5";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 104);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(0, 8);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(10, 8);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(761, 8);
            this.emptySpaceItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(427, 0);
            this.emptySpaceItem11.MaxSize = new System.Drawing.Size(8, 0);
            this.emptySpaceItem11.MinSize = new System.Drawing.Size(8, 10);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(8, 104);
            this.emptySpaceItem11.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.AppearanceGroup.BackColor = System.Drawing.Color.Transparent;
            this.layoutControlGroup2.AppearanceGroup.Options.UseBackColor = true;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem9,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem11,
            this.layoutControlItem6,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem1,
            this.layoutControlItem10});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.OptionsItemText.TextAlignMode = TextAlignModeGroup.AlignLocal;
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(427, 104);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.ContentHorzAlignment = HorzAlignment.Center;
            this.layoutControlItem9.ContentVertAlignment = VertAlignment.Center;
            this.layoutControlItem9.Control = this.pohodaExecutableCheckStatus;
            this.layoutControlItem9.Location = new System.Drawing.Point(397, 0);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(30, 0);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(30, 5);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem9.Size = new System.Drawing.Size(30, 26);
            this.layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem9.Text = "layoutControlItem9";
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.ContentHorzAlignment = HorzAlignment.Center;
            this.layoutControlItem7.ContentVertAlignment = VertAlignment.Center;
            this.layoutControlItem7.Control = this.loginCheckStatus;
            this.layoutControlItem7.Location = new System.Drawing.Point(397, 26);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(30, 0);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(30, 5);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem7.Size = new System.Drawing.Size(30, 26);
            this.layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem7.Text = "layoutControlItem7";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.ContentHorzAlignment = HorzAlignment.Center;
            this.layoutControlItem8.ContentVertAlignment = VertAlignment.Center;
            this.layoutControlItem8.Control = this.accountingUnitsCheckStatus;
            this.layoutControlItem8.Location = new System.Drawing.Point(397, 52);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(30, 0);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(30, 5);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem8.Size = new System.Drawing.Size(30, 26);
            this.layoutControlItem8.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem8.Text = "layoutControlItem8";
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.ContentHorzAlignment = HorzAlignment.Center;
            this.layoutControlItem11.ContentVertAlignment = VertAlignment.Center;
            this.layoutControlItem11.Control = this.databaseCheckStatus;
            this.layoutControlItem11.Location = new System.Drawing.Point(397, 78);
            this.layoutControlItem11.MaxSize = new System.Drawing.Size(30, 0);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(30, 5);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem11.Size = new System.Drawing.Size(30, 26);
            this.layoutControlItem11.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem11.Text = "layoutControlItem11";
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.txtPohodaPath;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem6.Size = new System.Drawing.Size(397, 26);
            this.layoutControlItem6.Text = "Pohoda.exe path";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(87, 13);
            this.layoutControlItem6.Translate = "ExecutablePath";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.txtUserName;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem2.Size = new System.Drawing.Size(205, 26);
            this.layoutControlItem2.Text = "Pohoda Username";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(87, 13);
            this.layoutControlItem2.Translate = "UserName";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.passwordControl;
            this.layoutControlItem3.Location = new System.Drawing.Point(205, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem3.Size = new System.Drawing.Size(192, 26);
            this.layoutControlItem3.Text = "Password";
            this.layoutControlItem3.TextAlignMode = TextAlignModeItem.AutoSize;
            this.layoutControlItem3.TextLocation = Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(55, 13);
            this.layoutControlItem3.TextToControlDistance = 5;
            this.layoutControlItem3.Translate = "Password";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.accountingControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 52);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem1.Size = new System.Drawing.Size(397, 26);
            this.layoutControlItem1.Text = "Accounting Unit";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(87, 13);
            this.layoutControlItem1.Translate = "AccountingUnit";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.databaseBox;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 78);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem10.Size = new System.Drawing.Size(397, 26);
            this.layoutControlItem10.Text = "Pohoda Database";
            this.layoutControlItem10.TextSize = new System.Drawing.Size(87, 13);
            this.layoutControlItem10.Translate = "PohodaDatabase";
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem4,
            this.emptySpaceItem3,
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.emptySpaceItem7,
            this.emptySpaceItem1,
            this.lciIntervalType});
            this.layoutControlGroup3.Location = new System.Drawing.Point(435, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(326, 104);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.numInterval;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem12.Size = new System.Drawing.Size(209, 26);
            this.layoutControlItem12.Text = "Synchronization Interval";
            this.layoutControlItem12.TextSize = new System.Drawing.Size(129, 13);
            this.layoutControlItem12.Translate = "SynchronizationInterval";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.timeoutControl;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem4.Size = new System.Drawing.Size(209, 26);
            this.layoutControlItem4.Text = "Timeout";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(129, 13);
            this.layoutControlItem4.Translate = "Timeout";
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(209, 26);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(107, 26);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.tieMaintenanceWindowFrom;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 52);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem16.Size = new System.Drawing.Size(209, 26);
            this.layoutControlItem16.Text = "Maintenance Window Start";
            this.layoutControlItem16.TextLocation = Locations.Left;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(129, 13);
            this.layoutControlItem16.Translate = "MaintenanceWindowStart";
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.tieMaintenanceWindowTo;
            this.layoutControlItem17.Location = new System.Drawing.Point(209, 52);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem17.Size = new System.Drawing.Size(107, 26);
            this.layoutControlItem17.Text = "End";
            this.layoutControlItem17.TextAlignMode = TextAlignModeItem.AutoSize;
            this.layoutControlItem17.TextLocation = Locations.Left;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(28, 13);
            this.layoutControlItem17.TextToControlDistance = 5;
            this.layoutControlItem17.Translate = "End";
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 78);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(316, 26);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(316, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.emptySpaceItem1.Size = new System.Drawing.Size(10, 104);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciIntervalType
            // 
            this.lciIntervalType.Control = this.cmbIntervalType;
            this.lciIntervalType.Location = new System.Drawing.Point(209, 0);
            this.lciIntervalType.Name = "lciIntervalType";
            this.lciIntervalType.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.lciIntervalType.Size = new System.Drawing.Size(107, 26);
            this.lciIntervalType.Text = "lciIntervalType";
            this.lciIntervalType.TextSize = new System.Drawing.Size(0, 0);
            this.lciIntervalType.TextVisible = false;
            // 
            // SynchronizationPohodaPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.MinimumSize = new System.Drawing.Size(800, 0);
            this.Name = "SynchronizationPohodaPage";
            this.Size = new System.Drawing.Size(801, 475);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbIntervalType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabSynchronizationObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPohodaPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tieMaintenanceWindowFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tieMaintenanceWindowTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIntervalType)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
