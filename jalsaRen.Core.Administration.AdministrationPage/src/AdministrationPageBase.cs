using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Administration.AdministrationPage.Helpers;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Modules;
using DevExpress.XtraNavBar;
using jalsaRen.Core.Administration.AdministrationPage.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Resources;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// The base page.
    /// </summary>
    public class AdministrationPageBase : XtraUserControl, IAdministrationPage
    {
        /// <summary>
        /// The title used for presenting the administration application to users.
        /// </summary>
        public static readonly string ApplicationTitle;
        
        #region Private data definitions

        /// <summary>
        /// Cached two letter language code.
        /// </summary>
        private static string twoLetterLangCode;

        /// <summary>
        /// Currrent culture StringComparer
        /// </summary>
        private static System.StringComparer currentCultureStringComparer;

        /// <summary>
        /// Background worker for doWork
        /// </summary>
        private Threading.PlainBackgroundWorker backgroungWorker;

        #endregion
        #region Static ctor and properties

        /// <summary>
        /// Initializes the <see cref="AdministrationPageBase" /> class.
        /// </summary>
        static AdministrationPageBase()
        {
            // The module manager is created once per process, before any page instance exists.
            ModuleManager = new BasicModuleManager();
            // The registered mark is added to the title only for the Czech language code.
            ApplicationTitle = (ApplicationSettings.TwoLetterLangCode == "cs" ? "jalsaRen-CRM®" : "jalsaRen-CRM") + " Administration Application";
        }

        /// <summary>
        /// Gets the type of the page.
        /// </summary>
        /// <returns>Page type.</returns>
        public PageTypes PageType
        {
            get
            {
                return this.AdministrationModule.PageType;
            }
        }

        /// <summary>
        /// Gets the title of page.
        /// </summary>
        /// <returns>Page title.</returns>
        public string PageCaption
        {
            get
            {
                return this.AdministrationModule.Caption;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Manages the modules.
        /// </summary>
        public static BasicModuleManager ModuleManager { get; private set; }

        /// <summary>
        /// Next already loaded function use language from app properties
        /// </summary>
        public static void SetCurrentCulture()
        {
            // Used on the background worker thread, which does not inherit the UI thread's
            // culture.
            string culture = ApplicationSettings.GetTwoLetterCultureString(ApplicationSettings.Culture);

            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(culture);
        }

        #endregion

        #region Protected methods

        /// <summary>        
        /// Gets the two letter language code from the application settings; the value is cached after the first call.
        /// </summary>
        public static string TwoLetterLangCode         
        {
            get
            {
                // Cached on first read; later changes to the settings are not seen.
                if (twoLetterLangCode == null)
                {
                    twoLetterLangCode = ApplicationSettings.TwoLetterLangCode;
                }
                return twoLetterLangCode;
            }
        }

        /// <summary>
        /// Current culture StringComparer
        /// </summary>
        public static System.StringComparer CurrentCultureStringComparer
        {
            get
            {
                if (currentCultureStringComparer == null)
                {
                    // Built from the UI culture of whichever thread reads it first, ignoring case,
                    // and then reused by all threads.
                    currentCultureStringComparer = StringComparer.Create(System.Threading.Thread.CurrentThread.CurrentUICulture, true);
                }

                return currentCultureStringComparer;
            }
        }

        /// <summary>
        /// Gets the edit ability, can add, delete, ...i
        /// </summary>
        /// <value>The edit ability.</value>
        public virtual AdminPageEditAbilityEnum EditAbility
        {
            get
            {
                return AdminPageEditAbilityEnum.None;

            }
        }
        /// <summary>
        /// Gets a value indicating whether this <see cref="AdministrationPageBase" /> is visible.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public virtual bool Visible
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether [premium module].
        /// </summary>
        /// <value><c>true</c> if [premium / professional module]; <c>false</c> if [BASIC MODULE].</value>
        public virtual bool IsPremiumModule
        {
            get { return false; }
        }

        /// <summary>
        /// Raises the <see cref="E:Edit" /> event.
        /// </summary>
        /// <exception cref="System.NotImplementedException">OnEdit is not implemented</exception>
        public virtual void OnEdit()
        {
            throw new NotImplementedException("OnEdit is not implemented");
        }

        /// <summary>
        /// Raises the <see cref="E:Delete" /> event.
        /// </summary>
        /// <exception cref="System.NotImplementedException">OnDelete is not implemented</exception>
        public virtual void OnDelete()
        {
            throw new NotImplementedException("OnDelete is not implemented");
        }

        /// <summary>
        /// Raises the <see cref="E:New" /> event.
        /// </summary>
        /// <exception cref="System.NotImplementedException">OnNew is not implemented</exception>
        public virtual void OnNew()
        {
            throw new NotImplementedException("OnNew is not implemented");
        }
        
        /// <summary>
        /// Raises the <see cref="E:Copy" /> event.
        /// </summary>
        /// <exception cref="System.NotImplementedException">OnCopy is not implemented</exception>
        public virtual void OnCopy()
        {
            throw new NotImplementedException("OnCopy is not implemented");
        }

        /// <summary>
        /// Raises the <see cref="E:Download" /> event.
        /// </summary>
        /// <exception cref="System.NotImplementedException">OnDownloadLicenceKey is not implemented</exception>
        public virtual void OnDownloadLicenceKey()
        {
            throw new NotImplementedException("OnDownloadLicenceKey is not implemented");
        }

        /// <summary>
        /// Stop background working
        /// </summary>
        public void StopLoading()
        {
            // Handlers are detached first so a cancelled load cannot add this page to the content
            // panel afterwards.
            this.backgroungWorker.DoWork -= new DoWorkEventHandler(backgroungWorker_DoWork);
            this.backgroungWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroungWorker_RunWorkerCompleted);
            this.backgroungWorker.WorkerSupportsCancellation = true;
            this.backgroungWorker.CancelAsync();
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Gets or sets the administration interface.
        /// </summary>
        /// <value>The administration interface.</value>
        public IAdministrationInterface AdministrationInterface { get; protected internal set; }
        /// <summary>
        /// Gets or sets the administration module.
        /// </summary>
        /// <value>The administration module.</value>
        public IAdministrationModule AdministrationModule { get; protected internal set; }
        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <value>The index.</value>
        public virtual int Index
        {
            get { return 0; }
        }
        /// <summary>
        /// Gets or sets the node as element in treeView of administration interface.
        /// </summary>
        /// <value>The node.</value>
        public virtual TreeNode Node { get; set; }
        /// <summary>
        /// Gets or sets the bar item as element in navBar of administration interface.
        /// </summary>
        /// <value>The bar.</value>
        public virtual NavBarItem BarItem { get; set; }
        /// <summary>
        /// Gets or sets the bar group as element in navBar of administration interface.
        /// </summary>
        /// <value>The bar group.</value>
        public virtual NavBarGroup BarGroup { get; set; }
        
        /// <summary>
        /// initialize administration page
        /// </summary>
        public virtual void Initialize()
        {
            this.backgroungWorker = new Threading.PlainBackgroundWorker();
            this.backgroungWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Backgrounds the worker_run worker completed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs" /> instance containing the event data.</param>
        private void backgroungWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in LoadPage arrives here on the UI thread; it is rethrown only
            // when the resolve helper does not handle it.
            if (e.Error != null)
            {
                if (new Helpers.ResolveExceptionHelper(e.Error).Resolve())
                {
                    return;
                }

                Logger.LogError("Unable to load page", e.Error);
                throw e.Error;
            }
            
            // The page is shown only after its data loaded, then the busy panel is hidden.
            this.Dock = DockStyle.Fill;
            this.AdministrationInterface.ContentPanel.Controls.Add(this);
            this.AdministrationInterface.ShowBusyPanel = false;

            this.EndInitUserInterface();
        }

        /// <summary>
        /// Backgrons the worker_do work.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
        private void backgroungWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Culture and style are set per run because the worker thread does not share the UI
            // thread's settings.
            SetCurrentCulture();
            GUI.Common.Design.SetCurrentStyle(true);
            this.LoadPage();
        }

        /// <summary>
        /// Loads the page (loaded internaly).
        /// </summary>
        public virtual void LoadPage()
        {

        }
        /// <summary>
        /// Inits the user interface.
        /// </summary>
        public virtual void InitUserInterface()
        {
        }

        /// <summary>
        /// Ends the init user interface.
        /// </summary>
        public virtual void EndInitUserInterface()
        {
        }

        /// <summary>
        /// Called when page is selected.
        /// </summary>
        public virtual void OnSelect()
        {
            // Handlers are attached on every selection; StopLoading removes them again, so
            // selecting twice without it would attach them twice.
            this.backgroungWorker.DoWork += new DoWorkEventHandler(backgroungWorker_DoWork);
            this.backgroungWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroungWorker_RunWorkerCompleted);

            // The previous page is removed at once; this page is added back only when loading
            // completes.
            this.AdministrationInterface.ContentPanel.Controls.Clear();
            this.AdministrationInterface.ShowContextualRibbonControl(this.GetContextualRibbonControl());            
            this.AdministrationInterface.ShowBusyPanel = true;

            this.InitUserInterface();

            // call thread only if thread is not busy
            if (!this.backgroungWorker.IsBusy)
            {
                // The worker is started only when idle, since starting a busy BackgroundWorker
                // throws.
                this.backgroungWorker.RunWorkerAsync(null);
            }
            else
            {
                // if worker is busy cancel working and create new worker
                this.backgroungWorker.CancelAsync();
                // The replacement worker has no handlers attached and is not started, so this
                // selection does not load.
                this.backgroungWorker = new Threading.PlainBackgroundWorker();
            }
        }
        /// <summary>
        /// Called when page is unselected.
        /// </summary>
        public virtual void OnUnselect()
        {
            
        }
        /// <summary>
        /// Gets the contextual ribbon control.
        /// </summary>        
        /// <returns>Contextual ribbon control.</returns>
        protected virtual IPageContextualRibbonControl GetContextualRibbonControl()
        {
            return null;
        }
        #endregion
    } // AdministrationPageBase
}
