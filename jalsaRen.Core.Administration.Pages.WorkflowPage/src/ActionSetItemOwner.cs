using DevExpress.Utils;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    public partial class ActionSetItemOwner : Wizard.WizardPage
    {
        /// <summary>
        /// Constructor of the <see cref="ActionSetItemOwner"/> class.
        /// </summary>
        public ActionSetItemOwner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets URL of the page help.
        /// </summary>
        public override string HelpUrl
        {
            get
            {
                return "https://kb.vendor.example/documentation/5-administration-application/5-11-workflow-diagrams/5-10-actions/setitemowner-2013-action-description-1";
            }
        }

        /// <summary>
        /// Get page name.
        /// </summary>
        public override string PageName
        {
            get { return "ActionSetItemOwner"; }
        }

        /// <summary>
        /// Gets the header text of the page.
        /// </summary>
        public override string HeaderText
        {
            get { return this.GetResourceString("ActionSetItemOwnerHeaderText"); }
        }

        /// <summary>
        /// Get name of the next page.
        /// </summary>
        /// <returns></returns>
        public override string NextPage()
        {
            // The owner-change page always continues to the action summary page.
            return "ActionSummaryPage";
        }

        /// <summary>
        /// Wizard title text.
        /// </summary>
        public override string WizardTitleText
        {
            get { return CurrentAction?.Name; }
        }

        /// <summary>
        /// Validate shows its own warning, so the wizard does not need to add a generic error
        /// message.
        /// </summary>
        public override bool ValidationHasOwnErrorMessage
        {
            get { return true; }
        }

        /// <summary>
        /// Validate user data.
        /// </summary>
        /// <returns>True if ok.</returns>
        public override bool Validate()
        {
            // The display message is the only required value on this page; Save stores nothing
            // else.
            if(string.IsNullOrEmpty(txtDisplayMessage.Text))
            {
                txtDisplayMessage.Focus();
                // The warning uses the localized caption of the layout item, so the message names
                // the field as the user sees it.
                MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnFieldValueRequired"), licDisplayMessage.Text), this);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Save user data back to datastore object.
        /// </summary>
        public override void Save()
        {
            // save action to datastore
            if(DataStore.Action == null)
                return;

            // Empty text is stored as null, so an empty message and no message look the same on
            // the action.
            DataStore.Action.Message = string.IsNullOrEmpty(txtDisplayMessage.Text) ? null : txtDisplayMessage.Text;
        }

        /// <summary>
        /// Load page data into user control.
        /// </summary>
        public override void Load()
        {
            // Without an action the memo keeps whatever text it already holds.
            if(DataStore.Action == null)
                return;

            txtDisplayMessage.Text = DataStore.Action.Message;
        }



    }
}
