/*
 * Builds the classic detail panel for an email item as a single layout control filling the
 * container. The top "BasicInfo" group holds editors not declared in this class in two columns:
 * superior item, subject, from, to and Cc on the left; importance, sent and received times,
 * attachment count and file size on the right. Below it, a note editor on the left and a
 * custom-fields item on the right are divided by a collapsible splitter. The picture and type
 * items start hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

using jalsaRen.Core;
using jalsaRen.Core.Synchronization;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Modules;

using jalsaRen.Core.FormsCommon;

using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.SmartControls;

namespace EFEmail.Layout
{
    public class ClassicItemDetailContainer : ItemDetailContainerBase
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Rich-text note editor bound to the "Note" field, shown in the simple view.
        /// </summary>
        private jalsaRenRichEdit txtNote;
        private jalsaRenOutlookFormLayoutControl layoutControl;
        private PrintableLangLayoutControlGroup layoutControlGroup1;
        private PrintableLangLayoutControlGroup layoutControlGroup2;
        private PictureLayoutControlItem lciPicture;
        private LangLayoutControlItem layoutControlItem2;
        private LangLayoutControlItem layoutControlItem3;
        private LangLayoutControlItem layoutControlItem4;
        private LangLayoutControlItem layoutControlItem5;
        private LangLayoutControlItem layoutControlItem6;
        private LangLayoutControlItem layoutControlItem7;
        private LangLayoutControlItem layoutControlItem8;
        private LangLayoutControlItem layoutControlItem9;
        private LangLayoutControlItem layoutControlItem10;
        private LangLayoutControlItem lciType;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private PrintableLangLayoutControlGroup layoutControlGroup4;
        private LangLayoutControlItem layoutControlItem11;
        /// <summary>
        /// Splits the note group from the custom-fields item and is given both of them.
        /// </summary>
        private NoteAndCustomFieldsSplitterItem splitterItem2;
        private jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem1;
        private LangLayoutControlItem layoutControlItem12;
        public ClassicItemDetailContainer()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Exposes the layout control that hosts every editor to the base class.
        /// </summary>
        public override jalsaRenOutlookFormLayoutControl LayoutControl
        {
            get { return this.layoutControl; }
        }
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every component is put into BeginInit and SuspendLayout before any setting and ended
        /// only after all of them, so the layout is calculated once. Each control is moved to child
        /// index 0 in reverse order, which leaves molSuperiorItem first.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtNote = new jalsaRenRichEdit();
            this.layoutControl = new jalsaRenOutlookFormLayoutControl();
            this.lciPicture = new PictureLayoutControlItem();
            this.lciType = new LangLayoutControlItem();
            this.layoutControlGroup1 = new PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem2 = new LangLayoutControlItem();
            this.layoutControlItem3 = new LangLayoutControlItem();
            this.layoutControlItem4 = new LangLayoutControlItem();
            this.layoutControlItem5 = new LangLayoutControlItem();
            this.layoutControlItem6 = new LangLayoutControlItem();
            this.layoutControlItem7 = new LangLayoutControlItem();
            this.layoutControlItem8 = new LangLayoutControlItem();
            this.layoutControlItem9 = new LangLayoutControlItem();
            this.layoutControlItem10 = new LangLayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem12 = new LangLayoutControlItem();
            this.layoutControlGroup4 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem11 = new LangLayoutControlItem();
            this.splitterItem2 = new NoteAndCustomFieldsSplitterItem();
            this.layoutControlItem1 = new jalsaRenGeneralCustomFieldsLayoutItem();

            ((System.ComponentModel.ISupportInitialize)(this.nbxAttachmentCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenLinkTextBox2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // molSuperiorItem
            // 
            this.molSuperiorItem.DataTables = new string[] {
        "Leads",
        "Projects",
        "Marketing"};
            this.molSuperiorItem.Size = new System.Drawing.Size(344, 20);
            this.molSuperiorItem.StyleController = this.layoutControl;
            // 
            // jalsaRenEnumComboBox1
            // 
            this.jalsaRenEnumComboBox1.Location = new System.Drawing.Point(572, 35);
            this.jalsaRenEnumComboBox1.Size = new System.Drawing.Size(214, 20);
            this.jalsaRenEnumComboBox1.StyleController = this.layoutControl;
            // 
            // nbxAttachmentCount
            // 
            this.nbxAttachmentCount.Location = new System.Drawing.Point(572, 107);
            this.nbxAttachmentCount.Properties.Appearance.Options.UseTextOptions = true;
            this.nbxAttachmentCount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nbxAttachmentCount.Properties.Mask.EditMask = "d";
            this.nbxAttachmentCount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nbxAttachmentCount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nbxAttachmentCount.Size = new System.Drawing.Size(214, 20);
            this.nbxAttachmentCount.StyleController = this.layoutControl;
            // 
            // dtpSentOn
            // 
            this.dtpSentOn.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dtpSentOn.Appearance.Options.UseBackColor = true;
            this.dtpSentOn.Location = new System.Drawing.Point(572, 59);
            this.dtpSentOn.Size = new System.Drawing.Size(214, 20);
            // 
            // txtSubject
            // 
            this.txtSubject.Size = new System.Drawing.Size(344, 20);
            this.txtSubject.StyleController = this.layoutControl;
            // 
            // txtSenderName
            // 
            this.txtSenderName.Size = new System.Drawing.Size(344, 20);
            this.txtSenderName.StyleController = this.layoutControl;
            // 
            // txtTo
            // 
            this.txtTo.Size = new System.Drawing.Size(344, 20);
            this.txtTo.StyleController = this.layoutControl;
            // 
            // dtpReceivedTime
            // 
            this.dtpReceivedTime.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dtpReceivedTime.Appearance.Options.UseBackColor = true;
            this.dtpReceivedTime.Location = new System.Drawing.Point(572, 83);
            this.dtpReceivedTime.Size = new System.Drawing.Size(214, 20);
            // 
            // jalsaRenLinkTextBox2
            // 
            this.jalsaRenLinkTextBox2.Size = new System.Drawing.Size(344, 20);
            this.jalsaRenLinkTextBox2.StyleController = this.layoutControl;
            // 
            // sbFileSize
            // 
            this.sbFileSize.Appearance.Options.UseTextOptions = true;
            this.sbFileSize.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.sbFileSize.Location = new System.Drawing.Point(572, 131);
            this.sbFileSize.Size = new System.Drawing.Size(214, 20);
            this.sbFileSize.StyleController = this.layoutControl;
            // 
            // picPicture
            // 
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.StyleController = this.layoutControl;
            // 
            // cboType
            // 
            this.cboType.StyleController = this.layoutControl;
            this.cboType.TabIndex = 10;
            // 
            // txtNote
            // 
            this.txtNote.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.txtNote.AllowDrop = false;
            this.txtNote.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtNote.Field = "Note";
            this.txtNote.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.txtNote.Location = new System.Drawing.Point(14, 200);
            this.txtNote.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(533, 86);
            this.txtNote.TabIndex = 9;
            this.txtNote.UseDeferredDataBindingNotifications = false;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.molSuperiorItem);
            this.layoutControl.Controls.Add(this.jalsaRenEnumComboBox1);
            this.layoutControl.Controls.Add(this.nbxAttachmentCount);
            this.layoutControl.Controls.Add(this.dtpSentOn);
            this.layoutControl.Controls.Add(this.txtSubject);
            this.layoutControl.Controls.Add(this.txtSenderName);
            this.layoutControl.Controls.Add(this.txtTo);
            this.layoutControl.Controls.Add(this.dtpReceivedTime);
            this.layoutControl.Controls.Add(this.jalsaRenLinkTextBox2);
            this.layoutControl.Controls.Add(this.txtNote);
            this.layoutControl.Controls.Add(this.sbFileSize);
            this.layoutControl.Controls.Add(this.picPicture);
            this.layoutControl.Controls.Add(this.cboType);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture,
            this.lciType});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;

            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(800, 300);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
            this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
            this.layoutControl.Controls.SetChildIndex(this.sbFileSize, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenLinkTextBox2, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpReceivedTime, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtTo, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtSenderName, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtSubject, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpSentOn, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxAttachmentCount, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenEnumComboBox1, 0);
            this.layoutControl.Controls.SetChildIndex(this.molSuperiorItem, 0);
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
            // lciType
            // 
            this.lciType.Control = this.cboType;
            this.lciType.Location = new System.Drawing.Point(0, 348);
            this.lciType.Name = "lciType";
            this.lciType.Size = new System.Drawing.Size(947, 24);
            this.lciType.Text = "Type";
            this.lciType.TextSize = new System.Drawing.Size(100, 13);
            this.lciType.Translate = "Type";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup4,
            this.splitterItem2,
            this.layoutControlItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(800, 300);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.emptySpaceItem2,
            this.layoutControlItem12});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "gbxBasicInfoitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(800, 165);
            this.layoutControlGroup2.Text = "BasicInfo";
            this.layoutControlGroup2.Translate = "BasicInfo";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.molSuperiorItem;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "MultiObjectLookupBaseitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(448, 24);
            this.layoutControlItem2.Text = "SuperiorItem";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem2.Translate = "SuperiorItem";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.jalsaRenEnumComboBox1;
            this.layoutControlItem3.Location = new System.Drawing.Point(458, 0);
            this.layoutControlItem3.Name = "jalsaRenEnumComboBox1item";
            this.layoutControlItem3.Size = new System.Drawing.Size(318, 24);
            this.layoutControlItem3.Text = "Importance";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem3.Translate = "Importance";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.nbxAttachmentCount;
            this.layoutControlItem4.Location = new System.Drawing.Point(458, 72);
            this.layoutControlItem4.Name = "nbxAttachmentCountitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(318, 24);
            this.layoutControlItem4.Text = "AttachmentsCount";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem4.Translate = "AttachmentsCount";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.dtpSentOn;
            this.layoutControlItem5.Location = new System.Drawing.Point(458, 24);
            this.layoutControlItem5.Name = "jalsaRenDateTimePickeritem";
            this.layoutControlItem5.Size = new System.Drawing.Size(318, 24);
            this.layoutControlItem5.Text = "SentOn";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem5.Translate = "SentOn";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.txtSubject;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem6.Name = "txtSubjectitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(448, 24);
            this.layoutControlItem6.Text = "Subject";
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem6.Translate = "Subject";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.txtSenderName;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem7.Name = "txtSenderNameitem";
            this.layoutControlItem7.Size = new System.Drawing.Size(448, 24);
            this.layoutControlItem7.Text = "From";
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem7.Translate = "From";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.txtTo;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem8.Name = "txtToitem";
            this.layoutControlItem8.Size = new System.Drawing.Size(448, 24);
            this.layoutControlItem8.Text = "To";
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem8.Translate = "To";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.dtpReceivedTime;
            this.layoutControlItem9.Location = new System.Drawing.Point(458, 48);
            this.layoutControlItem9.Name = "item0";
            this.layoutControlItem9.Size = new System.Drawing.Size(318, 24);
            this.layoutControlItem9.Text = "ReceivedTime";
            this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem9.Translate = "ReceivedTime";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.jalsaRenLinkTextBox2;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem10.Name = "jalsaRenLinkTextBox2item";
            this.layoutControlItem10.Size = new System.Drawing.Size(448, 24);
            this.layoutControlItem10.Text = "Cc";
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem10.Translate = "Cc";
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(448, 0);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(10, 120);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.sbFileSize;
            this.layoutControlItem12.Location = new System.Drawing.Point(458, 96);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(318, 24);
            this.layoutControlItem12.Text = "FileSize";
            this.layoutControlItem12.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem12.Translate = "FileSize";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 165);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(561, 135);
            this.layoutControlGroup4.Text = "Note";
            this.layoutControlGroup4.Translate = "Note";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.txtNote;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(537, 90);
            this.layoutControlItem11.Text = "Note";
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            this.layoutControlItem11.Translate = "Note";
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomFieldsLayoutControl = this.layoutControlItem1;
            this.splitterItem2.Inverted = true;
            this.splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem2.Location = new System.Drawing.Point(561, 165);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.NoteLayoutControlGroup = this.layoutControlGroup4;
            this.splitterItem2.RegistryName = "jalsaRenCustomFieldsControl";
            this.splitterItem2.Size = new System.Drawing.Size(10, 135);

            this.layoutControlItem1.Location = new System.Drawing.Point(571, 165);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(229, 135);
            // 
            // ClassicItemDetailContainer
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.Name = "ClassicItemDetailContainer";
            this.Size = new System.Drawing.Size(800, 300);
            ((System.ComponentModel.ISupportInitialize)(this.nbxAttachmentCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenLinkTextBox2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
