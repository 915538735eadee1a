/*
 * Provides the shared dialog for additional fields of enum type, adding a link that opens an
 * editor for the field's list of items. That list is stored as an EnumTypes record in the item
 * store, named "AF_" followed by the field id. The link starts disabled and is enabled once an
 * existing field is loaded. After a new field is created, the editor opens at once. Both paths go
 * through SelectEnumItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.EnumsPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage.Dialogs
{
    public abstract class EnumFieldDialogBase : FieldDialogBase
    {
        private readonly IAdministrationInterface administrationInterface;
        private System.ComponentModel.IContainer components;
        private LangHyperLinkLabelControl llModifyListOfItems;
        private LangLabel lblEnum;

        public EnumFieldDialogBase( AdditionalFieldType fieldType, IAdministrationInterface administrationInterface, int moduleId, List< AdditionalFieldItem > existingAdditionalFields, OutlookItem additionalFieldItem )
            : base( administrationInterface, moduleId, existingAdditionalFields, additionalFieldItem, fieldType )
        {
            InitializeComponent();

            this.administrationInterface = administrationInterface;
        }

        /// <summary>
        /// Enables the link only for an existing field; with null, the link keeps the disabled
        /// state set by the designer.
        /// </summary>
        protected override void SetSelectedValues( OutlookItem additionalField )
        {
            base.SetSelectedValues( additionalField );

            if( additionalField == null )
                return;

            llModifyListOfItems.Enabled = true;
        }

        /// <summary>
        /// Opens the item editor right after the new field is created, so its list can be filled.
        /// </summary>
        protected override void OnAfterNewItemCreated()
        {
            SelectEnumItem();
        }

        private void llModifyListOfItems_LinkClicked( object sender, HyperlinkClickEventArgs e )
        {
            SelectEnumItem();
        }

        private void SelectEnumItem()
        {
            // For example, FieldId 7 gives the name "AF_7".
            string initialEnumName = string.Format( "AF_{0}" , FieldId );
            OutlookItem customEnumItem = itemStore.SearchItems( "EnumName = @EnumName" , "EnumTypes" , new DbQueryParameter( "@EnumName" , initialEnumName ).ConvertToArray() ).FirstOrDefault();

            // Without the matching EnumTypes record the field was not created properly, so this
            // throws rather than opening the editor.
            if( customEnumItem == null )
                throw new InvalidOperationException( "There is no EnumType named: " + initialEnumName + " in database. Additional field is not created properly." );

            var icon = administrationInterface.GetCurrentModuleIcon();

            // Opens the editor modally over this dialog, passing the module icon, the found record
            // and the field's FileAs, and disposes it once closed.
            using( var enumItemEditDialog = new EnumItemDialog( itemStore , icon , customEnumItem, additionalFieldItem.FileAs ) )
                enumItemEditDialog.ShowDialog( this );
        }

        protected override void Dispose( bool disposing )
        {
            // Designer components are released only when disposing from code, not from a
            // finalizer.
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
            var resources = new ComponentResourceManager(typeof(EnumFieldDialogBase));
            this.llModifyListOfItems = new LangHyperLinkLabelControl();
            this.lblEnum = new LangLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowInGeneralSection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategory.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFieldName
            // 
            this.lblFieldName.Appearance.Options.UseTextOptions = true;
            this.lblFieldName.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // lblComment
            // 
            this.lblComment.Appearance.Options.UseTextOptions = true;
            this.lblComment.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(168, 149);
            this.btnOk.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(249, 149);
            this.btnCancel.TabIndex = 3;
            // 
            // chkShowInGeneralSection
            // 
            this.chkShowInGeneralSection.Properties.Appearance.Options.UseTextOptions = true;
            this.chkShowInGeneralSection.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.chkShowInGeneralSection.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkShowInGeneralSection.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkShowInGeneralSection.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkShowInGeneralSection.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkShowInGeneralSection.TabIndex = 12;
            // 
            // lblCategory
            // 
            this.lblCategory.Appearance.Options.UseTextOptions = true;
            this.lblCategory.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // lblShowInGeneralSection
            // 
            this.lblShowInGeneralSection.Appearance.Options.UseTextOptions = true;
            this.lblShowInGeneralSection.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblShowInGeneralSection.TabIndex = 11;
            // 
            // llModifyListOfItems
            // 
            this.llModifyListOfItems.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llModifyListOfItems.Enabled = false;
            this.llModifyListOfItems.Location = new System.Drawing.Point(113, 116);
            this.llModifyListOfItems.Name = "llModifyListOfItems";
            this.llModifyListOfItems.Size = new System.Drawing.Size(87, 13);
            this.llModifyListOfItems.TabIndex = 1;
            this.llModifyListOfItems.TabStop = true;
            this.llModifyListOfItems.Text = "ModifyListOfItems";
            this.llModifyListOfItems.Translate = "ModifyListOfItems";
            this.llModifyListOfItems.HyperlinkClick += llModifyListOfItems_LinkClicked;
            // 
            // lblEnum
            // 
            this.lblEnum.AutoEllipsis = true;
            this.lblEnum.Location = new System.Drawing.Point(12, 116);
            this.lblEnum.Name = "lblEnum";
            this.lblEnum.Size = new System.Drawing.Size(76, 13);
            this.lblEnum.TabIndex = 0;
            this.lblEnum.Text = "DropDownMenu";
            this.lblEnum.Translate = "DropDownMenu";
            // 
            // EnumFieldDialogBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(336, 184);
            this.Controls.Add(this.llModifyListOfItems);
            this.Controls.Add(this.lblEnum);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("EnumFieldDialogBase.IconOptions.Icon")));
            this.Name = "EnumFieldDialogBase";
            this.Controls.SetChildIndex(this.lblShowInGeneralSection, 0);
            this.Controls.SetChildIndex(this.lblEnum, 0);
            this.Controls.SetChildIndex(this.llModifyListOfItems, 0);
            this.Controls.SetChildIndex(this.cmbCategory, 0);
            this.Controls.SetChildIndex(this.lblFieldName, 0);
            this.Controls.SetChildIndex(this.lblComment, 0);
            this.Controls.SetChildIndex(this.txtFieldName, 0);
            this.Controls.SetChildIndex(this.txtFieldComment, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.lblCategory, 0);
            this.Controls.SetChildIndex(this.chkShowInGeneralSection, 0);
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowInGeneralSection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategory.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
