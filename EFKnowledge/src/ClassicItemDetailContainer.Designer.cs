namespace EFKnowledge.Layout
{
  public class ClassicItemDetailContainer : ItemDetailContainerBase
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private jalsaRen.Core.GUI.jalsaRenRichEdit txtNote;
    private jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl layoutControl;
    private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup1;
    private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup2;
    private jalsaRen.Core.GUI.Layout.PictureLayoutControlItem lciPicture;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
    private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
    private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem4;
    private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
    private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup4;
    private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem11;
        private jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem splitterItem2;
        private jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem1;

    /// <summary>
    /// Creates an instance of the class.
    /// </summary>
    public ClassicItemDetailContainer()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Layout control.
    /// </summary>
    public override jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl LayoutControl
    {
      get
      {
        return layoutControl;
      }
    }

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
            this.txtNote = new jalsaRen.Core.GUI.jalsaRenRichEdit();
            this.layoutControl = new jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl();
            this.lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
            this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup4 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.splitterItem2 = new jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // cboLevel
            // 
            this.cboLevel.Size = new System.Drawing.Size(334, 20);
            this.cboLevel.StyleController = this.layoutControl;
            // 
            // cboType
            // 
            this.cboType.Location = new System.Drawing.Point(432, 59);
            this.cboType.Size = new System.Drawing.Size(354, 20);
            this.cboType.StyleController = this.layoutControl;
            // 
            // cboTitle
            // 
            this.cboTitle.Size = new System.Drawing.Size(334, 20);
            this.cboTitle.StyleController = this.layoutControl;
            // 
            // txtUser
            // 
            this.txtUser.Size = new System.Drawing.Size(737, 20);
            this.txtUser.StyleController = this.layoutControl;
            // 
            // picPicture
            // 
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.StyleController = this.layoutControl;
            // 
            // txtNote
            // 
            this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNote.Field = "Note";
            this.txtNote.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.txtNote.Location = new System.Drawing.Point(14, 152);
            this.txtNote.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(435, 134);
            this.txtNote.TabIndex = 35;
            this.txtNote.UseDeferredDataBindingNotifications = false;
            this.txtNote.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.cboLevel);
            this.layoutControl.Controls.Add(this.cboTitle);
            this.layoutControl.Controls.Add(this.txtUser);
            this.layoutControl.Controls.Add(this.cboType);
            this.layoutControl.Controls.Add(this.txtNote);
            this.layoutControl.Controls.Add(this.picPicture);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(800, 300);
            this.layoutControl.TabIndex = 1;
            this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtUser, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboTitle, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboLevel, 0);
            // 
            // lciPicture
            // 
            this.lciPicture.Control = this.picPicture;
            this.lciPicture.Location = new System.Drawing.Point(585, 0);
            this.lciPicture.Name = "picPreviewitem";
            this.lciPicture.Size = new System.Drawing.Size(177, 235);
            this.lciPicture.Text = "picPreviewitem";
            this.lciPicture.TextSize = new System.Drawing.Size(0, 0);
            this.lciPicture.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup4,
            this.splitterItem2,
            this.layoutControlItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(800, 300);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.emptySpaceItem2,
            this.layoutControlItem2});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "gbxBasicInformationitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(800, 117);
            this.layoutControlGroup2.Text = "BasicInformation";
            this.layoutControlGroup2.Translate = "BasicInformation";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.cboTitle;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem3.Name = "cboTitleitem";
            this.layoutControlItem3.Size = new System.Drawing.Size(373, 24);
            this.layoutControlItem3.Text = "Title";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(25, 13);
            this.layoutControlItem3.Translate = "Title";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.txtUser;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "jalsaRenSingleRelationTextBoxitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(776, 24);
            this.layoutControlItem4.Text = "User";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(25, 13);
            this.layoutControlItem4.Translate = "User";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.cboType;
            this.layoutControlItem5.Location = new System.Drawing.Point(383, 24);
            this.layoutControlItem5.Name = "cboTypeitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(393, 48);
            this.layoutControlItem5.Text = "Type";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(25, 13);
            this.layoutControlItem5.Translate = "Type";
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(373, 24);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(10, 48);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.cboLevel;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem2.Name = "cboLevelitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(373, 24);
            this.layoutControlItem2.Text = "Level";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(25, 13);
            this.layoutControlItem2.Translate = "Level";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 117);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(463, 183);
            this.layoutControlGroup4.Text = "Note";
            this.layoutControlGroup4.Translate = "Note";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.txtNote;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(439, 138);
            this.layoutControlItem11.Text = "Note";
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            this.layoutControlItem11.Translate = "Note";
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomFieldsLayoutControl = this.layoutControlItem1;
            this.splitterItem2.Inverted = true;
            this.splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem2.Location = new System.Drawing.Point(463, 117);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.NoteLayoutControlGroup = this.layoutControlGroup4;
            this.splitterItem2.RegistryName = "jalsaRenCustomFieldsControl";
            this.splitterItem2.Size = new System.Drawing.Size(10, 183);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Location = new System.Drawing.Point(473, 117);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(327, 183);
            // 
            // ClassicItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.Name = "ClassicItemDetailContainer";
            this.Size = new System.Drawing.Size(800, 300);
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }
    #endregion
  }
}
