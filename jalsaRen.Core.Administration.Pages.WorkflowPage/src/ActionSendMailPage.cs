using DevExpress.Utils;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Administration.AdministrationPage;


namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <summary>
    /// Define the SendMail action page.
    /// </summary>
    public partial class ActionSendMailPage : Wizard.WizardPage
    {

        /// <summary>
        /// Constructor of the <see cref="ActionSendMailPage"/> class.
        /// </summary>
        public ActionSendMailPage()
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
                return "https://kb.vendor.example/documentation/5-administration-application/5-11-workflow-diagrams/5-10-actions/sendemail-2013-action-description";
            }
        }

        /// <summary>
        /// Get page name.
        /// </summary>
        public override string PageName
        {
            get { return "ActionSendMailPage"; }
        }

        /// <summary>
        /// Gets the header text of the page.
        /// </summary>
        public override string HeaderText
        {
            get { return this.GetResourceString("ActionSendMailHeaderText"); }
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
            // Either recipient field is enough; the warning appears only when both groups and
            // users are empty. Checks run in field order and stop at the first failure, so one
            // warning is shown at a time.
            if(string.IsNullOrEmpty(txtRecipientGroups.Text) && string.IsNullOrEmpty(txtRecipientUsers.Text))
            {
                txtRecipientGroups.Focus();
                MessageBoxHelper.ShowWarning(this.GetResourceString("WarnRecipientsGroupsAndUsersAreEmpty"), this);
                return false;
            }
            else if(string.IsNullOrEmpty(txtSubject.Text))
            {
                txtSubject.Focus();
                // The warning is built from the localized caption of the layout item, so the
                // message names the field as the user sees it.
                MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnFieldValueRequired"), licSubject.Text), this);
                return false;
            }
            else if(string.IsNullOrEmpty(txtBody.Text))
            {
                txtBody.Focus();
                MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnFieldValueRequired"), licBody.Text), this);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Load page data into user control.
        /// </summary>
        public override void Load()
        {
            // Without an action the fields keep their current contents, but focus still moves to
            // the first recipient field.
            if(DataStore.Action != null)
            {
                var action = DataStore.Action;
                txtBody.Text = action.EmailBody;
                txtSubject.Text = action.EmailSubject;
                txtRecipientGroups.Text = action.RecipientGroups;
                txtRecipientUsers.Text = action.RecipientUsers;
            }

            txtRecipientGroups.Focus();
        }

        /// <summary>
        /// Save user data back to datastore object.
        /// </summary>
        public override void Save()
        {
            if(DataStore.Action == null)
                return;

            var action = DataStore.Action;
            // Empty text is stored as null, so an empty field and a field never filled in look the
            // same on the action.
            action.EmailBody = string.IsNullOrEmpty(txtBody.Text) ? null : txtBody.Text;
            action.EmailSubject = string.IsNullOrEmpty(txtSubject.Text) ? null : txtSubject.Text;
            action.RecipientGroups = string.IsNullOrEmpty(txtRecipientGroups.Text) ? null : txtRecipientGroups.Text;
            action.RecipientUsers = string.IsNullOrEmpty(txtRecipientUsers.Text) ? null : txtRecipientUsers.Text;
            // The action is assigned back to the data store after its properties change.
            DataStore.Action = action;
        }

        /// <summary>
        /// Return the name of next page.
        /// </summary>
        /// <returns></returns>
        public override string NextPage()
        {
            // The send-mail page always continues to the action summary page.
            return "ActionSummaryPage";
        }


    }
}
