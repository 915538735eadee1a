/*
 * Hosts a set of named wizard pages in one panel and moves between them: the Load event shows the
 * first page, Next asks the current page for the name of the following page, and Previous walks
 * back through a stack of visited pages. All pages must be registered with AddPage before the form
 * loads, and they share one DataStore and the administration interface given to the constructor.
 * On a page registered as a last page, Finish replaces Next, validates the page and calls its
 * CommitChanges before closing with OK. DisplayPageModal instead shows one page alone in a fresh
 * form with a single OK button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Dialogs;
using jalsaRen.Core.Administration.AdministrationPage.Interfaces;
using jalsaRen.Core.Administration.Wizard.Interfaces;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Administration.Wizard
{
    public partial class WizardForm : BaseForm
    {
        #region Members...

        /// <summary>
        /// Created once per form and handed to every page in AddPage, so all pages read and write
        /// the same gathered data.
        /// </summary>
        private readonly DataStore _dataStore = new DataStore();
        private readonly IAdministrationInterface administrationInterface;
        /// <summary>
        /// Keyed by PageName; NextPage results are looked up here, so each name must be unique.
        /// </summary>
        protected readonly Dictionary<string, WizardPage> workflowPages = new Dictionary<string, WizardPage>();
        /// <summary>
        /// A page lands here when registered as LastPage or TheOnlyPage, and more than one page may
        /// be a last page. DisplayPage shows Finish instead of Next on any of them.
        /// </summary>
        private readonly List<WizardPage> lastPages = new List<WizardPage>(5);
        /// <summary>
        /// Set at most once by AddPage; Load throws if it is still null.
        /// </summary>
        private WizardPage firstPage;

        //pages visited in the wizard
        private readonly Stack _history = new Stack();

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor leaves administrationInterface null.
        /// </summary>
        [Obsolete]
        public WizardForm()
        {
            InitializeComponent();
        }

        public WizardForm(IAdministrationInterface administrationInterface)
        {
            InitializeComponent();
            this.administrationInterface = administrationInterface;
        }

        #endregion

        #region Properties...

        /// <summary>
        /// Null until the first DisplayPage, or until DisplayPageModal sets it.
        /// </summary>
        protected WizardPage CurrentPage { get; set; }

        //data gathered in the wizard
        public DataStore DataStore
        {
            get { return _dataStore; }
        }

        public string BannerText
        {
            get { return wizardBanner.BannerTitle; }
            set { wizardBanner.BannerTitle = value; }
        }

        public bool IsModalDlg { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Throws on a duplicate page name or a second first page. TheOnlyPage counts as both first
        /// and last, and it also hides Previous. The page stays hidden until DisplayPage shows it.
        /// </summary>
        public void AddPage(WizardPage page, WizardPageType pageType)
        {
            if (workflowPages.ContainsKey(page.PageName))
            {
                throw new Exception("Page with this name already exists");
            }

            if (pageType == WizardPageType.FirstPage || pageType == WizardPageType.TheOnlyPage)
            {
                if (firstPage != null)
                {
                    throw new Exception("There is already a page registered as a first page.");
                }
                firstPage = page;
            }

            if (pageType == WizardPageType.LastPage || pageType == WizardPageType.TheOnlyPage)
            {
                lastPages.Add(page);
            }

            workflowPages.Add(page.PageName, page);

            // Layout is suspended while the page is set up and added, and the finally block
            // resumes it even if setup throws.
            this.pnlPages.SuspendLayout();
            try
            {
                if (pageType == WizardPageType.TheOnlyPage)
                {
                    btnPrevious.Visible = false;
                }

                page.Visible = false;
                page.Dock = DockStyle.Fill;

                //AdministrationInterface optional plugin instance	
                page.AdministrationInterface = administrationInterface;

                page.Connection = administrationInterface.ItemStore;

                page.DataStore = _dataStore;

                // Pages that implement this interface are not wired to the shared value changed
                // handler.
                if (!(page is ISuppressValueChangeCheckOnChildControls))
                {
                    //Register all the data entry controls on the page (and all their children)
                    //so that their change events call one generic value changed handler,
                    //without depending on the type of the control.
                    RegisterEditorsForValueChangedEvent(page.Controls);
                }

                pnlPages.Controls.Add(page);
            }
            finally
            {
                this.pnlPages.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Steps run in a set order. A page is initialized only once, then the page being left is
        /// hidden and saved, and then the new page is loaded and shown. Finally the banner, title,
        /// help, Previous and Cancel states and the Next/Finish swap are updated from the new page.
        /// </summary>
        protected virtual void DisplayPage(WizardPage wizardPage)
        {
            if (wizardPage == null)
            {
                throw new Exception("No page to display.");
            }

            // Initialize runs before the old page is saved, with change events suppressed.
            if (!wizardPage.IsInitialized)
            {
                //while initializing, GUI is set, which is in turn checking for IsValid() method in control
                SuppressValueChangedEvent(wizardPage.Initialize);
            }

            if (CurrentPage != null && CurrentPage.Visible)
            {
                CurrentPage.Visible = false;
                CurrentPage.Save();                          // Saving the last page
            }

            // Only the page named DiagramEditEnumPage gets Next relabelled with the Finish string,
            // while the button keeps its Next behaviour.
            btnNext.Text = (wizardPage.PageName == "DiagramEditEnumPage") ? GetWizzardResourceString("Finish") : GetWizzardResourceString("Next");

            CurrentPage = wizardPage;
            CurrentPage.Visible = true;

            //while loading, GUI is not set, which is ok.
            SuppressValueChangedEvent(wizardPage.Load);

            wizardBanner.BannerTitle = wizardPage.HeaderText;
            UpdateWizardTitle();

            //show help button only if url was provided
            HelpButton = !string.IsNullOrEmpty(wizardPage.HelpUrl);
            // Previous is enabled only when MoveNextPage has pushed at least one page that has not
            // yet been popped.
            btnPrevious.Enabled = !_history.IsEmpty();
            btnCancel.Enabled = wizardPage.AllowCancel;

            // On a last page Finish takes Next's place and becomes the Enter key target. It also
            // takes focus.
            if (lastPages.Contains(wizardPage))
            {
                btnNext.Visible = false;
                this.AcceptButton = btnFinish;
                btnFinish.Visible = true;
                btnFinish.Select();
            }
            else
            {
                btnNext.Visible = true;
                this.AcceptButton = btnNext;
                btnFinish.Visible = false;
            }
        }

        /// <summary>
        /// With no argument the title text comes from CurrentPage, so a page must already be
        /// displayed.
        /// </summary>
        protected override void SetWindowTitle(string additionalInformation = null)
        {
            base.SetWindowTitle(additionalInformation ?? CurrentPage.WizardTitleText);
        }

        public void UpdateWizardTitle()
        {
            //to uses additionalInformation from the CurrentPage
            SetWindowTitle();
        }

        /// <summary>
        /// Used to display wizard page as modal dialog.
        /// Does not display wizard next,prev buttons, but only ok, cancel
        /// </summary>
        /// <param name="wizardPage"></param>
        /// <param name="title"></param>
        /// <param name="parentForm"></param>
        /// <returns></returns>
        public static DialogResult DisplayPageModal(WizardPage wizardPage, string title, WizardForm parentForm)
        {
            // All three arguments are required; an empty title counts as missing.
            if (wizardPage == null)
            {
                throw new ArgumentNullException("wizardPage");
            }
            if (string.IsNullOrEmpty(title))
            {
                throw new ArgumentNullException("title");
            }
            if (parentForm == null)
            {
                throw new ArgumentNullException("parentForm");
            }

            //do not read administrationInterface as there should be no data to comit
            using (var dialog = new WizardForm(null))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.IsModalDlg = true;
                dialog.ShowInTaskbar = false;
                // Finish serves as the OK button here, and DialogResult.None stops it from closing
                // the dialog on its own. btnFinish_Click sets OK only after the page validates.
                dialog.btnFinish.Translate = "Ok";
                dialog.btnFinish.Visible = true;
                dialog.btnFinish.DialogResult = DialogResult.None;
                dialog.btnNext.Visible = false;
                dialog.btnPrevious.Visible = false;
                dialog.BannerText = title;
                dialog.Text = parentForm.Text;
                dialog.ShowIcon = parentForm.ShowIcon;
                dialog.Icon = parentForm.Icon;
                wizardPage.Dock = DockStyle.Fill;
                wizardPage.Visible = true;
                dialog.pnlPages.Controls.Add(wizardPage);
                // No AddPage or DisplayPage runs here, so the page gets no shared DataStore, no
                // editor registration and no Initialize or Load call. IsModalDlg makes the Load
                // handler skip page display.
                dialog.CurrentPage = wizardPage;
                return dialog.ShowDialog();
            }
        }

        #endregion

        #region Event Handlers...

        private void WizardForm_Load(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }

            // Modal dialogs already have their page placed by DisplayPageModal.
            if (IsModalDlg)
            {
                return;
            }

            // A first page is required even when a derived class has already set CurrentPage,
            // which would then be shown in its place.
            if (firstPage == null)
            {
                throw new Exception("None of the pages is defined as the first page.");
            }

            //ok & cancel button will be displayed customely on display page function
            DisplayPage(CurrentPage == null ? firstPage : CurrentPage);
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // Only MoveNextPage pushes onto the stack. Going back does not push the page being
            // left, so each Previous shortens the history by one.
            object page = _history.Pop();
            if (page == null || !(page is WizardPage))
            {
                throw new Exception("There were no more pages in the history.");
            }
            var wizardPage = (WizardPage)page;
            DisplayPage(wizardPage);
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            // When the button text matches the localized Ok string, the page is only validated and
            // the form closes with OK, without CommitChanges. On failure a message is shown only
            // for pages that provide one.
            if (String.Equals(btnFinish.Text, GetWizzardResourceString("Ok"), StringComparison.InvariantCultureIgnoreCase))
            {
                bool result = CurrentPage.Validate();
                if (!result)
                {
                    if (CurrentPage is IErrorMessageContainingWizardPage)
                    {
                        ShowErrorMessage(((IErrorMessageContainingWizardPage)CurrentPage).ErrorMessage);
                    }
                }
                else
                {
                    this.DialogResult = DialogResult.OK; // dialog requires a dialog result
                    Close();
                }
            }
            else
            {
                // On the normal path the page must validate, be a registered last page and
                // implement IFinalPage. Only then are its changes committed and the form closed
                // with OK.
                if (!ValidateCurrentPageWithErrorMessageOutput())
                {
                    return;
                }

                if (!lastPages.Contains(CurrentPage))
                {
                    throw new InvalidOperationException("You cannot finish the wizard on this page");
                }

                if (!(CurrentPage is IFinalPage))
                {
                    throw new InvalidOperationException("Current page has to be IFinalPage page");
                }

                ((IFinalPage)CurrentPage).CommitChanges();

                this.DialogResult = DialogResult.OK; // dialog requires a dialog result
                Close();
            }
        }

        private void ShowErrorMessage(string message)
        {
            // Null or empty messages are ignored.
            if (string.IsNullOrEmpty(message))
            {
                return;
            }
            MessageBoxHelper.ShowError(message, this);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            MoveNextPage();
        }

        /// <summary>
        /// Public so code other than the Next button can advance the wizard. If NextPage returns
        /// null, the form closes with OK without calling CommitChanges. An unknown page name
        /// throws, and otherwise the current page is pushed onto the history before the next one is
        /// shown.
        /// </summary>
        public void MoveNextPage()
        {
            if (!ValidateCurrentPageWithErrorMessageOutput())
            {
                return;
            }

            string nextPage = CurrentPage.NextPage();
            if (nextPage == null)
            {
                //the end
                this.DialogResult = DialogResult.OK; // dialog requires a dialog result
                Close();
                return;
            }

            if (!workflowPages.ContainsKey(nextPage))
            {
                throw new Exception("Cannot advance on the next page, invalid page name " + nextPage);
            }

            _history.Push(CurrentPage);
            DisplayPage(workflowPages[nextPage]);
        }

        private void InitializePages()
        {
            foreach (WizardPage page in workflowPages.Values)
            {
                SuppressValueChangedEvent(page.Initialize);
            }
        }

        /// <summary>
        /// Throws if no page is shown yet. If validation fails, the generic warning appears only
        /// when the page has no error message of its own. Either way false is returned so callers
        /// stay on the page.
        /// </summary>
        protected bool ValidateCurrentPageWithErrorMessageOutput()
        {
            if (CurrentPage == null)
            {
                throw new NullReferenceException("Current page is invalid.");
            }

            if (!CurrentPage.Validate())
            {
                if (!CurrentPage.ValidationHasOwnErrorMessage)
                {
                    MessageBoxHelper.ShowWarning(GetWizzardResourceString("WarnDataInvalidOrIncomplete"), this);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up strings from this form's assembly, such as the Next and Finish labels and the
        /// warning text.
        /// </summary>
        private static string GetWizzardResourceString(string translateKey)
        {
            return StaticCachedResourceStringManager.GetResourceString(typeof (WizardForm).Assembly, translateKey);
        }

        #endregion

        #region Help Handling...

        private void WizardForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // When the help button is clicked, we're going to set cancel to true which will 
            // prevent the help window from appearing (which we don't want).  Instead,
            // a separate web page will be launched.
            Utility.DisplayWebPage(CurrentPage.HelpUrl);
            // Cancelling the event stops the default help handling after the page's HelpUrl has
            // been opened. The button is visible only when that URL is non-empty.
            e.Cancel = true;
        }
        #endregion
    }
}
