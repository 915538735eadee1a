/*
 * Shows one email record in a detail pane that fills its parent. Subject, From, To, Cc, superior
 * item and a rich-text note are laid out in two groups. Picture, type, importance, sent and
 * received times, attachment count, file size and custom-fields items are built but kept hidden.
 * The header always gets an open-email button. It also gets reply, reply-all and forward buttons
 * when an Office version is detected, and each of these passes the item store, the Outlook manager
 * and the current item to EFEmailModule.
 */
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraRichEdit;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.WPF;
using jalsaRen.Core.GUI.WPF.Forms.Models.HeaderObjectsDescriptors;
using jalsaRen.Core.GUI.WPF.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using EFEmail;

namespace EFEmail.Layout
{
    public class ModernItemDetailContainer : ItemDetailContainerBase
    {
        public ModernItemDetailContainer()
        {
            InitializeComponent();
        }

        protected override bool InitializeOnParentFormAssignment
        {
            get { return false; }
        }

        public override jalsaRenOutlookFormLayoutControl LayoutControl
        {
            get { return layoutControl; }
        }

        protected override IEnumerable<IHeaderObjectDescriptor> GetAdditionalHeaderCommands()
        {
            System.Reflection.Assembly tranlsationAssembly = typeof(ModernItemDetailContainer).Assembly;

            yield return new HeaderButtonDescriptor(OpenAttachment, "OPEN_EMAIL", "OpenEmail", "OPEN_EMAIL_TOOLTIP", tranlsationAssembly);
            // Because this method is an iterator, the Office check runs each time the sequence is
            // enumerated, not when the method is called.
            if (jalsaRen.Core.OutlookAccess.OutlookApplicationManager.Instance.OutlookVersionType != jalsaRen.Core.Enums.OfficeVersionType.None)
            {
                yield return new HeaderButtonDescriptor(OnShowEmailReply, "MENU_ITEM_EMAIL_REPLY", "EmailReply", "MENU_ITEM_EMAIL_REPLY_TOOLTIP", tranlsationAssembly, 0);
                yield return new HeaderButtonDescriptor(OnShowEmailReplyToAll, "MENU_ITEM_EMAIL_REPLY_TO_ALL", "EmailReplyAll", "MENU_ITEM_EMAIL_REPLY_TO_ALL_TOOLTIP", tranlsationAssembly, 1);
                yield return new HeaderButtonDescriptor(OnShowEmailForward, "MENU_ITEM_EMAIL_FORWARD", "EmailForward", "MENU_ITEM_EMAIL_FORWARD_TOOLTIP", tranlsationAssembly, 2);
            }
        }

        private void OnShowEmailReply()
        {
            // The cast throws InvalidCastException if ItemStore is not an ILocalItemStore; the
            // reply-all and forward handlers share this requirement.
            EFEmailModule.ShowEmailReply((ILocalItemStore)ItemStore, OutlookApplicationManager.Instance, DataItem);
        }

        private void OnShowEmailReplyToAll()
        {
            EFEmailModule.ShowEmailReplyToAll((ILocalItemStore)ItemStore, OutlookApplicationManager.Instance, DataItem);
        }

        private void OnShowEmailForward()
        {
            EFEmailModule.ShowEmailForward((ILocalItemStore)ItemStore, OutlookApplicationManager.Instance, DataItem);
        }

