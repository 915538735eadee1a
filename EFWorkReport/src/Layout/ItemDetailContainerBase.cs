/*
 * Provides the detail panel of a work report item, whose designer-built controls are bound to
 * fields and relations: a superior item limited to Leads and Projects, a user, a task, a subject,
 * a type, a date, from and to times, an overtime flag and a picture. Initialize subscribes to the
 * parent form's save, load and new-related-item events, and answers the business object's requests
 * for related item identifiers. Picking a day moves the from and to times onto that day and keeps
 * their hour and minute. The from time defaults to the selected user's workday start, or 09:00,
 * while the item has no FromTime. A flag held around SetInitialControlsValues keeps user changes
 * made during initial setup from resetting that start time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.FormsCommon.Controls;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Helpers;
using EFWorkReport.Controls;
using DateTimePickerInitValueType = jalsaRen.Core.GUI.DateTimePickerInitValueType;
using CategorizationHelper = jalsaRen.Core.OutlookAccess.Helpers.CategorizationHelper;

// ReSharper disable once CheckNamespace
namespace EFWorkReport.Layout
{
	/// <summary>
	/// Layout data item detail container for WorkReport
	/// </summary>
	public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
	{
		#region private

		#region fields
		/// <summary>
		/// Container for start and end date validation handlers.
		/// </summary>
		private readonly StartDateEndDateValidator startDateEndDateValidator;

		/// <summary>
		/// Indicate that the initial items are being set.
		/// </summary>
		private bool isInitialControlsValuesBeingSet;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#endregion

		#region protected

		#region Controls
		/// <summary>
		/// Superior item relation textbox.
		/// </summary>
		protected SuperiorItemMultiObjectLookup molSuperiorItem;

		/// <summary>
		/// WorkReportUser single relation textbox.
		/// </summary>
		protected jalsaRenSingleRelationTextBox srtWorkReportUser;

		/// <summary>
		/// Title textbox.
		/// </summary>
		protected jalsaRenTextBox txtStubject;

		/// <summary>
		/// Combobox edit for WorkReport type.
		/// </summary>
		protected jalsaRenWorkflowTypeComboBox ecbType;

		/// <summary>
		/// Date from control.
		/// </summary>
		protected jalsaRenDateTimePicker edtFrom;

		/// <summary>
		/// Date to control.
		/// </summary>
		protected jalsaRenDateTimePicker edtTo;

		/// <summary>
		/// Date picker.
		/// </summary>
		protected jalsaRenDateEdit dtpDate;

		/// <summary>
		/// Related task.
		/// </summary>
		protected TaskSingleRelationTextBox srtTask;

		/// <summary>
		/// Overtime checkbox.
		/// </summary>
		protected LayoutCheckBox chbOvertime;

		/// <summary>
		/// Picture box.
		/// </summary>
		protected jalsaRenPhotoBox picPicture;
		#endregion

		#endregion

		#region public

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ItemDetailContainerBase">ItemDetailContainerBase</see> class.
		/// </summary>
		public ItemDetailContainerBase()
		{
			// This call is required by the designer.
			this.InitializeComponent();

			// Must follow InitializeComponent, because edtFrom and edtTo are created there and
			// would still be null before it.
			this.startDateEndDateValidator = new StartDateEndDateValidator(this.edtFrom, this.edtTo);
		}
		#endregion

		#region properties
		/// <summary>
		/// Gets <see cref="jalsaRenTypeComboBox"/> control for item type.
		/// </summary>
		public override jalsaRenTypeComboBox ItemTypeControl
		{
			get
			{
				return this.ecbType;
			}
		}
		#endregion

		#region methods
		/// <summary>
		/// Initializes this small layout detail control for the specified parent form.
		/// </summary>
		/// <param name="parentForm">Parent data item detail form.</param>
		protected override void Initialize(IDataItemDetailForm parentForm)
		{
			// The parent form is cast to IRelationGridParent, so a form that does not implement it
			// throws InvalidCastException here.
			base.Initialize(parentForm);

			((IRelationGridParent)parentForm).AfterSaved += this.OnAfterSaved;
			parentForm.NewRelatedItemCreated += this.OnNewRelatedItemCreated;
			parentForm.Load += this.OnLoad;

			// The handlers above are already attached when this check throws for a null data item
			// or one of another type.
			var businessObject = parentForm.DataItem as WorkReportBusinessObject;
			if (businessObject == null)
			{
				throw new InvalidOperationException("Data item object is of unexpected type");
			}

			// Lets the business object ask this panel for the PERSON or PROJECT identifier, which
			// comes from the selected user or superior item.
			businessObject.SingleRelatedItemIdentificatorObtaining += this.OnSingleRelatedItemIdentificatorObtainingOnDataItem;
		}

		/// <see cref="jalsaRen.Core.GUI.Base.ItemDetailContainerBase.CreateRelationWithCurrentUserOnNewItemCreated"/>
		public override bool CreateRelationWithCurrentUserOnNewItemCreated
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Set initial controls values.
		/// </summary>
		protected override void SetInitialControlsValues()
		{
			// While true, OnWorkReportRelatedUserChanged ignores user changes raised by the base
			// class filling the controls.
			this.isInitialControlsValuesBeingSet = true;
			try
			{
				base.SetInitialControlsValues();
			}
			finally
			{
				// Cleared in finally, so an exception in the base call cannot leave start-time
				// defaulting switched off for the rest of the form's life.
				this.isInitialControlsValuesBeingSet = false;
			}
		}

		/// <summary>
		/// Handle new related item created event.
		/// </summary>
		private void OnNewRelatedItemCreated(object sender, LinkEventArgs args)
		{
			// Only a newly linked task with relation type TASK is handled. Every other link leaves
			// the superior item unchanged.
			if (args.ParentTableName != "Tasks" || args.RelationType != "TASK")
			{
				return;
			}

			// Looks up the task's TASKPARENT relation to find its superior item. The cast throws
			// if the arguments are not ParentItemIdentificatorEventArgs.
			var superiorItemIdentificator =
				new RelationsManager(this.ItemStore).GetSingleRelatedItemIdentificator(
				((ParentItemIdentificatorEventArgs)args).ParentItemGuid,
				"TASKPARENT",
				null,
				false);

			if (superiorItemIdentificator == null)
			{
				return;
			}

			// The superior item is copied only if its folder is one the lookup accepts, which the
			// designer sets to "Leads" and "Projects".
			if (!this.molSuperiorItem.DataTables.Contains(superiorItemIdentificator.FolderName))
			{
				return;
			}

			this.molSuperiorItem.SetValue(superiorItemIdentificator);
		}

		/// <summary>
		/// Handle load event of a form.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			this.UpdateStartDate();
			// For a non-admin user, a created item with no superior item marks the lookup as not
			// available.
			if (!this.PermissionsManager.IsInAdminGroup && this.DataItemCreated &&
				this.molSuperiorItem.EditValue == null)
			{
				this.molSuperiorItem.SetItemNotAvailableState();
			}
		}

		/// <summary>
		/// Handle after save event.
		/// </summary>
		private void OnAfterSaved(object sender, SaveItemEventArgs e)
		{
			// Refreshes the minimum date and read-only state after every save, not only when a new
			// item is saved.
			this.UpdateStartDate();
			if (!e.IsNewItemSaving)
			{
				return;
			}

			// A missing value converts to an empty string, so items without a calendar entry skip
			// the categorization.
			var id = Convert.ToString(this.DataItem["CalendarEntryID"]);
			if (string.IsNullOrEmpty(id))
			{
				return;
			}

			// Tags the item's Outlook calendar entry with the "WorkReports" category.
			CategorizationHelper.AddCalendarCategory(OutlookApplicationManager.Instance, id, "WorkReports");
		}

		/// <summary>
		/// On <see cref="OutlookItem"/> single related item identificator obtaining.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Item arguments</param>
		private void OnSingleRelatedItemIdentificatorObtainingOnDataItem(object sender, jalsaRen.Core.Events.GenericEventArgs<string, jalsaRen.Core.Data.ItemIdentificator> e)
		{
			switch (e.Argument)
			{
				case "PERSON":
					e.Output = this.srtWorkReportUser.GetSelectedItemIdentificator();
					break;

				case "PROJECT":
					e.Output = this.molSuperiorItem.GetSelectedItemIdentificator();
					break;

				// Any relation type other than PERSON or PROJECT ends in NotImplementedException.
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// On WorkReportRelatedPerson changed.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event arguments</param>
		private void OnWorkReportRelatedUserChanged(object sender, EventArgs e)
		{
			// Stops the initial setting of the user from overwriting the start time.
			if (this.isInitialControlsValuesBeingSet)
			{
				return;
			}

			this.SetWorkdayStartTime();
		}

		/// <summary>
		/// On WorkReportUser control set initial state.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event arguments</param>
		private void OnWorkReportUserSetInitialState(object sender, EventArgs e)
		{
			// Presets the user relation to the current user's guid.
			this.srtWorkReportUser.SetCurrentRelationInfo(this.PermissionsManager.UserGuid);
		}

		/// <summary>
		/// Handle set initial state event of a date from control.
		/// </summary>
		private void OnDateFromSetInitialState(object sender, EventArgs e)
		{
			// No effect once the item already has a FromTime; see SetWorkdayStartTime.
			this.SetWorkdayStartTime();
		}

		/// <summary>
		/// Handle main date picker change event.
		/// </summary>
		private void OnDatePickerDateTimeChanged(object sender, EventArgs e)
		{
			// Ignores date changes made while the controls load or before the form has loaded, so
			// the initial binding does not rewrite the stored times.
			if (this.IsLoadingControls || !this.ParentItemDetailForm.FormLoaded)
			{
				return;
			}

			// When both times already fall on the chosen day there is nothing to move, and the
			// times are not assigned again.
			if (this.dtpDate.DateTime.Date == this.edtFrom.DateTime.Date &&
				this.dtpDate.DateTime.Date == this.edtTo.DateTime.Date)
			{
				return;
			}

			// Change start date and time
			this.edtFrom.EditValue = this.dtpDate.DateTime.Date
				.AddHours(this.edtFrom.DateTime.Hour)
				.AddMinutes(this.edtFrom.DateTime.Minute);

			// Change end date and time
			this.edtTo.EditValue = this.dtpDate.DateTime.Date
				.AddHours(this.edtTo.DateTime.Hour)
				.AddMinutes(this.edtTo.DateTime.Minute);
		}

		/// <summary>
		/// Update start date in MinValue setting.
		/// </summary>
		private void UpdateStartDate()
		{
			// A direct cast, so a data item that is not a WorkReportBusinessObject throws
			// InvalidCastException.
			var businessObject = (WorkReportBusinessObject)this.DataItem;

			// Replaces the designer's minimum of year 1753 with the business object's own lower
			// limit.
			this.dtpDate.Properties.MinValue = businessObject.MinimumStartDateValue;

			// Read-only is only ever switched on here, never cleared, so once set it lasts for the
			// life of these controls.
			if (businessObject.IsFieldReadOnly("Date"))
			{
				this.dtpDate.Properties.ReadOnly = true;
				this.edtFrom.ReadOnly = true;
				this.edtTo.ReadOnly = true;
			}
		}

		/// <summary>
		/// Set System.Workday Start Time.
		/// </summary>
		private void SetWorkdayStartTime()
		{
			// Fills in a start time only when none is stored, so a saved FromTime is never
			// overwritten.
			if (this.DataItem == null || this.DataItem["FromTime"] != null)
			{
				return;
			}

			string workdayStartTime = null;
			// With no selected user or no item store, the 09:00 default is used.
			if (this.srtWorkReportUser.SelectedItemGuid != null && this.srtWorkReportUser.ItemStore != null)
			{
				var user = this.srtWorkReportUser.ItemStore.LoadItem(this.srtWorkReportUser.SelectedItemGuid.Value,
					"Users");
				if (user != null && user["WorkdayStartTime"] != null)
				{
					workdayStartTime = user["WorkdayStartTime"].ToString();
				}
			}

			// Parsing a time-only string gives today's date at that time; for example, "07:30"
			// gives 07:30 today and a missing value gives 09:00 today. A stored value that cannot
			// be parsed throws FormatException.
			OutlookItemContainerHelper.SetControlValue(this.edtFrom, DateTime.Parse(workdayStartTime ?? "09:00"), true);
		}
		#endregion

		#endregion

		#region Components

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on explicit disposal, not when called with false.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Code generated by the Windows Form Designer

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chbOvertime = new jalsaRen.Core.GUI.Layout.LayoutCheckBox();
			this.molSuperiorItem = new jalsaRen.Core.FormsCommon.Controls.SuperiorItemMultiObjectLookup();
			this.srtWorkReportUser = new jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox();
			this.txtStubject = new jalsaRen.Core.GUI.jalsaRenTextBox();
			this.ecbType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
			this.edtFrom = new jalsaRen.Core.GUI.jalsaRenDateTimePicker();
			this.dtpDate = new jalsaRen.Core.GUI.jalsaRenDateEdit();
			this.edtTo = new jalsaRen.Core.GUI.jalsaRenDateTimePicker();
			this.srtTask = new EFWorkReport.Controls.TaskSingleRelationTextBox();
			this.picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
			((System.ComponentModel.ISupportInitialize)(this.chbOvertime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStubject.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
			this.SuspendLayout();
			//
			// chbOvertime
			//
			this.chbOvertime.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.chbOvertime.Field = "Overtime";
			this.chbOvertime.Location = new System.Drawing.Point(391, 83);
			this.chbOvertime.Name = "chbOvertime";
			this.chbOvertime.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbOvertime.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbOvertime.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbOvertime.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbOvertime.Properties.Caption = "";
			this.chbOvertime.Size = new System.Drawing.Size(15, 20);
			this.chbOvertime.TabIndex = 7;
			//
			// molSuperiorItem
			//
			this.molSuperiorItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.molSuperiorItem.DatabaseObjectDescriptorType = jalsaRen.Core.GUI.Enums.DatabaseObjectDescriptorType.WorkReportSuperiorItemDescriptor;
			this.molSuperiorItem.DataTables = new string[] {
		        "Leads",
		        "Projects"};
			this.molSuperiorItem.DisplayMember = "FileAs";
			this.molSuperiorItem.LayoutFolderName = "WorkReports";
			this.molSuperiorItem.LayoutKey = "SuperiorProject";
			this.molSuperiorItem.Location = new System.Drawing.Point(86, 35);
			this.molSuperiorItem.MinimumSize = new System.Drawing.Size(160, 20);
			this.molSuperiorItem.Name = "molSuperiorItem";
			this.molSuperiorItem.OrderByColumn = "FileAs";
			this.molSuperiorItem.PermissionKey = "ProjectName";
			this.molSuperiorItem.RelationType = "PROJECT";
			this.molSuperiorItem.Size = new System.Drawing.Size(219, 20);
			this.molSuperiorItem.TabIndex = 0;
			this.molSuperiorItem.TableDefinitionXml = "WorkReportSuperiorItem.xml";
			this.molSuperiorItem.ToolTipResourceKey = "SuperiorItemToolTip";
			this.molSuperiorItem.ValueMember = "ItemID";
			//
			// srtWorkReportUser
			//
			this.srtWorkReportUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.srtWorkReportUser.DisplayMember = "FileAs";
			this.srtWorkReportUser.LayoutFolderName = "WorkReports";
			this.srtWorkReportUser.LayoutKey = "User";
			this.srtWorkReportUser.Location = new System.Drawing.Point(86, 83);
			this.srtWorkReportUser.MinimumSize = new System.Drawing.Size(160, 20);
			this.srtWorkReportUser.Name = "srtWorkReportUser";
			this.srtWorkReportUser.PermissionKey = "UserName";
			this.srtWorkReportUser.RelationType = "PERSON";
			this.srtWorkReportUser.Size = new System.Drawing.Size(219, 20);
			this.srtWorkReportUser.TabIndex = 3;
			this.srtWorkReportUser.TableName = "Users";
			this.srtWorkReportUser.TooTipTranslate = "ChooseUser";
			this.srtWorkReportUser.SetInitialState += this.OnWorkReportUserSetInitialState;
			this.srtWorkReportUser.EditValueChanged += this.OnWorkReportRelatedUserChanged;
			//
			// txtStubject
			//
			this.txtStubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtStubject.EditValue = "";
			this.txtStubject.Field = "Subject";
			this.txtStubject.Location = new System.Drawing.Point(86, 107);
			this.txtStubject.MinimumSize = new System.Drawing.Size(60, 20);
			this.txtStubject.Name = "txtStubject";
			this.txtStubject.Properties.MaxLength = 256;
			this.txtStubject.Size = new System.Drawing.Size(219, 20);
			this.txtStubject.TabIndex = 4;
			//
			// ecbType
			//
			this.ecbType.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.ecbType.EmptyValueAllowed = false;
			this.ecbType.EnumType = "WorkReportType";
			this.ecbType.Field = "WorkReportEn";
			this.ecbType.Location = new System.Drawing.Point(391, 35);
			this.ecbType.MinimumSize = new System.Drawing.Size(60, 20);
			this.ecbType.Name = "ecbType";
			this.ecbType.Size = new System.Drawing.Size(114, 20);
			this.ecbType.TabIndex = 5;
			//
			// edtFrom
			//
			this.edtFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.edtFrom.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.edtFrom.Appearance.Options.UseBackColor = true;
			this.edtFrom.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.edtFrom.DateTimeDataType = ((jalsaRen.Core.Enums.DateTimeDataType)(jalsaRen.Core.Enums.DateTimeDataType.DateTime));
			this.edtFrom.EditValue = null;
			this.edtFrom.Field = "FromTime";
			this.edtFrom.IsDateVisible = false;
			this.edtFrom.Location = new System.Drawing.Point(591, 35);
			this.edtFrom.Name = "edtFrom";
			this.edtFrom.ReadOnly = false;
			this.edtFrom.Size = new System.Drawing.Size(142, 20);
			this.edtFrom.TabIndex = 8;
			this.edtFrom.SetInitialState += this.OnDateFromSetInitialState;
			//
			// dtpDate
			//
			this.dtpDate.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.dtpDate.EditValue = null;
			this.dtpDate.Field = "Date";
			this.dtpDate.InitValue = ((jalsaRen.Core.GUI.DateTimePickerInitValueType)(jalsaRen.Core.GUI.DateTimePickerInitValueType.CurrentDate));
			this.dtpDate.Location = new System.Drawing.Point(391, 59);
			this.dtpDate.MinimumSize = new System.Drawing.Size(80, 20);
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.dtpDate.Properties.Appearance.Options.UseTextOptions = true;
			this.dtpDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.dtpDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
		        new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dtpDate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			this.dtpDate.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
			this.dtpDate.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtpDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.dtpDate.Size = new System.Drawing.Size(114, 20);
			this.dtpDate.TabIndex = 6;
			this.dtpDate.DateTimeChanged += this.OnDatePickerDateTimeChanged;
			//
			// edtTo
			//
			this.edtTo.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.edtTo.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.edtTo.Appearance.Options.UseBackColor = true;
			this.edtTo.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.edtTo.DateTimeDataType = ((jalsaRen.Core.Enums.DateTimeDataType)(jalsaRen.Core.Enums.DateTimeDataType.DateTime));
			this.edtTo.EditValue = null;
			this.edtTo.Field = "ToTime";
			this.edtTo.InitValue = ((jalsaRen.Core.GUI.DateTimePickerInitValueType)(jalsaRen.Core.GUI.DateTimePickerInitValueType.OneHourLater));
			this.edtTo.IsDateVisible = false;
			this.edtTo.Location = new System.Drawing.Point(591, 59);
			this.edtTo.Name = "edtTo";
			this.edtTo.ReadOnly = false;
			this.edtTo.Size = new System.Drawing.Size(142, 20);
			this.edtTo.TabIndex = 9;
			//
			// srtTask
			//
			this.srtTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.srtTask.Location = new System.Drawing.Point(86, 59);
			this.srtTask.MinimumSize = new System.Drawing.Size(160, 20);
			this.srtTask.Name = "srtTask";
			this.srtTask.Size = new System.Drawing.Size(219, 20);
			this.srtTask.SuperiorItemRelationTextBox = this.molSuperiorItem;
			this.srtTask.TabIndex = 2;
			this.srtTask.TooTipTranslate = "ChooseTask";
			//
			// picPicture
			//
			this.picPicture.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
			this.picPicture.Field = "Picture";
			this.picPicture.Location = new System.Drawing.Point(0, 0);
			this.picPicture.Name = "picPicture";
			this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picPicture.Properties.Appearance.Options.UseBackColor = true;
			this.picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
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
			((System.ComponentModel.ISupportInitialize)(this.chbOvertime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStubject.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
