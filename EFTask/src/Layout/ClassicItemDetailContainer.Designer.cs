using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.Lang;


namespace EFTask.Layout
{
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Mask;


    public partial class ClassicItemDetailContainer
    {
        private System.ComponentModel.IContainer components;

        private jalsaRenRichEdit txtBody;
        private jalsaRenOutlookFormLayoutControl layoutControl;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup1;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup2;
        private PictureLayoutControlItem lciPicture;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup lcgNote;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciBody;
        private jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem5;
        private jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem splitterItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciTaskParent;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciCompany;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciContact;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciPriority;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciPercentComplete;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciStartDate;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciDueDate;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciSolver;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciDelegator;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciSubject;
        private jalsaRen.Core.GUI.Common.Layout.InvisibleTextLayoutControlItem lciReminder;

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtBody = new jalsaRen.Core.GUI.jalsaRenRichEdit();
            this.layoutControl = new jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl();
            this.lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
            this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcgNote = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.lciBody = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            this.splitterItem2 = new jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciTaskParent = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciCompany = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciContact = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciPriority = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciPercentComplete = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciStartDate = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciDueDate = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciSolver = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciDelegator = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciSubject = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciReminder = new jalsaRen.Core.GUI.Common.Layout.InvisibleTextLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnPercentComplete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTypeitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBody)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTaskParent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciContact)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPriority)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPercentComplete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDueDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSolver)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDelegator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciReminder)).BeginInit();
            this.SuspendLayout();
            // 
            // srtSolver
            // 
            this.srtSolver.StyleController = this.layoutControl;
            // 
            // molTaskParent
            // 
            this.molTaskParent.StyleController = this.layoutControl;
            // 
            // srtCompany
            // 
            this.srtCompany.StyleController = this.layoutControl;
            // 
            // srtContact
            // 
            this.srtContact.StyleController = this.layoutControl;
            // 
            // cboType
            // 
            this.cboType.StyleController = this.layoutControl;
            // 
            // dteStartDate
            // 
            this.dteStartDate.EditValue = null;
            this.dteStartDate.StyleController = this.layoutControl;
            // 
            // dteDueDate
            // 
            this.dteDueDate.EditValue = null;
            this.dteDueDate.StyleController = this.layoutControl;
            // 
            // cboPriority
            // 
            this.cboPriority.StyleController = this.layoutControl;
            // 
            // txtSubject
            // 
            this.txtSubject.StyleController = this.layoutControl;
            // 
            // spnPercentComplete.Properties
            // 
            this.spnPercentComplete.Properties.Appearance.Options.UseTextOptions = true;
            this.spnPercentComplete.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.spnPercentComplete.Properties.Mask.EditMask = "##0 %";
            this.spnPercentComplete.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spnPercentComplete.Properties.MaskSettings.Set("mask", "##0 %");
            this.spnPercentComplete.StyleController = this.layoutControl;
            // 
            // srtDelegator
            // 
            this.srtDelegator.StyleController = this.layoutControl;
            // 
            // picPicture.Properties
            // 
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.StyleController = this.layoutControl;
            // 
            // txtBody
            // 
            this.txtBody.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.txtBody.AllowDrop = false;
            this.txtBody.Field = "Body";
            this.txtBody.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.txtBody.Location = new System.Drawing.Point(26, 228);
            this.txtBody.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtBody.Name = "txtBody";
            this.txtBody.Size = new System.Drawing.Size(640, 36);
            this.txtBody.TabIndex = 35;
            this.txtBody.UseDeferredDataBindingNotifications = false;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.srtSolver);
            this.layoutControl.Controls.Add(this.molTaskParent);
            this.layoutControl.Controls.Add(this.cboType);
            this.layoutControl.Controls.Add(this.dteStartDate);
            this.layoutControl.Controls.Add(this.dteDueDate);
            this.layoutControl.Controls.Add(this.cboPriority);
            this.layoutControl.Controls.Add(this.txtSubject);
            this.layoutControl.Controls.Add(this.spnPercentComplete);
            this.layoutControl.Controls.Add(this.txtBody);
            this.layoutControl.Controls.Add(this.rmcReminder);
            this.layoutControl.Controls.Add(this.srtDelegator);
            this.layoutControl.Controls.Add(this.srtCompany);
            this.layoutControl.Controls.Add(this.srtContact);
            this.layoutControl.Controls.Add(this.picPicture);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture,
            this.cboTypeitem});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(980, 290);
            this.layoutControl.TabIndex = 2;
            this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtContact, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtCompany, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtDelegator, 0);
            this.layoutControl.Controls.SetChildIndex(this.rmcReminder, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtBody, 0);
            this.layoutControl.Controls.SetChildIndex(this.spnPercentComplete, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtSubject, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboPriority, 0);
            this.layoutControl.Controls.SetChildIndex(this.dteDueDate, 0);
            this.layoutControl.Controls.SetChildIndex(this.dteStartDate, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
            this.layoutControl.Controls.SetChildIndex(this.molTaskParent, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtSolver, 0);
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
            this.layoutControlGroup2});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(980, 290);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.lcgNote,
            this.layoutControlItem5,
            this.splitterItem2,
            this.emptySpaceItem2,
            this.lciTaskParent,
            this.lciCompany,
            this.lciContact,
            this.emptySpaceItem3,
            this.lciPriority,
            this.lciPercentComplete,
            this.lciStartDate,
            this.lciDueDate,
            this.lciSolver,
            this.lciDelegator,
            this.lciSubject,
            this.lciReminder});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "lgbBonusitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(980, 290);
            this.layoutControlGroup2.Text = "BasicInformation";
            this.layoutControlGroup2.TextVisible = false;
            this.layoutControlGroup2.Translate = "BasicInformation";
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 168);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(956, 13);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgNote
            // 
            this.lcgNote.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciBody});
            this.lcgNote.Location = new System.Drawing.Point(0, 181);
            this.lcgNote.Name = "lcgNote";
            this.lcgNote.Size = new System.Drawing.Size(668, 85);
            this.lcgNote.Text = "Note";
            this.lcgNote.Translate = "Note";
            // 
            // lciBody
            // 
            this.lciBody.Control = this.txtBody;
            this.lciBody.Location = new System.Drawing.Point(0, 0);
            this.lciBody.Name = "lciBody";
            this.lciBody.Size = new System.Drawing.Size(644, 40);
            this.lciBody.Text = "Note";
            this.lciBody.TextSize = new System.Drawing.Size(0, 0);
            this.lciBody.TextVisible = false;
            this.lciBody.Translate = "Note";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Location = new System.Drawing.Point(678, 181);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(278, 85);
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomFieldsLayoutControl = this.layoutControlItem5;
            this.splitterItem2.Inverted = true;
            this.splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem2.Location = new System.Drawing.Point(668, 181);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.NoteLayoutControlGroup = this.lcgNote;
            this.splitterItem2.RegistryName = "jalsaRenCustomFieldsControl";
            this.splitterItem2.Size = new System.Drawing.Size(10, 85);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(557, 96);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(10, 72);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciTaskParent
            // 
            this.lciTaskParent.Control = this.molTaskParent;
            this.lciTaskParent.Location = new System.Drawing.Point(0, 0);
            this.lciTaskParent.Name = "lciTaskParent";
            this.lciTaskParent.Size = new System.Drawing.Size(956, 24);
            this.lciTaskParent.Text = "SuperiorItem";
            this.lciTaskParent.TextSize = new System.Drawing.Size(68, 13);
            this.lciTaskParent.Translate = "SuperiorItem";
            // 
            // lciCompany
            // 
            this.lciCompany.Control = this.srtCompany;
            this.lciCompany.Location = new System.Drawing.Point(0, 24);
            this.lciCompany.Name = "lciCompany";
            this.lciCompany.Size = new System.Drawing.Size(956, 24);
            this.lciCompany.Text = "Company";
            this.lciCompany.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciCompany.TextSize = new System.Drawing.Size(68, 13);
            this.lciCompany.Translate = "Company";
            // 
            // lciContact
            // 
            this.lciContact.Control = this.srtContact;
            this.lciContact.Location = new System.Drawing.Point(0, 48);
            this.lciContact.Name = "lciContact";
            this.lciContact.Size = new System.Drawing.Size(956, 24);
            this.lciContact.Text = "Contact";
            this.lciContact.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciContact.TextSize = new System.Drawing.Size(68, 13);
            this.lciContact.Translate = "Contact";
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem3.Location = new System.Drawing.Point(339, 96);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(10, 72);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.Text = "emptySpaceItem2";
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciPriority
            // 
            this.lciPriority.Control = this.cboPriority;
            this.lciPriority.Location = new System.Drawing.Point(349, 96);
            this.lciPriority.Name = "lciPriority";
            this.lciPriority.Size = new System.Drawing.Size(208, 24);
            this.lciPriority.Text = "Priority";
            this.lciPriority.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciPriority.TextSize = new System.Drawing.Size(68, 13);
            this.lciPriority.Translate = "Priority";
            // 
            // lciPercentComplete
            // 
            this.lciPercentComplete.Control = this.spnPercentComplete;
            this.lciPercentComplete.Location = new System.Drawing.Point(349, 120);
            this.lciPercentComplete.Name = "lciPercentComplete";
            this.lciPercentComplete.Size = new System.Drawing.Size(208, 48);
            this.lciPercentComplete.Text = "Completed";
            this.lciPercentComplete.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciPercentComplete.TextSize = new System.Drawing.Size(68, 13);
            this.lciPercentComplete.Translate = "Completed";
            // 
            // lciStartDate
            // 
            this.lciStartDate.Control = this.dteStartDate;
            this.lciStartDate.Location = new System.Drawing.Point(0, 96);
            this.lciStartDate.Name = "lciStartDate";
            this.lciStartDate.Size = new System.Drawing.Size(339, 24);
            this.lciStartDate.Text = "StartDate";
            this.lciStartDate.TextSize = new System.Drawing.Size(68, 13);
            this.lciStartDate.Translate = "StartDate";
            // 
            // lciDueDate
            // 
            this.lciDueDate.Control = this.dteDueDate;
            this.lciDueDate.Location = new System.Drawing.Point(0, 120);
            this.lciDueDate.Name = "lciDueDate";
            this.lciDueDate.Size = new System.Drawing.Size(339, 24);
            this.lciDueDate.Text = "DueDate";
            this.lciDueDate.TextSize = new System.Drawing.Size(68, 13);
            this.lciDueDate.Translate = "DueDate";
            // 
            // lciSolver
            // 
            this.lciSolver.Control = this.srtSolver;
            this.lciSolver.Location = new System.Drawing.Point(567, 96);
            this.lciSolver.Name = "lciSolver";
            this.lciSolver.Size = new System.Drawing.Size(389, 24);
            this.lciSolver.Text = "Solver";
            this.lciSolver.TextSize = new System.Drawing.Size(68, 13);
            this.lciSolver.Translate = "Solver";
            // 
            // lciDelegator
            // 
            this.lciDelegator.Control = this.srtDelegator;
            this.lciDelegator.Location = new System.Drawing.Point(567, 120);
            this.lciDelegator.Name = "lciDelegator";
            this.lciDelegator.Size = new System.Drawing.Size(389, 48);
            this.lciDelegator.Text = "Delegator";
            this.lciDelegator.TextSize = new System.Drawing.Size(68, 13);
            this.lciDelegator.Translate = "Delegator";
            // 
            // lciSubject
            // 
            this.lciSubject.Control = this.txtSubject;
            this.lciSubject.Location = new System.Drawing.Point(0, 72);
            this.lciSubject.Name = "lciSubject";
            this.lciSubject.Size = new System.Drawing.Size(956, 24);
            this.lciSubject.Text = "Subject";
            this.lciSubject.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciSubject.TextSize = new System.Drawing.Size(68, 13);
            this.lciSubject.Translate = "TaskSubject";
            // 
            // lciReminder
            // 
            this.lciReminder.Control = this.rmcReminder;
            this.lciReminder.Location = new System.Drawing.Point(0, 144);
            this.lciReminder.Name = "lciReminder";
            this.lciReminder.Size = new System.Drawing.Size(339, 24);
            this.lciReminder.Translate = "Reminder";
            // 
            // ClassicItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.Name = "ClassicItemDetailContainer";
            this.Size = new System.Drawing.Size(980, 290);
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnPercentComplete.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTypeitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBody)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTaskParent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciContact)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPriority)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPercentComplete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDueDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSolver)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDelegator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciReminder)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
