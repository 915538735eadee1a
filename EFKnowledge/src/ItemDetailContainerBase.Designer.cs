namespace EFKnowledge.Layout
{
  public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboLevel;
    protected jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox cboType;
    protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboTitle;
    protected jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox txtUser;
    protected jalsaRen.Core.GUI.jalsaRenPhotoBox picPicture;

    /// <summary>
    /// Creates an instance of the class.
    /// </summary>
    public ItemDetailContainerBase()
    {
      InitializeComponent();
    }
    
    /// <summary>
    /// Knowledge type controls.
    /// </summary>
    public override jalsaRen.Core.GUI.jalsaRenTypeComboBox ItemTypeControl { get { return cboType; } }

    /// <summary>
    /// Knowledge isn't related by default.
    /// </summary>
    public override bool CreateRelationWithCurrentUserOnNewItemCreated { get { return false; } }

    /// <summary>
    /// Initializes the item detail. 
    /// </summary>
    /// <param name="parentForm">Form which the showing is executed.</param>
    protected override void Initialize(jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm parentForm)
    {
      base.Initialize(parentForm);

      parentForm.BeforeSaved += OnBeforeSaved;
    }

    private void OnBeforeSaved(object sender, System.ComponentModel.CancelEventArgs e)
    {
      DataItem.FileAs = cboTitle.Text;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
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
            this.cboLevel = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.cboTitle = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.txtUser = new jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox();
            this.cboType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
            this.picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cboLevel
            // 
            this.cboLevel.EnumType = "KnowledgeLevel";
            this.cboLevel.Field = "LevelEn";
            this.cboLevel.Location = new System.Drawing.Point(49, 83);
            this.cboLevel.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboLevel.Name = "cboLevel";
            this.cboLevel.Size = new System.Drawing.Size(248, 20);
            this.cboLevel.TabIndex = 2;
            // 
            // cboTitle
            // 
            this.cboTitle.EnumType = "KnowledgeTitle";
            this.cboTitle.Field = "TitleEn";
            this.cboTitle.Location = new System.Drawing.Point(49, 59);
            this.cboTitle.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboTitle.Name = "cboTitle";
            this.cboTitle.Size = new System.Drawing.Size(248, 20);
            this.cboTitle.TabIndex = 1;
            // 
            // txtUser
            // 
            this.txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUser.DisplayMember = "FileAs";
            this.txtUser.LayoutFolderName = "Knowledge";
            this.txtUser.LayoutKey = "User";
            this.txtUser.Location = new System.Drawing.Point(49, 35);
            this.txtUser.MinimumSize = new System.Drawing.Size(160, 20);
            this.txtUser.Name = "txtUser";
            this.txtUser.PermissionKey = "User";
            this.txtUser.RelationType = "KNOWLEDGE";
            this.txtUser.Size = new System.Drawing.Size(561, 20);
            this.txtUser.TabIndex = 0;
            this.txtUser.TableName = "Users";
            this.txtUser.TooTipTranslate = "ChooseUser";
            // 
            // cboType
            // 
            this.cboType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboType.EmptyValueAllowed = false;
            this.cboType.EnumType = "KnowledgeType";
            this.cboType.Field = "TypeEn";
            this.cboType.Location = new System.Drawing.Point(346, 59);
            this.cboType.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(264, 20);
            this.cboType.TabIndex = 3;
            // 
            // picPicture
            // 
            this.picPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
            this.picPicture.Field = "Picture";
            this.picPicture.Name = "picPicture";
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPicture.Properties.NullText = " ";
            this.picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            this.picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPicture.TabIndex = 1;
            // 
            // ItemDetailContainerBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    #endregion
  }
}
