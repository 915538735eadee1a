/*
 * Edits the Create Relation settings of the wizard's current action: a target module, a relation
 * name and a copy flag. Initialize fills the module combo from the connection's module list. Load
 * copies the action held in DataStore into the controls, Validate checks them, and Save writes
 * them back. Initialize must run before Load, because Load finds the saved module through the
 * dictionary that Initialize builds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.Actions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <summary>
    /// Page for editing Create Relation action parameters
    /// </summary>
    public partial class ActionCreateRelation : WizardPage
    {
        /// <summary>
        /// Keyed by module folder name, which is what the action stores; Load looks up the saved
        /// folder name here and leaves the selection empty if it is missing from the list.
        /// </summary>
        private Dictionary<string, ModuleItem> moduleNames = new Dictionary<string, ModuleItem>();

        public ActionCreateRelation()
        {
            InitializeComponent();
        }

        public override string HelpUrl
        {
            get { return "https://kb.product.example/documentation/5-administration-application/5-11-workflow-diagrams/5-10-actions/createrelation-action-description"; }
        }

        public override string PageName
        {
            get { return "ActionCreateRelation"; }
        }

        public override string HeaderText
        {
            get { return this.GetResourceString("ActionCreateRelationHeaderText"); }
        }

        public override string WizardTitleText
        {
            get
            {
                return CurrentAction?.Name;
            }
        }

        public override string NextPage()
        {
            return "ActionSummaryPage";
        }

        public override void Initialize()
        {
            var data = this.Connection.GetModules(true);
            if (!data.IsEmpty())
            {
                // ToDictionary throws if two rows share a FolderName. Each ModuleItem keeps the
                // folder name, which is saved, alongside the friendly name shown to the user.
                moduleNames = data.ToDictionary(x => (string)x["FolderName"],
                    y => new ModuleItem((string)y["FolderName"], ModuleManager.GetModuleFriendlyName((string)y["FolderName"])));

                // Items are sorted by display name with the current-culture comparer, so the combo
                // order can differ from the row order.
                this.cmbModules.Properties.Items.AddRange(this.moduleNames.Values.OrderBy(x => x.DisplayName, AdministrationPageBase.CurrentCultureStringComparer).ToArray());
            }

            base.Initialize();
        }

        public override void Load()
        {
            if (DataStore.Action != null)
            {
                Xml.Actions.Action action = DataStore.Action;
                // A stored module that is null, or that is not in moduleNames, leaves the combo
                // empty.
                ModuleItem module = null;
                this.cmbModules.SelectedItem = action.CreateRelationModule != null && this.moduleNames.TryGetValue(action.CreateRelationModule, out module) ? module : null;
                // A null stored name becomes an empty string, so the memo never holds null.
                this.txtName.Text = action.CreateRelationName ?? string.Empty;
                this.cbCreateCopy.Checked = action.CreateCopy;
            }
        }

        public override void Save()
        {
            if (DataStore.Action == null) return;

            Xml.Actions.Action action = DataStore.Action;
            // With no selection the cast yields null, and a null module is saved rather than an
            // exception thrown.
            action.CreateRelationModule = ((ModuleItem)this.cmbModules.SelectedItem)?.FolderName;
            // The name is stored as typed, untrimmed, even though Validate trims it before
            // checking.
            action.CreateRelationName = this.txtName.Text;
            action.CreateCopy = this.cbCreateCopy.Checked;
        }

        /// <summary>
        /// True because Validate shows its own warning box before it returns false.
        /// </summary>
        public override bool ValidationHasOwnErrorMessage => true;

        public override bool Validate()
        {
            // The designer disables typing in this combo, so empty text means no module is chosen.
            if (this.cmbModules.Text.Length < 1)
            {
                this.cmbModules.Focus();
                MessageBoxHelper.ShowWarning(this.GetResourceString("PromptChooseModule"), this);
                return false;
            }

            string name = this.txtName.Text.Trim();
            // The trimmed name is upper-cased and compared with ActionHandler.SqlCommandPrefix; a
            // blank name or a match is rejected.
            if (name.Length < 1 || name.ToUpperInvariant() == ActionHandler.SqlCommandPrefix)
            {
                this.txtName.Focus();
                // The message names the field by its label text with any colons removed.
                MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnIncorrectDataInField"), licName.Text.Replace(":", "")), this);
                return false;
            }

            return true;
        }
    }
}
