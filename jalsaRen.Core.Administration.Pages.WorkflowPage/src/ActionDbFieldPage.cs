/*
 * Edits the database field name of the wizard's current action through one text box. Load copies
 * the name from the action in DataStore, Validate requires it to be non-empty, and Save writes it
 * back.
 */
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <summary>
    /// Page for editing parameters of the database field checks to not be empty action
    /// </summary>
    public partial class ActionDbFieldPage : Wizard.WizardPage
    {
        public ActionDbFieldPage()
        {
            InitializeComponent();
        }

        public override string HelpUrl
        {
            get { return "https://kb.product.example/documentation/5-administration-application/5-11-workflow-diagrams/5-10-actions/databasefieldisnotempty-2013-action-description"; }
        }

        public override string PageName
        {
            get { return "ActionDbFieldPage"; }
        }

        public override string HeaderText
        {
            get { return this.GetResourceString("ActionFieldNotEmptyHeaderText"); }
        }

        public override string WizardTitleText
        {
            get
            {
                return CurrentAction?.Name;
            }
        }

        public override bool Validate()
        {
            // Fails without a message of its own. The text is not trimmed, so a value of only
            // spaces passes.
            if (this.txtField.Text.Length < 1) return false;
            return true;
        }

        public override void Load()
        {
            if (DataStore.Action != null)
            {
                this.txtField.Text = DataStore.Action.FieldName;
            }
            // Focus is set even when there is no action to load.
            this.txtField.Focus();
        }

        public override void Save()
        {
            if (DataStore.Action == null) return;

            // Stored as typed, without trimming.
            DataStore.Action.FieldName = this.txtField.Text;
        }

        public override string NextPage()
        {
            return "ActionSummaryPage";
        }
    }
}
