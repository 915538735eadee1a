namespace jalsaRen.Core.Administration.AdministrationPage
{
    partial class QueryEditorControl
    {
        #region private fields
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.txtButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtButtonEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtButtonEdit
            // 
            this.txtButtonEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtButtonEdit.Location = new System.Drawing.Point(0, 0);
            this.txtButtonEdit.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.txtButtonEdit.Name = "txtTextBox";
            this.txtButtonEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.txtButtonEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.txtButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtButtonEdit.Size = new System.Drawing.Size(252, 20);
            this.txtButtonEdit.TabIndex = 0;
            this.txtButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtButtonEdit_ButtonClick);
            this.txtButtonEdit.EditValueChanged += new System.EventHandler(this.txtButtonEdit_EditValueChanged);
            // 
            // FieldSqlBox
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.txtButtonEdit);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FieldSqlBox";
            this.Size = new System.Drawing.Size(255, 20);
            ((System.ComponentModel.ISupportInitialize)(this.txtButtonEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        private DevExpress.XtraEditors.ButtonEdit txtButtonEdit;

    }
}
