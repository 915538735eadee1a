namespace WorkflowPage
{
	public partial class DiagramParentPage : Wizard.WizardPage
	{
		private DevExpress.XtraEditors.LabelControl lblExistingState;
		private DevExpress.XtraEditors.ComboBoxEdit cmbExistingState;

		private void InitializeComponent()
		{
            this.cmbStates = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.lblExistingState = new DevExpress.XtraEditors.LabelControl();
            this.cmbExistingState = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExistingState.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbStates
            // 
            this.cmbStates.Location = new System.Drawing.Point( 236, 40);
            this.cmbStates.Name = "cmbStates";
            this.cmbStates.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStates.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbStates.Size = new System.Drawing.Size(192, 20);
            this.cmbStates.TabIndex = 0;
            this.cmbStates.SelectedIndexChanged += new System.EventHandler(this.cmbStates_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point( 60, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(129, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Please select parent state:";
            // 
            // lblExistingState
            // 
            this.lblExistingState.Location = new System.Drawing.Point( 60, 84);
            this.lblExistingState.Name = "lblExistingState";
            this.lblExistingState.Size = new System.Drawing.Size(134, 13);
            this.lblExistingState.TabIndex = 2;
            this.lblExistingState.Text = "Please select existing state:";
            // 
            // cmbExistingState
            // 
            this.cmbExistingState.Location = new System.Drawing.Point( 236, 81);
            this.cmbExistingState.Name = "cmbExistingState";
            this.cmbExistingState.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbExistingState.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbExistingState.Size = new System.Drawing.Size(192, 20);
            this.cmbExistingState.TabIndex = 3;
            this.cmbExistingState.SelectedIndexChanged += new System.EventHandler(this.cmbExistingState_SelectedIndexChanged);
            // 
            // DiagramParentPage
            // 
            this.Controls.Add(this.cmbExistingState);
            this.Controls.Add(this.lblExistingState);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbStates);
            this.Name = "DiagramParentPage";
            this.Size = new System.Drawing.Size(576, 384);
            ((System.ComponentModel.ISupportInitialize)(this.cmbStates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExistingState.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
