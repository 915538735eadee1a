/*
 * Wizard page where the user enters a SQL command and the page checks it against the configured
 * database. Callers register the columns the result must contain through AddColumnName. Validate
 * fills in system variables, runs the query through an item store, and reports the outcome in
 * ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Wizard.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.MSSQLDataInterface;
using jalsaRen.Core.Workflow;

namespace jalsaRen.Core.Administration.Wizard
{
    public partial class WizardSQLCommandPage : WizardPage, IErrorMessageContainingWizardPage
    {
        /// <summary>
        /// When true, an empty or whitespace-only command passes validation without running
        /// anything.
        /// </summary>
        private readonly bool AllowEmptyInput;
        public List<string> ColumnNames { get; set; } = new List<string>();
        public WizardSQLCommandPage(IAdministrationInterface administrationInterface, bool allowEmptyInput = false)
        {
            if (administrationInterface == null) throw new ArgumentNullException(nameof(administrationInterface));
            InitializeComponent();
            AdministrationInterface = administrationInterface;
            AllowEmptyInput = allowEmptyInput;
        }

        public override string HelpUrl => null;
        public override string PageName => nameof(WizardSQLCommandPage);
        public override string HeaderText => this.GetResourceString("SqlCommandHeaderText");
        public override string WizardTitleText => null;
        public string ErrorMessage { get; private set; }


        public void AddColumnName(string columnName)
        {
            // Null, empty and whitespace names are ignored, so they are neither required nor shown
            // in the label.
            if (String.IsNullOrEmpty(columnName) || columnName.Trim().Length == 0)
                return;

            ColumnNames.Add(columnName);
            // The first name replaces a blank label and later names are appended, so adding Id
            // then Name shows "Id, Name".
            lblReqColumnsList.Text = lblReqColumnsList.Text.Trim().Length == 0 ? columnName : lblReqColumnsList.Text + ", " + columnName;
        }

        public string CommandText
        {
            get
            {
                // The getter trims but the setter stores the value exactly as given.
                return txtCommand.Text.Trim();
            }
            set
            {
                txtCommand.Text = value;
            }
        }

        public override bool Validate()
        {
            if (txtCommand.Text.Trim().Length == 0)
            {
                if (AllowEmptyInput)
                    return true; //This should be permitted

                ErrorMessage = this.GetResourceString("ErrorNoSqlCommandEntered");
                return false;
            }

            var query = ReplaceSystemVariables(txtCommand.Text);

            try
            {
                var connString = Settings.DatabaseConnectionString;
                // Standalone builds and a missing connection string skip the check with a warning
                // and report success.
                if (Settings.IsStandaloneVersion || String.IsNullOrEmpty(connString))
                {
                    MessageBoxHelper.ShowWarning(this.GetResourceString("WarnQueryValidationNotAvailable"));
                    return true;
                }
                using (var store = new MSSQLItemStore(connString))
                {
                    try
                    {
                        var ret = store.SearchItemsIntoDataSet(query);

                        // A result with no data asks the user whether to go on. Answering No fails
                        // without setting ErrorMessage.
                        if (!ret.DataSetHasData() && MessageBoxHelper.Ask(this.GetResourceString("PromptNoEntriesPassed")) == DialogResult.No)
                            return false;

                        // Each registered name must match a column of the first table exactly,
                        // case included. With no names registered, this check always passes.
                        var invalidDataPassed = !ColumnNames.All(x => ret.Tables[0].Columns.Cast<DataColumn>().Select(y => y.ColumnName).Contains(x, StringComparer.InvariantCulture));

                        if (invalidDataPassed)
                        {
                            ErrorMessage = this.GetResourceString("WarnQueryPassedButReturnedInvalidData");
                            return false;
                        }
                    }
                    catch (StoreException ex)
                    {
                        // Store failures while running the query are logged here. SqlException is
                        // caught by the outer handler as a connection failure.
                        ErrorMessage = this.GetResourceString("ErrorSqlCommandExecutionFailed");
                        Logger.LogError(ErrorMessage, ex);
                        return false;
                    }
                }
            }
            catch (SqlException ex)
            {
                ErrorMessage = this.GetResourceString("ErrorConnectionNotEstablished");
                Logger.LogError(ErrorMessage, ex);
                return false;
            }

            ErrorMessage = this.GetResourceString("OkResult");
            return true;
        }

        private string ReplaceSystemVariables(string parameter)
        {
            // CURRENT_USER and CURRENT_ITEM_OWNER both map to the store's user item, and
            // CURRENT_ITEM maps to a fake item.
            var dictionary = new Dictionary<string, OutlookItem>(3)
            {
                {"CURRENT_USER", AdministrationInterface.ItemStore.UserItem },
                {"CURRENT_ITEM", OutlookItem.CreateFakeItem() },
                {"CURRENT_ITEM_OWNER", AdministrationInterface.ItemStore.UserItem }
            };
            return ActionHandler.ReplaceSystemVariables(parameter, dictionary);
        }

        public override void Load()
        {
            txtCommand.Focus();
        }

        public override void Save()
        {
            //No operation
        }
        public override string NextPage()
        {
            return "ActionSummaryPage";
        }
    }
}
