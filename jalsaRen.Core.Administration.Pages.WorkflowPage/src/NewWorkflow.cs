/*
 * A dialog for creating a new workflow: the user enters a name, picks a module folder, for some
 * folders a type, and a simple or flow-based definition. On load it gathers existing names from
 * EnumTypes and fills the type list with project types. Changing the module reloads the types for
 * that folder. OK runs SaveNewStates, which validates the input, checks license limits and rejects
 * duplicate names. It then saves an EnumTypes item and a Models item linked to it and closes with
 * DialogResult.OK, leaving ModelGuid and, on a successful save, CreatedWorkFlowItem for the
 * caller.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Modules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    public class NewWorkflow : BaseForm
    {
        /// <summary>
        /// Assigned at the end of the constructor and used by every query and save afterwards.
        /// </summary>
        readonly jalsaRenWSManagementStore connection;

        private LangButton btnOk;
        private LangButton btnCancel;
        private System.ComponentModel.Container components;
        private LangGroupBox gbxDetails;
        private ComboBoxEdit cboModule;
        private LangLabel lblModule;
        private TextEdit txtName;
        private LangLabel lblName;
        private ComboBoxEdit cboType;
        private LangLabel lblType;
        private LangLabel lblSimpleDefinition;
        private CheckEdit chbSimpleDefinition;

        public NewWorkflow(IAdministrationInterface administrationInterface) : base()
        {
            enumNames = new HashSet<string>();

            InitializeComponent();

            // Default types of folders for new blank workflow
            WorkflowFolderItem[] workflowFolders = new WorkflowFolderItem[] {
                new WorkflowFolderItem("Projects"), // default project folder always at the begging

                new WorkflowFolderItem("Leads"),
                new WorkflowFolderItem("Documents"),
                new WorkflowFolderItem("Marketing"),
                new WorkflowFolderItem("Carts"),
                new WorkflowFolderItem("WorkReports"),
                new WorkflowFolderItem("Tasks"),
                new WorkflowFolderItem("Companies"),
                new WorkflowFolderItem("Contacts"),
                new WorkflowFolderItem("Emails"),
                new WorkflowFolderItem("Goals"),
                new WorkflowFolderItem("Journal"),
                new WorkflowFolderItem("Knowledge"),
                new WorkflowFolderItem("Salaries"),
                new WorkflowFolderItem("Training"),
                new WorkflowFolderItem("Users"),
                new WorkflowFolderItem("Goods"),
                new WorkflowFolderItem("SalePrices")
            };

            // Only the modules that the product's module list enables are offered.
            cboModule.Properties.Items.AddRange(Array.FindAll(workflowFolders, x => ModulesSettings.Instance.IsEnabled(x.FolderName)));
            // The index is set before the handler is attached, so this selection does not call
            // LoadTypeCombo while connection is still unassigned; NewWorkflow_Load fills the types
            // instead.
            cboModule.SelectedIndex = 0;
            cboModule.SelectedIndexChanged += cboModule_SelectedIndexChanged;

            Icon = administrationInterface.GetCurrentModuleIcon();
            connection = administrationInterface.ItemStore;
        }

        #region Private fields

            /// <summary>
            /// Contains all states names.
            /// </summary>
        HashSet<string> enumNames;

        #endregion

        #region Public properties

            /// <summary>
            /// The guid model connected with new workflow
            /// </summary>
        public Guid? ModelGuid { get; set; }

            /// <summary>
            /// New created workflow
            /// </summary>
        public OutlookItem CreatedWorkFlowItem { get; set; }

        #endregion

        #region Private methods

            /// <summary>
            /// Load all available states from database.
            /// </summary>
        private void LoadAvailableStates()
        {
            // If the query returns no data, enumNames stays empty and the duplicate-name check in
            // SaveNewStates matches nothing.
            var dataSet = connection.SearchItemsIntoDataSet(null, "EnumTypes", null, null);
            if(!dataSet.DataSetHasData())
            {
                return;
            }

            foreach (DataRow row in dataSet.GetDataTable().Rows)
            {
                string enumName = (string)row["EnumName"];
                // Matching uses the default case-sensitive string comparer, so names differing
                // only in case count as different.
                if (enumName != null && !enumNames.Contains(enumName))
                {
                    enumNames.Add(enumName);
                }
            }

        }

        /// <summary>
        /// Determines is restricted by loaded restriction the functionality workflow in folder area. Contain functionality definition and checks <see cref="LicenseRestriction.IsLimiting"/> too.
        /// </summary>
        /// <param name="folderName">The name of custom folder which has been created custom workflows</param>
        /// <param name="restriction">Determines overreached license restriction for simple or complex workflow</param>
        private bool CheckLicenseRestriction(string folderName, out LicenseRestriction restriction)
        {
            // Returns true when creation is allowed and false when the license blocks it, which is
            // how SaveNewStates reads it; no stats data counts as allowed with a null restriction.
            var result = connection.ExecuteTableValuedFunction("GetCustomizationStats");

            if(!result.DataSetHasData())
            {
                restriction = null;
                return true;
            }

            var simpleDefinitionCount = 0;
            var complexDefinitionCount = 0;

            foreach (DataRow dataRow in result.Tables[0].Rows)
            {
                // Only rows for the chosen folder are read, and of those only the two count keys
                // below; a null Value counts as 0.
                if (dataRow.GetString("FolderName") != folderName) { continue; }

                var definitionType = dataRow.GetString("Key");
                switch(definitionType)
                {
                    case "CustomEnabledBasicWorkflowsCount":
                        {
                            simpleDefinitionCount = dataRow.GetInteger("Value").GetValueOrDefault();
                            break;
                        }
                    case "CustomEnabledAdvancedWorkflowsCount":
                        {
                            complexDefinitionCount = dataRow.GetInteger("Value").GetValueOrDefault();
                            break;
                        }
                    default:
                        continue;
                }
            }

            var license = connection.UserLicenseHelper;
            // The checkbox picks which license functionality and which count apply: basic
            // definitions when checked, advanced ones otherwise.
            var isSimple = chbSimpleDefinition.Checked;
            if (isSimple)
            {
                if(license.IsFunctionalityRestrictedByLoadedLicense(Functionality.WorkflowBasicDefinitions, out restriction))
                {
                    // A restriction that is not limiting blocks outright. Example: a limiting
                    // restriction with CurrentLimit 3 and 3 enabled basic workflows gives 3 <= 3,
                    // so creation is refused; with 2 enabled it passes.
                    if (!restriction.IsLimiting || restriction.CurrentLimit <= simpleDefinitionCount)
                    {
                        return false;
                    }
                }
            } 
            else
            {
                if (license.IsFunctionalityRestrictedByLoadedLicense(Functionality.WorkflowAdvancedDefinitions, out restriction))
                {
                    if (!restriction.IsLimiting || restriction.CurrentLimit <= complexDefinitionCount)
                    {
                        return false;
                    }
                }
            }

            // Also reached when the license does not restrict the functionality, or when the limit
            // is above the current count.
            return true;
        }

        /// <summary>
        /// Save new states in db.
        /// </summary>
        private void SaveNewStates()
        {
            #region Validation

            // Each failed check shows a warning and returns, so the dialog stays open for
            // correction.
            if (String.IsNullOrEmpty(txtName.Text))
            {
                MessageBoxHelper.ShowWarning(this.GetResourceString("PromptEnterWorkflowName"), this);
                return;
            }

            var folder = ((WorkflowFolderItem)cboModule.SelectedItem).FolderName;
            // Only these three folders require a type. For other folders the type is optional, but
            // one that is selected is still stored on the model.
            if ((folder == "Projects" || folder == "Documents" || folder == "Marketing"))
            {
                // An empty list means the enum type was not found, had no values, or LoadTypeCombo
                // left out every value as already used in a workflow.
                if (this.cboType.Properties.Items.Count == 0)
	            {
                    MessageBoxHelper.ShowWarning(this.GetResourceString("WarnAllTypesHasWorkflowCreated"), this);
                    return;
                }                

                if(!this.IsTypeSelected)
                {
                    MessageBoxHelper.ShowWarning(this.GetResourceString("PromptSelectWorkflowType"), this);
                    return;
                }

                // Type is already used in workflow.
                if (this.IsTypeSelected && this.connection.IsEnumValueUsedInWorkflow(((Wizard.Models.EnumValueItem)this.cboType.SelectedItem).ItemGuid))
                {
                    MessageBoxHelper.ShowWarning(this.GetResourceString("WarnTypeIsAlreadyRelatedToWorkflow"), this);
                    return;
                }
            }

            LicenseRestriction restriction;
            // Runs after the input checks, so the stats query and upgrade dialog happen only for
            // otherwise valid input.
            if (!CheckLicenseRestriction(folder, out restriction))
            {
                UpgradeUserLicenseDialog.Show(restriction);
                return;
            }

            #endregion

            #region Save

            var name = txtName.Text;

            // Exist?
            if (enumNames.Contains(name))
            {
                // The name is compared with those loaded once in NewWorkflow_Load, so names added
                // after the dialog opened are not seen.
                string message = string.Format(this.GetResourceString("WarnWorkflowNameAlreadyExists"), name);

                MessageBoxHelper.ShowWarning(message, this);
                return;
            }

            // Save enum type
            OutlookItem enumType = new OutlookItem("EnumTypes");
            enumType["AllowEditVisibility"] = 1;
            enumType["EnumName"] = name;
            enumType["FileAs"] = name;
            // The enum type is saved first because the model stores its ItemGuid in EnumTypeGUID.
            connection.SaveItem(enumType);

            // Save model
            OutlookItem item = new OutlookItem("Models");
            item["EnumTypeGUID"] = enumType.ItemGuid;
            // A checked simple-definition box stores IsUsingFlows as false, and an unchecked one
            // stores true.
            item["IsUsingFlows"] = !chbSimpleDefinition.Checked;

            // Taken before the model save, so ModelGuid is set even when that save returns false.
            ModelGuid = item.ItemGuid;
            if (this.IsTypeSelected)
            {
                item["ParentType"] = ((Wizard.Models.EnumValueItem)this.cboType.SelectedItem).ItemGuid;
                // Example: name Sales with a type named Internal gives FileAs "ET-Sales,
                // PT-Internal"; without a type, FileAs is not set.
                item["FileAs"] = "ET-" + name + ", PT-" + ((Wizard.Models.EnumValueItem)this.cboType.SelectedItem).Name;
            }

            // CreatedWorkFlowItem stays unset when the save returns false, yet the dialog still
            // closes with OK below, so callers can tell success only by checking it.
            if (connection.SaveItem(item))
            {
                CreatedWorkFlowItem = item;
            }
            #endregion

            Cursor = Cursors.WaitCursor;
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #region Event handlers

        private void NewWorkflow_Load(object sender, EventArgs e)
        {
            LoadAvailableStates();
            // Starts with project types, which matches the Projects folder when it is enabled and
            // therefore first in the module list.
            this.LoadTypeCombo("ProjectType");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SaveNewStates();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboModule control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cboModule_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The finally restores the default cursor even if loading the types throws.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                this.LoadTypeCombo(Constants.EnumTypes.GetEnumTypeByFolderName(((WorkflowFolderItem)this.cboModule.SelectedItem).FolderName));
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        /// <summary>
        /// Loads the type combo.
        /// </summary>
        /// <param name="enumTypeName">Name of the enum type.</param>
        private void LoadTypeCombo(string enumTypeName)
        {
            // BeginUpdate and EndUpdate batch the changes into one refresh, and the finally makes
            // EndUpdate run on the early returns too.
            this.cboType.Properties.Items.BeginUpdate();
            try
            {
                // Reset
                this.cboType.Text = string.Empty;
                // Clearing first means an unknown enum type or one with no values leaves the list
                // empty, which SaveNewStates reports for folders that need a type.
                this.cboType.Properties.Items.Clear();

                Guid? guid = this.connection.GetEnumTypeIdentifierByName(enumTypeName);
                if (!guid.HasValue)
                {
                    return;
                }

                OutlookItem[] items = this.connection.GetEnumValuesByEnumType(guid.Value, true);
                if (items.IsEmpty())
                {
                    return;
                }

                foreach (OutlookItem item in items)
                {
                    // Check if the enum type is not used in workflow
                    if (!this.connection.IsEnumValueUsedInWorkflow(item.ItemGuid))
                    {
                        this.cboType.Properties.Items.Add(new Wizard.Models.EnumValueItem(item));
                    }
                }
            }
            finally
            {
                this.cboType.Properties.Items.EndUpdate();
            }
        }

        /// <summary>
        /// Gets a value indicating whether a type is selected.
        /// </summary>
        /// <value><c>true</c> if [is type selected]; otherwise, <c>false</c>.</value>
        private bool IsTypeSelected
        {
            // A selected item whose text is empty also counts as no selection.
            get { return this.cboType.SelectedItem != null && !string.IsNullOrEmpty(this.cboType.SelectedItem.ToString()); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ok runs validation through btnOk_Click and sets DialogResult only when saving succeeds,
        /// while Cancel closes through its own DialogResult; AcceptButton and CancelButton bind
        /// these buttons to Enter and Escape. The type list is sorted and neither combo accepts
        /// typed text.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewWorkflow));
            this.btnOk = new LangButton();
            this.btnCancel = new LangButton();
            this.gbxDetails = new LangGroupBox();
            this.lblSimpleDefinition = new LangLabel();
            this.cboType = new ComboBoxEdit();
            this.lblType = new LangLabel();
            this.cboModule = new ComboBoxEdit();
            this.lblModule = new LangLabel();
            this.txtName = new TextEdit();
            this.lblName = new LangLabel();
            this.chbSimpleDefinition = new CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxDetails)).BeginInit();
            this.gbxDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboModule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSimpleDefinition.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(240, 149);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 25);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            this.btnOk.Translate = "Ok";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(326, 149);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translate = "Cancel";
            // 
            // gbxDetails
            // 
            this.gbxDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxDetails.Controls.Add(this.lblSimpleDefinition);
            this.gbxDetails.Controls.Add(this.cboType);
            this.gbxDetails.Controls.Add(this.lblType);
            this.gbxDetails.Controls.Add(this.cboModule);
            this.gbxDetails.Controls.Add(this.lblModule);
            this.gbxDetails.Controls.Add(this.txtName);
            this.gbxDetails.Controls.Add(this.lblName);
            this.gbxDetails.Controls.Add(this.chbSimpleDefinition);
            this.gbxDetails.Location = new System.Drawing.Point(12, 12);
            this.gbxDetails.Name = "gbxDetails";
            this.gbxDetails.Size = new System.Drawing.Size(394, 131);
            this.gbxDetails.TabIndex = 14;
            this.gbxDetails.Text = "WorkflowDetails";
            this.gbxDetails.Translate = "WorkflowDetails";
            // 
            // lblSimpleDefinition
            // 
            this.lblSimpleDefinition.Location = new System.Drawing.Point(10, 104);
            this.lblSimpleDefinition.Name = "lblSimpleDefinition";
            this.lblSimpleDefinition.Size = new System.Drawing.Size(75, 13);
            this.lblSimpleDefinition.TabIndex = 7;
            this.lblSimpleDefinition.Text = "SimpleDefinition";
            this.lblSimpleDefinition.Translate = "SimpleDefinition";
            // 
            // cboType
            // 
            this.cboType.Location = new System.Drawing.Point(114, 75);
            this.cboType.Name = "cboType";
            this.cboType.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cboType.Properties.Sorted = true;
            this.cboType.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cboType.Size = new System.Drawing.Size(123, 20);
            this.cboType.TabIndex = 6;
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(10, 78);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(24, 13);
            this.lblType.TabIndex = 5;
            this.lblType.Text = "Type";
            this.lblType.Translate = "Type";
            // 
            // cboModule
            // 
            this.cboModule.Location = new System.Drawing.Point(114, 49);
            this.cboModule.Name = "cboModule";
            this.cboModule.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cboModule.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cboModule.Size = new System.Drawing.Size(123, 20);
            this.cboModule.TabIndex = 4;
            // 
            // lblModule
            // 
            this.lblModule.Location = new System.Drawing.Point(10, 52);
            this.lblModule.Name = "lblModule";
            this.lblModule.Size = new System.Drawing.Size(34, 13);
            this.lblModule.TabIndex = 3;
            this.lblModule.Text = "Module";
            this.lblModule.Translate = "Module";
            // 
            // txtName
            // 
            this.txtName.EditValue = "";
            this.txtName.Location = new System.Drawing.Point(114, 23);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(280, 20);
            this.txtName.TabIndex = 2;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(10, 26);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(72, 13);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "WorkflowName";
            this.lblName.Translate = "WorkflowName";
            // 
            // chbSimpleDefinition
            // 
            this.chbSimpleDefinition.Location = new System.Drawing.Point(114, 101);
            this.chbSimpleDefinition.Name = "chbSimpleDefinition";
            this.chbSimpleDefinition.Properties.BorderStyle = BorderStyles.Default;
            this.chbSimpleDefinition.Properties.Caption = "";
            this.chbSimpleDefinition.Size = new System.Drawing.Size(17, 20);
            this.chbSimpleDefinition.TabIndex = 8;
            // 
            // NewWorkflow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(418, 186);
            this.Controls.Add(this.gbxDetails);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("NewWorkflow.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewWorkflow";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "CreateNewWorkflowDialogTitle";
            this.Translate = "CreateNewWorkflowDialogTitle";
            this.Load += new EventHandler(this.NewWorkflow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gbxDetails)).EndInit();
            this.gbxDetails.ResumeLayout(false);
            this.gbxDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboModule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSimpleDefinition.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #region WorkflowFolderItem
        /// <summary>
        /// Combo entry for a module folder: code reads FolderName, while the combo displays the
        /// module's friendly name from ModuleManager through ToString.
        /// </summary>
        private class WorkflowFolderItem
        {
            public WorkflowFolderItem(string folderName)
            {
                FolderName = folderName;
            }

            public string FolderName { get; set; }
            private string DisplayName => ModuleManager.GetModuleFriendlyName(FolderName);

            public override string ToString()
            {
                return DisplayName;
            }
        }
        #endregion

    }
}