        /// <summary>
        /// Every item is put in BeginInit and SuspendLayout before its properties are set and
        /// released only at the end, so the layout is computed once for the finished tree. The
        /// eight items listed in HiddenItems belong to no group, so none of them appears until
        /// something moves it into the visible tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtNote = new jalsaRen.Core.GUI.jalsaRenRichEditWithToolBar();
            this.layoutControl = new jalsaRen.Core.GUI.WPF.ModernLayoutControl();
            this.lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            this.lciType = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem12 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup4 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.nbxAttachmentCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenLinkTextBox2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            this.SuspendLayout();
            // 
            // molSuperiorItem
            // 
            this.molSuperiorItem.DataTables = new string[] {
        "Leads",
        "Projects",
        "Marketing"};
            this.molSuperiorItem.Location = new System.Drawing.Point(422, 131);
            this.molSuperiorItem.Size = new System.Drawing.Size(364, 20);
            this.molSuperiorItem.StyleController = this.layoutControl;
            // 
            // jalsaRenEnumComboBox1
            // 
            this.jalsaRenEnumComboBox1.Location = new System.Drawing.Point(460, 171);
            this.jalsaRenEnumComboBox1.Size = new System.Drawing.Size(309, 20);
            this.jalsaRenEnumComboBox1.StyleController = this.layoutControl;
            // 
            // nbxAttachmentCount
            // 
            this.nbxAttachmentCount.Location = new System.Drawing.Point(470, 171);
            this.nbxAttachmentCount.Properties.Appearance.Options.UseTextOptions = true;
            this.nbxAttachmentCount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nbxAttachmentCount.Properties.Mask.EditMask = "d";
            this.nbxAttachmentCount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nbxAttachmentCount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nbxAttachmentCount.Size = new System.Drawing.Size(316, 20);
            this.nbxAttachmentCount.StyleController = this.layoutControl;
            // 
            // dtpSentOn
            // 
            this.dtpSentOn.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dtpSentOn.Appearance.Options.UseBackColor = true;
            this.dtpSentOn.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.dtpSentOn.Location = new System.Drawing.Point(460, 171);
            this.dtpSentOn.Size = new System.Drawing.Size(309, 20);
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(14, 51);
            this.txtSubject.Size = new System.Drawing.Size(772, 20);
            this.txtSubject.StyleController = this.layoutControl;
            // 
            // txtSenderName
            // 
            this.txtSenderName.Location = new System.Drawing.Point(14, 91);
            this.txtSenderName.Size = new System.Drawing.Size(396, 20);
            this.txtSenderName.StyleController = this.layoutControl;
            // 
            // txtTo
            // 
            this.txtTo.Location = new System.Drawing.Point(422, 91);
            this.txtTo.Size = new System.Drawing.Size(364, 20);
            this.txtTo.StyleController = this.layoutControl;
            // 
            // dtpReceivedTime
            // 
            this.dtpReceivedTime.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dtpReceivedTime.Appearance.Options.UseBackColor = true;
            this.dtpReceivedTime.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.dtpReceivedTime.Location = new System.Drawing.Point(460, 171);
            this.dtpReceivedTime.Size = new System.Drawing.Size(309, 20);
            // 
            // jalsaRenLinkTextBox2
            // 
            this.jalsaRenLinkTextBox2.Location = new System.Drawing.Point(14, 131);
            this.jalsaRenLinkTextBox2.Size = new System.Drawing.Size(396, 20);
            this.jalsaRenLinkTextBox2.StyleController = this.layoutControl;
            // 
            // sbFileSize
            // 
            this.sbFileSize.Appearance.Options.UseTextOptions = true;
            this.sbFileSize.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.sbFileSize.Location = new System.Drawing.Point(470, 171);
            this.sbFileSize.Size = new System.Drawing.Size(316, 20);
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
            this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNote.Location = new System.Drawing.Point(14, 200);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(772, 111);
            this.txtNote.TabIndex = 9;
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
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture,
            this.layoutControlItem1,
            this.lciType,
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem9,
            this.layoutControlItem4,
            this.layoutControlItem12});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(800, 325);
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
            // layoutControlItem1
            // 
            this.layoutControlItem1.Location = new System.Drawing.Point(559, 245);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(224, 69);
            // 
            // lciType
            // 
            this.lciType.Control = this.cboType;
            this.lciType.Location = new System.Drawing.Point(0, 348);
            this.lciType.Name = "lciType";
            this.lciType.Size = new System.Drawing.Size(947, 24);
            this.lciType.Text = "Type";
            this.lciType.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciType.TextSize = new System.Drawing.Size(100, 13);
            this.lciType.Translate = "Type";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.jalsaRenEnumComboBox1;
            this.layoutControlItem3.Location = new System.Drawing.Point(446, 120);
            this.layoutControlItem3.Name = "jalsaRenEnumComboBox1item";
            this.layoutControlItem3.Size = new System.Drawing.Size(313, 40);
            this.layoutControlItem3.Text = "Importance";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem3.Translate = "Importance";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.dtpSentOn;
            this.layoutControlItem5.Location = new System.Drawing.Point(446, 120);
            this.layoutControlItem5.Name = "jalsaRenDateTimePickeritem";
            this.layoutControlItem5.Size = new System.Drawing.Size(313, 40);
            this.layoutControlItem5.Text = "SentOn";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem5.Translate = "SentOn";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.dtpReceivedTime;
            this.layoutControlItem9.Location = new System.Drawing.Point(446, 120);
            this.layoutControlItem9.Name = "item0";
            this.layoutControlItem9.Size = new System.Drawing.Size(313, 40);
            this.layoutControlItem9.Text = "ReceivedTime";
            this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem9.Translate = "ReceivedTime";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.nbxAttachmentCount;
            this.layoutControlItem4.Location = new System.Drawing.Point(456, 120);
            this.layoutControlItem4.Name = "nbxAttachmentCountitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(320, 40);
            this.layoutControlItem4.Text = "AttachmentsCount";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem4.Translate = "AttachmentsCount";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.sbFileSize;
            this.layoutControlItem12.Location = new System.Drawing.Point(456, 120);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(320, 40);
            this.layoutControlItem12.Text = "FileSize";
            this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(90, 13);
            this.layoutControlItem12.Translate = "FileSize";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup4});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(800, 325);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7,
            this.layoutControlItem10,
            this.emptySpaceItem2,
            this.layoutControlItem2,
            this.layoutControlItem6,
            this.layoutControlItem8});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "gbxBasicInfoitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(800, 165);
            this.layoutControlGroup2.Text = "BasicInfo";
            this.layoutControlGroup2.Translate = "BasicInfo";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.txtSenderName;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 40);
            this.layoutControlItem7.Name = "txtSenderNameitem";
            this.layoutControlItem7.Size = new System.Drawing.Size(400, 40);
            this.layoutControlItem7.Text = "From";
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(62, 13);
            this.layoutControlItem7.Translate = "From";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.jalsaRenLinkTextBox2;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem10.Name = "jalsaRenLinkTextBox2item";
            this.layoutControlItem10.Size = new System.Drawing.Size(400, 40);
            this.layoutControlItem10.Text = "Cc";
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(62, 13);
            this.layoutControlItem10.Translate = "Cc";
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(400, 40);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(8, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(8, 10);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(8, 80);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.molSuperiorItem;
            this.layoutControlItem2.Location = new System.Drawing.Point(408, 80);
            this.layoutControlItem2.Name = "MultiObjectLookupBaseitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(368, 40);
            this.layoutControlItem2.Text = "SuperiorItem";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(62, 13);
            this.layoutControlItem2.Translate = "SuperiorItem";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.txtSubject;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "txtSubjectitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(776, 40);
            this.layoutControlItem6.Text = "Subject";
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(62, 13);
            this.layoutControlItem6.Translate = "Subject";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.txtTo;
            this.layoutControlItem8.Location = new System.Drawing.Point(408, 40);
            this.layoutControlItem8.Name = "txtToitem";
            this.layoutControlItem8.Size = new System.Drawing.Size(368, 40);
            this.layoutControlItem8.Text = "To";
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(62, 13);
            this.layoutControlItem8.Translate = "To";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 165);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(800, 160);
            this.layoutControlGroup4.Text = "Note";
            this.layoutControlGroup4.Translate = "Note";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.txtNote;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(776, 115);
            this.layoutControlItem11.Text = "Note";
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            this.layoutControlItem11.Translate = "Note";
            // 
            // ModernItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.MinimumSize = new System.Drawing.Size(800, 325);
            this.Name = "ModernItemDetailContainer";
            this.Size = new System.Drawing.Size(800, 325);
            ((System.ComponentModel.ISupportInitialize)(this.nbxAttachmentCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenLinkTextBox2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The components container is released only on explicit disposal, and the base class then
        /// disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Members

        private System.ComponentModel.IContainer components;
        private jalsaRenRichEditWithToolBar txtNote;
        private ModernLayoutControl layoutControl;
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
        private EmptySpaceItem emptySpaceItem2;
        private PrintableLangLayoutControlGroup layoutControlGroup4;
        private LangLayoutControlItem layoutControlItem11;
        /// <summary>
        /// The hidden custom-fields item has no control assigned here, unlike the other field
        /// items.
        /// </summary>
        private jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem1;
        private LangLayoutControlItem layoutControlItem12;
        private LangLayoutControlItem lciType;

        #endregion
    }
}
