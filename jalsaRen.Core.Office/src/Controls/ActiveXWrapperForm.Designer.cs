namespace jalsaRen.Core.Office.Controls
{
	using System.ComponentModel;
	using System.Windows.Forms;

	using DevExpress.Utils;
	using DevExpress.XtraBars;
	using DevExpress.XtraBars.Ribbon;

	using jalsaRen.Core.GUI.Bars.Ribbon;

	using RibbonControl = jalsaRen.Core.GUI.Bars.Ribbon.RibbonControl;

	partial class ActiveXWrapperForm
	{
		private IContainer components;
		private RibbonControl ribbonControl;
		private ImageCollection imageCollection;
		private ImageCollection largeImageCollection;
		private BarAndDockingController barAndDockingController;
		private ApplicationMenu ApplicationMenu;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(Controls.ActiveXWrapperForm));

			this.ribbonControl = new RibbonControl();
			this.ApplicationMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
			this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
			this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
			this.largeImageCollection = new DevExpress.Utils.ImageCollection(this.components);

			((System.ComponentModel.ISupportInitialize)this.ribbonControl).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.ApplicationMenu).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.barAndDockingController).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.imageCollection).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.largeImageCollection).BeginInit();
			this.SuspendLayout();

			this.ribbonControl.ApplicationButtonDropDownControl = this.ApplicationMenu;
			this.ribbonControl.ApplicationButtonImageOptions.Image =
				((System.Drawing.Image)(resources.GetObject("ribbonControl.ApplicationButtonImageOptions.Image")));
			this.ribbonControl.AutoHideEmptyItems = true;
			this.ribbonControl.Controller = this.barAndDockingController;
			this.ribbonControl.ExpandCollapseItem.Id = 0;
			this.ribbonControl.Images = this.imageCollection;
			this.ribbonControl.Items.AddRange(new BarItem[] {
				this.ribbonControl.ExpandCollapseItem,
				this.ribbonControl.SearchEditItem
			});
			this.ribbonControl.ItemsVertAlign = DevExpress.Utils.VertAlignment.Top;
			this.ribbonControl.LargeImages = this.largeImageCollection;
			this.ribbonControl.Location = new System.Drawing.Point(0, 0);
			this.ribbonControl.MaxItemId = 1;
			this.ribbonControl.Name = "ribbonControl";
			this.ribbonControl.ShowToolbarCustomizeItem = false;
			this.ribbonControl.Size = new System.Drawing.Size(1084, 58);
			this.ribbonControl.Toolbar.ShowCustomizeItem = false;

			this.ApplicationMenu.Name = "ApplicationMenu";
			this.ApplicationMenu.Ribbon = this.ribbonControl;
			this.ApplicationMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.OnBeforeApplicationMenuPopup);

			// 
			// imageCollection
			// 
			this.imageCollection.ImageStream =
				((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
			this.imageCollection.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// largeImageCollection
			// 
			this.largeImageCollection.ImageSize = new System.Drawing.Size(32, 32);
			this.largeImageCollection.ImageStream =
				((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("largeImageCollection.ImageStream")));
			this.largeImageCollection.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// ActiveXWrapperForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1084, 561);
			this.Controls.Add(this.ribbonControl);
			this.Name = "ActiveXWrapperForm";
			this.MinimumSize = new System.Drawing.Size(400, 400);
			this.Ribbon = this.ribbonControl;
			this.Text = "jalsaRen-CRM";
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ApplicationMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.largeImageCollection)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
