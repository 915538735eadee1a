using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Administration.Wizard
{
    partial class WizardForm
    {
        #region Members...

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private LangButton btnNext;
        private WizardBanner wizardBanner;
        private DividingLine dividingLine;
        private PanelControl pnlPages;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        protected DevExpress.XtraBars.BarManager barManager;
        private PanelControl pnlBottom;
        private LangButton btnPrevious;
        private LangButton btnCancel;
        private LangButton btnFinish;

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btnCancel = new LangButton();
            btnNext = new LangButton();
            btnPrevious = new LangButton();
            btnFinish = new LangButton();
            dividingLine = new DividingLine();
            wizardBanner = new WizardBanner();
            pnlPages = new PanelControl();
            barManager = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            pnlBottom = new PanelControl();
            ((System.ComponentModel.ISupportInitialize)(pnlPages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pnlBottom)).BeginInit();
            pnlBottom.SuspendLayout();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(394, 13);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(78, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            btnCancel.Translate = "Cancel";
            // 
            // btnNext
            // 
            btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnNext.Location = new Point(306, 13);
            btnNext.Name = "btnNext";
            btnNext.Size = new Size(75, 23);
            btnNext.TabIndex = 3;
            btnNext.Text = "Next";
            btnNext.Translate = "Next";
            btnNext.Click += new System.EventHandler(btnNext_Click);
            // 
            // btnPrevious
            // 
            btnPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnPrevious.Location = new Point(222, 13);
            btnPrevious.Name = "btnPrevious";
            btnPrevious.Size = new Size(78, 23);
            btnPrevious.TabIndex = 2;
            btnPrevious.Text = "Previous";
            btnPrevious.Translate = "Previous";
            btnPrevious.Click += new System.EventHandler(btnPrevious_Click);
            // 
            // btnFinish
            // 
            btnFinish.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnFinish.Location = new Point(306, 13);
            btnFinish.Name = "btnFinish";
            btnFinish.Size = new Size(75, 23);
            btnFinish.TabIndex = 3;
            btnFinish.Text = "Finish";
            btnFinish.Translate = "Finish";
            btnFinish.Visible = false;
            btnFinish.Click += new System.EventHandler(btnFinish_Click);
            // 
            // dividingLine
            // 
            dividingLine.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dividingLine.Location = new Point(0, 0);
            dividingLine.Name = "dividingLine";
            dividingLine.Size = new Size(482, 9);
            dividingLine.TabIndex = 7;
            dividingLine.TabStop = false;
            // 
            // wizardBanner
            // 
            wizardBanner.BannerTitle = "Banner Title";
            wizardBanner.Dock = DockStyle.Top;
            wizardBanner.Location = new Point(0, 0);
            wizardBanner.Name = "wizardBanner";
            wizardBanner.Size = new Size(484, 60);
            wizardBanner.TabIndex = 0;
            wizardBanner.TabStop = false;
            // 
            // pnlPages
            // 
            pnlPages.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlPages.Dock = DockStyle.Fill;
            pnlPages.Location = new Point(0, 60);
            pnlPages.Name = "pnlPages";
            pnlPages.Padding = new Padding(12, 6, 12, 6);
            pnlPages.Size = new Size(484, 307);
            pnlPages.TabIndex = 0;
            // 
            // barManager
            // 
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.Form = this;
            barManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = barManager;
            barDockControlTop.Size = new Size(484, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 415);
            barDockControlBottom.Manager = barManager;
            barDockControlBottom.Size = new Size(484, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 0);
            barDockControlLeft.Manager = barManager;
            barDockControlLeft.Size = new Size(0, 415);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(484, 0);
            barDockControlRight.Manager = barManager;
            barDockControlRight.Size = new Size(0, 415);
            // 
            // pnlBottom
            // 
            pnlBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlBottom.Controls.Add(btnFinish);
            pnlBottom.Controls.Add(btnPrevious);
            pnlBottom.Controls.Add(btnNext);
            pnlBottom.Controls.Add(btnCancel);
            pnlBottom.Controls.Add(dividingLine);
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Location = new Point(0, 367);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new Size(484, 48);
            pnlBottom.TabIndex = 12;
            // 
            // WizardForm
            // 
            AcceptButton = btnNext;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(484, 415);
            Controls.Add(pnlPages);
            Controls.Add(wizardBanner);
            Controls.Add(pnlBottom);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(490, 440);
            Name = "WizardForm";
            Text = "WizardForm";
            HelpButtonClicked += new System.ComponentModel.CancelEventHandler(WizardForm_HelpButtonClicked);
            Load += new System.EventHandler(WizardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(pnlPages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pnlBottom)).EndInit();
            pnlBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
