namespace EFCompany.Controls
{
    partial class CompaniesSelectionGrid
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grdCompaniesSelection = new jalsaRen.Core.GUI.Grid.jalsaRenDataGrid();
            this.grwMain = new jalsaRen.Core.GUI.Base.GridViewBase();
            ((System.ComponentModel.ISupportInitialize)(this.grdCompaniesSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grwMain)).BeginInit();
            this.SuspendLayout();
            // 
            // grdCompaniesSelection
            // 
            this.grdCompaniesSelection.Cursor = System.Windows.Forms.Cursors.Default;
            this.grdCompaniesSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCompaniesSelection.Location = new System.Drawing.Point(0, 0);
            this.grdCompaniesSelection.MainView = this.grwMain;
            this.grdCompaniesSelection.Name = "grdCompaniesSelection";
            this.grdCompaniesSelection.Size = new System.Drawing.Size(618, 408);
            this.grdCompaniesSelection.TabIndex = 2;
            this.grdCompaniesSelection.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grwMain});
            this.grdCompaniesSelection.DoubleClick += new System.EventHandler(this.grdCompaniesSelection_DoubleClick);
            // 
            // grwMain
            // 
            this.grwMain.GridControl = this.grdCompaniesSelection;
            this.grwMain.Name = "grwMain";
            this.grwMain.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.grwMain.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.grwMain.OptionsBehavior.AutoPopulateColumns = false;
            this.grwMain.OptionsBehavior.Editable = false;
            this.grwMain.OptionsBehavior.FocusLeaveOnTab = true;
            this.grwMain.OptionsView.ShowGroupPanel = false;
            this.grwMain.OptionsView.ShowIndicator = false;
            // 
            // CompaniesSelectionGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdCompaniesSelection);
            this.Name = "CompaniesSelectionGrid";
            this.Size = new System.Drawing.Size(618, 408);
            this.DoubleClick += new System.EventHandler(this.grdCompaniesSelection_DoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.grdCompaniesSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grwMain)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private jalsaRen.Core.GUI.Grid.jalsaRenDataGrid grdCompaniesSelection;
        private jalsaRen.Core.GUI.Base.GridViewBase grwMain;
    }
}
