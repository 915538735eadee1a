/*
 * Builds the company card form on top of OutlookForm, passing "Companies" as the folder name to
 * the base. The detail container reports whether an online lookup is possible, and the form
 * applies that state to a ribbon button it adds in the base's ribbon hook. Clicking the button has
 * the container load company data from the tax register.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using EFCompany.Layout;

// ReSharper disable SuggestBaseTypeForParameter

namespace EFCompany
{
    /// <summary>
    /// Company card form: item details in the upper split panel, related-item grid tabs below, and
    /// a workflow strip docked on top.
    /// </summary>
    public class EFCompanyForm : OutlookForm
    {
        private BarButtonItem checkOnlineBarButton;
        private System.ComponentModel.IContainer components;
        private jalsaRenWorkflowView pnlWorkflow;
        private TouchUIPanelControl pTopInformation;
        private jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl splitContainerControl;
        private jalsaRenGridTabControl jalsaRenGridTabControl;
        private ClassicItemDetailContainer classicItemDetailContainer;

        public EFCompanyForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, System.Collections.Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false) : base(itemStore, "Companies", formManager, parameters, itemGuid, isPrintOnly)
        {
            // This must run before the subscription below, because it creates
            // classicItemDetailContainer; subscribing first would throw a null reference.
            InitializeComponent();

            // The container reports whether an online check is possible; the ribbon button follows
            // that state.
            classicItemDetailContainer.CheckOnlineAvailabilityChanged += OnCheckOnlineAvailabilityChanged;
        }

        protected override void OnCreateAdditionalRibbonButton()
        {
            var checkInformationGroup = AddNewRibbonGroup("MG_Companies");
            // The button is also registered with restrictedByFunctionality, so the base can mark
            // it for restricted licences, while the click handler repeats the check.
            checkOnlineBarButton = AddNewRibbonButton("MI_CheckOnline", "CompanyCheckInfoOnline", checkInformationGroup, (sender, e) =>
            {
                // The license check runs again on click, so a restricted user gets the upgrade
                // prompt and no lookup is made.
                if (ItemStore.UserLicenseHelper.ShowUpgradeLicenceWhenFunctionalityIsRestricted(Functionality.CompaniesBussinesRegisterApiIntegration))
                {
                    return;
                }
                classicItemDetailContainer.LoadCompanyInformationsFromTaxRegister();
            }, restrictedByFunctionality: Functionality.CompaniesBussinesRegisterApiIntegration);
        }

        private void OnCheckOnlineAvailabilityChanged(object sender, bool enabled)
        {
            // Availability can be reported before the ribbon button is created; those early
            // reports are ignored.
            if (checkOnlineBarButton == null) return;
            checkOnlineBarButton.Enabled = enabled;
        }

        /// <summary>
        /// Designer components are released only on explicit disposal; the base releases the rest
        /// in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both SetChildIndex calls move pTopInformation to the front, so pnlWorkflow docks to the
        /// top first and the Fill panel takes the remaining space. With Horizontal false, the
        /// panels stack vertically, giving the details 448 px above the grid tabs.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlWorkflow = new jalsaRenWorkflowView();
            this.pTopInformation = new TouchUIPanelControl();
            this.splitContainerControl = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
            this.classicItemDetailContainer = new ClassicItemDetailContainer();
            this.jalsaRenGridTabControl = new jalsaRenGridTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.pTopInformation)).BeginInit();
            this.pTopInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).BeginInit();
            this.splitContainerControl.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).BeginInit();
            this.splitContainerControl.Panel2.SuspendLayout();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlWorkflow
            // 
            this.pnlWorkflow.Dock = DockStyle.Top;
            this.pnlWorkflow.Location = new System.Drawing.Point(0, 187);
            this.pnlWorkflow.Name = "pnlWorkflow";
            this.pnlWorkflow.Size = new System.Drawing.Size(1014, 40);
            this.pnlWorkflow.TabIndex = 21;
            // 
            // pTopInformation
            // 
            this.pTopInformation.BorderStyle = BorderStyles.NoBorder;
            this.pTopInformation.Controls.Add(this.splitContainerControl);
            this.pTopInformation.Dock = DockStyle.Fill;
            this.pTopInformation.Location = new System.Drawing.Point(0, 227);
            this.pTopInformation.Name = "pTopInformation";
            this.pTopInformation.Size = new System.Drawing.Size(1014, 548);
            this.pTopInformation.TabIndex = 0;
            // 
            // splitContainerControl
            // 
            this.splitContainerControl.CollapsePanel = SplitCollapsePanel.Panel1;
            this.splitContainerControl.Dock = DockStyle.Fill;
            this.splitContainerControl.Horizontal = false;
            this.splitContainerControl.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl.Name = "splitContainerControl";
            this.splitContainerControl.Panel1.AutoScroll = true;
            this.splitContainerControl.Panel1.Controls.Add(this.classicItemDetailContainer);
            this.splitContainerControl.Panel2.Controls.Add(this.jalsaRenGridTabControl);
            this.splitContainerControl.RegistryName = "RelationGridTabs";
            this.splitContainerControl.Size = new System.Drawing.Size(1014, 548);
            this.splitContainerControl.SplitterPosition = 448;
            this.splitContainerControl.TabIndex = 5;
            // 
            // classicItemDetailContainer
            // 
            this.classicItemDetailContainer.Dock = DockStyle.Fill;
            this.classicItemDetailContainer.Location = new System.Drawing.Point(0, 0);
            this.classicItemDetailContainer.Name = "classicItemDetailContainer";
            this.classicItemDetailContainer.Size = new System.Drawing.Size(1014, 448);
            this.classicItemDetailContainer.TabIndex = 0;
            // 
            // jalsaRenGridTabControl
            // 
            this.jalsaRenGridTabControl.BorderStyle = BorderStyles.UltraFlat;
            this.jalsaRenGridTabControl.Dock = DockStyle.Fill;
            this.jalsaRenGridTabControl.Location = new System.Drawing.Point(0, 0);
            this.jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
            this.jalsaRenGridTabControl.Size = new System.Drawing.Size(1014, 90);
            this.jalsaRenGridTabControl.TabIndex = 0;
            this.jalsaRenGridTabControl.TabStop = false;
            // 
            // EFCompanyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 799);
            this.Controls.Add(this.pTopInformation);
            this.Controls.Add(this.pnlWorkflow);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "EFCompanyForm";
            this.Text = "EFCompanyForm";
            this.Controls.SetChildIndex(this.pnlWorkflow, 0);
            this.Controls.SetChildIndex(this.pTopInformation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pTopInformation)).EndInit();
            this.pTopInformation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).EndInit();
            this.splitContainerControl.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).EndInit();
            this.splitContainerControl.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
