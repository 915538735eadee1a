namespace ZalteVel
{
    partial class ZalteVelForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pTopInformation = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            this.verticalSplitter = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
            this.itemDetailContainer = new ZalteVel.Layout.ClassicItemDetailContainer();
            this.gbxGrid = new ZalteVel.Controls.GoodsInCartGridGroupBox();
            this.pnlPrices = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            this.lcPrices = new DevExpress.XtraLayout.LayoutControl();
            this.nbPriceTotalExcludingVat = new ZalteVel.Controls.PriceTotalExcludingVatNumericBox();
            this.nbPaid = new ZalteVel.Controls.PaidNumericBox();
            this.nbForPayment = new ZalteVel.Controls.ForPaymentNumericBox();
            this.nbPriceTotal = new ZalteVel.Controls.PriceTotalNumericBox();
            this.layoutControlGroup3 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem12 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem13 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem14 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem15 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.pnlWorkflow = new jalsaRen.Core.GUI.jalsaRenWorkflowView();
            ((System.ComponentModel.ISupportInitialize)(this.pTopInformation)).BeginInit();
            this.pTopInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.verticalSplitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.verticalSplitter.Panel1)).BeginInit();
            this.verticalSplitter.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.verticalSplitter.Panel2)).BeginInit();
            this.verticalSplitter.Panel2.SuspendLayout();
            this.verticalSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPrices)).BeginInit();
            this.pnlPrices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcPrices)).BeginInit();
            this.lcPrices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            this.SuspendLayout();
            // 
            // pTopInformation
            // 
            this.pTopInformation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pTopInformation.Controls.Add(this.verticalSplitter);
            this.pTopInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pTopInformation.Location = new System.Drawing.Point(0, 219);
            this.pTopInformation.Name = "pTopInformation";
            this.pTopInformation.Size = new System.Drawing.Size(929, 394);
            this.pTopInformation.TabIndex = 0;
            // 
            // verticalSplitter
            // 
            this.verticalSplitter.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel1;
            this.verticalSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verticalSplitter.Horizontal = false;
            this.verticalSplitter.Location = new System.Drawing.Point(0, 0);
            this.verticalSplitter.Name = "verticalSplitter";
            // 
            // verticalSplitter.Panel1
            // 
            this.verticalSplitter.Panel1.AutoScroll = true;
            this.verticalSplitter.Panel1.Controls.Add(this.itemDetailContainer);
            this.verticalSplitter.Panel1.Text = "Form controls container";
            // 
            // verticalSplitter.Panel2
            // 
            this.verticalSplitter.Panel2.Controls.Add(this.gbxGrid);
            this.verticalSplitter.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.verticalSplitter.Panel2.Text = "Panel2";
            this.verticalSplitter.RegistryName = "VerticalSplitter";
            this.verticalSplitter.Size = new System.Drawing.Size(929, 394);
            this.verticalSplitter.SplitterPosition = 336;
            this.verticalSplitter.TabIndex = 51;
            this.verticalSplitter.TabStop = true;
            this.verticalSplitter.Text = "splitContainerControl1";
            // 
            // itemDetailContainer
            // 
            this.itemDetailContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemDetailContainer.Location = new System.Drawing.Point(0, 0);
            this.itemDetailContainer.Name = "itemDetailContainer";
            this.itemDetailContainer.Size = new System.Drawing.Size(929, 336);
            this.itemDetailContainer.TabIndex = 1;
            // 
            // gbxGrid
            // 
            this.gbxGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxGrid.Location = new System.Drawing.Point(0, 0);
            this.gbxGrid.Name = "gbxGrid";
            this.gbxGrid.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.gbxGrid.Size = new System.Drawing.Size(929, 45);
            this.gbxGrid.TabIndex = 0;
            this.gbxGrid.Text = "ChildContainerGridCaptionText";
            this.gbxGrid.Translate = "ChildContainerGridCaptionText";
            // 
            // pnlPrices
            // 
            this.pnlPrices.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlPrices.Controls.Add(this.lcPrices);
            this.pnlPrices.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPrices.Location = new System.Drawing.Point(0, 613);
            this.pnlPrices.Name = "pnlPrices";
            this.pnlPrices.Size = new System.Drawing.Size(929, 44);
            this.pnlPrices.TabIndex = 0;
            // 
            // lcPrices
            // 
            this.lcPrices.AllowCustomization = false;
            this.lcPrices.AutoScroll = false;
            this.lcPrices.Controls.Add(this.nbPriceTotalExcludingVat);
            this.lcPrices.Controls.Add(this.nbPaid);
            this.lcPrices.Controls.Add(this.nbForPayment);
            this.lcPrices.Controls.Add(this.nbPriceTotal);
            this.lcPrices.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lcPrices.Location = new System.Drawing.Point(0, 0);
            this.lcPrices.Name = "lcPrices";
            this.lcPrices.OptionsView.UseParentAutoScaleFactor = true;
            this.lcPrices.Root = this.layoutControlGroup3;
            this.lcPrices.Size = new System.Drawing.Size(929, 44);
            this.lcPrices.TabIndex = 0;
            this.lcPrices.Text = "layoutControl1";
            // 
            // nbPriceTotalExcludingVat
            // 
            this.nbPriceTotalExcludingVat.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.nbPriceTotalExcludingVat.Appearance.Options.UseBackColor = true;
            this.nbPriceTotalExcludingVat.CurrencyField = "CurrencyEn";
            this.nbPriceTotalExcludingVat.DisplayCurrencyEnum = false;
            this.nbPriceTotalExcludingVat.Field = "PriceTotalExcludingVAT";
            this.nbPriceTotalExcludingVat.Location = new System.Drawing.Point(258, 12);
            this.nbPriceTotalExcludingVat.Margin = new System.Windows.Forms.Padding(0);
            this.nbPriceTotalExcludingVat.MaximumSize = new System.Drawing.Size(114, 0);
            this.nbPriceTotalExcludingVat.MinimumSize = new System.Drawing.Size(114, 20);
            this.nbPriceTotalExcludingVat.Name = "nbPriceTotalExcludingVat";
            this.nbPriceTotalExcludingVat.Size = new System.Drawing.Size(114, 20);
            this.nbPriceTotalExcludingVat.TabIndex = 0;
            this.nbPriceTotalExcludingVat.TrackDateChanged = false;
            this.nbPriceTotalExcludingVat.ItemLockStatusChanged += new System.EventHandler(this.OnPriceTotalLockStatusChanged);
            // 
            // nbPaid
            // 
            this.nbPaid.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.nbPaid.Appearance.Options.UseBackColor = true;
            this.nbPaid.CurrencyField = "CurrencyEn";
            this.nbPaid.DisplayCurrencyEnum = false;
            this.nbPaid.Field = "Paid";
            this.nbPaid.Location = new System.Drawing.Point(605, 12);
            this.nbPaid.Margin = new System.Windows.Forms.Padding(0);
            this.nbPaid.MaximumSize = new System.Drawing.Size(114, 0);
            this.nbPaid.MinimumSize = new System.Drawing.Size(114, 20);
            this.nbPaid.Name = "nbPaid";
            this.nbPaid.Size = new System.Drawing.Size(114, 20);
            this.nbPaid.TabIndex = 2;
            this.nbPaid.TrackDateChanged = true;
            // 
            // nbForPayment
            // 
            this.nbForPayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.nbForPayment.Appearance.Options.UseBackColor = true;
            this.nbForPayment.CurrencyField = "CurrencyEn";
            this.nbForPayment.DisplayCurrencyEnum = false;
            this.nbForPayment.Field = "ForPayment";
            this.nbForPayment.Location = new System.Drawing.Point(803, 12);
            this.nbForPayment.Margin = new System.Windows.Forms.Padding(0);
            this.nbForPayment.MaximumSize = new System.Drawing.Size(114, 0);
            this.nbForPayment.MinimumSize = new System.Drawing.Size(114, 20);
            this.nbForPayment.Name = "nbForPayment";
            this.nbForPayment.Size = new System.Drawing.Size(114, 20);
            this.nbForPayment.TabIndex = 3;
            this.nbForPayment.TrackDateChanged = false;
            // 
            // nbPriceTotal
            // 
            this.nbPriceTotal.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.nbPriceTotal.Appearance.Options.UseBackColor = true;
            this.nbPriceTotal.CurrencyField = "CurrencyEn";
            this.nbPriceTotal.DisplayCurrencyEnum = false;
            this.nbPriceTotal.Field = "PriceTotal";
            this.nbPriceTotal.Location = new System.Drawing.Point(445, 12);
            this.nbPriceTotal.Margin = new System.Windows.Forms.Padding(0);
            this.nbPriceTotal.MaximumSize = new System.Drawing.Size(114, 0);
            this.nbPriceTotal.MinimumSize = new System.Drawing.Size(114, 20);
            this.nbPriceTotal.Name = "nbPriceTotal";
            this.nbPriceTotal.Size = new System.Drawing.Size(114, 20);
            this.nbPriceTotal.TabIndex = 1;
            this.nbPriceTotal.TrackDateChanged = true;
            this.nbPriceTotal.ItemLockStatusChanged += new System.EventHandler(this.OnPriceTotalLockStatusChanged);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.emptySpaceItem4,
            this.emptySpaceItem5,
            this.emptySpaceItem6,
            this.emptySpaceItem7});
            this.layoutControlGroup3.Name = "Root";
            this.layoutControlGroup3.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignWithChildren;
            this.layoutControlGroup3.Size = new System.Drawing.Size(929, 44);
            this.layoutControlGroup3.Text = "Summary";
            this.layoutControlGroup3.TextVisible = false;
            this.layoutControlGroup3.Translate = "Summary";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.nbPriceTotalExcludingVat;
            this.layoutControlItem12.Location = new System.Drawing.Point(123, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem12.Size = new System.Drawing.Size(241, 24);
            this.layoutControlItem12.Text = "PriceTotalExcludingVAT";
            this.layoutControlItem12.TextSize = new System.Drawing.Size(111, 13);
            this.layoutControlItem12.Translate = "PriceTotalExcludingVAT";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.nbPriceTotal;
            this.layoutControlItem13.Location = new System.Drawing.Point(374, 0);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutControlItem13.Size = new System.Drawing.Size(177, 24);
            this.layoutControlItem13.Text = "PriceTotal";
            this.layoutControlItem13.TextSize = new System.Drawing.Size(47, 13);
            this.layoutControlItem13.Translate = "PriceTotal";
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.nbPaid;
            this.layoutControlItem14.Location = new System.Drawing.Point(561, 0);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.OptionsTableLayoutItem.ColumnIndex = 3;
            this.layoutControlItem14.Size = new System.Drawing.Size(150, 24);
            this.layoutControlItem14.Text = "Paid";
            this.layoutControlItem14.TextSize = new System.Drawing.Size(20, 13);
            this.layoutControlItem14.Translate = "Paid";
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.nbForPayment;
            this.layoutControlItem15.Location = new System.Drawing.Point(721, 0);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.OptionsTableLayoutItem.ColumnIndex = 4;
            this.layoutControlItem15.Size = new System.Drawing.Size(188, 24);
            this.layoutControlItem15.Text = "ForPayment";
            this.layoutControlItem15.TextSize = new System.Drawing.Size(58, 13);
            this.layoutControlItem15.Translate = "ForPayment";
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(123, 24);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(364, 0);
            this.emptySpaceItem5.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(10, 24);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(551, 0);
            this.emptySpaceItem6.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem6.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(10, 24);
            this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(711, 0);
            this.emptySpaceItem7.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem7.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(10, 24);
            this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // pnlWorkflow
            // 
            this.pnlWorkflow.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlWorkflow.Location = new System.Drawing.Point(0, 187);
            this.pnlWorkflow.Name = "pnlWorkflow";
            this.pnlWorkflow.Size = new System.Drawing.Size(929, 32);
            this.pnlWorkflow.TabIndex = 0;
            this.pnlWorkflow.TabStop = false;
            // 
            // ZalteVelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(929, 681);
            this.Controls.Add(this.pTopInformation);
            this.Controls.Add(this.pnlPrices);
            this.Controls.Add(this.pnlWorkflow);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "ZalteVelForm";
            this.Text = "";
            this.Controls.SetChildIndex(this.pnlWorkflow, 0);
            this.Controls.SetChildIndex(this.pnlPrices, 0);
            this.Controls.SetChildIndex(this.pTopInformation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pTopInformation)).EndInit();
            this.pTopInformation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.verticalSplitter.Panel1)).EndInit();
            this.verticalSplitter.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.verticalSplitter.Panel2)).EndInit();
            this.verticalSplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.verticalSplitter)).EndInit();
            this.verticalSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbxGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPrices)).EndInit();
            this.pnlPrices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcPrices)).EndInit();
            this.lcPrices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private jalsaRen.Core.GUI.Common.Editors.PanelControl pTopInformation;
        private jalsaRen.Core.GUI.Common.Editors.PanelControl pnlPrices;
        private Controls.PaidNumericBox nbPaid;
        private Controls.PriceTotalNumericBox nbPriceTotal;
        private Controls.ForPaymentNumericBox nbForPayment;
        private Controls.PriceTotalExcludingVatNumericBox nbPriceTotalExcludingVat;
        private jalsaRen.Core.GUI.jalsaRenWorkflowView pnlWorkflow;
        private jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl verticalSplitter;
        private Controls.GoodsInCartGridGroupBox gbxGrid;
        private DevExpress.XtraLayout.LayoutControl lcPrices;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private Layout.ClassicItemDetailContainer itemDetailContainer;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem12;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem13;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem14;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem15;
    }
}
