using EFContact.Controls;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.WPF;
using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
using jalsaRen.Core.GUI.WPF.Interfaces;
using jalsaRen.Core.OutlookAccess;

namespace EFContact.Layout
{
    /// <summary>
    /// Modern layout container for contact item detail form with WPF-like UI.
    /// </summary>
    public class ModernItemDetailContainer : ItemDetailContainerBase
    {
        /// <summary>
        /// Creates an instance of <see cref="ModernItemDetailContainer"/> class.
        /// </summary>
        public ModernItemDetailContainer()
        {
            InitializeComponent();
        }

        /// <inheritdoc/>
        protected override bool InitializeOnParentFormAssignment { get { return false; } }

        /// <inheritdoc/>
        public override jalsaRenOutlookFormLayoutControl LayoutControl { get { return this.layoutControl; } }

        /// <inheritdoc/>
        protected override void Initialize(IDataItemDetailForm parentForm)
        {
            base.Initialize(parentForm);

            parentForm.AfterRefreshed += (sender, e) => this.UpdateSynchronizationMenuItemsStatus();
            parentForm.AfterSaved += (sender, e) => this.UpdateSynchronizationMenuItemsStatus();
        }

        /// <inheritdoc/>
        protected override System.Collections.Generic.IEnumerable<IHeaderObjectDescriptor> GetAdditionalHeaderCommands()
        {
            yield return this.synchronizeWithOutlookMenuItem = new jalsaRen.Core.FormsCommon.Models.SynchronizeWithOutlookMenuItemDescriptor<jalsaRen.Core.OutlookAccess.ContactItem>(this.ParentItemDetailForm, this.SynchronizeWithOutlook);
            yield return this.importToOutlookMenuItem = new jalsaRen.Core.FormsCommon.Models.ImportToOutlookMenuItemDescriptor<ContactItem>(this.ParentItemDetailForm, this.ImportToOutlook);
            yield return this.openInOutlookMenuItem = new jalsaRen.Core.FormsCommon.Models.OpenInOutlookMenuItemDescriptor<ContactItem>(this.ParentItemDetailForm, this.OpenInOutlook);
        }

        private jalsaRen.Core.FormsCommon.Models.SynchronizeWithOutlookMenuItemDescriptor<jalsaRen.Core.OutlookAccess.ContactItem> synchronizeWithOutlookMenuItem;

        private jalsaRen.Core.FormsCommon.Models.ImportToOutlookMenuItemDescriptor<ContactItem> importToOutlookMenuItem;

        private jalsaRen.Core.FormsCommon.Models.OpenInOutlookMenuItemDescriptor<ContactItem> openInOutlookMenuItem;

        private void SynchronizeWithOutlook()
        {
            jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() =>
            {
                jalsaRen.Core.OutlookAccess.Library.SetSynchronizeWithOutlook(
                    OutlookApplicationManager.Instance,
                    this.DataItem,
                    this.synchronizeWithOutlookMenuItem.Checked == false,
                    this.ItemStore as jalsaRen.Core.OutlookAccess.Interfaces.IOutlookItemStore);

                this.UpdateSynchronizationMenuItemsStatus();
            });
        }

