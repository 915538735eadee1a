namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage.Dialogs
{
    partial class RelationFieldDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelationFieldDialog));
            this.cmbRelatedTable = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblRelatedTable = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowInGeneralSection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRelatedTable.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFieldName
            // 
            this.lblFieldName.Appearance.Options.UseTextOptions = true;
            this.lblFieldName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            // 
            // lblComment
            // 
            this.lblComment.Appearance.Options.UseTextOptions = true;
            this.lblComment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(168, 149);
            this.btnOk.TabIndex = 11;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(249, 149);
            this.btnCancel.TabIndex = 12;
            // 
            // chkShowInGeneralSection
            // 
            this.chkShowInGeneralSection.Location = new System.Drawing.Point(115, 87);
            this.chkShowInGeneralSection.Properties.Appearance.Options.UseTextOptions = true;
            this.chkShowInGeneralSection.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.chkShowInGeneralSection.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkShowInGeneralSection.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkShowInGeneralSection.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkShowInGeneralSection.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkShowInGeneralSection.TabIndex = 8;
            // 
            // lblCategory
            // 
            this.lblCategory.Appearance.Options.UseTextOptions = true;
            this.lblCategory.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            // 
            // lblShowInGeneralSection
            // 
            this.lblShowInGeneralSection.Appearance.Options.UseTextOptions = true;
            this.lblShowInGeneralSection.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblShowInGeneralSection.Location = new System.Drawing.Point(12, 90);
            this.lblShowInGeneralSection.TabIndex = 7;
            // 
            // lblEditCategories
            // 
            this.lblEditCategories.TabIndex = 6;
            // 
            // cmbRelatedTable
            // 
            this.cmbRelatedTable.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.cmbRelatedTable.Location = new System.Drawing.Point(116, 113);
            this.cmbRelatedTable.Name = "cmbRelatedTable";
            this.cmbRelatedTable.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbRelatedTable.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbRelatedTable.Size = new System.Drawing.Size(208, 20);
            this.cmbRelatedTable.TabIndex = 10;
            // 
            // lblRelatedTable
            // 
            this.lblRelatedTable.AutoEllipsis = true;
            this.lblRelatedTable.Location = new System.Drawing.Point(12, 116);
            this.lblRelatedTable.Name = "lblRelatedTable";
            this.lblRelatedTable.Size = new System.Drawing.Size(63, 13);
            this.lblRelatedTable.TabIndex = 9;
            this.lblRelatedTable.Text = "RelatedTable";
            this.lblRelatedTable.Translate = "RelatedTable";
            // 
            // RelationFieldDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 336, 184 );
            this.Controls.Add( this.cmbRelatedTable );
            this.Controls.Add( this.lblRelatedTable );
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("RelationFieldDialog.IconOptions.Icon")));
            this.Name = "RelationFieldDialog";
            this.Controls.SetChildIndex( this.lblEditCategories, 0 );
            this.Controls.SetChildIndex( this.lblShowInGeneralSection, 0 );
            this.Controls.SetChildIndex( this.lblRelatedTable, 0 );
            this.Controls.SetChildIndex( this.cmbRelatedTable, 0 );
            this.Controls.SetChildIndex( this.lblFieldName, 0 );
            this.Controls.SetChildIndex( this.lblComment, 0 );
            this.Controls.SetChildIndex( this.txtFieldName, 0 );
            this.Controls.SetChildIndex( this.txtFieldComment, 0 );
            this.Controls.SetChildIndex( this.btnCancel, 0 );
            this.Controls.SetChildIndex( this.btnOk, 0 );
            this.Controls.SetChildIndex( this.cmbCategory, 0 );
            this.Controls.SetChildIndex( this.lblCategory, 0 );
            this.Controls.SetChildIndex( this.chkShowInGeneralSection, 0 );
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowInGeneralSection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRelatedTable.Properties)).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit cmbRelatedTable;
        private GUI.Common.Lang.LangLabel lblRelatedTable;
    }
}
