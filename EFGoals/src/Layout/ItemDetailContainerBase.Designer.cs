#region Using Directives
using System;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.Enums;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using DevExpress.Utils;
using System.Drawing;
using jalsaRen.Core.FormsCommon;
using System.Drawing.Drawing2D;
using DateTimePickerInitValueType = jalsaRen.Core.GUI.DateTimePickerInitValueType;
#endregion
namespace EFGoals.Layout
{
    public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
    {
        private readonly jalsaRenCurrencyBoxFormSynchronizator currencySynchronizator;
        private readonly StartDateEndDateValidator startDateEndDateValidator;

        public ItemDetailContainerBase() : base()
        {
            InitializeComponent();
            currencySynchronizator = new jalsaRenCurrencyBoxFormSynchronizator(this, new jalsaRenCurrencyBox[] { crbTurnoverGoal, crbProfitGoal });
            startDateEndDateValidator = new StartDateEndDateValidator(dtpStartDate, dtpEndDate);

        }

        public override jalsaRenTypeComboBox ItemTypeControl => cboGoalType;

        public override bool CreateRelationWithCurrentUserOnNewItemCreated => false;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            crbProfitGoal = new jalsaRenCurrencyBox();
            crbTurnoverGoal = new jalsaRenCurrencyBox();
            srtUserName = new jalsaRenSingleRelationTextBox();
            tbxName = new jalsaRenTextBox();
            dtpStartDate = new jalsaRenDateEdit();
            dtpEndDate = new jalsaRenDateEdit();
            cboGoalType = new jalsaRenWorkflowTypeComboBox();
            picPicture = new jalsaRenPhotoBox();
            tbxName.Properties.BeginInit();
            dtpStartDate.Properties.CalendarTimeProperties.BeginInit();
            dtpStartDate.Properties.BeginInit();
            dtpEndDate.Properties.CalendarTimeProperties.BeginInit();
            dtpEndDate.Properties.BeginInit();
            picPicture.Properties.BeginInit();
            SuspendLayout();
            // 
            // crbProfitGoal
            // 
            crbProfitGoal.Appearance.BackColor = Color.Transparent;
            crbProfitGoal.Appearance.Options.UseBackColor = true;
            crbProfitGoal.CurrencyField = "CurrencyEn";
            crbProfitGoal.EmptyCurrencyTypeAllowed = false;
            crbProfitGoal.Field = "ProfitGoal";
            crbProfitGoal.Location = new System.Drawing.Point(496, 59);
            crbProfitGoal.Margin = new Padding(0);
            crbProfitGoal.Name = "crbProfitGoal";
            crbProfitGoal.Size = new System.Drawing.Size(294, 20);
            crbProfitGoal.TabIndex = 5;
            crbProfitGoal.TrackDateChanged = true;
            // 
            // crbTurnoverGoal
            // 
            crbTurnoverGoal.Appearance.BackColor = Color.Transparent;
            crbTurnoverGoal.Appearance.Options.UseBackColor = true;
            crbTurnoverGoal.CurrencyField = "CurrencyEn";
            crbTurnoverGoal.EmptyCurrencyTypeAllowed = false;
            crbTurnoverGoal.Field = "TurnoverGoal";
            crbTurnoverGoal.Location = new System.Drawing.Point(496, 83);
            crbTurnoverGoal.Margin = new Padding(0);
            crbTurnoverGoal.Name = "crbTurnoverGoal";
            crbTurnoverGoal.Size = new System.Drawing.Size(294, 20);
            crbTurnoverGoal.TabIndex = 6;
            crbTurnoverGoal.TrackDateChanged = true;
            // 
            // srtUserName
            // 
            srtUserName.DisplayMember = "FileAs";
            srtUserName.LayoutFolderName = "Name";
            srtUserName.LayoutKey = "User";
            srtUserName.Location = new System.Drawing.Point(71, 35);
            srtUserName.MinimumSize = new System.Drawing.Size(160, 20);
            srtUserName.Name = "srtUserName";
            srtUserName.PermissionKey = "User";
            srtUserName.RelationType = "GOAL";
            srtUserName.Size = new System.Drawing.Size(322, 20);
            srtUserName.TabIndex = 0;
            srtUserName.TableName = "Users";
            srtUserName.TooTipTranslate = "ChooseUser";
            // 
            // tbxName
            // 
            tbxName.EditValue = "";
            tbxName.Field = "FileAs";
            tbxName.Location = new System.Drawing.Point(71, 59);
            tbxName.MinimumSize = new System.Drawing.Size(60, 20);
            tbxName.Name = "tbxName";
            tbxName.Properties.MaxLength = 255;
            tbxName.Size = new System.Drawing.Size(322, 20);
            tbxName.TabIndex = 1;
            // 
            // dtpStartDate
            // 
            dtpStartDate.EditValue = null;
            dtpStartDate.Field = "StartDate";
            dtpStartDate.InitValue = DateTimePickerInitValueType.CurrentWorkingDayTime;
            dtpStartDate.Location = new System.Drawing.Point(71, 83);
            dtpStartDate.MinimumSize = new System.Drawing.Size(80, 20);
            dtpStartDate.Name = "dtpStartDate";
            dtpStartDate.Properties.AllowNullInput = DefaultBoolean.False;
            dtpStartDate.Properties.Appearance.Options.UseTextOptions = true;
            dtpStartDate.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            dtpStartDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            dtpStartDate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            dtpStartDate.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
            dtpStartDate.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            dtpStartDate.Properties.VistaDisplayMode = DefaultBoolean.True;
            dtpStartDate.Size = new System.Drawing.Size(127, 20);
            dtpStartDate.TabIndex = 2;
            // 
            // dtpEndDate
            // 
            dtpEndDate.EditValue = null;
            dtpEndDate.Field = "EndDate";
            dtpEndDate.Location = new System.Drawing.Point(259, 83);
            dtpEndDate.MinimumSize = new System.Drawing.Size(80, 20);
            dtpEndDate.Name = "dtpEndDate";
            dtpEndDate.Properties.Appearance.Options.UseTextOptions = true;
            dtpEndDate.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            dtpEndDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            dtpEndDate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            dtpEndDate.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
            dtpEndDate.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            dtpEndDate.Properties.VistaDisplayMode = DefaultBoolean.True;
            dtpEndDate.Size = new System.Drawing.Size(134, 20);
            dtpEndDate.TabIndex = 3;
            // 
            // cboGoalType
            // 
            cboGoalType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cboGoalType.EmptyValueAllowed = false;
            cboGoalType.EnumType = "GoalType";
            cboGoalType.Field = "GoalTypeEn";
            cboGoalType.Location = new System.Drawing.Point(496, 35);
            cboGoalType.MinimumSize = new System.Drawing.Size(60, 20);
            cboGoalType.Name = "cboGoalType";
            cboGoalType.Size = new System.Drawing.Size(294, 20);
            cboGoalType.TabIndex = 4;
            // 
            // picPicture
            // 
            picPicture.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
            picPicture.Field = "Picture";
            picPicture.Location = new System.Drawing.Point(0, 0);
            picPicture.Name = "picPicture";
            picPicture.Properties.Appearance.BackColor = Color.Transparent;
            picPicture.Properties.Appearance.Options.UseBackColor = true;
            picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            picPicture.Properties.NullText = " ";
            picPicture.Properties.PictureInterpolationMode = InterpolationMode.HighQualityBicubic;
            picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            picPicture.Size = new System.Drawing.Size(100, 96);
            picPicture.TabIndex = 1;
            // 
            // ItemDetailContainerBase
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ItemDetailContainerBase";
            tbxName.Properties.EndInit();
            dtpStartDate.Properties.CalendarTimeProperties.EndInit();
            dtpStartDate.Properties.EndInit();
            dtpEndDate.Properties.CalendarTimeProperties.EndInit();
            dtpEndDate.Properties.EndInit();
            picPicture.Properties.EndInit();
            ResumeLayout(false);

        }
        #endregion

        protected jalsaRenCurrencyBox crbProfitGoal;
        protected jalsaRenCurrencyBox crbTurnoverGoal;
        protected jalsaRenSingleRelationTextBox srtUserName;
        protected jalsaRenTextBox tbxName;
        protected jalsaRenDateEdit dtpStartDate;
        protected jalsaRenDateEdit dtpEndDate;
        protected jalsaRenWorkflowTypeComboBox cboGoalType;
        protected jalsaRenPhotoBox picPicture;
    }
}
