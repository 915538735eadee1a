namespace EFGoods.Layout {
    partial class ItemDetailContainerBase {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.crbPurchasePrice = new jalsaRen.Core.GUI.jalsaRenCurrencyBox();
            this.srtSuperiorGood = new jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox();
            this.nbxInventoryCount = new jalsaRen.Core.GUI.jalsaRenNumericBox();
            this.txtDescription = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.crbSalePrice = new jalsaRen.Core.GUI.jalsaRenCurrencyBox();
            this.txtName = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtCode = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtStructure = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboUnit = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.cboVatRate = new jalsaRen.Core.FormsCommon.Controls.VatEditControl();
            this.picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
            this.cboType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.nbxInventoryCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStructure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // crbPurchasePrice
            // 
            this.crbPurchasePrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.crbPurchasePrice.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.crbPurchasePrice.Appearance.Options.UseBackColor = true;
            this.crbPurchasePrice.CurrencyField = "PurchaseCurrencyEn";
            this.crbPurchasePrice.EmptyCurrencyTypeAllowed = false;
            this.crbPurchasePrice.Field = "PurchasePrice";
            this.crbPurchasePrice.Location = new System.Drawing.Point(433, 83);
            this.crbPurchasePrice.Margin = new System.Windows.Forms.Padding(0);
            this.crbPurchasePrice.Name = "crbPurchasePrice";
            this.crbPurchasePrice.Size = new System.Drawing.Size(152, 20);
            this.crbPurchasePrice.TabIndex = 6;
            this.crbPurchasePrice.TrackDateChanged = true;
            // 
            // srtSuperiorGood
            // 
            this.srtSuperiorGood.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.srtSuperiorGood.DisplayMember = "FileAs";
            this.srtSuperiorGood.LayoutFolderName = "Goods";
            this.srtSuperiorGood.LayoutKey = "SuperiorGood";
            this.srtSuperiorGood.Location = new System.Drawing.Point(114, 128);
            this.srtSuperiorGood.MinimumSize = new System.Drawing.Size(160, 20);
            this.srtSuperiorGood.Name = "srtSuperiorGood";
            this.srtSuperiorGood.PermissionKey = "SuperiorGood";
            this.srtSuperiorGood.RelationType = "SUPERIORGOOD";
            this.srtSuperiorGood.Size = new System.Drawing.Size(205, 20);
            this.srtSuperiorGood.TabIndex = 9;
            this.srtSuperiorGood.TableName = "Goods";
            this.srtSuperiorGood.TooTipTranslate = "SelectSuperiorGood";
            // 
            // nbxInventoryCount
            // 
            this.nbxInventoryCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbxInventoryCount.Field = "InventoryQuantity";
            this.nbxInventoryCount.Location = new System.Drawing.Point(433, 131);
            this.nbxInventoryCount.MinimumSize = new System.Drawing.Size(60, 20);
            this.nbxInventoryCount.Name = "nbxInventoryCount";
            this.nbxInventoryCount.Properties.Appearance.Options.UseTextOptions = true;
            this.nbxInventoryCount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nbxInventoryCount.Properties.Mask.EditMask = "##############0.00";
            this.nbxInventoryCount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nbxInventoryCount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nbxInventoryCount.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.nbxInventoryCount.Properties.MaskSettings.Set("mask", "##############0.00");
            this.nbxInventoryCount.Size = new System.Drawing.Size(152, 20);
            this.nbxInventoryCount.TabIndex = 10;
            this.nbxInventoryCount.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Double;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.EditValue = "";
            this.txtDescription.Field = "Description";
            this.txtDescription.Location = new System.Drawing.Point(114, 107);
            this.txtDescription.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Properties.MaxLength = 256;
            this.txtDescription.Size = new System.Drawing.Size(205, 20);
            this.txtDescription.TabIndex = 5;
            // 
            // crbSalePrice
            // 
            this.crbSalePrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.crbSalePrice.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.crbSalePrice.Appearance.Options.UseBackColor = true;
            this.crbSalePrice.CurrencyField = "SaleCurrencyEn";
            this.crbSalePrice.EmptyCurrencyTypeAllowed = false;
            this.crbSalePrice.Field = "SalePrice";
            this.crbSalePrice.Location = new System.Drawing.Point(433, 59);
            this.crbSalePrice.Margin = new System.Windows.Forms.Padding(0);
            this.crbSalePrice.Name = "crbSalePrice";
            this.crbSalePrice.Size = new System.Drawing.Size(152, 20);
            this.crbSalePrice.TabIndex = 4;
            this.crbSalePrice.TrackDateChanged = true;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.EditValue = "";
            this.txtName.Field = "FileAs";
            this.txtName.Location = new System.Drawing.Point(114, 35);
            this.txtName.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtName.Name = "txtName";
            this.txtName.Properties.MaxLength = 256;
            this.txtName.Size = new System.Drawing.Size(205, 20);
            this.txtName.TabIndex = 3;
            // 
            // txtCode
            // 
            this.txtCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCode.EditValue = "";
            this.txtCode.Field = "Code";
            this.txtCode.Location = new System.Drawing.Point(114, 59);
            this.txtCode.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtCode.Name = "txtCode";
            this.txtCode.Properties.AllowMouseWheel = false;
            this.txtCode.Properties.Appearance.Options.UseTextOptions = true;
            this.txtCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.txtCode.Properties.MaxLength = 64;
            this.txtCode.Size = new System.Drawing.Size(205, 20);
            this.txtCode.TabIndex = 0;
            // 
            // txtStructure
            // 
            this.txtStructure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStructure.EditValue = "";
            this.txtStructure.Field = "Structure";
            this.txtStructure.Location = new System.Drawing.Point(114, 131);
            this.txtStructure.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtStructure.Name = "txtStructure";
            this.txtStructure.Properties.MaxLength = 256;
            this.txtStructure.Size = new System.Drawing.Size(205, 20);
            this.txtStructure.TabIndex = 7;
            // 
            // cboUnit
            // 
            this.cboUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cboUnit.EmptyValueAllowed = false;
            this.cboUnit.EnumType = "Units";
            this.cboUnit.Field = "UnitEn";
            this.cboUnit.Location = new System.Drawing.Point(433, 35);
            this.cboUnit.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboUnit.Name = "cboUnit";
            this.cboUnit.Size = new System.Drawing.Size(152, 20);
            this.cboUnit.TabIndex = 2;
            // 
            // cboVatRate
            // 
            this.cboVatRate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboVatRate.Location = new System.Drawing.Point(433, 107);
            this.cboVatRate.Name = "cboVatRate";
            this.cboVatRate.Size = new System.Drawing.Size(152, 20);
            this.cboVatRate.TabIndex = 8;
            // 
            // picPicture
            // 
            this.picPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
            this.picPicture.Field = "Picture";
            this.picPicture.Location = new System.Drawing.Point(0, 0);
            this.picPicture.Name = "picPicture";
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPicture.Properties.NullText = " ";
            this.picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            this.picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.Image;
            this.picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPicture.Size = new System.Drawing.Size(100, 96);
            this.picPicture.TabIndex = 1;
            // 
            // cboType
            // 
            this.cboType.EmptyValueAllowed = false;
            this.cboType.EnumType = "ProductType";
            this.cboType.Field = "TypeEn";
            this.cboType.Location = new System.Drawing.Point(114, 83);
            this.cboType.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(205, 20);
            this.cboType.TabIndex = 12;
            // 
            // ItemDetailContainerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ItemDetailContainerBase";
            ((System.ComponentModel.ISupportInitialize)(this.nbxInventoryCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStructure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbPurchasePrice;
        protected jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox srtSuperiorGood;
        protected jalsaRen.Core.GUI.jalsaRenNumericBox nbxInventoryCount;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtDescription;
        protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbSalePrice;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtName;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtCode;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtStructure;
        protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboUnit;
        protected jalsaRen.Core.FormsCommon.Controls.VatEditControl cboVatRate;
        protected jalsaRen.Core.GUI.jalsaRenPhotoBox picPicture;
        protected jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox cboType;
    }
}
