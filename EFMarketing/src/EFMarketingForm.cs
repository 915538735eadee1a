/*
 * Drives the form for one marketing item: it adds a ribbon group with a marketing-list button, an
 * Actions drop-down and a results button, and keeps those buttons enabled in step with the item.
 * Button states are worked out by RefreshButtonsEnabledState on Load, after every refresh and each
 * time the Actions menu opens. Before that, the menu handler disables its entries when the item is
 * unsaved or has no marketing-list rows. Mail merge and bulk mail share one caption key, and the
 * item type editor decides which of the two is visible. Clicks pass the work to the detail
 * container, the module's statistics view or the import manager.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Bars.Menu;
using jalsaRen.Core.GUI.DataImport;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;

namespace EFMarketing
{
    /// <summary>
    /// Marketing í½ē√ì·
    /// </summary>
    public class EFMarketingForm : OutlookForm
    {
        private BarButtonItem btnMailMerge;
        private BarButtonItem btnSendBulkMail;
        /// <summary>
        /// Stays null when the user cannot open the MarketingList module, so every use of it checks
        /// for null first.
        /// </summary>
        private BarButtonItem btnEditMarketingList;
        private BarButtonItem btnImportResponses;
        private BarButtonItem barButtonAction;
        private BarButtonItem barButtonCheckMarketingResults;

        private jalsaRenWorkflowView ucWorkflowView;
        private jalsaRen.Core.GUI.Common.Editors.PanelControl mainPanel;
        private jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl splitContainerControl;
        private jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl jalsaRenGridTabControl;
        private EFMarketing.Layout.ClassicItemDetailContainer itemDetailContainer;
        private IContainer components = null;

        /// <summary>
        /// Marketing í½ē√ì·
        /// </summary>
        public EFMarketingForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false) : base(itemStore, "Marketing", formManager, parameters, itemGuid, isPrintOnly) {
            // Runs before the handlers below so that the controls they touch already exist.
            InitializeComponent();
            Load += (sender, e) => RefreshButtonsEnabledState();
            AfterRefreshed += OnAfterRefreshed;
            // A campaign item shows bulk mail and hides mail merge, and any other type does the
            // reverse, so the two are never visible together.
            ItemDetailContainer.ItemTypeControl.EditValueChanged += (sender, e) =>
            {
                bool isCampaign = ((Layout.ItemDetailContainerBase)ItemDetailContainer).IsMarketingEmailCampaign();
                btnMailMerge.Visibility = isCampaign ? BarItemVisibility.Never : BarItemVisibility.Always;
                btnSendBulkMail.Visibility = isCampaign ? BarItemVisibility.Always : BarItemVisibility.Never;
            };
        }


        /// <summary>
        /// The three action buttons are created with no ribbon group, so they appear only through
        /// the popup menu; they must exist before the ItemLinks.Add calls below link them in.
        /// </summary>
        protected override void OnCreateAdditionalRibbonButton()
        {

            var pageGroup = AddNewRibbonGroup("MG_Marketing", null, null, false);
            if (PermissionsManager.IsModuleAccessible("MarketingList", false))
                btnEditMarketingList = AddNewRibbonButton("EDIT_MARKETING_LIST", "MarketingList", pageGroup, barButtonEditMarketingList_ItemClick, RibbonItemStyles.Large);
            barButtonAction = AddNewRibbonButton("ACTION", "Actions", pageGroup, barButtonAction_ItemClick, RibbonItemStyles.Large);
            barButtonAction.ButtonStyle = BarButtonStyle.DropDown;
            BarLinkContainerItem smMarketing = new BarLinkContainerItem();
            // Both buttons use the same caption key and differ only in handler and Functionality
            // value; the item type handler in the constructor picks the visible one.
            btnMailMerge = AddNewRibbonButton("START_MAIL_MERGE", "SendMail", null, mailMerge_ItemClick, RibbonItemStyles.SmallWithText, -1, null, Functionality.WordEmailMerge);
            btnSendBulkMail = AddNewRibbonButton("START_MAIL_MERGE", "SendMail", null, sendBulkEmail_ItemClick, RibbonItemStyles.SmallWithText, -1, null, Functionality.ProfessionalEmailCampaigns);
            btnImportResponses = AddNewRibbonButton("IMPORT_RESPONSES", null, null, importResponsesAction_ItemClick, RibbonItemStyles.Large);

            FunctionalityRestrictingPopupMenu popupMenu = new FunctionalityRestrictingPopupMenu(Ribbon.Manager) { Ribbon = Ribbon };
            popupMenu.Popup += OnActionsPopup;
            popupMenu.ItemLinks.Add(btnMailMerge);
            popupMenu.ItemLinks.Add(btnSendBulkMail);
            popupMenu.ItemLinks.Add(AddNewRibbonButton("PRINT_LABELS", null, null, OnPrintLabelsItemClick, RibbonItemStyles.Large, -1, null, Functionality.PrintLabels));
            popupMenu.ItemLinks.Add(AddNewRibbonButton("PRINT_ENVELOPES", null, null, OnPrintEnvelopesItemClick, RibbonItemStyles.Large, -1, null, Functionality.PrintEnvelopes));
            // The true argument starts a new group in the menu, separating response import from
            // the send and print actions.
            popupMenu.ItemLinks.Add(btnImportResponses, true);
            // The menu opens either from the drop-down arrow or from the button's own click in
            // barButtonAction_ItemClick.
            barButtonAction.DropDownControl = popupMenu;
            barButtonCheckMarketingResults = AddNewRibbonButton("CheckMarketingResults", "MarketingStatistics", pageGroup, OnCheckMarketingResultsClick, RibbonItemStyles.Large,-1, null, Functionality.ProfessionalEmailCampaignsAdvancedStatistics);


        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose, not from a finalizer.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainPanel = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            this.splitContainerControl = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
            this.jalsaRenGridTabControl = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
            this.ucWorkflowView = new jalsaRenWorkflowView();
            this.itemDetailContainer = new EFMarketing.Layout.ClassicItemDetailContainer();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).BeginInit();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).BeginInit();
            this.splitContainerControl.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).BeginInit();
            this.splitContainerControl.Panel2.SuspendLayout();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mainPanel.Controls.Add(this.splitContainerControl);
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 219);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(924, 378);
            this.mainPanel.TabIndex = 1;
            // 
            // splitContainerControl
            // 
            this.splitContainerControl.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel1;
            this.splitContainerControl.Dock = DockStyle.Fill;
            this.splitContainerControl.Horizontal = false;
            this.splitContainerControl.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            this.splitContainerControl.Panel1.AutoScroll = true;
            this.splitContainerControl.Panel1.Controls.Add(this.itemDetailContainer);
            // 
            // splitContainerControl.Panel2
            // 
            this.splitContainerControl.Panel2.Controls.Add(this.jalsaRenGridTabControl);
            this.splitContainerControl.RegistryName = "RelationGridTabs";
            this.splitContainerControl.Size = new System.Drawing.Size(924, 378);
            this.splitContainerControl.SplitterPosition = 217;
            this.splitContainerControl.TabIndex = 3;
            // 
            // jalsaRenGridTabControl
            // 
            this.jalsaRenGridTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.jalsaRenGridTabControl.Dock = DockStyle.Fill;
            this.jalsaRenGridTabControl.Location = new System.Drawing.Point(0, 0);
            this.jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
            this.jalsaRenGridTabControl.Size = new System.Drawing.Size(924, 151);
            this.jalsaRenGridTabControl.TabIndex = 0;
            this.jalsaRenGridTabControl.TabStop = false;
            // 
            // ucWorkflowView
            // 
            this.ucWorkflowView.Dock = DockStyle.Top;
            this.ucWorkflowView.Location = new System.Drawing.Point(0, 187);
            this.ucWorkflowView.Name = "ucWorkflowView";
            this.ucWorkflowView.Size = new System.Drawing.Size(924, 32);
            this.ucWorkflowView.TabIndex = 0;
            // 
            // itemDetailContainer
            // 
            this.itemDetailContainer.Dock = DockStyle.Fill;
            this.itemDetailContainer.Location = new System.Drawing.Point(0, 0);
            this.itemDetailContainer.Name = "itemDetailContainer";
            this.itemDetailContainer.Size = new System.Drawing.Size(924, 217);
            this.itemDetailContainer.TabIndex = 21;
            // 
            // EFMarketingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(924, 621);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.ucWorkflowView);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "EFMarketingForm";
            this.Text = "EFMarketingForm";
            this.Controls.SetChildIndex(this.ucWorkflowView, 0);
            this.Controls.SetChildIndex(this.mainPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).EndInit();
            this.mainPanel.ResumeLayout(false);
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
        #endregion


        /// <summary>
        /// active is false for an unsaved item or a read-only form, and campaignSent is only looked
        /// up when active and the item is an Emailkampanecz campaign. Example: a saved, editable,
        /// sent campaign disables marketing-list editing and bulk mail, leaves mail merge and
        /// import enabled, and enables results if a hash exists.
        /// </summary>
        private void RefreshButtonsEnabledState()
        {
            bool active = true;
            bool campaignSent = false;
            bool isEmailkampaneCampaign = MarketingHelper.IsEmailkampaneczCampaign(DataItem, ItemStore);
            if (!DataItemCreated || !this.IsEditable())
            {
                active = false;
            }
            else if (isEmailkampaneCampaign)
            {
                campaignSent = MarketingHelper.IsEmailkampaneczCampaignSent(DataItem, ItemStore);
            }

            // Null when the module is not accessible, as set in OnCreateAdditionalRibbonButton.
            if (btnEditMarketingList != null)
            {
                btnEditMarketingList.Enabled = active && !campaignSent;
            }
            // Here & binds tighter than &&, so GetCampaignHash is only called when the item is
            // created and the campaign is sent.
            barButtonCheckMarketingResults.Enabled = DataItemCreated & campaignSent && !string.IsNullOrEmpty(itemDetailContainer.GetCampaignHash());
            btnImportResponses.Enabled = active;
            btnMailMerge.Enabled = active;
            btnSendBulkMail.Enabled = active && !campaignSent;
        }

       

        #region Event handlers


        /// <summary>
        /// Repaints the workflow strip and then recomputes the buttons against the refreshed item.
        /// </summary>
        private void OnAfterRefreshed(object sender, RefreshFormEventArgs e) {
            ucWorkflowView.Invalidate();
            RefreshButtonsEnabledState();
        }

        /// <summary>
        /// Runs on every opening of the Actions menu, so the contact count is read from the store
        /// fresh each time rather than cached.
        /// </summary>
        private void OnActionsPopup(object sender, EventArgs e)
        {
            var popupMenu = (PopupMenu)sender;
            // Counts the rows in "MarketingList" linked to this item; a campaign with zero
            // contacts leaves every action of the menu disabled, even when the item is saved.
            int contactCount = ItemStore.CountItems($"MarketingGUID = '{ItemGuid}'", "MarketingList");
            bool isSaved = DataItemCreated && contactCount > 0;
            foreach (var link in popupMenu.ItemLinks)
            {
                // Buttons linked straight onto the menu are set here, buttons nested inside link
                // containers in the loop below.
                if (link is BarButtonItemLink directItemLink && directItemLink.Item != null) directItemLink.Item.Enabled = isSaved;
                // Only link containers go on to the nested loop; any other link was handled on the
                // line above.
                if (!(link is BarLinkContainerItemLink linkContainerItem)) continue;
                if (linkContainerItem.Item == null) continue;
                foreach (var containerItemLink in linkContainerItem.Item.ItemLinks)
                {
                    if (!(containerItemLink is BarButtonItemLink buttonItemLink)) continue;
                    if (buttonItemLink.Item == null) continue;
                    buttonItemLink.Item.Enabled = isSaved;
                }
            }
            // The actions that hang on the item's state and the user's rights take those states back.
            if (isSaved) RefreshButtonsEnabledState();
            // Bulk mail also requires the marketing-list button to be enabled. Example: a user
            // without MarketingList access has a null button, ?? gives false, and bulk mail stays
            // disabled however the item stands.
            btnSendBulkMail.Enabled &= (btnEditMarketingList?.Enabled ?? false);
        }

        /// <summary>
        /// These menu handlers hand straight to the detail container; the enabled states set above
        /// are what keep them from running on an unsaved or contactless item.
        /// </summary>
        private void mailMerge_ItemClick(object sender, ItemClickEventArgs e)
        {
            itemDetailContainer.MailMerge();
        }

        private void sendBulkEmail_ItemClick(object sender, ItemClickEventArgs e)
        {
            itemDetailContainer.SendBulkEmailThroughEmailkampane();
        }

        private void OnPrintEnvelopesItemClick(object sender, ItemClickEventArgs e)
        {
            itemDetailContainer.PrintEnvelopes();
        }

        private void OnPrintLabelsItemClick(object sender, ItemClickEventArgs e)
        {
            itemDetailContainer.PrintLabels();
        }
        private void barButtonAction_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Guards the cast below, since the drop-down is only assigned once
            // OnCreateAdditionalRibbonButton has run.
            if (barButtonAction.DropDownControl == null) return;
            // Anchors the menu at the bottom-left corner of the button's first on-screen link, so
            // it drops down directly under the button.
            Point position = new Point(e.Item.Links[0].ScreenBounds.Left, e.Item.Links[0].ScreenBounds.Bottom);
            (barButtonAction.DropDownControl as PopupMenu).ShowPopup(position);
        }

        #region Bar buttons event handlers

        /// <summary>
        /// Only reachable when btnEditMarketingList was created, that is when the module is
        /// accessible.
        /// </summary>
        private void barButtonEditMarketingList_ItemClick(object sender, ItemClickEventArgs e)
        {
            itemDetailContainer.ShowMarketingListDialog();
        }


        private void OnCheckMarketingResultsClick(object sender, ItemClickEventArgs e)
        {
            // Passes the store, the current item, the settings manager and this form to the
            // module's statistics view; the button is only enabled for a sent campaign with a
            // hash.
            EFMarketingModule.ShowCampaignStatistics(ItemStore, diItem, globalSettingsManager, this);
        }
        #endregion

        private void importResponsesAction_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Imports responses for the item shown in this form, with this form passed along to
            // the import manager.
            ImportManager.StartMarketingCampaignResponsesImport(DataItem, this);
        }
        #endregion

    }
}
