/*
 * A final wizard page edits a workflow diagram's EnumTypes item, with its EnumName in the name box
 * and its FileAs in the description box. Load first collects the EnumName of every other EnumTypes
 * item and then loads the diagram's own item; Validate rejects an empty name or one already used
 * by another item. Save does nothing; CommitChanges writes both fields, saves the item, rebuilds
 * DataStore.WorkflowDiagram from its Models record and then raises DiagramNameChanged with the
 * rebuilt diagram's name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Administration.Wizard.Interfaces;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    public class DiagramModifyAdditionalProperties : WizardPage, IFinalPage
    {
        /// <summary>
        /// Names of the other enum types, filled by LoadEnumTypes; the diagram's own name is left
        /// out so that keeping it passes Validate.
        /// </summary>
        private readonly List<string> enumNames = new List<string>();
        /// <summary>
        /// The diagram's EnumTypes item, loaded in Load and written in CommitChanges, so Load must
        /// run first.
        /// </summary>
        private OutlookItem workflowDiagramItem;

        internal delegate void DiagramNameChangedEventHandler(string newName);

        /// <summary>
        /// Raised at the end of CommitChanges with the refreshed WorkflowDiagram.Name.
        /// </summary>
        internal event DiagramNameChangedEventHandler DiagramNameChanged;

        private System.ComponentModel.Container components;
        private DevExpress.XtraEditors.TextEdit txtName;
        private LangLabel lblName;
        private DevExpress.XtraEditors.TextEdit txtDescription;
        private LangLabel lblDescription;

        #region Constructors 

        public DiagramModifyAdditionalProperties()
        {
            InitializeComponent();
        }
        #endregion

        public override string HelpUrl
        {
            get { return null; }
        }

        #region Headers
        public override string PageName
        {
            get { return "DiagramModifyAdditionalProperties"; }
        }

        public override string HeaderText
        {
            get { return this.GetResourceString("DiagramModifyAdditionalPropertiesHeaderText"); }
        }

        public override string WizardTitleText
        {
            // Null until Load has fetched the item.
            get { return this.workflowDiagramItem?.GetString("FileAs"); }
        }

        /// <summary>
        /// Validate shows its own message boxes, one for an empty name and one for a duplicate.
        /// </summary>
        public override bool ValidationHasOwnErrorMessage { get { return true; } }

        #endregion

        #region WizardPage implementation
        public override void Load()
        {
            this.LoadEnumTypes();
            var wfDiag = this.DataStore.WorkflowDiagram;
            // The item is read fresh from the connection by the diagram's enum GUID rather than
            // taken from the cached diagram.
            this.workflowDiagramItem = this.Connection.LoadItem(wfDiag.EnumItem.ItemGuid, "EnumTypes");
            this.txtName.Text = this.workflowDiagramItem.GetString("EnumName");
            this.txtDescription.Text = this.workflowDiagramItem.GetString("FileAs");
        }

        public override bool Validate()
        {
            string name = txtName.Text;
            if (string.IsNullOrEmpty(name))
            {
                MessageBoxHelper.Show(this.GetResourceString("PromptEnterWorkflowName"), this);
                return false;
            }
            // List.Contains compares strings ordinally, so a change only in case, such as "Orders"
            // against an existing "orders", passes.
            if (this.enumNames.Contains(name))
            {
                string warning = this.GetResourceString("WarnWorkflowNameAlreadyExists");
                MessageBoxHelper.Show(warning, this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Nothing to do here; the edits are written only in CommitChanges.
        /// </summary>
        public override void Save()
        {
        }

        #endregion

        #region IFinalPage implementation
        public void CommitChanges()
        {
            this.workflowDiagramItem.SetString("EnumName", this.txtName.Text);
            this.workflowDiagramItem.SetString("FileAs", this.txtDescription.Text);
            this.Connection.SaveItem(this.workflowDiagramItem);
            // Rebuilt after SaveItem so that the cached diagram reflects the stored values.
            this.UpdateWorkflowDiagram();
            // Copied to a local so an unsubscribe between the null check and the call cannot raise
            // on null. The diagram's name is its description (WorkflowDiagram.Name, the list's Name
            // column), not the name box.
            var changed = this.DiagramNameChanged;
            if (changed != null)
            {
                changed(this.DataStore.WorkflowDiagram.Name);
            }
        }
        #endregion

        #region Update DiagramStore - after edit update diagram properties cache
        private void UpdateWorkflowDiagram()
        {
            // Cleared first, so if the search or the throw below fails the cache stays null rather
            // than holding the old diagram.
            this.DataStore.WorkflowDiagram = null;

            var findFilterParameters = new[] { new DbQueryParameter("@EnumTypeGUID", this.workflowDiagramItem.ItemGuid) };
            var properties = new[] { "ItemGUID", "EnumTypeGUID", "IsUsingFlows", "ParentType", "IsSystem" };
            // Finds the Models record whose EnumTypeGUID is this item's GUID and reads only the
            // five listed columns.
            DataSet modelItems = this.Connection.SearchItemsIntoDataSet("EnumTypeGUID = @EnumTypeGUID", "Models", findFilterParameters, fields: properties);
            if (!modelItems.DataSetHasData())
            {
                throw new InvalidOperationException("modelItems cannot be empty");
            }
            // If several records match, the first row is used.
            DataRow wfStoreRecord = modelItems.GetFirstRow();
            this.DataStore.WorkflowDiagram = new WorkflowDiagram(
                this.Connection,
                (Guid)wfStoreRecord["ItemGUID"],
                (Guid)wfStoreRecord["EnumTypeGUID"],
                (bool)wfStoreRecord["IsUsingFlows"],
                wfStoreRecord.GetGuid("ParentType"),
                (bool)wfStoreRecord["IsSystem"]
            );
        }
        #endregion Update DiagramStore - after edit update diagram properties cache

        #region LoadEnumTypes
        private void LoadEnumTypes()
        {
            // Only ItemGUID and EnumName are requested, which is enough to compare names and skip
            // the diagram's own item.
            OutlookItem[] enumTypeItems = this.Connection.SearchItems(new[] { "ItemGUID", "EnumName" }, null, "EnumTypes");
            if (enumTypeItems.IsEmpty())
            {
                return;
            }
            foreach (OutlookItem item in enumTypeItems)
            {
                // The diagram's own item is skipped, so saving it with an unchanged name is not
                // flagged as a duplicate.
                if (item.ItemGuid == this.DataStore.WorkflowDiagram.EnumItem.ItemGuid)
                {
                    continue;
                }
                string name = item.GetString("EnumName");
                // Null names are ignored and each name is kept once.
                if (name != null && !this.enumNames.Contains(name))
                {
                    this.enumNames.Add(name);
                }
            }
        }
        #endregion LoadEnumTypes

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {

            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lblName = new LangLabel();
            this.txtDescription = new DevExpress.XtraEditors.TextEdit();
            this.lblDescription = new LangLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.txtName.EditValue = "";
            this.txtName.Enabled = true;
            this.txtName.Location = new System.Drawing.Point(89, 0);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(292, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            this.lblName.Location = new System.Drawing.Point(0, 3);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(74, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Workflow name";
            this.lblName.Translate = "WorkflowName";
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.txtDescription.EditValue = "";
            this.txtDescription.Location = new System.Drawing.Point(89, 26);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(292, 20);
            this.txtDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoEllipsis = true;
            this.lblDescription.Location = new System.Drawing.Point(0, 29);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(53, 13);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.Translate = "DescriptionField";
            // 
            // DiagramModifyAdditionalProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Name = "DiagramModifyAdditionalProperties";
            this.Size = new System.Drawing.Size(381, 83);
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
