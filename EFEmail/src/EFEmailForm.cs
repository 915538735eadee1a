/*
 * Builds the email editor window and its ribbon actions. Its layout has a workflow strip docked at
 * the top and, below it, a split pane with the item details above and the related-item grid tabs
 * underneath. The ribbon buttons pass the form's item store and current item (diItem) to the
 * static EFEmailModule helpers. The open button opens the email file only after the item has
 * saved. The reply, reply-all and forward buttons are added only when the Outlook connection is
 * not the web version.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using jalsaRen.Core.Data;

// ReSharper disable once CheckNamespace
namespace EFEmail
{
    using jalsaRen.Core.GUI.Forms;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.GUI.Interfaces;

    /// <summary>
    /// GUI form for emails.
    /// </summary>
    public class EFEmailForm : OutlookForm
    {
        private const int OPEN_EMAIL_TIMEOUT = 3000;

        private System.ComponentModel.IContainer components;

        private jalsaRen.Core.GUI.jalsaRenWorkflowView pnlWorkflow;
        private jalsaRen.Core.GUI.Common.Editors.PanelControl panel;
        private jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl splitContainerControl;
        private jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl jalsaRenGridTabControl;
        private Layout.ClassicItemDetailContainer itemDetailContainer;

        /// <summary>
        /// Constructs class instance.
        /// </summary>
        /// <param name="itemStore"></param>
        /// <param name="formManager"></param>
        /// <param name="parameters">Form's agruments.</param>
        /// <param name="itemGuid">item GUID.</param>
        /// <param name="isPrintOnly"></param>
        public EFEmailForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
            : base(itemStore, "Emails", formManager, parameters, itemGuid, isPrintOnly)
        {
            // Builds the control tree described in the designer region; it runs after the base
            // constructor has set up the item store and the item.
            InitializeComponent();
        }

        /// <summary>
        /// Add ribbon buttons to page.
        /// </summary>
        protected override void OnCreateAdditionalRibbonButton()
        {
            // The open-email group is added before the web check, so the open button exists in
            // every Outlook version.
            var openEmailGroup = AddNewRibbonGroup("MG_Emails");
            AddNewRibbonButton(
                "OPEN_EMAIL",
                "OpenEmail",
                openEmailGroup,
                OnOpenAttachment,
                RibbonItemStyles.Large);

            // The web version gets only the open button, because the respond handlers need a
            // desktop Outlook instance that can load a mail file and display a reply window.
            if (jalsaRen.Core.OutlookAccess.OutlookApplicationManager.Instance.OutlookVersionType == jalsaRen.Core.Enums.OfficeVersionType.Web)
            {
                return;
            }

            // One group holds reply, reply-all and forward, and all three share the same large and
            // small-with-text styles.
            var getWorkFlowGroup = AddNewRibbonGroup("MG_Respond", null, 1);
            const RibbonItemStyles ribbonItemStyles = RibbonItemStyles.Large | RibbonItemStyles.SmallWithText;
            AddNewRibbonButton("MENU_ITEM_EMAIL_REPLY", "EmailReply", getWorkFlowGroup, OnShowEmailReply, ribbonItemStyles);
            AddNewRibbonButton("MENU_ITEM_EMAIL_REPLY_TO_ALL", "EmailReplyAll", getWorkFlowGroup, OnShowEmailReplyToAll, ribbonItemStyles);
            AddNewRibbonButton("MENU_ITEM_EMAIL_FORWARD", "EmailForward", getWorkFlowGroup, OnShowEmailForward, ribbonItemStyles);
        }

        private void OnShowEmailReply(object sender, ItemClickEventArgs e)
        {
            EFEmailModule.ShowEmailReply(ItemStore, jalsaRen.Core.OutlookAccess.OutlookApplicationManager.Instance, diItem);
        }

        private void OnShowEmailReplyToAll(object sender, ItemClickEventArgs e)
        {
            EFEmailModule.ShowEmailReplyToAll(ItemStore, jalsaRen.Core.OutlookAccess.OutlookApplicationManager.Instance, diItem);
        }

        private void OnShowEmailForward(object sender, ItemClickEventArgs e)
        {
            EFEmailModule.ShowEmailForward(ItemStore, jalsaRen.Core.OutlookAccess.OutlookApplicationManager.Instance, diItem);
        }

        private void OnOpenAttachment(object sender, ItemClickEventArgs e)
        {
            // The item is saved before its email file is opened; if the save reports failure,
            // nothing is opened.
            var isValuesSaved = SaveItem(false, true, true);
            if (!isValuesSaved)
            {
                return;
            }

            // The form itself is passed as the progress display, so a download from the server
            // reports its progress on this window.
            EFEmailModule.OpenMail(ItemStore, diItem, this);
        }

        /// <summary>
        /// Clean resourcses.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only for explicit disposal, not when called
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The workflow view docks to the top and the panel fills the rest. Inside the panel, the
        /// non-horizontal split container stacks the detail container (Panel1, collapsible,
        /// splitter at 257) above the grid tabs (Panel2). SetChildIndex keeps that docking order.
        /// </summary>
        private void InitializeComponent()
        {
			this.pnlWorkflow = new jalsaRen.Core.GUI.jalsaRenWorkflowView();
			this.panel = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
			this.splitContainerControl = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
			this.itemDetailContainer = new EFEmail.Layout.ClassicItemDetailContainer();
			this.jalsaRenGridTabControl = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
			((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
			this.panel.SuspendLayout();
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
			this.pnlWorkflow.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlWorkflow.Location = new System.Drawing.Point(0, 187);
			this.pnlWorkflow.Name = "pnlWorkflow";
			this.pnlWorkflow.Size = new System.Drawing.Size(804, 40);
			this.pnlWorkflow.TabIndex = 21;
			// 
			// panel
			// 
			this.panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panel.Controls.Add(this.splitContainerControl);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 227);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(804, 350);
			this.panel.TabIndex = 0;
			// 
			// splitContainerControl
			// 
			this.splitContainerControl.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel1;
			this.splitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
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
			this.splitContainerControl.Size = new System.Drawing.Size(804, 350);
			this.splitContainerControl.SplitterPosition = 257;
			this.splitContainerControl.TabIndex = 1;
			// 
			// itemDetailContainer
			// 
			this.itemDetailContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.itemDetailContainer.Location = new System.Drawing.Point(0, 0);
			this.itemDetailContainer.Name = "itemDetailContainer";
			this.itemDetailContainer.Size = new System.Drawing.Size(804, 257);
			this.itemDetailContainer.TabIndex = 1;
			// 
			// jalsaRenGridTabControl
			// 
			this.jalsaRenGridTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.jalsaRenGridTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.jalsaRenGridTabControl.Location = new System.Drawing.Point(0, 0);
			this.jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
			this.jalsaRenGridTabControl.Size = new System.Drawing.Size(804, 83);
			this.jalsaRenGridTabControl.TabIndex = 0;
			this.jalsaRenGridTabControl.TabStop = false;
			// 
			// EFEmailForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(804, 601);
			this.Controls.Add(this.panel);
			this.Controls.Add(this.pnlWorkflow);
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "EFEmailForm";
			this.Text = "EFEmailForm";
			this.Controls.SetChildIndex(this.pnlWorkflow, 0);
			this.Controls.SetChildIndex(this.panel, 0);
			((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
			this.panel.ResumeLayout(false);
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
    }
}
