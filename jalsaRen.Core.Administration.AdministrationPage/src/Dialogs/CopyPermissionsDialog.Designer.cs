using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Lang;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace jalsaRen.Core.Administration.AdministrationPage.Dialogs
{
    partial class CopyPermissionsDialog
    {
        public enum PermissionsType
        {
            Module,
            Column
        }

        private System.ComponentModel.IContainer components;
        private LangLabel lblTargetGroup;
        private DevExpress.XtraEditors.LookUpEdit cmbChooseTargetGroup;
        private System.Data.DataSet permissionsDataSet;
        private LangButton btnCancel;
        private LangButton btnOK;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            permissionsDataSet = new System.Data.DataSet();
            lblTargetGroup = new LangLabel();
            cmbChooseTargetGroup = new DevExpress.XtraEditors.LookUpEdit();
            btnCancel = new LangButton();
            btnOK = new LangButton();
            ((System.ComponentModel.ISupportInitialize)permissionsDataSet).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbChooseTargetGroup.Properties).BeginInit();
            SuspendLayout();
            // 
            // permissionsDataSet
            // 
            permissionsDataSet.DataSetName = "ModulesDataSet";
            // 
            // lblTargetGroup
            // 
            lblTargetGroup.AutoEllipsis = true;
            lblTargetGroup.Location = new System.Drawing.Point(12, 35);
            lblTargetGroup.Name = "lblTargetGroup";
            lblTargetGroup.Size = new System.Drawing.Size(61, 13);
            lblTargetGroup.TabIndex = 0;
            lblTargetGroup.Text = "TargetGroup";
            lblTargetGroup.ToolTip = "TargetGroup";
            lblTargetGroup.Translate = "TargetGroup";
            // 
            // cmbChooseTargetGroup
            // 
            cmbChooseTargetGroup.Location = new System.Drawing.Point(99, 32);
            cmbChooseTargetGroup.Name = "cmbChooseTargetGroup";
            cmbChooseTargetGroup.Properties.Buttons.AddRange(new[] { new EditorButton(ButtonPredefines.Combo) });
            cmbChooseTargetGroup.Properties.Columns.AddRange(new[] { new LookUpColumnInfo("GroupName", "Group Name") });
            cmbChooseTargetGroup.Properties.NullText = "";
            cmbChooseTargetGroup.Properties.ShowHeader = false;
            cmbChooseTargetGroup.Size = new System.Drawing.Size(253, 20);
            cmbChooseTargetGroup.TabIndex = 0;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(277, 70);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.Translate = "Cancel";
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(196, 70);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "Ok";
            btnOK.Translate = "Ok";
            // 
            // CopyPermissionsDialog
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(364, 105);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(cmbChooseTargetGroup);
            Controls.Add(lblTargetGroup);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            KeyPreview = true;
            Name = "CopyPermissionsDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Copy permissions";
            ((System.ComponentModel.ISupportInitialize)permissionsDataSet).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbChooseTargetGroup.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
