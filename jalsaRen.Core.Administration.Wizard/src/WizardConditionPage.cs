/*
 * Wizard page for editing one condition as a field name and a value. Validate checks the name
 * against the rows of a shared conditions DataTable so that no field is defined twice. The Field
 * setter remembers the name it was given, so the row being edited does not count as a clash with
 * itself.
 */
using System.Data;

using jalsaRen.Core.Administration.Wizard.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Wizard
{
    public partial class WizardConditionPage : WizardPage, IErrorMessageContainingWizardPage
    {
        public string ErrorMessage { get; private set; } = string.Empty;
        private readonly DataTable conditions;
        /// <summary>
        /// Field name loaded through the Field setter; the row with this name is treated as the
        /// condition being edited.
        /// </summary>
        private string oldFieldValue;

        [System.Obsolete] //Just for designer
        public WizardConditionPage()
        {
            InitializeComponent();
        }

        public WizardConditionPage(DataTable conditions)
        {
            InitializeComponent();

            // Validate reads this table, so only pages built with this constructor can be
            // validated.
            this.conditions = conditions;
        }

        public override string HelpUrl => null;
        public override string PageName => "EditConditionPage";
        public override string WizardTitleText => null;

        #region LangProperties

        public string FieldValue
        {
            get
            {
                return txtFieldValue.Text;
            }
            set
            {
                txtFieldValue.Text = value;
            }
        }

        public string Field
        {
            get
            {
                return txtField.Text;
            }
            set
            {
                oldFieldValue = value;
                txtField.Text = value;
            }
        }
        #endregion
        public override bool Validate()
        {
            foreach (DataRow row in conditions.Rows)
            {
                var f = (string)row["Field"];

                // Example: editing A with rows A and B. Renaming to B matches row B and fails,
                // while keeping A skips row A because it equals oldFieldValue.
                if (f != Field || f == oldFieldValue) continue;

                ErrorMessage = string.Format(this.GetResourceString("ErrorFieldConditionAlreadyDefined"), f);
                txtField.Focus();
                return false;
            }
            return true;
        }

	}
}
