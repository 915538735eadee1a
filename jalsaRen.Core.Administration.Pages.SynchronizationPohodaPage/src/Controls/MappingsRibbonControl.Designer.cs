namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    partial class MappingsRibbonControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingsRibbonControl));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.ribbonControl = new jalsaRen.Core.GUI.Bars.Ribbon.RibbonControl();
            this.barButtonItemResetToDefaultOnAllModules = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetToDefaultOnCurrentModule = new DevExpress.XtraBars.BarButtonItem();
            this.largeImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.ribbonPageCategory1 = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupMappings = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.propertiesBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.largeImageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ribbonControl.ApplicationButtonImageOptions.Image")));
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.barButtonItemResetToDefaultOnAllModules,
            this.barButtonItemResetToDefaultOnCurrentModule});
            this.ribbonControl.LargeImages = this.largeImageCollection;
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 8;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.ribbonPageCategory1});
            this.ribbonControl.Size = new System.Drawing.Size(539, 141);
            // 
            // barButtonItemResetToDefaultOnAllModules
            // 
            this.barButtonItemResetToDefaultOnAllModules.Caption = "RI_ResetAllModulesToDefault";
            this.barButtonItemResetToDefaultOnAllModules.Enabled = false;
            this.barButtonItemResetToDefaultOnAllModules.Id = 3;
            this.barButtonItemResetToDefaultOnAllModules.ImageOptions.LargeImageIndex = 1;
            this.barButtonItemResetToDefaultOnAllModules.Name = "barButtonItemResetToDefaultOnAllModules";
            this.barButtonItemResetToDefaultOnAllModules.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem1.Text = "Reset mappings to default on all modules.";
            superToolTip1.Items.Add(toolTipItem1);
            this.barButtonItemResetToDefaultOnAllModules.SuperTip = superToolTip1;
            // 
            // barButtonItemResetToDefaultOnCurrentModule
            // 
            this.barButtonItemResetToDefaultOnCurrentModule.Caption = "RI_ResetModuleToDefault";
            this.barButtonItemResetToDefaultOnCurrentModule.Enabled = false;
            this.barButtonItemResetToDefaultOnCurrentModule.Id = 4;
            this.barButtonItemResetToDefaultOnCurrentModule.ImageOptions.LargeImageIndex = 0;
            this.barButtonItemResetToDefaultOnCurrentModule.Name = "barButtonItemResetToDefaultOnCurrentModule";
            this.barButtonItemResetToDefaultOnCurrentModule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem2.Text = "Resets mappings to default on current module.";
            superToolTip2.Items.Add(toolTipItem2);
            this.barButtonItemResetToDefaultOnCurrentModule.SuperTip = superToolTip2;
            // 
            // largeImageCollection
            // 
            this.largeImageCollection.ImageSize = new System.Drawing.Size(32, 32);
            this.largeImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("largeImageCollection.ImageStream")));
            // 
            // ribbonPageCategory1
            // 
            this.ribbonPageCategory1.Name = "ribbonPageCategory1";
            this.ribbonPageCategory1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonPageCategory1.Text = "Pohoda";
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupMappings});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "RP_Designer";
            // 
            // ribbonPageGroupMappings
            // 
            this.ribbonPageGroupMappings.ItemLinks.Add(this.barButtonItemResetToDefaultOnCurrentModule, true);
            this.ribbonPageGroupMappings.ItemLinks.Add(this.barButtonItemResetToDefaultOnAllModules);
            this.ribbonPageGroupMappings.Name = "ribbonPageGroupMappings";
            this.ribbonPageGroupMappings.ShowCaptionButton = false;
            this.ribbonPageGroupMappings.Text = "RG_Mapping";
            // 
            // propertiesBarButtonItem
            // 
            this.propertiesBarButtonItem.Caption = "Properties";
            this.propertiesBarButtonItem.Enabled = false;
            this.propertiesBarButtonItem.Id = 2;
            this.propertiesBarButtonItem.Name = "propertiesBarButtonItem";
            this.propertiesBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // MappingsRibbonControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ribbonControl);
            this.Name = "MappingsRibbonControl";
            this.Size = new System.Drawing.Size(539, 157);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.largeImageCollection)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private jalsaRen.Core.GUI.Bars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory ribbonPageCategory1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupMappings;
        private DevExpress.XtraBars.BarButtonItem barButtonItemResetToDefaultOnAllModules;
        private DevExpress.XtraBars.BarButtonItem barButtonItemResetToDefaultOnCurrentModule;
        private DevExpress.Utils.ImageCollection largeImageCollection;
        private DevExpress.XtraBars.BarButtonItem propertiesBarButtonItem;
    }
}
