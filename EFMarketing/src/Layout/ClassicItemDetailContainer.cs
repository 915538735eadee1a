/*
 * Builds the detail screen for a marketing item on one docked, 800×500 layout control. Basic info,
 * time and finance, and email campaign statistics groups run along the top, with a note editor
 * below and a custom fields panel on the right. InitializeComponent creates only the note editor
 * and the layout groups and items. It configures the other editors and adds them to the layout
 * control. Captions use Translate keys, and the layout keeps them rather than restoring item text
 * from saved layouts.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.SmartControls;

using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

#endregion


namespace EFMarketing.Layout
{
    /// <summary>
    /// Fő Item felület.
    /// </summary>
    public class ClassicItemDetailContainer : ItemDetailContainerBase
    {
        #region Constructor

        /// <summary>
        /// Everything, including the LayoutControl value, is ready only after InitializeComponent
        /// has run.
        /// </summary>
        public ClassicItemDetailContainer()
        {
            InitializeComponent();
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Exposes the docked layout control through the base type, so shared code can reach its
        /// groups and items.
        /// </summary>
        public override jalsaRenOutlookFormLayoutControl LayoutControl
        {
            get { return layoutControl; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs even when disposing is false, so base cleanup always happens.
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtNote = new jalsaRen.Core.GUI.jalsaRenRichEdit();
            this.layoutControl = new jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl();
            this.lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
            this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup3 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup4 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem12 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup9 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.splitterItem2 = new jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem();
            this.layoutControlItem21 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            ((System.ComponentModel.ISupportInitialize)(this.nboTargetGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nboID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nboPeopleUnsubscribed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nboEmailsViewed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nboEmailsDelivered.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nboEmailsSent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            this.SuspendLayout();
            // 
            // nboTargetGroup
            // 
            this.nboTargetGroup.Location = new System.Drawing.Point(378, 107);
            this.nboTargetGroup.Properties.Appearance.Options.UseTextOptions = true;
            this.nboTargetGroup.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nboTargetGroup.Properties.Mask.EditMask = "d";
            this.nboTargetGroup.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nboTargetGroup.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nboTargetGroup.Size = new System.Drawing.Size(154, 20);
            this.nboTargetGroup.StyleController = this.layoutControl;
            // 
            // nboRevenues
            // 
            this.nboRevenues.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.nboRevenues.Appearance.Options.UseBackColor = true;
            this.nboRevenues.Location = new System.Drawing.Point(378, 83);
            this.nboRevenues.Size = new System.Drawing.Size(154, 20);
            // 
            // dtpEnd
            // 
            this.dtpEnd.EditValue = null;
            this.dtpEnd.Location = new System.Drawing.Point(378, 59);
            this.dtpEnd.Properties.Appearance.Options.UseTextOptions = true;
            this.dtpEnd.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.dtpEnd.Size = new System.Drawing.Size(154, 20);
            this.dtpEnd.StyleController = this.layoutControl;
            // 
            // dtpStart
            // 
            this.dtpStart.EditValue = null;
            this.dtpStart.Location = new System.Drawing.Point(378, 35);
            this.dtpStart.Properties.Appearance.Options.UseTextOptions = true;
            this.dtpStart.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.dtpStart.Size = new System.Drawing.Size(154, 20);
            this.dtpStart.StyleController = this.layoutControl;
            // 
            // nboID
            // 
            this.nboID.Properties.Appearance.Options.UseTextOptions = true;
            this.nboID.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nboID.Properties.Mask.EditMask = "d";
            this.nboID.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nboID.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nboID.Size = new System.Drawing.Size(228, 20);
            this.nboID.StyleController = this.layoutControl;
            // 
            // txtName
            // 
            this.txtName.Size = new System.Drawing.Size(228, 20);
            this.txtName.StyleController = this.layoutControl;
            // 
            // cboMarketingType
            // 
            this.cboMarketingType.Size = new System.Drawing.Size(228, 20);
            this.cboMarketingType.StyleController = this.layoutControl;
            // 
            // nboPeopleUnsubscribed
            // 
            this.nboPeopleUnsubscribed.Location = new System.Drawing.Point(666, 107);
            this.nboPeopleUnsubscribed.Properties.Appearance.Options.UseTextOptions = true;
            this.nboPeopleUnsubscribed.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nboPeopleUnsubscribed.Properties.Mask.EditMask = "d";
            this.nboPeopleUnsubscribed.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nboPeopleUnsubscribed.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nboPeopleUnsubscribed.Size = new System.Drawing.Size(120, 20);
            this.nboPeopleUnsubscribed.StyleController = this.layoutControl;
            // 
            // nboEmailsViewed
            // 
            this.nboEmailsViewed.Location = new System.Drawing.Point(666, 83);
            this.nboEmailsViewed.Properties.Appearance.Options.UseTextOptions = true;
            this.nboEmailsViewed.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nboEmailsViewed.Properties.Mask.EditMask = "d";
            this.nboEmailsViewed.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nboEmailsViewed.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nboEmailsViewed.Size = new System.Drawing.Size(120, 20);
            this.nboEmailsViewed.StyleController = this.layoutControl;
            // 
            // nboEmailsDelivered
            // 
            this.nboEmailsDelivered.Location = new System.Drawing.Point(666, 59);
            this.nboEmailsDelivered.Properties.Appearance.Options.UseTextOptions = true;
            this.nboEmailsDelivered.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nboEmailsDelivered.Properties.Mask.EditMask = "d";
            this.nboEmailsDelivered.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nboEmailsDelivered.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nboEmailsDelivered.Size = new System.Drawing.Size(120, 20);
            this.nboEmailsDelivered.StyleController = this.layoutControl;
            // 
            // nboEmailsSent
            // 
            this.nboEmailsSent.Location = new System.Drawing.Point(666, 35);
            this.nboEmailsSent.Properties.Appearance.Options.UseTextOptions = true;
            this.nboEmailsSent.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nboEmailsSent.Properties.Mask.EditMask = "d";
            this.nboEmailsSent.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nboEmailsSent.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nboEmailsSent.Size = new System.Drawing.Size(120, 20);
            this.nboEmailsSent.StyleController = this.layoutControl;
            // 
            // picPicture
            // 
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.StyleController = this.layoutControl;
            // 
            // txtNote
            // 
            this.txtNote.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNote.Field = "Note";
            this.txtNote.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.txtNote.Location = new System.Drawing.Point(14, 176);
            this.txtNote.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(544, 310);
            this.txtNote.TabIndex = 35;
            this.txtNote.UseDeferredDataBindingNotifications = false;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.nboTargetGroup);
            this.layoutControl.Controls.Add(this.nboRevenues);
            this.layoutControl.Controls.Add(this.dtpEnd);
            this.layoutControl.Controls.Add(this.dtpStart);
            this.layoutControl.Controls.Add(this.nboID);
            this.layoutControl.Controls.Add(this.txtName);
            this.layoutControl.Controls.Add(this.cboMarketingType);
            this.layoutControl.Controls.Add(this.nboPeopleUnsubscribed);
            this.layoutControl.Controls.Add(this.nboEmailsViewed);
            this.layoutControl.Controls.Add(this.nboEmailsDelivered);
            this.layoutControl.Controls.Add(this.nboEmailsSent);
            this.layoutControl.Controls.Add(this.txtNote);
            this.layoutControl.Controls.Add(this.picPicture);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(800, 500);
            this.layoutControl.TabIndex = 1;
            this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
            this.layoutControl.Controls.SetChildIndex(this.nboEmailsSent, 0);
            this.layoutControl.Controls.SetChildIndex(this.nboEmailsDelivered, 0);
            this.layoutControl.Controls.SetChildIndex(this.nboEmailsViewed, 0);
            this.layoutControl.Controls.SetChildIndex(this.nboPeopleUnsubscribed, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboMarketingType, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtName, 0);
            this.layoutControl.Controls.SetChildIndex(this.nboID, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpStart, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpEnd, 0);
            this.layoutControl.Controls.SetChildIndex(this.nboRevenues, 0);
            this.layoutControl.Controls.SetChildIndex(this.nboTargetGroup, 0);
            // 
            // lciPicture
            // 
            this.lciPicture.Control = this.picPicture;
            this.lciPicture.Location = new System.Drawing.Point(585, 0);
            this.lciPicture.Name = "picPreviewitem";
            this.lciPicture.Size = new System.Drawing.Size(177, 235);
            this.lciPicture.Text = "picPreviewitem";
            this.lciPicture.TextSize = new System.Drawing.Size(0, 0);
            this.lciPicture.TextVisible = false;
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
            this.splitterItem2,
            this.layoutControlItem21});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(800, 500);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.layoutControlGroup2.Location = new System.Drawing.Point(293, 0);
            this.layoutControlGroup2.Name = "groupTimeAndFinanceitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(253, 141);
            this.layoutControlGroup2.Text = "TimeAndFinance";
            this.layoutControlGroup2.Translate = "TimeAndFinance";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.nboTargetGroup;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem2.Name = "nboTargetGroupitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(229, 24);
            this.layoutControlItem2.Text = "TargetGroup";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(61, 13);
            this.layoutControlItem2.Translate = "TargetGroup";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.nboRevenues;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem3.Name = "jalsaRenCurrencyBoxitem";
            this.layoutControlItem3.Size = new System.Drawing.Size(229, 24);
            this.layoutControlItem3.Text = "Revenues";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(61, 13);
            this.layoutControlItem3.Translate = "Revenues";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.dtpEnd;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem4.Name = "dtpEnditem";
            this.layoutControlItem4.Size = new System.Drawing.Size(229, 24);
            this.layoutControlItem4.Text = "End";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(61, 13);
            this.layoutControlItem4.Translate = "End";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.dtpStart;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "dtpStartitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(229, 24);
            this.layoutControlItem5.Text = "Start";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(61, 13);
            this.layoutControlItem5.Translate = "Start";
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "groupBasicInfoitem";
            this.layoutControlGroup3.Size = new System.Drawing.Size(293, 141);
            this.layoutControlGroup3.Text = "BasicInfo";
            this.layoutControlGroup3.Translate = "BasicInfo";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.nboID;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem6.Name = "nboIDitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(269, 24);
            this.layoutControlItem6.Text = "ID";
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(27, 13);
            this.layoutControlItem6.Translate = "ID";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.txtName;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem7.Name = "txtNameitem";
            this.layoutControlItem7.Size = new System.Drawing.Size(269, 24);
            this.layoutControlItem7.Text = "Name";
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(27, 13);
            this.layoutControlItem7.Translate = "Name";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.cboMarketingType;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem8.Name = "cboMarketingTypeitem";
            this.layoutControlItem8.Size = new System.Drawing.Size(269, 48);
            this.layoutControlItem8.Text = "Type";
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(27, 13);
            this.layoutControlItem8.Translate = "Type";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12});
            this.layoutControlGroup4.Location = new System.Drawing.Point(546, 0);
            this.layoutControlGroup4.Name = "groupEmailCampaignStatisticsitem";
            this.layoutControlGroup4.Size = new System.Drawing.Size(254, 141);
            this.layoutControlGroup4.Text = "EmailCampaignStatistics";
            this.layoutControlGroup4.Translate = "EmailCampaignStatistics";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.nboPeopleUnsubscribed;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem9.Name = "nboPeopleUnsubscribeditem";
            this.layoutControlItem9.Size = new System.Drawing.Size(230, 24);
            this.layoutControlItem9.Text = "PeopleUnsubscribed";
            this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(96, 13);
            this.layoutControlItem9.Translate = "PeopleUnsubscribed";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.nboEmailsViewed;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem10.Name = "nboEmailsVieweditem";
            this.layoutControlItem10.Size = new System.Drawing.Size(230, 24);
            this.layoutControlItem10.Text = "EmailsViewed";
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(96, 13);
            this.layoutControlItem10.Translate = "EmailsViewed";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.nboEmailsDelivered;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem11.Name = "nboEmailsDelivereditem";
            this.layoutControlItem11.Size = new System.Drawing.Size(230, 24);
            this.layoutControlItem11.Text = "EmailsDelivered";
            this.layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(96, 13);
            this.layoutControlItem11.Translate = "EmailsDelivered";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.nboEmailsSent;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.Name = "nboEmailsSentitem";
            this.layoutControlItem12.Size = new System.Drawing.Size(230, 24);
            this.layoutControlItem12.Text = "EmailsSent";
            this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(96, 13);
            this.layoutControlItem12.Translate = "EmailsSent";
            // 
            // layoutControlGroup9
            // 
            this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup9.Location = new System.Drawing.Point(0, 141);
            this.layoutControlGroup9.Name = "layoutControlGroup9";
            this.layoutControlGroup9.Size = new System.Drawing.Size(572, 359);
            this.layoutControlGroup9.Text = "Note";
            this.layoutControlGroup9.Translate = "Note";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.txtNote;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(548, 314);
            this.layoutControlItem1.Text = "Note";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.Translate = "Note";
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomFieldsLayoutControl = this.layoutControlItem21;
            this.splitterItem2.Inverted = true;
            this.splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem2.Location = new System.Drawing.Point(572, 141);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.NoteLayoutControlGroup = this.layoutControlGroup9;
            this.splitterItem2.RegistryName = "jalsaRenCustomFieldsControl";
            this.splitterItem2.Size = new System.Drawing.Size(10, 359);
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Location = new System.Drawing.Point(582, 141);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(218, 359);
            // 
            // ClassicItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.Name = "ClassicItemDetailContainer";
            this.Size = new System.Drawing.Size(800, 500);
            ((System.ComponentModel.ISupportInitialize)(this.nboTargetGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nboID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nboPeopleUnsubscribed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nboEmailsViewed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nboEmailsDelivered.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nboEmailsSent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        
        #endregion

        #region Fields

        /// <summary>
        /// Bound by field name "Note" and anchored on all sides so it grows with the note group.
        /// </summary>
        private jalsaRenRichEdit txtNote;

        private jalsaRenOutlookFormLayoutControl layoutControl;
        private PrintableLangLayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Listed in HiddenItems, so the picture stays off screen unless the item is moved into a
        /// group.
        /// </summary>
        private PictureLayoutControlItem lciPicture;
        private PrintableLangLayoutControlGroup layoutControlGroup2;
        private LangLayoutControlItem layoutControlItem2;
        private LangLayoutControlItem layoutControlItem3;
        private LangLayoutControlItem layoutControlItem4;
        private LangLayoutControlItem layoutControlItem5;
        private PrintableLangLayoutControlGroup layoutControlGroup3;
        private LangLayoutControlItem layoutControlItem6;
        private LangLayoutControlItem layoutControlItem7;
        private LangLayoutControlItem layoutControlItem8;
        private PrintableLangLayoutControlGroup layoutControlGroup4;
        private LangLayoutControlItem layoutControlItem9;
        private LangLayoutControlItem layoutControlItem10;
        private LangLayoutControlItem layoutControlItem11;
        private LangLayoutControlItem layoutControlItem12;
        private PrintableLangLayoutControlGroup layoutControlGroup9;
        private LangLayoutControlItem layoutControlItem1;
        /// <summary>
        /// Links the note group and the custom fields item so one splitter resizes or collapses
        /// between them.
        /// </summary>
        private NoteAndCustomFieldsSplitterItem splitterItem2;
        /// <summary>
        /// Placed at x 582, right after the 10-pixel splitter at 572, and 218 wide, so 582 + 218
        /// fills the 800-pixel width.
        /// </summary>
        private jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem21;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
