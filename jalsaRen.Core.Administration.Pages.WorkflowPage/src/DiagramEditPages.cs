using System.Data;
using System.Linq;
using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Administration.Wizard.Interfaces;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <summary>
    /// Names the child state of the flow in every installed language; a new state of the diagram's
    /// list is created when none was chosen. The English name is required.
    /// </summary>
    public class DiagramEditNamePage : WizardPage
    {
        private readonly DataGridView grdNames = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private DataTable names;

        public DiagramEditNamePage()
        {
            Controls.Add(grdNames);
        }

        public override string HelpUrl => null;

        public override string PageName => "DiagramEditNamePage";

        public override string HeaderText => this.GetResourceString("DiagramEditNameHeaderText");

        public override string WizardTitleText => DataStore.WorkflowDiagram?.Name;

        public override string NextPage() => "DiagramPermissionsIntoPage";

        public override bool Validate()
        {
            grdNames.EndEdit();
            return names != null && names.Rows.Cast<DataRow>().Any(x => (string)x["Language"] == "en" && !string.IsNullOrEmpty(x["Value"] as string));
        }

        public override void Load()
        {
            if (DataStore.ChildState == null && DataStore.WorkflowDiagram != null)
            {
                DataStore.ChildState = new StateItem(DataStore.WorkflowDiagram.EnumTypeGuid);
            }

            if (DataStore.ChildState == null)
                return;

            names = new DataTable();
            names.Columns.Add("Language", typeof(string)).ReadOnly = true;
            names.Columns.Add("Value", typeof(string));
            foreach (string language in Languages.LANGUAGES)
            {
                names.Rows.Add(language, DataStore.ChildState[language]);
            }

            grdNames.DataSource = names;
        }

        public override void Save()
        {
            if (DataStore.ChildState == null || names == null)
                return;

            grdNames.EndEdit();
            foreach (DataRow row in names.Rows)
            {
                DataStore.ChildState[(string)row["Language"]] = row["Value"] as string ?? string.Empty;
            }
        }
    }

    /// <summary>
    /// Edits the list of states (the diagram's enumeration) with the common enumeration editor;
    /// the list is saved when the page is left.
    /// </summary>
    public class DiagramEditEnumPage : WizardPage, IFinalPage
    {
        private readonly string headerTextResourceKey;
        private readonly EditEnumTypeUserControl editEnumTypeUserControl = new EditEnumTypeUserControl { Dock = DockStyle.Fill, IsWorkflowEnum = true };

        public DiagramEditEnumPage(string headerTextResourceKey)
        {
            this.headerTextResourceKey = headerTextResourceKey;
            Controls.Add(editEnumTypeUserControl);
        }

        public override string HelpUrl => null;

        public override string PageName => "DiagramEditEnumPage";

        public override string HeaderText => this.GetResourceString(headerTextResourceKey);

        public override string WizardTitleText => DataStore.WorkflowDiagram?.Name;

        public override void Load()
        {
            if (DataStore.WorkflowDiagram == null)
                return;

            editEnumTypeUserControl.ItemStore = Connection;
            editEnumTypeUserControl.EnumTypeGuid = DataStore.WorkflowDiagram.EnumTypeGuid;
            editEnumTypeUserControl.EnumName = DataStore.WorkflowDiagram.EnumItem.EnumName;
            editEnumTypeUserControl.LoadEnum();
        }

        /// <summary>
        /// The page can be left only when the list was saved.
        /// </summary>
        public override bool Validate() => editEnumTypeUserControl.SaveItems();

        /// <summary>
        /// Nothing is left to commit when the wizard finishes here: Validate has saved the list.
        /// </summary>
        public void CommitChanges() { }
    }
}
