namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
  partial class ActionDbFieldPage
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
      txtField = new DevExpress.XtraEditors.TextEdit();
      LayoutControl = new DevExpress.XtraLayout.LayoutControl();
      layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem1 = new Core.GUI.Common.Lang.LangLayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)txtField.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)LayoutControl).BeginInit();
      LayoutControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
      SuspendLayout();
      // 
      // txtField
      // 
      txtField.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      txtField.EditValue = "";
      txtField.Location = new System.Drawing.Point(95, 2);
      txtField.Name = "txtField";
      txtField.Size = new System.Drawing.Size(387, 20);
      txtField.StyleController = LayoutControl;
      txtField.TabIndex = 4;
      // 
      // LayoutControl
      // 
      LayoutControl.AllowCustomization = false;
      LayoutControl.Controls.Add(txtField);
      LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
      LayoutControl.Location = new System.Drawing.Point(0, 0);
      LayoutControl.Name = "LayoutControl";
      LayoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
      LayoutControl.Root = layoutControlGroup1;
      LayoutControl.Size = new System.Drawing.Size(484, 307);
      LayoutControl.TabIndex = 5;
      // 
      // layoutControlGroup1
      // 
      layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
      layoutControlGroup1.GroupBordersVisible = false;
      layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1 });
      layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
      layoutControlGroup1.Name = "layoutControlGroup1";
      layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      layoutControlGroup1.Size = new System.Drawing.Size(610, 384);
      layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      layoutControlItem1.Control = txtField;
      layoutControlItem1.Location = new System.Drawing.Point(0, 0);
      layoutControlItem1.Name = "txtFielditem";
      layoutControlItem1.Size = new System.Drawing.Size(484, 307);
      layoutControlItem1.Text = "DatabaseFieldField";
      layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
      layoutControlItem1.TextSize = new System.Drawing.Size(90, 13);
      layoutControlItem1.Translate = "DatabaseFieldField";
      // 
      // ActionDbFieldPage
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(LayoutControl);
      Name = "ActionDbFieldPage";
      Size = new System.Drawing.Size(484, 307);
      ((System.ComponentModel.ISupportInitialize)txtField.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)LayoutControl).EndInit();
      LayoutControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private DevExpress.XtraEditors.TextEdit txtField;
    private DevExpress.XtraLayout.LayoutControl LayoutControl;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
  }
}
