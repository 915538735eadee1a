/*
 * Arranges the inherited editors and a rich-text note editor in one layout control of 700 by 188.
 * The first 350-wide group holds project, user and price. The second holds the note. The picture,
 * type and custom-fields items are created but kept among the layout's hidden items rather than in
 * either group.
 */
namespace JalriVan.Layout
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;

	
	
	using jalsaRen.Core.Data;
	using jalsaRen.Core.GUI;
	using jalsaRen.Core.GUI.Base;
	using jalsaRen.Core.GUI.Common;
	using jalsaRen.Core.GUI.Common.Lang;
	using jalsaRen.Core.Interfaces;
	using jalsaRen.Core.GUI.Interfaces;
	using jalsaRen.Core.GUI.Layout;
	using jalsaRen.Core.GUI.Lang;
	using jalsaRen.Core.GUI.WPF;
	using DevExpress.XtraEditors;
	using DevExpress.XtraLayout;

	using jalsaRen.Core.Extensions;
	
	using DevExpress.XtraLayout.Utils;
	using DevExpress.XtraRichEdit;

	/// <summary>
	/// Layout variant of the bonus detail form: basic information on the left, notes on the right,
	/// inside one layout control.
	/// </summary>
	public class ModernItemDetailContainer : ItemDetailContainerBase 
	{
        private jalsaRenRichEditWithToolBar txtNote;		
		private ModernLayoutControl layoutControl;
		private PrintableLangLayoutControlGroup layoutControlGroup1;
		private PrintableLangLayoutControlGroup layoutControlGroup2;
		private PictureLayoutControlItem lciPicture;		
		private LangLayoutControlItem layoutControlItem2;
		private LangLayoutControlItem layoutControlItem3;
		private LangLayoutControlItem layoutControlItem4;	
		private PrintableLangLayoutControlGroup layoutControlGroup4;
		private LangLayoutControlItem layoutControlItem11;
		private jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem5;
		private LangLayoutControlItem lciType;
		
		
		public ModernItemDetailContainer()
		{
			InitializeComponent();
		}
		
		
		/// <summary>
		/// Exposes the modern layout control as the form layout that the base class works with.
		/// </summary>
		public override jalsaRenOutlookFormLayoutControl LayoutControl
		{
			// The base class works with this layout control through this property.
			get { return this.layoutControl; }
		}

		/// <summary>
		/// Returns false, so initialization does not run when the parent form is assigned.
		/// </summary>
		protected override bool InitializeOnParentFormAssignment
		{
			get
			{
				return false;
			}
		}
		
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// The base constructor has already run, so the inherited editors exist and are only
		/// repositioned, resized and given this layout as style controller. Every layout item stays
		/// between BeginInit and EndInit with layout suspended, so its settings take effect
		/// together.
		/// </summary>
		private void InitializeComponent(){
			this.txtNote = new jalsaRen.Core.GUI.jalsaRenRichEditWithToolBar();
			this.layoutControl = new jalsaRen.Core.GUI.WPF.ModernLayoutControl();
			this.lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
			this.layoutControlItem5 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
			this.lciType = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlGroup4 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
			this.layoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
			this.SuspendLayout();
			this.crbPrice.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.crbPrice.Appearance.Options.UseBackColor = true;
			this.crbPrice.Location = new System.Drawing.Point(14, 152);
			this.crbPrice.Size = new System.Drawing.Size(322, 20);
			this.cboType.Size = new System.Drawing.Size(282, 20);
			this.cboType.StyleController = this.layoutControl;
			this.srtBonusUser.Location = new System.Drawing.Point(14, 105);
			this.srtBonusUser.Size = new System.Drawing.Size(322, 20);
			this.srtBonusUser.StyleController = this.layoutControl;
			this.srtBonusProject.Location = new System.Drawing.Point(14, 58);
			this.srtBonusProject.Size = new System.Drawing.Size(322, 20);
			this.srtBonusProject.StyleController = this.layoutControl;
			this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picPicture.Properties.Appearance.Options.UseBackColor = true;
			this.picPicture.StyleController = this.layoutControl;
			this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtNote.Location = new System.Drawing.Point(364, 35);
			this.txtNote.Name = "txtNote";
			this.txtNote.Size = new System.Drawing.Size(322, 139);
			this.txtNote.TabIndex = 4;
			this.layoutControl.AllowCustomization = false;
			this.layoutControl.Controls.Add(this.crbPrice);
			this.layoutControl.Controls.Add(this.cboType);
			this.layoutControl.Controls.Add(this.srtBonusUser);
			this.layoutControl.Controls.Add(this.srtBonusProject);
			this.layoutControl.Controls.Add(this.txtNote);
			this.layoutControl.Controls.Add(this.picPicture);
			this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
						this.lciPicture,
						this.layoutControlItem5,
						this.lciType});
			this.layoutControl.Location = new System.Drawing.Point(0, 0);
			this.layoutControl.Name = "layoutControl";
			this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
			this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
			this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
			this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
			this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl.Root = this.layoutControlGroup1;
			this.layoutControl.Size = new System.Drawing.Size(700, 188);
			this.layoutControl.TabIndex = 2;
			this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
			this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
			this.layoutControl.Controls.SetChildIndex(this.srtBonusProject, 0);
			this.layoutControl.Controls.SetChildIndex(this.srtBonusUser, 0);
			this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
			this.layoutControl.Controls.SetChildIndex(this.crbPrice, 0);
			this.lciPicture.Control = this.picPicture;
			this.lciPicture.Location = new System.Drawing.Point(585, 0);
			this.lciPicture.Name = "picPreviewitem";
			this.lciPicture.Size = new System.Drawing.Size(177, 235);
			this.lciPicture.Text = "picPreviewitem";
			this.lciPicture.TextSize = new System.Drawing.Size(0, 0);
			this.lciPicture.TextVisible = false;
			this.layoutControlItem5.Location = new System.Drawing.Point(431, 93);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(253, 101);
			this.lciType.Control = this.cboType;
			this.lciType.Location = new System.Drawing.Point(0, 348);
			this.lciType.Name = "lciType";
			this.lciType.Size = new System.Drawing.Size(947, 24);
			this.lciType.Text = "Type";
			this.lciType.Translate = "Type";
			this.lciType.TextLocation = DevExpress.Utils.Locations.Left;
			this.lciType.TextSize = new System.Drawing.Size(100, 13);
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
						this.layoutControlGroup2,
						this.layoutControlGroup4});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(700, 188);
			this.layoutControlGroup1.Text = "Root";
			this.layoutControlGroup1.TextVisible = false;
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
						this.layoutControlItem3,
						this.layoutControlItem4,
						this.layoutControlItem2});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup2.Name = "lgbBonusitem";
			this.layoutControlGroup2.Size = new System.Drawing.Size(350, 188);
			this.layoutControlGroup2.Text = "BasicInformation";
			this.layoutControlGroup2.Translate = "BasicInformation";
			this.layoutControlItem3.Control = this.srtBonusUser;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 47);
			this.layoutControlItem3.Name = "jalsaRenSingleRelationTextBoxitem";
			this.layoutControlItem3.Size = new System.Drawing.Size(326, 47);
			this.layoutControlItem3.Text = "User";
			this.layoutControlItem3.Translate = "User";
			this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem3.TextSize = new System.Drawing.Size(34, 13);
			this.layoutControlItem4.Control = this.srtBonusProject;
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem4.Name = "item0";
			this.layoutControlItem4.Size = new System.Drawing.Size(326, 47);
			this.layoutControlItem4.Text = "Project";
			this.layoutControlItem4.Translate = "Project";
			this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem4.TextSize = new System.Drawing.Size(34, 13);
			this.layoutControlItem2.Control = this.crbPrice;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 94);
			this.layoutControlItem2.Name = "jalsaRenCurrencyBoxitem";
			this.layoutControlItem2.Size = new System.Drawing.Size(326, 49);
			this.layoutControlItem2.Text = "Price";
			this.layoutControlItem2.Translate = "Price";
			this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutControlItem2.TextSize = new System.Drawing.Size(34, 13);
			this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
						this.layoutControlItem11});
			this.layoutControlGroup4.Location = new System.Drawing.Point(350, 0);
			this.layoutControlGroup4.Name = "layoutControlGroup4";
			this.layoutControlGroup4.Size = new System.Drawing.Size(350, 188);
			this.layoutControlGroup4.Text = "Note";
			this.layoutControlGroup4.Translate = "Note";
			this.layoutControlItem11.Control = this.txtNote;
			this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem11.Name = "layoutControlItem11";
			this.layoutControlItem11.Size = new System.Drawing.Size(326, 143);
			this.layoutControlItem11.Text = "Note";
			this.layoutControlItem11.Translate = "Note";
			this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.layoutControl);
			this.MinimumSize = new System.Drawing.Size(500, 188);
			this.Name = "ModernItemDetailContainer";
			this.Size = new System.Drawing.Size(700, 188);
			((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
			this.layoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
			this.ResumeLayout(false);

		}
	}


}
