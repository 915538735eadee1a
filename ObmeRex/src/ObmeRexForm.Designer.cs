#region Using Directives

using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Resources;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Licence.Enumerations;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraRichEdit.Utils;
using jalsaRen.Core.GUI.SmartControls;
using System.Drawing;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Modules;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Data.Helpers;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors.DXErrorProvider;
#endregion

namespace ObmeRex
{
    public class ObmeRexForm : OutlookForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private BarButtonItem btnUpdateTeam;

        public ObmeRexForm(
          IUserLicenseLocalItemStore itemStore,
          IFormManager formManager,
          System.Collections.Hashtable parameters = null,
          Guid? itemGuid = null,
          bool isPrintOnly = false)
          : base(itemStore, "Projects", formManager, parameters, itemGuid, isPrintOnly) 
        {
            InitializeComponent();

            AfterRefreshed += new EventHandler<RefreshFormEventArgs>(OnFormRefreshed);
        }

        private void UpdateEditTeamEnabledState()
        {
            btnUpdateTeam.Enabled = DataItemCreated &&
                                  this.IsEditable() &&
                                  new ControlPermissions(ItemStore).IsFieldEditable(
                                      diItem, "Users", IsNewItem);
        }

        protected override void OnCreateAdditionalRibbonButton()
        {
            var pgTeam = AddNewRibbonGroup("MG_Team");

            btnUpdateTeam = AddNewRibbonButton(
            "EDIT_TEAM", "EditTeam", pgTeam,
                (sender, e) =>
                {
                    itemDetailContainer.ShowEditTeamDialog();
                    UpdateEditTeamButton();
                });

            DataItemCreatedChanged += (sender, e) =>
            {
               UpdateEditTeamButton();
            };
            UpdateEditTeamEnabledState();
        }

        void OnFormRefreshed(object sender, FormEventArgs e)
        {
            UpdateEditTeamButton();
        }
        
        private void UpdateEditTeamButton()
        {
            if (btnUpdateTeam == null)
            {
                return;
            }
            UpdateEditTeamEnabledState();
        }

        #region Component Designer generated code

        private TouchUIPanelControl pTopInformation;
        private jalsaRenWorkflowView ucWorkflowView;
        private jalsaRenSplitContainerControl splitContainerControl;
        private jalsaRenGridTabControl jalsaRenGridTabControl;
        private Layout.ClassicItemDetailContainer itemDetailContainer;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pTopInformation = new jalsaRen.Core.GUI.Common.Editors.TouchUIPanelControl();
            this.splitContainerControl = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
            this.jalsaRenGridTabControl = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
            this.ucWorkflowView = new jalsaRen.Core.GUI.jalsaRenWorkflowView();
            this.itemDetailContainer = new Layout.ClassicItemDetailContainer();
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
            // pTopInformation
            // 
            this.pTopInformation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pTopInformation.Controls.Add(this.splitContainerControl);
            this.pTopInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pTopInformation.Location = new System.Drawing.Point(0, 219);
            this.pTopInformation.Name = "pTopInformation";
            this.pTopInformation.Size = new System.Drawing.Size(984, 518);
            this.pTopInformation.TabIndex = 0;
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
            this.splitContainerControl.Size = new System.Drawing.Size(984, 518);
            this.splitContainerControl.SplitterPosition = 401;
            this.splitContainerControl.TabIndex = 6;
            // 
            // jalsaRenGridTabControl
            // 
            this.jalsaRenGridTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoOutsideTopSides;
            this.jalsaRenGridTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jalsaRenGridTabControl.Location = new System.Drawing.Point(0, 0);
            this.jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
            this.jalsaRenGridTabControl.Size = new System.Drawing.Size(984, 107);
            this.jalsaRenGridTabControl.TabIndex = 0;
            this.jalsaRenGridTabControl.TabStop = false;
            // 
            // ucWorkflowView
            // 
            this.ucWorkflowView.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucWorkflowView.Location = new System.Drawing.Point(0, 187);
            this.ucWorkflowView.Name = "ucWorkflowView";
            this.ucWorkflowView.Size = new System.Drawing.Size(984, 32);
            this.ucWorkflowView.TabIndex = 52;
            // 
            // itemDetailContainer
            // 
            this.itemDetailContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemDetailContainer.Location = new System.Drawing.Point(0, 0);
            this.itemDetailContainer.Name = "itemDetailContainer";
            this.itemDetailContainer.Size = new System.Drawing.Size(984, 401);
            this.itemDetailContainer.TabIndex = 1;
            // 
            // ObmeRexForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 761);
            this.Controls.Add(this.pTopInformation);
            this.Controls.Add(this.ucWorkflowView);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "ObmeRexForm";
            this.Text = "ObmeRexForm";
            this.Controls.SetChildIndex(this.ucWorkflowView, 0);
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

        #endregion

    }
}