        private void ImportToOutlook()
        {
            jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() =>
            {
                if (this.ParentItemDetailForm.IsEditable() && !this.ParentItemDetailForm.SaveItem(false, true, true))
                {
                    return;
                }

                jalsaRen.Core.OutlookAccess.Library.ImportItemIntoOutlook(
                    this.DataItem,
                    OutlookApplicationManager.Instance,
                    this.ItemStore as jalsaRen.Core.OutlookAccess.Interfaces.IOutlookItemStore,
                    null);

                this.UpdateSynchronizationMenuItemsStatus();
            });
        }

        private void OpenInOutlook()
        {
            jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() =>
            {
                OutlookApplicationManager.Instance.DisplayExistingItem(this.DataItem);
            });
        }

        private void UpdateSynchronizationMenuItemsStatus()
        {
            this.synchronizeWithOutlookMenuItem.InvalidateIsChecked();
            this.synchronizeWithOutlookMenuItem.InvalidateIsEnabled();
            this.importToOutlookMenuItem.InvalidateIsEnabled();
            this.openInOutlookMenuItem.InvalidateIsEnabled();
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.layoutControl = new jalsaRen.Core.GUI.WPF.ModernLayoutControl();
            this.phoneContactEdit1 = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.phoneContactEdit2 = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.phoneContactEdit3 = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.phoneContactEdit4 = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.phoneContactEdit5 = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.txtNote = new jalsaRen.Core.GUI.jalsaRenRichEditWithToolBar();
            this.phoneContactEdit6 = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.lciLastActivity = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciNextStep = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciType = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem21 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            this.layoutControlItem14 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem13 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem15 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciBusinessAddressPOBox = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciHomeAddressPOBox = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciOtherAddressPOBox = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.layoutControlItem20 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem22 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.licProfilePhoto = new jalsaRen.Core.FormsCommon.Controls.SquarePhotoBoxLayoutControlItem();
            this.layoutControlItem17 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciNewsletter = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.licCompany = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup3 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.tabbedControlGroup1 = new jalsaRen.Core.GUI.Common.Lang.LangTabbedControlGroup();
            this.layoutControlGroup5 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.lciBusinessAddressStreet = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciBusinessAddressCity = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciBusinessAddressZIP = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.AddressZipEmptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciBusinessAddressCountry = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciBusinessAddressRegion = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.layoutControlGroup6 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.lciHomeAddressStreet = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciHomeAddressCity = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciHomeAddressZIP = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.AddressZipEmptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciHomeAddressCountry = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciHomeAddressRegion = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.layoutControlGroup7 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.lciOtherAddressStreet = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciOtherAddressCity = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciOtherAddressZIP = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.AddressZipEmptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciOtherAddressCountry = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.lciOtherAddressRegion = new EFContact.Controls.ContactsAddressLayoutControlItem();
            this.layoutControlGroup4 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem16 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem19 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem18 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup9 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.picProfilePhoto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDoNotSendNewsletter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDepartment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail3Address.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail2Address.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail1Address.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWWW.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFunction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMSN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtICQ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBusinessStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBusinessCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBusinessState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBusinessPostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBusinessPoBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHomeAddressStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHomeAddressCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHomeAddressState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHomeAddressPostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHomeAddressPOBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOtherAddressStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOtherAddressCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOtherAddressState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOtherAddressPostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOtherAddressPOBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastActivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNextStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressPOBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressPOBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressPOBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licProfilePhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNewsletter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressStreet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressZIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressCountry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressRegion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressStreet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressZIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressCountry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressRegion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressStreet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressZIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressCountry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressRegion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // deNextStep
            // 
            this.deNextStep.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.deNextStep.EditValue = null;
            this.deNextStep.Size = new System.Drawing.Size(136, 20);
            this.deNextStep.StyleController = this.layoutControl;
            // 
            // deLastActivity
            // 
            this.deLastActivity.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.deLastActivity.EditValue = null;
            this.deLastActivity.Size = new System.Drawing.Size(136, 20);
            this.deLastActivity.StyleController = this.layoutControl;
            // 
            // picProfilePhoto
            // 
            this.picProfilePhoto.Location = new System.Drawing.Point(285, 302);
            this.picProfilePhoto.Size = new System.Drawing.Size(197, 197);
            this.picProfilePhoto.StyleController = this.layoutControl;
            // 
            // chkDoNotSendNewsletter
            // 
            this.chkDoNotSendNewsletter.Location = new System.Drawing.Point(14, 251);
            this.chkDoNotSendNewsletter.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkDoNotSendNewsletter.Properties.AppearanceDisabled.Options.UseForeColor = true; 
            this.chkDoNotSendNewsletter.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkDoNotSendNewsletter.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkDoNotSendNewsletter.StyleController = this.layoutControl;
            // 
            // txtDepartment
            // 
            this.txtDepartment.Location = new System.Drawing.Point(14, 134);
            this.txtDepartment.Size = new System.Drawing.Size(255, 20);
            this.txtDepartment.StyleController = this.layoutControl;
            // 
            // tbxFullName
            // 
            this.tbxFullName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.tbxFullName.Appearance.Options.UseBackColor = true; 
            this.tbxFullName.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.tbxFullName.Location = new System.Drawing.Point(14, 51);
            this.tbxFullName.Size = new System.Drawing.Size(238, 20);
            this.tbxFullName.Space = 0;
            // 
            // cboImportance
            // 
            this.cboImportance.Location = new System.Drawing.Point(14, 380);
            this.cboImportance.Size = new System.Drawing.Size(312, 20);
            this.cboImportance.StyleController = this.layoutControl;
            // 
            // tbxEmail3Address
            // 
            this.tbxEmail3Address.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.tbxEmail3Address.Location = new System.Drawing.Point(14, 257);
            this.tbxEmail3Address.Size = new System.Drawing.Size(312, 22);
            this.tbxEmail3Address.StyleController = this.layoutControl;
            // 
            // tbxEmail2Address
            // 
            this.tbxEmail2Address.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.tbxEmail2Address.Location = new System.Drawing.Point(14, 211);
            this.tbxEmail2Address.Size = new System.Drawing.Size(238, 22);
            this.tbxEmail2Address.StyleController = this.layoutControl;
            // 
            // tbxEmail1Address
            // 
            this.tbxEmail1Address.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.tbxEmail1Address.Location = new System.Drawing.Point(14, 171);
            this.tbxEmail1Address.Size = new System.Drawing.Size(238, 22);
            this.tbxEmail1Address.StyleController = this.layoutControl;
            // 
            // txtWWW
            // 
            this.txtWWW.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.txtWWW.Location = new System.Drawing.Point(14, 380);
            this.txtWWW.Size = new System.Drawing.Size(312, 20);
            this.txtWWW.StyleController = this.layoutControl;
            // 
            // txtFunction
            // 
            this.txtFunction.Location = new System.Drawing.Point(14, 131);
            this.txtFunction.Size = new System.Drawing.Size(238, 20);
            this.txtFunction.StyleController = this.layoutControl;
            // 
            // txtMSN
            // 
            this.txtMSN.Location = new System.Drawing.Point(643, 172);
            this.txtMSN.Size = new System.Drawing.Size(303, 20);
            this.txtMSN.StyleController = this.layoutControl;
            // 
            // txtICQ
            // 
            this.txtICQ.Location = new System.Drawing.Point(643, 172);
            this.txtICQ.Size = new System.Drawing.Size(303, 20);
            this.txtICQ.StyleController = this.layoutControl;
            // 
            // txtSkype
            // 
            this.txtSkype.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.txtSkype.Appearance.Options.UseBackColor = true; 
            this.txtSkype.Location = new System.Drawing.Point(643, 172);
            this.txtSkype.Size = new System.Drawing.Size(303, 20);
            // 
            // srtCompany
            // 
            this.srtCompany.Location = new System.Drawing.Point(14, 91);
            this.srtCompany.Size = new System.Drawing.Size(238, 20);
            this.srtCompany.StyleController = this.layoutControl;
            // 
            // txtBusinessStreet
            // 
            this.txtBusinessStreet.Location = new System.Drawing.Point(292, 86);
            this.txtBusinessStreet.MaximumSize = new System.Drawing.Size(0, 53);
            this.txtBusinessStreet.MinimumSize = new System.Drawing.Size(60, 53);
            this.txtBusinessStreet.Size = new System.Drawing.Size(214, 53);
            this.txtBusinessStreet.StyleController = this.layoutControl;
            // 
            // txtBusinessCity
            // 
            this.txtBusinessCity.Location = new System.Drawing.Point(292, 159);
            this.txtBusinessCity.Size = new System.Drawing.Size(214, 20);
            this.txtBusinessCity.StyleController = this.layoutControl;
            // 
            // txtBusinessState
            // 
            this.txtBusinessState.Location = new System.Drawing.Point(390, 199);
            this.txtBusinessState.Size = new System.Drawing.Size(116, 20);
            this.txtBusinessState.StyleController = this.layoutControl;
            // 
            // txtBusinessPostalCode
            // 
            this.txtBusinessPostalCode.Location = new System.Drawing.Point(292, 199);
            this.txtBusinessPostalCode.Size = new System.Drawing.Size(86, 20);
            this.txtBusinessPostalCode.StyleController = this.layoutControl;
            // 
            // cboBusinessCountry
            // 
            this.cboBusinessCountry.Location = new System.Drawing.Point(292, 239);
            this.cboBusinessCountry.Size = new System.Drawing.Size(214, 20);
            this.cboBusinessCountry.StyleController = this.layoutControl;
            // 
            // txtBusinessPoBox
            // 
            this.txtBusinessPoBox.Location = new System.Drawing.Point(366, 348);
            this.txtBusinessPoBox.Size = new System.Drawing.Size(257, 20);
            this.txtBusinessPoBox.StyleController = this.layoutControl;
            // 
            // cboType
            // 
            this.cboType.StyleController = this.layoutControl;
            // 
            // txtHomeAddressStreet
            // 
            this.txtHomeAddressStreet.Location = new System.Drawing.Point(292, 86);
            this.txtHomeAddressStreet.MaximumSize = new System.Drawing.Size(0, 53);
            this.txtHomeAddressStreet.MinimumSize = new System.Drawing.Size(60, 53);
            this.txtHomeAddressStreet.Size = new System.Drawing.Size(214, 53);
            this.txtHomeAddressStreet.StyleController = this.layoutControl;
            // 
            // txtHomeAddressCity
            // 
            this.txtHomeAddressCity.Location = new System.Drawing.Point(292, 159);
            this.txtHomeAddressCity.Size = new System.Drawing.Size(214, 20);
            this.txtHomeAddressCity.StyleController = this.layoutControl;
            // 
            // txtHomeAddressState
            // 
            this.txtHomeAddressState.Location = new System.Drawing.Point(390, 199);
            this.txtHomeAddressState.Size = new System.Drawing.Size(116, 20);
            this.txtHomeAddressState.StyleController = this.layoutControl;
            // 
            // txtHomeAddressPostalCode
            // 
            this.txtHomeAddressPostalCode.Location = new System.Drawing.Point(292, 199);
            this.txtHomeAddressPostalCode.Size = new System.Drawing.Size(86, 20);
            this.txtHomeAddressPostalCode.StyleController = this.layoutControl;
            // 
            // cboHomeAddressCountry
            // 
            this.cboHomeAddressCountry.Location = new System.Drawing.Point(292, 239);
            this.cboHomeAddressCountry.Size = new System.Drawing.Size(214, 20);
            this.cboHomeAddressCountry.StyleController = this.layoutControl;
            // 
            // txtHomeAddressPOBox
            // 
            this.txtHomeAddressPOBox.Location = new System.Drawing.Point(366, 348);
            this.txtHomeAddressPOBox.Size = new System.Drawing.Size(257, 20);
            this.txtHomeAddressPOBox.StyleController = this.layoutControl;
            // 
            // txtOtherAddressStreet
            // 
            this.txtOtherAddressStreet.Location = new System.Drawing.Point(292, 86);
            this.txtOtherAddressStreet.MaximumSize = new System.Drawing.Size(0, 53);
            this.txtOtherAddressStreet.MinimumSize = new System.Drawing.Size(60, 53);
            this.txtOtherAddressStreet.Size = new System.Drawing.Size(214, 53);
            this.txtOtherAddressStreet.StyleController = this.layoutControl;
            // 
            // txtOtherAddressCity
            // 
            this.txtOtherAddressCity.Location = new System.Drawing.Point(292, 159);
            this.txtOtherAddressCity.Size = new System.Drawing.Size(214, 20);
            this.txtOtherAddressCity.StyleController = this.layoutControl;
            // 
            // txtOtherAddressState
            // 
            this.txtOtherAddressState.Location = new System.Drawing.Point(390, 199);
            this.txtOtherAddressState.Size = new System.Drawing.Size(116, 20);
            this.txtOtherAddressState.StyleController = this.layoutControl;
            // 
            // txtOtherAddressPostalCode
            // 
            this.txtOtherAddressPostalCode.Location = new System.Drawing.Point(292, 199);
            this.txtOtherAddressPostalCode.Size = new System.Drawing.Size(86, 20);
            this.txtOtherAddressPostalCode.StyleController = this.layoutControl;
            // 
            // cboOtherAddressCountry
            // 
            this.cboOtherAddressCountry.Location = new System.Drawing.Point(292, 239);
            this.cboOtherAddressCountry.Size = new System.Drawing.Size(214, 20);
            this.cboOtherAddressCountry.StyleController = this.layoutControl;
            // 
            // txtOtherAddressPOBox
            // 
            this.txtOtherAddressPOBox.Location = new System.Drawing.Point(366, 348);
            this.txtOtherAddressPOBox.Size = new System.Drawing.Size(257, 20);
            this.txtOtherAddressPOBox.StyleController = this.layoutControl;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = true;
            this.layoutControl.Controls.Add(this.deNextStep);
            this.layoutControl.Controls.Add(this.deLastActivity);
            this.layoutControl.Controls.Add(this.picProfilePhoto);
            this.layoutControl.Controls.Add(this.chkDoNotSendNewsletter);
            this.layoutControl.Controls.Add(this.txtDepartment);
            this.layoutControl.Controls.Add(this.tbxFullName);
            this.layoutControl.Controls.Add(this.cboImportance);
            this.layoutControl.Controls.Add(this.tbxEmail3Address);
            this.layoutControl.Controls.Add(this.tbxEmail2Address);
            this.layoutControl.Controls.Add(this.tbxEmail1Address);
            this.layoutControl.Controls.Add(this.txtWWW);
            this.layoutControl.Controls.Add(this.txtFunction);
            this.layoutControl.Controls.Add(this.txtMSN);
            this.layoutControl.Controls.Add(this.txtICQ);
            this.layoutControl.Controls.Add(this.txtSkype);
            this.layoutControl.Controls.Add(this.phoneContactEdit1);
            this.layoutControl.Controls.Add(this.phoneContactEdit2);
            this.layoutControl.Controls.Add(this.phoneContactEdit3);
            this.layoutControl.Controls.Add(this.phoneContactEdit4);
            this.layoutControl.Controls.Add(this.phoneContactEdit5);
            this.layoutControl.Controls.Add(this.txtNote);
            this.layoutControl.Controls.Add(this.srtCompany);
            this.layoutControl.Controls.Add(this.txtBusinessStreet);
            this.layoutControl.Controls.Add(this.txtBusinessCity);
            this.layoutControl.Controls.Add(this.txtBusinessState);
            this.layoutControl.Controls.Add(this.txtBusinessPostalCode);
            this.layoutControl.Controls.Add(this.cboBusinessCountry);
            this.layoutControl.Controls.Add(this.txtBusinessPoBox);
            this.layoutControl.Controls.Add(this.cboType);
            this.layoutControl.Controls.Add(this.txtHomeAddressStreet);
            this.layoutControl.Controls.Add(this.txtHomeAddressCity);
            this.layoutControl.Controls.Add(this.txtHomeAddressState);
            this.layoutControl.Controls.Add(this.txtHomeAddressPostalCode);
            this.layoutControl.Controls.Add(this.cboHomeAddressCountry);
            this.layoutControl.Controls.Add(this.txtHomeAddressPOBox);
            this.layoutControl.Controls.Add(this.txtOtherAddressStreet);
            this.layoutControl.Controls.Add(this.txtOtherAddressCity);
            this.layoutControl.Controls.Add(this.txtOtherAddressState);
            this.layoutControl.Controls.Add(this.txtOtherAddressPostalCode);
            this.layoutControl.Controls.Add(this.cboOtherAddressCountry);
            this.layoutControl.Controls.Add(this.txtOtherAddressPOBox);
            this.layoutControl.Controls.Add(this.phoneContactEdit6);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciLastActivity,
            this.lciNextStep,
            this.lciType,
            this.layoutControlItem21,
            this.layoutControlItem14,
            this.layoutControlItem13,
            this.layoutControlItem15,
            this.layoutControlItem8,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.lciBusinessAddressPOBox,
            this.lciHomeAddressPOBox,
            this.lciOtherAddressPOBox,
            this.layoutControlItem20,
            this.layoutControlItem22,
            this.layoutControlItem2,
            this.licProfilePhoto,
            this.layoutControlItem17});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(798, 456);
            this.layoutControl.TabIndex = 1;
            this.layoutControl.Controls.SetChildIndex(this.phoneContactEdit6, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtOtherAddressPOBox, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboOtherAddressCountry, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtOtherAddressPostalCode, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtOtherAddressState, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtOtherAddressCity, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtOtherAddressStreet, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtHomeAddressPOBox, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboHomeAddressCountry, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtHomeAddressPostalCode, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtHomeAddressState, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtHomeAddressCity, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtHomeAddressStreet, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtBusinessPoBox, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboBusinessCountry, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtBusinessPostalCode, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtBusinessState, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtBusinessCity, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtBusinessStreet, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtCompany, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
            this.layoutControl.Controls.SetChildIndex(this.phoneContactEdit5, 0);
            this.layoutControl.Controls.SetChildIndex(this.phoneContactEdit4, 0);
            this.layoutControl.Controls.SetChildIndex(this.phoneContactEdit3, 0);
            this.layoutControl.Controls.SetChildIndex(this.phoneContactEdit2, 0);
            this.layoutControl.Controls.SetChildIndex(this.phoneContactEdit1, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtSkype, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtICQ, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtMSN, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtFunction, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtWWW, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxEmail1Address, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxEmail2Address, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxEmail3Address, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboImportance, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxFullName, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtDepartment, 0);
            this.layoutControl.Controls.SetChildIndex(this.chkDoNotSendNewsletter, 0);
            this.layoutControl.Controls.SetChildIndex(this.picProfilePhoto, 0);
            this.layoutControl.Controls.SetChildIndex(this.deLastActivity, 0);
            this.layoutControl.Controls.SetChildIndex(this.deNextStep, 0);
            // 
            // phoneContactEdit1
            // 
            this.phoneContactEdit1.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.phoneContactEdit1.EditValue = "";
            this.phoneContactEdit1.Field = "TelephoneNumber1";
            this.phoneContactEdit1.Location = new System.Drawing.Point(14, 336);
            this.phoneContactEdit1.MinimumSize = new System.Drawing.Size(80, 20);
            this.phoneContactEdit1.Name = "phoneContactEdit1";
            this.phoneContactEdit1.ReadOnly = false;
            this.phoneContactEdit1.Size = new System.Drawing.Size(238, 22);
            this.phoneContactEdit1.TabIndex = 21;
            // 
            // phoneContactEdit2
            // 
            this.phoneContactEdit2.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.phoneContactEdit2.EditValue = "";
            this.phoneContactEdit2.Field = "TelephoneNumber2";
            this.phoneContactEdit2.Location = new System.Drawing.Point(14, 420);
            this.phoneContactEdit2.MinimumSize = new System.Drawing.Size(80, 20);
            this.phoneContactEdit2.Name = "phoneContactEdit2";
            this.phoneContactEdit2.ReadOnly = false;
            this.phoneContactEdit2.Size = new System.Drawing.Size(255, 22);
            this.phoneContactEdit2.TabIndex = 22;
            // 
            // phoneContactEdit3
            // 
            this.phoneContactEdit3.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.phoneContactEdit3.EditValue = "";
            this.phoneContactEdit3.Field = "TelephoneNumber3";
            this.phoneContactEdit3.Location = new System.Drawing.Point(14, 378);
            this.phoneContactEdit3.MinimumSize = new System.Drawing.Size(80, 20);
            this.phoneContactEdit3.Name = "phoneContactEdit3";
            this.phoneContactEdit3.ReadOnly = false;
            this.phoneContactEdit3.Size = new System.Drawing.Size(238, 22);
            this.phoneContactEdit3.TabIndex = 23;
            // 
            // phoneContactEdit4
            // 
            this.phoneContactEdit4.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.phoneContactEdit4.EditValue = "";
            this.phoneContactEdit4.Field = "TelephoneNumber4";
            this.phoneContactEdit4.Location = new System.Drawing.Point(14, 420);
            this.phoneContactEdit4.MinimumSize = new System.Drawing.Size(80, 20);
            this.phoneContactEdit4.Name = "phoneContactEdit4";
            this.phoneContactEdit4.ReadOnly = false;
            this.phoneContactEdit4.Size = new System.Drawing.Size(238, 22);
            this.phoneContactEdit4.TabIndex = 24;
            // 
            // phoneContactEdit5
            // 
            this.phoneContactEdit5.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.phoneContactEdit5.EditValue = "";
            this.phoneContactEdit5.Field = "TelephoneNumber5";
            this.phoneContactEdit5.Location = new System.Drawing.Point(14, 449);
            this.phoneContactEdit5.MinimumSize = new System.Drawing.Size(80, 20);
            this.phoneContactEdit5.Name = "phoneContactEdit5";
            this.phoneContactEdit5.ReadOnly = false;
            this.phoneContactEdit5.Size = new System.Drawing.Size(250, 20);
            this.phoneContactEdit5.TabIndex = 25;
            // 
            // txtNote
            // 
            this.txtNote.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtNote.Location = new System.Drawing.Point(546, 35);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(238, 407);
            this.txtNote.TabIndex = 26;
            // 
            // phoneContactEdit6
            // 
            this.phoneContactEdit6.ControlVisualStyle = ControlVisualStyle.Modern;
            this.phoneContactEdit6.EditValue = "";
            this.phoneContactEdit6.Field = "TelephoneNumber6";
            this.phoneContactEdit6.Location = new System.Drawing.Point(14, 490);
            this.phoneContactEdit6.MinimumSize = new System.Drawing.Size(80, 20);
            this.phoneContactEdit6.Name = "phoneContactEdit6";
            this.phoneContactEdit6.ReadOnly = false;
            this.phoneContactEdit6.Size = new System.Drawing.Size(250, 20);
            this.phoneContactEdit6.TabIndex = 25;
            // 
            // lciLastActivity
            // 
            this.lciLastActivity.Control = this.deLastActivity;
            this.lciLastActivity.Location = new System.Drawing.Point(0, 192);
            this.lciLastActivity.Name = "lciLastActivity";
            this.lciLastActivity.Size = new System.Drawing.Size(297, 24);
            this.lciLastActivity.Text = "LastActivity";
            this.lciLastActivity.TextSize = new System.Drawing.Size(50, 20);
            this.lciLastActivity.Translate = "LastActivity";
            // 
            // lciNextStep
            // 
            this.lciNextStep.Control = this.deNextStep;
            this.lciNextStep.Location = new System.Drawing.Point(0, 192);
            this.lciNextStep.Name = "lciNextStep";
            this.lciNextStep.Size = new System.Drawing.Size(297, 24);
            this.lciNextStep.Text = "NextStep";
            this.lciNextStep.TextSize = new System.Drawing.Size(50, 20);
            this.lciNextStep.Translate = "NextStep";
            // 
            // lciType
            // 
            this.lciType.Control = this.cboType;
            this.lciType.Location = new System.Drawing.Point(0, 348);
            this.lciType.Name = "lciType";
            this.lciType.Size = new System.Drawing.Size(947, 24);
            this.lciType.Text = "Type";
            this.lciType.TextSize = new System.Drawing.Size(100, 13);
            this.lciType.Translate = "Type";
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Location = new System.Drawing.Point(402, 455);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(558, 191);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.txtICQ;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem14.Name = "txtICQitem";
            this.layoutControlItem14.Size = new System.Drawing.Size(307, 41);
            this.layoutControlItem14.Text = "ICQ";
            this.layoutControlItem14.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem14.TextSize = new System.Drawing.Size(100, 13);
            this.layoutControlItem14.Translate = "ICQ";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.txtMSN;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem13.Name = "txtMSNitem";
            this.layoutControlItem13.Size = new System.Drawing.Size(307, 41);
            this.layoutControlItem13.Text = "MSN";
            this.layoutControlItem13.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(100, 13);
            this.layoutControlItem13.Translate = "MSN";
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.txtSkype;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem15.Name = "jalsaRenSkypeBoxitem";
            this.layoutControlItem15.Size = new System.Drawing.Size(307, 290);
            this.layoutControlItem15.Text = "Skype";
            this.layoutControlItem15.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem15.TextSize = new System.Drawing.Size(100, 13);
            this.layoutControlItem15.Translate = "Skype";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.txtWWW;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 328);
            this.layoutControlItem8.Name = "txtWWWitem";
            this.layoutControlItem8.Size = new System.Drawing.Size(316, 41);
            this.layoutControlItem8.Text = "WWW";
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(106, 13);
            this.layoutControlItem8.Translate = "WWW";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cboImportance;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 328);
            this.layoutControlItem4.Name = "jalsaRenEnumComboBox1item";
            this.layoutControlItem4.Size = new System.Drawing.Size(316, 41);
            this.layoutControlItem4.Text = "Importance";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(106, 13);
            this.layoutControlItem4.Translate = "Importance";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.tbxEmail3Address;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 205);
            this.layoutControlItem5.Name = "tbxEmail3Addressitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(316, 41);
            this.layoutControlItem5.Text = "Email3Address";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(106, 13);
            this.layoutControlItem5.Translate = "Email3Address";
            // 
            // lciBusinessAddressPOBox
            // 
            this.lciBusinessAddressPOBox.Control = this.txtBusinessPoBox;
            this.lciBusinessAddressPOBox.CustomizationTextSuffixTranslate = "BusinessAddressName";
            this.lciBusinessAddressPOBox.Location = new System.Drawing.Point(0, 255);
            this.lciBusinessAddressPOBox.Name = "lciBusinessAddressPOBox";
            this.lciBusinessAddressPOBox.Size = new System.Drawing.Size(261, 47);
            this.lciBusinessAddressPOBox.Text = "POBox";
            this.lciBusinessAddressPOBox.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciBusinessAddressPOBox.TextSize = new System.Drawing.Size(39, 13);
            this.lciBusinessAddressPOBox.Translate = "POBox";
            // 
            // lciHomeAddressPOBox
            // 
            this.lciHomeAddressPOBox.Control = this.txtHomeAddressPOBox;
            this.lciHomeAddressPOBox.CustomizationTextSuffixTranslate = "HomeAddressName";
            this.lciHomeAddressPOBox.Location = new System.Drawing.Point(0, 255);
            this.lciHomeAddressPOBox.Name = "lciHomeAddressPOBox";
            this.lciHomeAddressPOBox.Size = new System.Drawing.Size(261, 47);
            this.lciHomeAddressPOBox.Text = "POBox";
            this.lciHomeAddressPOBox.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciHomeAddressPOBox.TextSize = new System.Drawing.Size(39, 13);
            this.lciHomeAddressPOBox.Translate = "POBox";
            // 
            // lciOtherAddressPOBox
            // 
            this.lciOtherAddressPOBox.Control = this.txtOtherAddressPOBox;
            this.lciOtherAddressPOBox.CustomizationTextSuffixTranslate = "OtherAddressName";
            this.lciOtherAddressPOBox.Location = new System.Drawing.Point(0, 255);
            this.lciOtherAddressPOBox.Name = "lciOtherAddressPOBox";
            this.lciOtherAddressPOBox.Size = new System.Drawing.Size(261, 47);
            this.lciOtherAddressPOBox.Text = "POBox";
            this.lciOtherAddressPOBox.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciOtherAddressPOBox.TextSize = new System.Drawing.Size(39, 13);
            this.lciOtherAddressPOBox.Translate = "POBox";
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.phoneContactEdit5;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 123);
            this.layoutControlItem20.Name = "item5";
            this.layoutControlItem20.Size = new System.Drawing.Size(254, 41);
            this.layoutControlItem20.Text = "Phone5";
            this.layoutControlItem20.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem20.TextSize = new System.Drawing.Size(36, 13);
            this.layoutControlItem20.Translate = "ContactEdit_TelephoneNumber5Item";
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.phoneContactEdit6;
            this.layoutControlItem22.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 123);
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.Size = new System.Drawing.Size(254, 41);
            this.layoutControlItem22.Text = "Phone6";
            this.layoutControlItem22.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem22.TextSize = new System.Drawing.Size(36, 13);
            this.layoutControlItem22.Translate = "ContactEdit_TelephoneNumber6Item";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.txtDepartment;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 82);
            this.layoutControlItem2.Name = "txtDepartmentitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(259, 41);
            this.layoutControlItem2.Text = "Department";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(106, 13);
            this.layoutControlItem2.Translate = "Department";
            // 
            // licProfilePhoto
            // 
            this.licProfilePhoto.Control = this.picProfilePhoto;
            this.licProfilePhoto.Location = new System.Drawing.Point(283, 300);
            this.licProfilePhoto.Name = "licProfilePhoto";
            this.licProfilePhoto.Size = new System.Drawing.Size(201, 201);
            this.licProfilePhoto.Text = "ProfilePicture";
            this.licProfilePhoto.TextSize = new System.Drawing.Size(0, 0);
            this.licProfilePhoto.TextVisible = false;
            this.licProfilePhoto.Translate = "ProfilePicture";
            this.licProfilePhoto.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.phoneContactEdit2;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 84);
            this.layoutControlItem17.Name = "item2";
            this.layoutControlItem17.Size = new System.Drawing.Size(259, 42);
            this.layoutControlItem17.Text = "Phone2";
            this.layoutControlItem17.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(106, 13);
            this.layoutControlItem17.Translate = "ContactEdit_TelephoneNumber2Item";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.layoutControlGroup9,
            this.emptySpaceItem2});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(798, 456);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem9,
            this.lciNewsletter,
            this.licCompany,
            this.emptySpaceItem1});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "langGroupBox1item";
            this.layoutControlGroup2.Size = new System.Drawing.Size(266, 285);
            this.layoutControlGroup2.Text = "BasicInfo";
            this.layoutControlGroup2.Translate = "BasicInfo";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.tbxFullName;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "jalsaRenNameBoxitem";
            this.layoutControlItem3.Size = new System.Drawing.Size(242, 40);
            this.layoutControlItem3.Text = "FullName";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(106, 13);
            this.layoutControlItem3.Translate = "FullName";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.tbxEmail2Address;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 160);
            this.layoutControlItem6.Name = "tbxEmail2Addressitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(242, 40);
            this.layoutControlItem6.Text = "Email2Address";
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(106, 13);
            this.layoutControlItem6.Translate = "Email2Address";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.tbxEmail1Address;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem7.Name = "tbxEmail1Addressitem";
            this.layoutControlItem7.Size = new System.Drawing.Size(242, 40);
            this.layoutControlItem7.Text = "Email1Address";
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(106, 13);
            this.layoutControlItem7.Translate = "Email1Address";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.txtFunction;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem9.Name = "txtFunctionitem";
            this.layoutControlItem9.Size = new System.Drawing.Size(242, 40);
            this.layoutControlItem9.Text = "JobTitle";
            this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(106, 13);
            this.layoutControlItem9.Translate = "JobTitle";
            // 
            // lciNewsletter
            // 
            this.lciNewsletter.Control = this.chkDoNotSendNewsletter;
            this.lciNewsletter.Location = new System.Drawing.Point(0, 200);
            this.lciNewsletter.Name = "lciNewsletter";
            this.lciNewsletter.Size = new System.Drawing.Size(110, 40);
            this.lciNewsletter.Text = "DoNotSendNewsletter";
            this.lciNewsletter.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciNewsletter.TextSize = new System.Drawing.Size(106, 13);
            this.lciNewsletter.Translate = "DoNotSendNewsletter";
            // 
            // licCompany
            // 
            this.licCompany.Control = this.srtCompany;
            this.licCompany.Location = new System.Drawing.Point(0, 40);
            this.licCompany.Name = "licCompany";
            this.licCompany.Size = new System.Drawing.Size(242, 40);
            this.licCompany.Text = "Company";
            this.licCompany.TextLocation = DevExpress.Utils.Locations.Left;
            this.licCompany.TextSize = new System.Drawing.Size(106, 13);
            this.licCompany.Translate = "Company";
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(110, 200);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(132, 40);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1});
            this.layoutControlGroup3.Location = new System.Drawing.Point(266, 0);
            this.layoutControlGroup3.Name = "langGroupBox4item";
            this.layoutControlGroup3.Size = new System.Drawing.Size(266, 285);
            this.layoutControlGroup3.Text = "ContactAddress";
            this.layoutControlGroup3.Translate = "ContactAddress";
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroup1.Name = "tabAddressitem";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup5;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(242, 240);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup5,
            this.layoutControlGroup6,
            this.layoutControlGroup7});
            this.tabbedControlGroup1.Text = "tabAddressitem";
            this.tabbedControlGroup1.Translate = "AddressesTabs";
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciBusinessAddressStreet,
            this.lciBusinessAddressCity,
            this.lciBusinessAddressZIP,
            this.AddressZipEmptySpaceItem1,
            this.lciBusinessAddressCountry,
            this.lciBusinessAddressRegion});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new System.Drawing.Size(218, 193);
            this.layoutControlGroup5.Text = "BusinessAddress";
            this.layoutControlGroup5.Translate = "BusinessAddress";
            // 
            // lciBusinessAddressStreet
            // 
            this.lciBusinessAddressStreet.Control = this.txtBusinessStreet;
            this.lciBusinessAddressStreet.CustomizationTextSuffixTranslate = "BusinessAddressName";
            this.lciBusinessAddressStreet.Location = new System.Drawing.Point(0, 0);
            this.lciBusinessAddressStreet.Name = "lciBusinessAddressStreet";
            this.lciBusinessAddressStreet.Size = new System.Drawing.Size(218, 73);
            this.lciBusinessAddressStreet.Text = "Street";
            this.lciBusinessAddressStreet.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciBusinessAddressStreet.TextSize = new System.Drawing.Size(39, 13);
            this.lciBusinessAddressStreet.Translate = "Street";
            // 
            // lciBusinessAddressCity
            // 
            this.lciBusinessAddressCity.Control = this.txtBusinessCity;
            this.lciBusinessAddressCity.CustomizationTextSuffixTranslate = "BusinessAddressName";
            this.lciBusinessAddressCity.Location = new System.Drawing.Point(0, 73);
            this.lciBusinessAddressCity.Name = "lciBusinessAddressCity";
            this.lciBusinessAddressCity.Size = new System.Drawing.Size(218, 40);
            this.lciBusinessAddressCity.Text = "City";
            this.lciBusinessAddressCity.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciBusinessAddressCity.TextSize = new System.Drawing.Size(39, 13);
            this.lciBusinessAddressCity.Translate = "City";
            // 
            // lciBusinessAddressZIP
            // 
            this.lciBusinessAddressZIP.Control = this.txtBusinessPostalCode;
            this.lciBusinessAddressZIP.CustomizationTextSuffixTranslate = "BusinessAddressName";
            this.lciBusinessAddressZIP.Location = new System.Drawing.Point(0, 113);
            this.lciBusinessAddressZIP.Name = "lciBusinessAddressZIP";
            this.lciBusinessAddressZIP.Size = new System.Drawing.Size(90, 40);
            this.lciBusinessAddressZIP.Text = "ZIP";
            this.lciBusinessAddressZIP.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciBusinessAddressZIP.TextSize = new System.Drawing.Size(39, 13);
            this.lciBusinessAddressZIP.Translate = "ZIP";
            // 
            // AddressZipEmptySpaceItem1
            // 
            this.AddressZipEmptySpaceItem1.AllowHotTrack = false;
            this.AddressZipEmptySpaceItem1.CustomizationFormText = "AddressZipEmptySpaceItem1";
            this.AddressZipEmptySpaceItem1.Location = new System.Drawing.Point(90, 113);
            this.AddressZipEmptySpaceItem1.MaxSize = new System.Drawing.Size(8, 0);
            this.AddressZipEmptySpaceItem1.MinSize = new System.Drawing.Size(8, 10);
            this.AddressZipEmptySpaceItem1.Name = "AddressZipEmptySpaceItem1";
            this.AddressZipEmptySpaceItem1.Size = new System.Drawing.Size(8, 40);
            this.AddressZipEmptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.AddressZipEmptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciBusinessAddressCountry
            // 
            this.lciBusinessAddressCountry.Control = this.cboBusinessCountry;
            this.lciBusinessAddressCountry.CustomizationTextSuffixTranslate = "BusinessAddressName";
            this.lciBusinessAddressCountry.Location = new System.Drawing.Point(0, 153);
            this.lciBusinessAddressCountry.Name = "lciBusinessAddressCountry";
            this.lciBusinessAddressCountry.Size = new System.Drawing.Size(218, 40);
            this.lciBusinessAddressCountry.Text = "Country";
            this.lciBusinessAddressCountry.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciBusinessAddressCountry.TextSize = new System.Drawing.Size(39, 13);
            this.lciBusinessAddressCountry.Translate = "Country";
            // 
            // lciBusinessAddressRegion
            // 
            this.lciBusinessAddressRegion.Control = this.txtBusinessState;
            this.lciBusinessAddressRegion.CustomizationTextSuffixTranslate = "BusinessAddressName";
            this.lciBusinessAddressRegion.Location = new System.Drawing.Point(98, 113);
            this.lciBusinessAddressRegion.Name = "lciBusinessAddressRegion";
            this.lciBusinessAddressRegion.Size = new System.Drawing.Size(120, 40);
            this.lciBusinessAddressRegion.Text = "Region";
            this.lciBusinessAddressRegion.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciBusinessAddressRegion.TextSize = new System.Drawing.Size(39, 13);
            this.lciBusinessAddressRegion.Translate = "Region";
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciHomeAddressStreet,
            this.lciHomeAddressCity,
            this.lciHomeAddressZIP,
            this.AddressZipEmptySpaceItem2,
            this.lciHomeAddressCountry,
            this.lciHomeAddressRegion});
            this.layoutControlGroup6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.Size = new System.Drawing.Size(218, 193);
            this.layoutControlGroup6.Text = "HomeAddress";
            this.layoutControlGroup6.Translate = "HomeAddress";
            // 
            // lciHomeAddressStreet
            // 
            this.lciHomeAddressStreet.Control = this.txtHomeAddressStreet;
            this.lciHomeAddressStreet.CustomizationTextSuffixTranslate = "HomeAddressName";
            this.lciHomeAddressStreet.Location = new System.Drawing.Point(0, 0);
            this.lciHomeAddressStreet.Name = "lciHomeAddressStreet";
            this.lciHomeAddressStreet.Size = new System.Drawing.Size(218, 73);
            this.lciHomeAddressStreet.Text = "Street";
            this.lciHomeAddressStreet.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciHomeAddressStreet.TextSize = new System.Drawing.Size(39, 13);
            this.lciHomeAddressStreet.Translate = "Street";
            // 
            // lciHomeAddressCity
            // 
            this.lciHomeAddressCity.Control = this.txtHomeAddressCity;
            this.lciHomeAddressCity.CustomizationTextSuffixTranslate = "HomeAddressName";
            this.lciHomeAddressCity.Location = new System.Drawing.Point(0, 73);
            this.lciHomeAddressCity.Name = "lciHomeAddressCity";
            this.lciHomeAddressCity.Size = new System.Drawing.Size(218, 40);
            this.lciHomeAddressCity.Text = "City";
            this.lciHomeAddressCity.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciHomeAddressCity.TextSize = new System.Drawing.Size(39, 13);
            this.lciHomeAddressCity.Translate = "City";
            // 
            // lciHomeAddressZIP
            // 
            this.lciHomeAddressZIP.Control = this.txtHomeAddressPostalCode;
            this.lciHomeAddressZIP.CustomizationTextSuffixTranslate = "HomeAddressName";
            this.lciHomeAddressZIP.Location = new System.Drawing.Point(0, 113);
            this.lciHomeAddressZIP.Name = "lciHomeAddressZIP";
            this.lciHomeAddressZIP.Size = new System.Drawing.Size(90, 40);
            this.lciHomeAddressZIP.Text = "ZIP";
            this.lciHomeAddressZIP.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciHomeAddressZIP.TextSize = new System.Drawing.Size(39, 13);
            this.lciHomeAddressZIP.Translate = "ZIP";
            // 
            // AddressZipEmptySpaceItem2
            // 
            this.AddressZipEmptySpaceItem2.AllowHotTrack = false;
            this.AddressZipEmptySpaceItem2.CustomizationFormText = "AddressZipEmptySpaceItem2";
            this.AddressZipEmptySpaceItem2.Location = new System.Drawing.Point(90, 113);
            this.AddressZipEmptySpaceItem2.MaxSize = new System.Drawing.Size(8, 0);
            this.AddressZipEmptySpaceItem2.MinSize = new System.Drawing.Size(8, 10);
            this.AddressZipEmptySpaceItem2.Name = "AddressZipEmptySpaceItem2";
            this.AddressZipEmptySpaceItem2.Size = new System.Drawing.Size(8, 40);
            this.AddressZipEmptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.AddressZipEmptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciHomeAddressCountry
            // 
            this.lciHomeAddressCountry.Control = this.cboHomeAddressCountry;
            this.lciHomeAddressCountry.CustomizationTextSuffixTranslate = "HomeAddressName";
            this.lciHomeAddressCountry.Location = new System.Drawing.Point(0, 153);
            this.lciHomeAddressCountry.Name = "lciHomeAddressCountry";
            this.lciHomeAddressCountry.Size = new System.Drawing.Size(218, 40);
            this.lciHomeAddressCountry.Text = "Country";
            this.lciHomeAddressCountry.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciHomeAddressCountry.TextSize = new System.Drawing.Size(39, 13);
            this.lciHomeAddressCountry.Translate = "Country";
            // 
            // lciHomeAddressRegion
            // 
            this.lciHomeAddressRegion.Control = this.txtHomeAddressState;
            this.lciHomeAddressRegion.CustomizationTextSuffixTranslate = "HomeAddressName";
            this.lciHomeAddressRegion.Location = new System.Drawing.Point(98, 113);
            this.lciHomeAddressRegion.Name = "lciHomeAddressRegion";
            this.lciHomeAddressRegion.Size = new System.Drawing.Size(120, 40);
            this.lciHomeAddressRegion.Text = "Region";
            this.lciHomeAddressRegion.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciHomeAddressRegion.TextSize = new System.Drawing.Size(39, 13);
            this.lciHomeAddressRegion.Translate = "Region";
            // 
            // layoutControlGroup7
            // 
            this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciOtherAddressStreet,
            this.lciOtherAddressCity,
            this.lciOtherAddressZIP,
            this.AddressZipEmptySpaceItem3,
            this.lciOtherAddressCountry,
            this.lciOtherAddressRegion});
            this.layoutControlGroup7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup7.Name = "layoutControlGroup7";
            this.layoutControlGroup7.Size = new System.Drawing.Size(218, 193);
            this.layoutControlGroup7.Text = "OtherAddress";
            this.layoutControlGroup7.Translate = "OtherAddress";
            // 
            // lciOtherAddressStreet
            // 
            this.lciOtherAddressStreet.Control = this.txtOtherAddressStreet;
            this.lciOtherAddressStreet.CustomizationTextSuffixTranslate = "OtherAddressName";
            this.lciOtherAddressStreet.Location = new System.Drawing.Point(0, 0);
            this.lciOtherAddressStreet.Name = "lciOtherAddressStreet";
            this.lciOtherAddressStreet.Size = new System.Drawing.Size(218, 73);
            this.lciOtherAddressStreet.Text = "Street";
            this.lciOtherAddressStreet.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciOtherAddressStreet.TextSize = new System.Drawing.Size(39, 13);
            this.lciOtherAddressStreet.Translate = "Street";
            // 
            // lciOtherAddressCity
            // 
            this.lciOtherAddressCity.Control = this.txtOtherAddressCity;
            this.lciOtherAddressCity.CustomizationTextSuffixTranslate = "OtherAddressName";
            this.lciOtherAddressCity.Location = new System.Drawing.Point(0, 73);
            this.lciOtherAddressCity.Name = "lciOtherAddressCity";
            this.lciOtherAddressCity.Size = new System.Drawing.Size(218, 40);
            this.lciOtherAddressCity.Text = "City";
            this.lciOtherAddressCity.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciOtherAddressCity.TextSize = new System.Drawing.Size(39, 13);
            this.lciOtherAddressCity.Translate = "City";
            // 
            // lciOtherAddressZIP
            // 
            this.lciOtherAddressZIP.Control = this.txtOtherAddressPostalCode;
            this.lciOtherAddressZIP.CustomizationTextSuffixTranslate = "OtherAddressName";
            this.lciOtherAddressZIP.Location = new System.Drawing.Point(0, 113);
            this.lciOtherAddressZIP.Name = "lciOtherAddressZIP";
            this.lciOtherAddressZIP.Size = new System.Drawing.Size(90, 40);
            this.lciOtherAddressZIP.Text = "ZIP";
            this.lciOtherAddressZIP.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciOtherAddressZIP.TextSize = new System.Drawing.Size(39, 13);
            this.lciOtherAddressZIP.Translate = "ZIP";
            // 
            // AddressZipEmptySpaceItem3
            // 
            this.AddressZipEmptySpaceItem3.AllowHotTrack = false;
            this.AddressZipEmptySpaceItem3.CustomizationFormText = "AddressZipEmptySpaceItem3";
            this.AddressZipEmptySpaceItem3.Location = new System.Drawing.Point(90, 113);
            this.AddressZipEmptySpaceItem3.MaxSize = new System.Drawing.Size(8, 0);
            this.AddressZipEmptySpaceItem3.MinSize = new System.Drawing.Size(8, 10);
            this.AddressZipEmptySpaceItem3.Name = "AddressZipEmptySpaceItem3";
            this.AddressZipEmptySpaceItem3.Size = new System.Drawing.Size(8, 40);
            this.AddressZipEmptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.AddressZipEmptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciOtherAddressCountry
            // 
            this.lciOtherAddressCountry.Control = this.cboOtherAddressCountry;
            this.lciOtherAddressCountry.CustomizationTextSuffixTranslate = "OtherAddressName";
            this.lciOtherAddressCountry.Location = new System.Drawing.Point(0, 153);
            this.lciOtherAddressCountry.Name = "lciOtherAddressCountry";
            this.lciOtherAddressCountry.Size = new System.Drawing.Size(218, 40);
            this.lciOtherAddressCountry.Text = "Country";
            this.lciOtherAddressCountry.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciOtherAddressCountry.TextSize = new System.Drawing.Size(39, 13);
            this.lciOtherAddressCountry.Translate = "Country";
            // 
            // lciOtherAddressRegion
            // 
            this.lciOtherAddressRegion.Control = this.txtOtherAddressState;
            this.lciOtherAddressRegion.CustomizationTextSuffixTranslate = "OtherAddressName";
            this.lciOtherAddressRegion.Location = new System.Drawing.Point(98, 113);
            this.lciOtherAddressRegion.Name = "lciOtherAddressRegion";
            this.lciOtherAddressRegion.Size = new System.Drawing.Size(120, 40);
            this.lciOtherAddressRegion.Text = "Region";
            this.lciOtherAddressRegion.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciOtherAddressRegion.TextSize = new System.Drawing.Size(39, 13);
            this.lciOtherAddressRegion.Translate = "Region";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem16,
            this.layoutControlItem19,
            this.layoutControlItem18});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 285);
            this.layoutControlGroup4.Name = "langGroupBox2item";
            this.layoutControlGroup4.Size = new System.Drawing.Size(266, 171);
            this.layoutControlGroup4.Text = "PhoneContact";
            this.layoutControlGroup4.Translate = "PhoneContact";
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.phoneContactEdit1;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem16.Name = "ContactEdititem";
            this.layoutControlItem16.Size = new System.Drawing.Size(242, 42);
            this.layoutControlItem16.Text = "Phone1";
            this.layoutControlItem16.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(36, 13);
            this.layoutControlItem16.Translate = "ContactEdit_TelephoneNumber1Item";
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.phoneContactEdit4;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 84);
            this.layoutControlItem19.Name = "item4";
            this.layoutControlItem19.Size = new System.Drawing.Size(242, 42);
            this.layoutControlItem19.Text = "Phone4";
            this.layoutControlItem19.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem19.TextSize = new System.Drawing.Size(36, 13);
            this.layoutControlItem19.Translate = "ContactEdit_TelephoneNumber4Item";
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.phoneContactEdit3;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 42);
            this.layoutControlItem18.Name = "item3";
            this.layoutControlItem18.Size = new System.Drawing.Size(242, 42);
            this.layoutControlItem18.Text = "Phone3";
            this.layoutControlItem18.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem18.TextSize = new System.Drawing.Size(36, 13);
            this.layoutControlItem18.Translate = "ContactEdit_TelephoneNumber3Item";
            // 
            // layoutControlGroup9
            // 
            this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup9.Location = new System.Drawing.Point(532, 0);
            this.layoutControlGroup9.Name = "layoutControlGroup11";
            this.layoutControlGroup9.Size = new System.Drawing.Size(266, 456);
            this.layoutControlGroup9.Text = "Note";
            this.layoutControlGroup9.Translate = "Note";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.txtNote;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(242, 411);
            this.layoutControlItem1.Text = "Note";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.Translate = "Note";
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(266, 285);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(266, 171);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ModernItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.MinimumSize = new System.Drawing.Size(798, 300);
            this.Name = "ModernItemDetailContainer";
            this.Size = new System.Drawing.Size(798, 456);
            ((System.ComponentModel.ISupportInitialize)(this.picProfilePhoto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDoNotSendNewsletter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDepartment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail3Address.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail2Address.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxEmail1Address.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWWW.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFunction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMSN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtICQ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBusinessStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBusinessCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBusinessState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBusinessPostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBusinessPoBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHomeAddressStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHomeAddressCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHomeAddressState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHomeAddressPostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHomeAddressPOBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOtherAddressStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOtherAddressCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOtherAddressState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOtherAddressPostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOtherAddressPOBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciLastActivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNextStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressPOBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressPOBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressPOBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licProfilePhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNewsletter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressStreet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressZIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressCountry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBusinessAddressRegion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressStreet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressZIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressCountry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHomeAddressRegion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressStreet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressZIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressZipEmptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressCountry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherAddressRegion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private jalsaRen.Core.GUI.WPF.ModernLayoutControl layoutControl;
        private jalsaRen.Core.GUI.jalsaRenPhoneBox phoneContactEdit1;
        private jalsaRen.Core.GUI.jalsaRenPhoneBox phoneContactEdit2;
        private jalsaRen.Core.GUI.jalsaRenPhoneBox phoneContactEdit3;
        private jalsaRen.Core.GUI.jalsaRenPhoneBox phoneContactEdit4;
        private jalsaRen.Core.GUI.jalsaRenPhoneBox phoneContactEdit5;
        private jalsaRen.Core.GUI.jalsaRenRichEditWithToolBar txtNote;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciLastActivity;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciNextStep;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciType;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup1;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem7;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem9;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem8;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciNewsletter;
        private jalsaRen.Core.FormsCommon.Controls.SquarePhotoBoxLayoutControlItem licProfilePhoto;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem licCompany;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup3;
        private jalsaRen.Core.GUI.Common.Lang.LangTabbedControlGroup tabbedControlGroup1;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup5;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciBusinessAddressStreet;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciBusinessAddressCity;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciBusinessAddressRegion;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciBusinessAddressZIP;
        private DevExpress.XtraLayout.EmptySpaceItem AddressZipEmptySpaceItem1;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciBusinessAddressCountry;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciBusinessAddressPOBox;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup6;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciHomeAddressStreet;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciHomeAddressCity;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciHomeAddressRegion;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciHomeAddressZIP;
        private DevExpress.XtraLayout.EmptySpaceItem AddressZipEmptySpaceItem2;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciHomeAddressCountry;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciHomeAddressPOBox;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup7;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciOtherAddressStreet;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciOtherAddressCity;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciOtherAddressRegion;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciOtherAddressZIP;
        private DevExpress.XtraLayout.EmptySpaceItem AddressZipEmptySpaceItem3;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciOtherAddressCountry;
        private EFContact.Controls.ContactsAddressLayoutControlItem lciOtherAddressPOBox;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem13;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem14;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem15;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem16;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem17;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem18;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem19;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem20;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup9;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        private jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private jalsaRen.Core.GUI.jalsaRenPhoneBox phoneContactEdit6;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem22;
    }
}
