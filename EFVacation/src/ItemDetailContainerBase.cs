/*
 * Detail panel for a vacation item that binds place, type, user, start and end dates, an all-day
 * flag and a picture to item fields. Its logic runs only through the parent form's load, validate
 * and before-save events, which are hooked in Initialize. On load it clears the all-day flag for
 * timed dates. Toggling the flag rewrites the dates. Validation rejects equal timed dates and
 * ranges that cross a year. Before save it stores a database-computed duration and copies the
 * place text into FileAs.
 */
using DevExpress.XtraEditors;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Layout;
using EFVacation.Controls;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using System;
using System.ComponentModel;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.EventArgs;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Data.Helpers;
using Utility = jalsaRen.Core.Utility;



namespace EFVacation.Layout
{
    public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
    {
        private readonly StartDateEndDateValidator startDateEndDateValidator;

        private IContainer components = null;
        protected jalsaRenTextBox txtPlace;
        protected jalsaRenTypeComboBox cboType;
        protected jalsaRenSingleRelationTextBox srtUserName;
        protected VacationDateTimePicker dtpStartDate;
        protected VacationDateTimePicker dtpEndDate;
        protected PrintableLangCheckBox chkAllDay;
        protected jalsaRenPhotoBox picPicture;

        public ItemDetailContainerBase()
        {
            InitializeComponent();
            // Built after InitializeComponent because it needs both date pickers to already exist.
            this.startDateEndDateValidator = new StartDateEndDateValidator(this.dtpStartDate, this.dtpEndDate);
        }

        public override jalsaRenTypeComboBox ItemTypeControl
        {
            get { return cboType; }
        }

        public override bool CreateRelationWithCurrentUserOnNewItemCreated
        {
            get { return false; }
        }

        protected override void Initialize(IDataItemDetailForm parentForm)
        {
            base.Initialize(parentForm);
            // Each call adds the three handlers again, so a second call with the same form would
            // run each of them twice.
            parentForm.BeforeSaved += OnBeforeSaved;
            parentForm.AfterLoaded += OnAfterLoaded;
            parentForm.ValidateItem += OnValidateItem;
        }

        private void OnAfterLoaded(object sender, FormEventArgs e)
        {

            // Read-only items lock the checkbox, so OnAllDayCheckedChanged cannot rewrite their
            // dates.
            if(!this.IsEditable())
                chkAllDay.Enabled = false;

            // The checkbox starts checked, so timed items must clear it here. Only the hour is
            // tested, so a 00:30 start stays all-day. Clearing it fires OnAllDayCheckedChanged,
            // which keeps the existing times because they are not midnight.
            if(dtpStartDate.DateTime.Hour != 0 || dtpEndDate.DateTime.Hour != 0)
                chkAllDay.Checked = false;
        }

        private void OnValidateItem(object sender, OutlookFormValidationEventArgs e)
        {
            DateTime startDate;
            // If either field is not a DateTime, for example when it is null, no error is raised
            // here.
            object oStartDate = e.Item["StartDate"];
            if(oStartDate is DateTime) startDate = (DateTime)oStartDate;
            else return;

            DateTime endDate;
            object oEndDate = e.Item["EndDate"];
            if(oEndDate is DateTime) endDate = (DateTime)oEndDate;
            else return;

            // Only the first failing rule sets a message. Identical start and end values are
            // accepted only for all-day items.
            if(startDate == endDate && chkAllDay.Checked == false)
            {
                e.SetErrorMessage(this.GetResourceString("SAME_DATE_VALUES"));
                return;
            }
            // A range such as 30 Dec to 2 Jan is rejected even when the span is short.
            if (startDate.Year != endDate.Year)
            {
                e.SetErrorMessage(this.GetResourceString("DIFFERENT_YEAR"));
                return;
            }
        }

        private void OnBeforeSaved(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Duration is left untouched unless both pickers hold values, while FileAs is always
            // overwritten with the place text.
            if ((dtpStartDate.EditValue is { }) && (dtpEndDate.EditValue is { }))
                DataItem.SetDecimal("Duration", GetCalculatedDuration());
            DataItem.FileAs = txtPlace.Text;
        }

        private void OnAllDayCheckedChanged(object sender, EventArgs e)
        {
            if(!this.IsEditable()) return;

            // Time parts can be edited only while the item is not all-day.
            dtpStartDate.IsTimeEditEditable = dtpEndDate.IsTimeEditEditable = (chkAllDay.Checked == false);
            // When unchecking, user-entered times are kept; the rewrite below runs only when all
            // four time parts are midnight, or when the box is being checked.
            if(chkAllDay.Checked == false && !(dtpStartDate.DateTime.Hour == 0 && dtpStartDate.DateTime.Minute == 0 && dtpEndDate.DateTime.Hour == 0 && dtpEndDate.DateTime.Minute == 0))
                return;

            // Unchecking first fills empty dates so the times below land on a real day.
            if (chkAllDay.Checked == false)
                SetDefaultDate();

            // A user must be selected, because reading Value on an empty GUID throws.
            var workdayStartTime = UsersHelper.GetWorkdayStartTime(ItemStore, srtUserName.SelectedItemGuid.Value);
            // Must run before the end is set, because the end hour reads the new start hour.
            dtpStartDate.EditValue = dtpStartDate.DateTime.Date.AddMinutes(!chkAllDay.Checked ? workdayStartTime.TotalMinutes : 0);
            // With a 08:00 workday start and a daily fund of 8, the end becomes 08:00 + 4 = 12:00.
            // Integer division makes a fund of 7 give +3. Checking the box sets both times to
            // midnight.
            dtpEndDate.EditValue = dtpEndDate.DateTime.Date.AddHours(!chkAllDay.Checked ? dtpStartDate.DateTime.Hour + GetWorkingDailyFund() / 2 : 0);

            if (!chkAllDay.Checked)
                dtpEndDate.EditValue = GetCombinedDateAndTime(dtpEndDate.DateTime, dtpEndDate.DateTime);
        }

        private void OnUserNameSetInitialState(object sender, EventArgs e)
        {
            // A new relation defaults to the store's current user.
            this.srtUserName.SetCurrentRelationInfo(this.ItemStore.UserGuid);
        }

        private decimal GetCalculatedDuration()
        {
            // Drops seconds and ticks, so the function receives values at minute precision.
            DateTime GetDateTimeWithPrecissionToMinutes(DateTime dateTime)
            {
                return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
            }

            var startDate = GetDateTimeWithPrecissionToMinutes(this.dtpStartDate.DateTime);
            var endDate = GetDateTimeWithPrecissionToMinutes(this.dtpEndDate.DateTime);

            // Throws if the user's HomeAddressCountryEn is empty, because of the Value access.
            var user = ItemStore.LoadItem(this.srtUserName.SelectedItemGuid.Value, "Users");

            // The scalar database function receives the user's country GUID and the truncated
            // range; its result becomes the Duration decimal.
            var result = this.ItemStore.ExecuteScalarValuedFunction(
                                                                    "GetNumberWorkedDays",
                                                                    user.GetGuid("HomeAddressCountryEn").Value,
                                                                    startDate,
                                                                    endDate
                                                                   );
            return Convert.ToDecimal(result);
        }

        private DateTime GetCombinedDateAndTime(DateTime date, DateTime time)
        {
            return date.Date.AddHours(time.Hour).AddMinutes(time.Minute);
        }

        private int GetWorkingDailyFund()
        {
            // A new settings manager is made on each call. The value is added as hours when the
            // end time is computed.
            return new GlobalSettingsManager(this.ItemStore, null).WorkingDailyFund;
        }

        private void SetDefaultDate()
        {
            // A minimum value counts as empty. An empty start takes the end's date, or today if
            // both are empty; an empty end then copies the start's date.
            if (dtpStartDate.DateTime == Utility.GetMinimumDateTimeValue(dtpStartDate.DateTimeDataType))
                dtpStartDate.EditValue = dtpEndDate.DateTime.Date == Utility.GetMinimumDateTimeValue(dtpEndDate.DateTimeDataType) ? DateTime.Now.Date : dtpEndDate.DateTime.Date;

            if (dtpEndDate.DateTime == Utility.GetMinimumDateTimeValue(dtpEndDate.DateTimeDataType))
                dtpEndDate.EditValue = dtpStartDate.DateTime.Date;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // The designer container is released only on an explicit dispose, not on
                    // finalization.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtPlace = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboType = new jalsaRen.Core.GUI.jalsaRenTypeComboBox();
            this.srtUserName = new jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox();
            this.dtpStartDate = new EFVacation.Controls.VacationDateTimePicker();
            this.dtpEndDate = new EFVacation.Controls.VacationDateTimePicker();
            this.chkAllDay = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
            this.picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtPlace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtPlace
            // 
            this.txtPlace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPlace.Field = "Place";
            this.txtPlace.Location = new System.Drawing.Point(49, 83);
            this.txtPlace.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtPlace.Name = "txtPlace";
            this.txtPlace.Properties.MaxLength = 256;
            this.txtPlace.Size = new System.Drawing.Size(601, 20);
            this.txtPlace.TabIndex = 5;
            // 
            // cboType
            // 
            this.cboType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboType.EmptyValueAllowed = false;
            this.cboType.EnumType = "VacationType";
            this.cboType.Field = "TypeEn";
            this.cboType.Location = new System.Drawing.Point(49, 59);
            this.cboType.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(226, 20);
            this.cboType.TabIndex = 1;
            // 
            // srtUserName
            // 
            this.srtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.srtUserName.DisplayMember = "FileAs";
            this.srtUserName.LayoutFolderName = "Vacation";
            this.srtUserName.LayoutKey = "User";
            this.srtUserName.Location = new System.Drawing.Point(49, 35);
            this.srtUserName.MinimumSize = new System.Drawing.Size(160, 20);
            this.srtUserName.Name = "srtUserName";
            this.srtUserName.PermissionKey = "User";
            this.srtUserName.RelationType = "VACATION";
            this.srtUserName.Size = new System.Drawing.Size(226, 20);
            this.srtUserName.TabIndex = 0;
            this.srtUserName.TableName = "Users";
            this.srtUserName.TooTipTranslate = "ChooseUser";
            this.srtUserName.SetInitialState += new System.EventHandler(this.OnUserNameSetInitialState);
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dtpStartDate.Appearance.Options.UseBackColor = true;
            this.dtpStartDate.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.dtpStartDate.DateTimeDataType = jalsaRen.Core.Enums.DateTimeDataType.DateTime;
            this.dtpStartDate.EditValue = null;
            this.dtpStartDate.Field = "StartDate";
            this.dtpStartDate.Location = new System.Drawing.Point(364, 35);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(170, 20);
            this.dtpStartDate.TabIndex = 2;
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dtpEndDate.Appearance.Options.UseBackColor = true;
            this.dtpEndDate.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.dtpEndDate.DateTimeDataType = jalsaRen.Core.Enums.DateTimeDataType.DateTime;
            this.dtpEndDate.EditValue = null;
            this.dtpEndDate.Field = "EndDate";
            this.dtpEndDate.Location = new System.Drawing.Point(364, 59);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(170, 20);
            this.dtpEndDate.TabIndex = 3;
            // 
            // chkAllDay
            // 
            this.chkAllDay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAllDay.EditValue = true;
            this.chkAllDay.Location = new System.Drawing.Point(548, 35);
            this.chkAllDay.Name = "chkAllDay";
            this.chkAllDay.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkAllDay.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkAllDay.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkAllDay.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkAllDay.Properties.Caption = "AllDay";
            this.chkAllDay.Size = new System.Drawing.Size(102, 20);
            this.chkAllDay.TabIndex = 4;
            this.chkAllDay.Translate = "AllDay";
            this.chkAllDay.CheckedChanged += new System.EventHandler(this.OnAllDayCheckedChanged);
            // 
            // picPicture
            // 
            this.picPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
            this.picPicture.Field = "Picture";
            this.picPicture.Location = new System.Drawing.Point(0, 0);
            this.picPicture.Name = "picPicture";
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPicture.Properties.NullText = " ";
            this.picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            this.picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPicture.Size = new System.Drawing.Size(100, 96);
            this.picPicture.TabIndex = 1;
            // 
            // ItemDetailContainerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ItemDetailContainerBase";
            ((System.ComponentModel.ISupportInitialize)(this.txtPlace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
