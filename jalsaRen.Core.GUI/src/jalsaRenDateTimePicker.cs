/*
 * A composite date-and-time field control that pairs a date editor with an "HH:mm" time editor and
 * presents them as one value bound to a named field of an OutlookItem. Both inner editors carry a
 * full DateTime: when one changes, its handler copies its date or time part into the other, while
 * the EditValue setter writes both at once under a suspension flag so the handlers do not loop.
 * Only the time editor's change event reaches outside subscribers, and its changing event vetoes
 * values outside the date editor's range. A host is expected to call InitUserPermissions before
 * LoadItem, and later SaveIntoItem, since loading and saving depend on the Permission stored by
 * the first call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(jalsaRenDateTimePicker))]
	public class jalsaRenDateTimePicker : OutlookUserControl, IFieldControl, IPrintableFieldControl
	{
		#region Fields

		private NotPrintablePanelControl notPrintablePanelControl;
		protected jalsaRenDateEditBase dateEdit;
		protected TimeEdit timeEdit;

		/// <summary>
		/// Horizontal gap in pixels between the date and time editors, used by UpdateLayout for
		/// both the minimum width and the overflow resize.
		/// </summary>
		private const int INNER_CONTROLS_PADDING = 8;
		/// <summary>
		/// Set only by the EditValue setter so that its writes to both editors are not copied back
		/// and forth by their change handlers.
		/// </summary>
		private bool suspendDateAndTimeFieldsSynchronization;

		private DateTimeDataType dateTimeDataType = DateTimeDataType.DateTime;
		/// <summary>
		/// Optional lower bound from SetMinimumDateTime; it wins over the data type's minimum only
		/// when it is later.
		/// </summary>
		private DateTime? minDateTime;

		#endregion Fields

		public jalsaRenDateTimePicker()
		{
			InitializeComponent();
			UpdateLayout();
			UpdateMinimumAndMaximumDateTimeValue();
		}

		private void InitializeComponent()
		{
			this.notPrintablePanelControl = new NotPrintablePanelControl();
			this.dateEdit = new jalsaRenDateEditBase();
			this.timeEdit = new TimeEdit();
			((ISupportInitialize)(this.notPrintablePanelControl)).BeginInit();
			this.notPrintablePanelControl.SuspendLayout();
			((ISupportInitialize)(this.timeEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// notPrintablePanelControl
			// 
			this.notPrintablePanelControl.BorderStyle = BorderStyles.NoBorder;
			this.notPrintablePanelControl.Controls.Add(this.dateEdit);
			this.notPrintablePanelControl.Controls.Add(this.timeEdit);
			this.notPrintablePanelControl.Dock = DockStyle.Fill;
			this.notPrintablePanelControl.Location = new Point(0, 0);
			this.notPrintablePanelControl.Name = "notPrintablePanelControl";
			this.notPrintablePanelControl.Size = new Size(200, 20);
			this.notPrintablePanelControl.TabIndex = 0;
			// 
			// dateEdit
			// 
			this.dateEdit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dateEdit.EditValue = null;
			this.dateEdit.Location = new Point(0, 0);
			this.dateEdit.Name = "dateEdit";
			this.dateEdit.Size = new Size(136, 20);
			this.dateEdit.TabIndex = 0;
			this.dateEdit.EditValueChanged += new EventHandler(this.dateEdit_EditValueChanged);
			this.dateEdit.KeyDown += new KeyEventHandler(this.dateEdit_KeyDown);
			// 
			// timeEdit
			// 
			this.timeEdit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.timeEdit.EditValue = null;
			this.timeEdit.Location = new Point(144, 0);
			this.timeEdit.Name = "timeEdit";
			this.timeEdit.Properties.AllowNullInput = DefaultBoolean.True;
			this.timeEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
			this.timeEdit.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
			this.timeEdit.Properties.MaskSettings.Set("mask", "HH:mm");
			this.timeEdit.Size = new Size(56, 20);
			this.timeEdit.TabIndex = 1;
			this.timeEdit.EditValueChanged += new EventHandler(this.timeEdit_EditValueChanged);
			this.timeEdit.EditValueChanging += new ChangingEventHandler(this.timeEdit_EditValueChanging);
			this.timeEdit.KeyDown += new KeyEventHandler(this.timeEdit_KeyDown);
			// 
			// jalsaRenDateTimePicker
			// 
			this.Appearance.BackColor = Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			this.Controls.Add(this.notPrintablePanelControl);
			this.Name = "jalsaRenDateTimePicker";
			this.Size = new Size(200, 20);
			((ISupportInitialize)(this.notPrintablePanelControl)).EndInit();
			this.notPrintablePanelControl.ResumeLayout(false);
			((ISupportInitialize)(this.timeEdit.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#region Designer properties

		/// <summary>
		/// Sets the ControlVisualStyle property of the date input field.
		/// </summary>
		[Category("jalsaRen")]
		[Description("Control visual style.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(ControlVisualStyle.Classic)]
		public ControlVisualStyle ControlVisualStyle
		{
			get
			{
				return dateEdit.ControlVisualStyle;
			}

			set
			{
				dateEdit.ControlVisualStyle = value;

				// The layout is refreshed only in design mode; at run time the style changes
				// without a relayout.
				if (!DesignMode)
				{
					return;
				}

				UpdateLayout();
			}
		}

		[DefaultValue(true)]
		public bool AllowNullInput
		{
			get
			{
				// Reports true unless both editors have null input set to False, so a mixed state
				// still counts as allowing null.
				return dateEdit.Properties.AllowNullInput != DefaultBoolean.False || timeEdit.Properties.AllowNullInput != DefaultBoolean.False;
			}

			set
			{
				dateEdit.Properties.AllowNullInput = timeEdit.Properties.AllowNullInput = value ? DefaultBoolean.True : DefaultBoolean.False;
			}
		}

		/// <summary>
		/// Gets or sets the MinimumSize property of the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Size MinimumSize
		{
			get
			{
				return base.MinimumSize;
			}

			set
			{
				base.MinimumSize = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEditAreaVisible { get; set; } = true;

		#endregion Designer properties

		#region Events

		public override event EventHandler<bool> ItemLocked;

		#endregion Events

		[Category("jalsaRen")]
		[Description("DateTime data type")]
		[DefaultValue(DateTimeDataType.DateTime)]
		public DateTimeDataType DateTimeDataType
		{
			get
			{
				return dateTimeDataType;
			}

			set
			{
				if (dateTimeDataType == value)
				{
					return;
				}

				dateTimeDataType = value;
				UpdateMinimumAndMaximumDateTimeValue();
			}
		}

		public DateTime DateTime
		{
			get
			{
				// Falls back to the date editor's current MinValue when the control is empty, so
				// callers always get a non-null DateTime.
				return EditValue != null ? (DateTime)EditValue : dateEdit.Properties.MinValue;
			}
		}

		public object EditValue
		{
			get
			{
				// A date of DateTime.MinValue counts as empty. Otherwise the time editor's Time is
				// returned, because the change handlers keep it holding the full date and time.
				return dateEdit.EditValue == null || dateEdit.DateTime == DateTime.MinValue ? null : (object)timeEdit.Time;
			}

			set
			{
				if (value == null)
				{
					dateEdit.EditValue = null;
					timeEdit.EditValue = null;
					return;
				}

				// Seconds are dropped before storing. For example, a value with a time of 14:37:52
				// is stored as 14:37:00 in both editors.
				var d = StripDateTime((DateTime)value);
				// The flag stops the change handlers from copying values between the editors while
				// both are being set. It is cleared in finally so that an exception cannot leave
				// synchronization disabled.
				suspendDateAndTimeFieldsSynchronization = true;
				try
				{
					dateEdit.EditValue = d;
					timeEdit.Time = d;
				}
				finally
				{
					suspendDateAndTimeFieldsSynchronization = false;
				}
			}
		}

		public override string Text
		{
			get
			{
				return dateEdit.Text;
			}

			set
			{
				dateEdit.Text = value;
			}
		}

		/// <summary>
		/// Gets the max allowed date and time values.
		/// </summary>
		public DateTime MaxValue
		{
			get
			{
				return dateEdit.Properties.MaxValue;
			}
		}

		public virtual bool ReadOnly
		{
			get
			{
				// Reports read-only only when both editors are read-only, even though the setter
				// always writes both.
				return dateEdit.Properties.ReadOnly && timeEdit.Properties.ReadOnly;
			}

			set
			{
				dateEdit.Properties.ReadOnly = timeEdit.Properties.ReadOnly = value;
			}
		}

		[DefaultValue("")]
		public string ToolTip
		{
			get
			{
				return dateEdit.ToolTip;
			}

			set
			{
				dateEdit.ToolTip = timeEdit.ToolTip = value;
			}
		}

		/// <summary>
		/// Gets or sets optional property InitValue.
		/// </summary>
		[Category("jalsaRen")]
		[Description("Initial control value.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(DateTimePickerInitValueType.None)]
		public DateTimePickerInitValueType InitValue
		{
			get;
			set;
		}

		private bool isDateVisible = true;
		[Category("jalsaRen")]
		[Description("Is date visible.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(true)]
		public bool IsDateVisible
		{
			get
			{
				return isDateVisible;
			}

			set
			{
				if (isDateVisible == value)
				{
					return;
				}

				isDateVisible = value;
				SetVisibility();
			}
		}

		[Category("jalsaRen")]
		[Description("Control horizontal alignment.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(HorzAlignment.Default)]
		public virtual HorzAlignment HorizontalAlignment
		{
			get
			{
				return dateEdit.Properties.Appearance.TextOptions.HAlignment;
			}

			set
			{
				dateEdit.Properties.Appearance.TextOptions.HAlignment = value;
			}
		}

		void IIsChanged.MakeNotChanged()
		{
			IsChanged = false;
		}

		[Category("jalsaRen")]
		[Description("Data field name")]
		[Browsable(true)]
		public string Field { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string PermissionKey
		{
			get
			{
				return Field;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool IsFilled
		{
			get
			{
				// Both editors must hold a value; a cleared time with a set date counts as not
				// filled.
				return (dateEdit.EditValue != null && timeEdit.EditValue != null);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool IsEditable
		{
			get
			{
				// Editable if either editor is enabled and not read-only.
				return (dateEdit.Enabled && !dateEdit.Properties.ReadOnly)
						|| (timeEdit.Enabled && !timeEdit.Properties.ReadOnly);
			}
		}

		public event EventHandler SetInitialState;
		public event EventHandler EditValueChanged;
		public event ChangingEventHandler EditValueChanging;

		#region Controls event handlers

		private void dateEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			if (suspendDateAndTimeFieldsSynchronization)
			{
				return;
			}

			// A MinValue date is treated as a cleared date, so the time is cleared too.
			if (dateEdit.DateTime == DateTime.MinValue)
			{
				timeEdit.EditValue = null;
				return;
			}

			// The full value is rebuilt only when the date part differs. The new Time then fires
			// the time editor's change handler, which raises the control's EditValueChanged.
			if (timeEdit.Time.Date != dateEdit.DateTime.Date)
			{
				timeEdit.Time = GetActualDateAndTimeFromControls();
			}
		}

		private void timeEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			// Copies the new time of day into the date editor so both editors hold the same
			// DateTime. The public change event is raised even during a suspended EditValue write.
			if (!suspendDateAndTimeFieldsSynchronization)
			{
				if (timeEdit.Time.TimeOfDay != dateEdit.DateTime.TimeOfDay)
				{
					dateEdit.DateTime = GetActualDateAndTimeFromControls();
				}
			}

			OnEditValueChanged();
		}

		private void timeEdit_EditValueChanging(object sender, ChangingEventArgs e)
		{
			// External subscribers see the change first; if they cancel it, the range checks are
			// skipped.
			EditValueChanging?.Invoke(this, e);
			if (e.Cancel)
			{
				return;
			}

			if (e.NewValue == null)
			{
				return;
			}

			DateTime newDateTime;
			if (e.NewValue is DateTime)
			{
				newDateTime = (DateTime)e.NewValue;
			}
			else if (!DateTime.TryParse(e.NewValue.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out newDateTime))
			{
				Logger.LogError(string.Format("Unable to parse DateTime '{0}'", e.NewValue));
				return;
			}

			newDateTime = StripDateTime(newDateTime);
			// The minimum is checked only when one is actually set (greater than
			// DateTime.MinValue), and the maximum only when it is below DateTime.MaxValue. A value
			// outside either bound cancels the edit.
			if (dateEdit.Properties.MinValue > DateTime.MinValue && newDateTime < dateEdit.Properties.MinValue)
			{
				e.Cancel = true;
				return;
			}

			if (dateEdit.Properties.MaxValue < DateTime.MaxValue && newDateTime > dateEdit.Properties.MaxValue)
			{
				e.Cancel = true;
			}
		}

		private void dateEdit_KeyDown(object sender, KeyEventArgs e)
		{
			if (OutlookItemContainer != null)
			{
				// The field hint is shown only when the control sits inside an item container.
				new FieldHintHelper(OutlookItemContainer, this).ShowHint(e);
			}
		}

		private void timeEdit_KeyDown(object sender, KeyEventArgs e)
		{
			if (OutlookItemContainer != null)
			{
				new FieldHintHelper(OutlookItemContainer, this).ShowHint(e);
			}
		}

		#endregion Controls event handlers

		#region IFieldControl

		bool IFieldControl.Enabled
		{
			get
			{
				return Enabled;
			}

			set
			{
				Enabled = value;
			}
		}

		#endregion IFieldControl

		#region IOutlookControl

		bool IOutlookControl.Visible
		{
			get
			{
				return Visible;
			}
		}

		#endregion IOutlookControl

		/// <summary>
		/// Controls minimum possible value that user can choose.
		/// </summary>
		public void SetMinimumDateTime(DateTime value)
		{
			minDateTime = value;
			UpdateMinimumAndMaximumDateTimeValue();
		}

		private void SetVisibility()
		{
			if (isDateVisible)
			{
				this.dateEdit.Visible = true;
				this.timeEdit.Dock = DockStyle.None;
			}
			else
			{
				this.dateEdit.Visible = false;
				this.timeEdit.Dock = DockStyle.Fill;
			}

			UpdateLayout();
		}

		private void SetInitValue()
		{
			// None, or any unlisted value, leaves the current value untouched. CurrentDate,
			// NextDay and PriorDay use Today, so their time is midnight. OnEditValueChanged is
			// raised in every case.
			switch (InitValue)
			{
				case DateTimePickerInitValueType.CurrentDate:
					EditValue = DateTime.Today;
					break;

				case DateTimePickerInitValueType.CurrentTime:
					EditValue = DateTime.Now;
					break;

				case DateTimePickerInitValueType.NextDay:
					EditValue = DateTime.Today.AddDays(1);
					break;

				case DateTimePickerInitValueType.PriorDay:
					EditValue = DateTime.Today.AddDays(-1);
					break;

				case DateTimePickerInitValueType.OneHourLater:
					EditValue = DateTime.Now.AddHours(1);
					break;
			}

			OnEditValueChanged();
		}

		private void OnEditValueChanged()
		{
			// Marks the control as changed, notifies subscribers, then refreshes the
			// mandatory-field back color, since it may depend on whether a value is present.
			IsChanged = true;
			EditValueChanged?.Invoke(this, System.EventArgs.Empty);
			ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
		}

		private void UpdateLayout()
		{
			// The minimum width is the time editor's minimum, plus the date editor's minimum and
			// the padding when the date is shown. The height is the larger of the two minimum
			// heights.
			var newMinimalWidth = timeEdit.MinimumSize.Width + (isDateVisible ? dateEdit.MinimumSize.Width + INNER_CONTROLS_PADDING : 0);
			this.MinimumSize = new Size(newMinimalWidth, Math.Max(dateEdit.MinimumSize.Height, timeEdit.MinimumSize.Height));

			// When the editors overflow, the time editor shrinks to its minimum and is
			// right-aligned, and the date editor takes the rest. For example, with a Width of 150,
			// a date width of 136 and a time width of 56 (136 + 8 + 56 = 200 > 150), a time
			// minimum of 40 gives time Left = 110 and date Width = 150 - 40 - 8 = 102.
			if ((this.dateEdit.Width + INNER_CONTROLS_PADDING + this.timeEdit.Width) > this.Width)
			{
				this.timeEdit.Width = this.timeEdit.MinimumSize.Width;
				this.timeEdit.Left = this.Width - this.timeEdit.Width;
				this.dateEdit.Width = this.Width - this.timeEdit.Width - INNER_CONTROLS_PADDING;
			}

			// Because a designer set "MaximumSize" which cannot fit date and time parts, fit to a minimum of all parts
			if (this.MaximumSize.Width > 0)
			{
				if (this.MaximumSize.Width < this.MinimumSize.Width)
				{
					// Make both widths are synced
					this.MaximumSize = new Size(this.MinimumSize.Width, this.MaximumSize.Height);
				}
			}
		}

		/// <summary>
		/// Allows to enable two ways editing, if operator has correct permissions.
		/// </summary>
		public override void InitUserPermissions(OutlookItem diItem, bool isNew)
		{
			// Without a bound field name or an item, no permission is looked up and Permission
			// keeps its previous value.
			if (string.IsNullOrEmpty(this.Field) || diItem == null)
			{
				return;
			}

			Permission = ControlPermissions.GetControlPermissionType(diItem, this.Field, isNew);
			switch (Permission)
			{
				case ControlPermissionType.ReadOnly:
					dateEdit.Properties.ReadOnly = true;
					timeEdit.Properties.ReadOnly = true;
					break;

				case ControlPermissionType.Disabled:
					dateEdit.Enabled = false;
					timeEdit.Enabled = false;
					break;

				case ControlPermissionType.Enabled:
					// The mandatory state is looked up only for editable controls; read-only and
					// disabled controls skip it.
					this.SetMandatoryState();
					break;
			}
		}

		public override void LoadItem(OutlookItem diItem, bool isUpdating)
		{
			if (Permission == ControlPermissionType.Disabled)
			{
				// A disabled field shows the placeholder text instead of its value and returns
				// early, so IsChanged is not reset on this path.
				dateEdit.Properties.NullText = ControlPermissions.DISABLED_CONTROL_TEXT;
				dateEdit.EditValue = null;
				return;
			}

			if (!string.IsNullOrEmpty(this.Field) && diItem != null)
			{
				if (diItem[this.Field] != null)
				{
					this.SetControlValue(diItem[Field]);
				}
				else if (OutlookItemContainer.IsNewItem || OutlookItemContainer.ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty || !AllowNullInput)
				{
					if (SetInitialState != null)
					{
						SetInitialState(this, new System.EventArgs());
					}
					else
					{
						this.SetInitValue();
					}
				}
				else if (!OutlookItemContainer.IsNewItem)
				{
					this.SetControlValue(null);
				}
			}

			// Resets the change flag, because SetInitValue marks the control as changed while
			// loading.
			IsChanged = false;
		}

		public override void SetControlValue(object value)
		{
			// Only null or a DateTime is accepted; anything else throws ArgumentException.
			if (value != null && !(value is DateTime))
			{
				throw new ArgumentException("Invalid type of the parameter", "value");
			}

			if (value == null)
			{
				EditValue = null;
				return;
			}

			EditValue = Convert.ToDateTime(value);
		}

		public override void SetControlValueFromString(string value)
		{
			SetControlValue(value.ToNullableDataType(typeof(DateTime)));
		}

		public override void SetControlBackColor(Color color)
		{
			this.dateEdit.BackColor = color;
			this.timeEdit.BackColor = color;
		}

		public override void ResetBackColor()
		{
			dateEdit.ResetBackColor();
			timeEdit.ResetBackColor();
		}

		public override bool SaveIntoItem(OutlookItem diItem)
		{
			// Failed child validation blocks the save and returns false.
			if (!this.ValidateChildren())
			{
				return false;
			}

			// Read-only and disabled fields report success without writing anything to the item.
			if (Permission == ControlPermissionType.Disabled || Permission == ControlPermissionType.ReadOnly)
			{
				return true;
			}

			if (!string.IsNullOrEmpty(this.Field) && diItem != null)
			{
				// A cleared date writes null to the field. Otherwise the value is rebuilt from the
				// date editor's date and the time editor's hour and minute, rather than taken from
				// EditValue.
				if (dateEdit.EditValue == null)
				{
					diItem.SetDateTime(Field, null);
				}
				else
				{
					diItem[this.Field] = GetActualDateAndTimeFromControls();
				}
			}

			IsChanged = false;
			return true;
		}

		public sealed override void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
		{
			// A forced mandatory type overrides the lookup by store, folder name and field.
			MandatoryType = forcedMandatoryType.HasValue
								? forcedMandatoryType.Value
								: ControlValidationHelper.GetControlMandatoryState(
									ItemStore,
									this.OutlookItemContainer.FolderName,
									this.Field);

			ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
		}

		public override string GetStringValue()
		{
			// The "g" format gives the current culture's short date plus short time, read from the
			// date editor alone.
			return dateEdit.DateTime.ToString("g");
		}

		/// <summary>
		/// Updates minimum and maximum dates that <see cref="dateEdit"/> control can have.
		/// </summary>
		private void UpdateMinimumAndMaximumDateTimeValue()
		{
			var properties = dateEdit.Properties;
			// The type's minimum is stripped of seconds, but a custom minDateTime is used exactly
			// as given.
			properties.MinValue = minDateTime != null && minDateTime > Utility.GetMinimumDateTimeValue(DateTimeDataType)
					? (DateTime)minDateTime
					: StripDateTime(Utility.GetMinimumDateTimeValue(DateTimeDataType));
			dateEdit.Properties.MaxValue = StripDateTime(Utility.GetMaximumDateTimeValue(DateTimeDataType));
		}

		/// <summary>
		/// Gets DateTime value from <see cref="dateEdit"/> and <see cref="timeEdit"/> values.
		/// </summary>
		/// <returns>DateTime object.</returns>
		private DateTime GetActualDateAndTimeFromControls()
		{
			// With no date selected, today's date is used, combined with the time editor's hour
			// and minute.
			var currentDate = dateEdit.EditValue == null ? DateTime.Now : dateEdit.DateTime;

			// Seconds and smaller parts are always zero here. For example, a date part D and a
			// Time of 09:05:47 give D 09:05:00.
			var newDateTime = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, timeEdit.Time.Hour, timeEdit.Time.Minute, 0);

			// Results beyond the date editor's MaxValue are clamped to it; the minimum is not
			// clamped here.
			if (newDateTime > dateEdit.Properties.MaxValue)
			{
				return dateEdit.Properties.MaxValue;
			}

			return newDateTime;
		}

		/// <summary>
		/// Strips seconds from datetime.
		/// </summary>
		/// <returns>Modified datetime.</returns>
		private DateTime StripDateTime(DateTime dateTime)
		{
			// Also drops milliseconds and ticks, and the result's Kind is Unspecified because no
			// kind is passed to the constructor.
			return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
		}

		public string PrintText
		{
			get
			{
				// Uses the editors' display text, so the printout follows their formatting and
				// masks.
				if (this.IsDateVisible)
				{
					return this.dateEdit.Text + " " + this.timeEdit.Text;
				}
				else
				{
					return this.timeEdit.Text;
				}
			}
		}

		public override bool SaveAdditionalData(OutlookItem item)
		{
			return true;
		}

		/// <summary>
		/// Locks the item for editing.
		/// </summary>
		public override void LockItem(bool performLockAction = true)
		{
			// Lock and unlock both flip ReadOnly on each editor. ItemLocked is raised before the
			// back color is refreshed.
			this.dateEdit.ReadOnly = performLockAction;
			this.timeEdit.ReadOnly = performLockAction;

			ItemLocked?.Invoke(this, performLockAction);
			ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
		}
	}
}
