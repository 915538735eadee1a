/*
 * Builds the editors for a bonus record and, before a save, converts its price into other
 * currencies. The editors cover the project, user, type, price with currency, and picture, and
 * each is bound to a data field. The constructor runs InitializeComponent, so the inherited editor
 * fields exist before a derived container positions them. OnBeforeSave reads CurrencyEn, Price and
 * PriceChanged from DataItem. It writes PriceDefaultCurrency and, when a project is chosen,
 * PriceParentCurrency, using the currency helper supplied by the error helper.
 */
namespace JalriVan.Layout
{
    using System.Windows.Forms;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Helpers;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Common.Lang;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.GUI.Layout;
    using jalsaRen.Core.GUI.WPF;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Helpers;
    using jalsaRen.Core.GUI.Lang;

    using System;
    using System.ComponentModel;

    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using DevExpress.XtraRichEdit;

    /// <summary>
    /// Base detail container for bonus records; it creates the shared editors (price, type, user,
    /// project, picture) and converts the price into other currencies on save.
    /// </summary>
    public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
    {
        /// <summary>
        /// Protected so derived containers can put these editors into their own layouts; here they
        /// are only created and bound, all at the origin.
        /// </summary>
        protected jalsaRenCurrencyBox crbPrice;
        protected jalsaRenTypeComboBox cboType;
        protected jalsaRenSingleRelationTextBox srtBonusUser;
        protected jalsaRenSingleRelationTextBox srtBonusProject;
        protected jalsaRenPhotoBox picPicture;

        public ItemDetailContainerBase()
        {
            this.InitializeComponent();
        }

        public override bool CreateRelationWithCurrentUserOnNewItemCreated
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The type editor handed to the base class is cboType, bound to TypeEn with the BonusType
        /// values and no empty choice.
        /// </summary>
        public override jalsaRenTypeComboBox ItemTypeControl
        {
            get
            {
                return this.cboType;
            }
        }

        protected override void OnBeforeSave(IDataItemDetailForm detailForm, System.ComponentModel.CancelEventArgs e)
        {
            // The helper is built from the parent form and the item store. It passes the currency
            // helper into the lambda and handles conversion errors against the save's cancel
            // arguments.
            CurrencyConvertErrorHelper errorBox = new CurrencyConvertErrorHelper(this.ParentForm, ItemStore);

            // Conversion failures are reported through the helper, which receives the cancel
            // arguments so the save can be stopped.
            errorBox.NotifyOnError(e, currencyHelper =>
            {
                // Conversions run only while the price is editable, so a read-only price leaves
                // the stored converted values untouched.
                if (this.crbPrice.IsEditable)
                {
                    // CurrencyEn must hold a value here; the currency box disallows an empty
                    // currency type, and a null would make Value throw.
                    Guid itemCurrencyId = DataItem.GetGuid("CurrencyEn").Value;

                    // The price may be null; it is passed to the converters unchanged rather than
                    // defaulted to zero.
                    decimal? price = (decimal?)DataItem["Price"];
                    // PriceChanged is unboxed as a non-nullable DateTime, so it must be set; the
                    // price box tracks date changes to fill it. It is the date used for the
                    // exchange rate.
                    DateTime changed = (DateTime)DataItem["PriceChanged"];
                    // Recomputed on every save while the price is editable, from the price's own
                    // currency and its change date.
                    this.DataItem.SetDecimal("PriceDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(price, itemCurrencyId, changed));

                    // The project currency value is written only when a project is selected;
                    // otherwise PriceParentCurrency keeps its previous value. A project without a
                    // currency gets no converted price.
                    if (this.srtBonusProject.SelectedItemGuid != null)
                    {
                        // The project's currency is looked up by the selected project's id in the
                        // Projects table.
                        Guid? parentCurrencyId = currencyHelper.GetItemCurrency(this.srtBonusProject.SelectedItemGuid.Value, "Projects");
                        this.DataItem.SetDecimal("PriceParentCurrency", parentCurrencyId.HasValue ? currencyHelper.ConvertToCurrency(price, itemCurrencyId, parentCurrencyId.Value, changed) : null);
                    }
                }
            });
        }

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the bindings OnBeforeSave depends on: Price with CurrencyEn, date tracking on, and
        /// no empty currency. The relation boxes point at the Users and Projects tables, and the
        /// tab order runs project, type, price, user, picture.
        /// </summary>
        private void InitializeComponent()
        {
            this.crbPrice = new global::jalsaRen.Core.GUI.jalsaRenCurrencyBox();
            this.cboType = new global::jalsaRen.Core.GUI.jalsaRenTypeComboBox();
            this.srtBonusUser = new global::jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox();
            this.srtBonusProject = new global::jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox();
            this.picPicture = new global::jalsaRen.Core.GUI.jalsaRenPhotoBox();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            this.SuspendLayout();
            // crbPrice
            this.crbPrice.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.crbPrice.Appearance.Options.UseBackColor = true;
            this.crbPrice.CurrencyField = "CurrencyEn";
            this.crbPrice.EmptyCurrencyTypeAllowed = false;
            this.crbPrice.Field = "Price";
            this.crbPrice.Location = new System.Drawing.Point(0, 0);
            this.crbPrice.Margin = new System.Windows.Forms.Padding(0);
            this.crbPrice.Name = "crbPrice";
            this.crbPrice.Size = new System.Drawing.Size(255, 20);
            this.crbPrice.TabIndex = 2;
            this.crbPrice.TrackDateChanged = true;
            // cboType
            this.cboType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboType.EmptyValueAllowed = false;
            this.cboType.EnumType = "BonusType";
            this.cboType.Field = "TypeEn";
            this.cboType.Location = new System.Drawing.Point(0, 0);
            this.cboType.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(100, 20);
            this.cboType.TabIndex = 1;
            // srtBonusUser
            this.srtBonusUser.DisplayMember = "FileAs";
            this.srtBonusUser.LayoutFolderName = "Bonuses";
            this.srtBonusUser.LayoutKey = "User";
            this.srtBonusUser.Location = new System.Drawing.Point(0, 0);
            this.srtBonusUser.MinimumSize = new System.Drawing.Size(160, 20);
            this.srtBonusUser.Name = "srtBonusUser";
            this.srtBonusUser.PermissionKey = "UserName";
            this.srtBonusUser.RelationType = "BONUSPERSON";
            this.srtBonusUser.Size = new System.Drawing.Size(160, 20);
            this.srtBonusUser.TabIndex = 3;
            this.srtBonusUser.TableName = "Users";
            this.srtBonusUser.TooTipTranslate = "UserToolTip";
            // srtBonusProject
            this.srtBonusProject.LayoutFolderName = "Bonuses";
            this.srtBonusProject.LayoutKey = "Project";
            this.srtBonusProject.Location = new System.Drawing.Point(0, 0);
            this.srtBonusProject.MinimumSize = new System.Drawing.Size(160, 20);
            this.srtBonusProject.Name = "srtBonusProject";
            this.srtBonusProject.PermissionKey = "ProjectName";
            this.srtBonusProject.RelationType = "BONUSPROJECT";
            this.srtBonusProject.Size = new System.Drawing.Size(160, 20);
            this.srtBonusProject.TabIndex = 0;
            this.srtBonusProject.TableName = "Projects";
            this.srtBonusProject.TooTipTranslate = "ProjectToolTip";
            // picPicture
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
            this.picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPicture.Size = new System.Drawing.Size(100, 96);
            this.picPicture.TabIndex = 5;
            // ItemDetailContainerBase
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ItemDetailContainerBase";
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
