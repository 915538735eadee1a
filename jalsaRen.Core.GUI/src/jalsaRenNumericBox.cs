using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Numeric edit box bound to a data field.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(jalsaRenNumericBox))]
	public class jalsaRenNumericBox : NumericBoxBase, IOutlookControl, IIsChanged, IFieldControl, ISimpleFieldControl, IPermissionEnabledControl, IPrintableFieldControl
	{
		#region Backing Fields

		private ColumnMandatoryType mandatoryType;

		#endregion

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEditAreaVisible { get; set; } = true;


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of the jalsaRenNumericBox class.
		/// </summary>
		public jalsaRenNumericBox()
		{
			// The minimum width and height keep the control from collapsing in form layouts.
			MinimumSize = new System.Drawing.Size(60, 20);
			this.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
		}

		#endregion

		#region "Events"

		/// <summary>Occurs after control mandatory type was changed.</summary>
		public event EventHandler MandatoryTypeChanged;

		/// <summary>Occurs when the item is locked.</summary>
		public event EventHandler<bool> ItemLocked;

		#endregion

		#region Private Properties

		/// <summary>
		/// Get the decimal number.
		/// </summary>
		public decimal NumericValue
		{
			get
			{
				// Checked before reading EditValue, because a hidden control's EditValue is the
				// placeholder text and converting it to decimal would fail.
				if (Permission == ControlPermissionType.Disabled)
				{
					return decimal.Zero;
				}

				// An EditValue of null converts to zero here, so an empty box and a stored 0 look
				// the same to IsFilled and PrintText.
				return Convert.ToDecimal(EditValue);
			}
		}

		/// <summary> Determines whether updating data in control is allowed. </summary>
		public bool IsEditable => this.Enabled && !this.Properties.ReadOnly;


		/// <summary>
		/// Gets the edit value of editor.
		/// </summary>
		public override object EditValue
		{
			get
			{
				if (Permission == ControlPermissionType.Disabled)
				{
					// While hidden, reads return the placeholder text instead of the stored
					// number, so nothing downstream sees the real value.
					return ControlPermissions.DISABLED_CONTROL_TEXT;
				}

				return base.EditValue;
			}

			set
			{
				// Writes are dropped while hidden, so a hidden control keeps whatever value it had
				// before the permission was applied.
				if (Permission == ControlPermissionType.Disabled)
				{
					return;
				}

				base.EditValue = value;
			}
		}

		/// <summary>
		/// Data field name.
		/// </summary>
		[Category("jalsaRen")]
		[Description("Data field name")]
		[Browsable(true)]
		public string Field { get; set; }

		/// <summary>
		/// Permission key for control (field name).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string PermissionKey
		{
			get
			{
				return this.Field;
			}
		}

		/// <summary>
		/// Determines whether control element is filled or not.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsFilled => NumericValue != 0;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColumnMandatoryType MandatoryType
		{
			get { return mandatoryType; }
			protected set
			{
				if (mandatoryType == value)
					return;

				mandatoryType = value;
				MandatoryTypeChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUserLicenseLocalItemStore ItemStore { get; private set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IResourcesProvider ResourcesProvider { get; private set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IOutlookItemContainer OutlookItemContainer { get; private set; }


		/// <summary> Determines whether this instance is data changed. </summary>
		[Browsable(false)]
		public bool IsChanged { get; private set; }

		void IIsChanged.MakeNotChanged()
		{
			IsChanged = false;
		}
		#endregion

		#region "Public methods"

		/// <summary>
		/// Initializes an outlook control.
		/// </summary>
		public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
		{
			ItemStore = itemStore;
			this.OutlookItemContainer = outlookItemContainer;
			ResourcesProvider = resourcesProvider;
		}

		/// <summary>
		/// Initializes the permissions
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="isNew">True if current application mode is - new record addition.</param>
		public virtual void InitUserPermissions(OutlookItem item, bool isNew)
		{
			// Without a field or an item, the current Permission is kept, which is EditEnabled
			// unless it was changed before.
			if (!String.IsNullOrEmpty(this.Field) && item != null)
			{
				this.Permission = new ControlPermissions(ItemStore).GetControlPermissionType(item, this.Field, isNew);
			}

			switch (this.Permission)
			{
				case ControlPermissionType.ReadOnly:
					this.Properties.ReadOnly = true;
					break;

				case ControlPermissionType.Disabled:
					// The mask is not used for display, so the placeholder text returned by
					// EditValue can be shown as it is.
					this.Properties.Mask.UseMaskAsDisplayFormat = false;
					this.Enabled = false;
					break;

				case ControlPermissionType.Enabled:
					// Only editable controls get the mandatory state and colour. This needs
					// OutlookItemContainer, so InitializeOutlookControl must run first.
					this.SetMandatoryState();
					break;

				default:
					// Any new permission value has to be handled here, or initialization throws.
					throw new NotImplementedException(String.Format("Unknown type of the permission '{0}'", Permission));
			}
		}

		/// <summary>
		/// Loads the item.
		/// </summary>
		/// <param name="diItem">The item in DataItem format.</param>
		/// <param name="isUpdating">Determines whether item is updating.</param>
		public void LoadItem(OutlookItem diItem, bool isUpdating)
		{
			// A hidden control skips the validator, the value load and the SetInitialState event,
			// and its IsChanged flag is not reset.
			if (Permission == ControlPermissionType.Disabled)
			{
				return;
			}

			SetValidator();
			if (!string.IsNullOrEmpty(Field) && diItem != null)
			{
				// Decimal places must be set before the value is assigned, so the value is shown
				// at the field's precision.
				DecimalPlaces = GetNumberOfDecimalPlaces(ItemStore, diItem.FolderName);
				EditValue = GetNumericValue(diItem[Field]);
			}

			SetInitialState?.Invoke(this, new System.EventArgs());
			// Cleared after the value and the initial-state handlers have run, so those
			// programmatic changes are not reported as user edits.
			IsChanged = false;
		}

		private int GetNumberOfDecimalPlaces(ILocalItemStore itemStore, string folderName)
		{
			int decimalPlacesGlobal = new GlobalSettingsManager(itemStore, null).NumberOfDecimalPlaces;
			var fieldDefinition = new DatabaseColumnManager(itemStore, folderName).GetFieldDefinition(Field);
			// A missing definition or a scale of zero or less falls back to the global setting.
			if(fieldDefinition == null || fieldDefinition.Scale <= 0)
			{
				return decimalPlacesGlobal;
			}
			// The column scale can only lower the precision. For example, scale 4 with a global
			// setting of 2 gives 2, and scale 1 gives 1.
			return Math.Min(fieldDefinition.Scale, decimalPlacesGlobal);
		}
		/// <summary> Sets control visual element value. </summary>
		/// <param name="value">The value.</param>
		public virtual void SetControlValue(object value)
		{
			EditValue = GetNumericValue(value);
		}

		public void SetControlValueFromString(string value)
		{
			// An unparsable or empty string still goes through SetControlValue, so what is stored
			// depends on how GetNumericValue converts the result.
			SetControlValue(value.ToNullableDataType(typeof(decimal)));
		}

		/// <summary> Sets the default value. </summary>
		public void SetDefaultValue()
		{
			this.SetControlValue(null);
		}


		/// <summary> Sets the background control color. </summary>
		/// <param name="color">The color.</param>
		public void SetControlBackColor(Color color)
		{
			this.BackColor = color;
		}


		/// <summary>
		/// Writes values according to field and type.
		/// </summary>
		/// <param name="diItem">The DataItem.</param>
		public bool SaveIntoItem(OutlookItem diItem)
		{
			// The changed date is written before the permission check, so a record with no date
			// yet gets one even when this control is locked or hidden. This only happens when
			// TrackDateChanged is set.
			if (diItem[DateChangedFieldName] == null)
			{
				this.WriteDateChanged(diItem);
			}

			// Only editable controls write the field value; locked and hidden ones leave the
			// stored value as it is and still report success.
			if (Permission != ControlPermissionType.Enabled)
			{
				return true;
			}

			// A null EditValue writes nothing, so clearing the box never clears the stored field.
			if (!String.IsNullOrEmpty(Field) && diItem != null && EditValue != null)
			{
				diItem[Field] = this.GetNumericValue(EditValue);
				// The date is refreshed only for an edit made since the last load or save. Loading
				// clears IsChanged, so values set by code during load do not count.
				if (IsChanged)
				{
					this.WriteDateChanged(diItem);
				}
			}
			// The flag is reset even when nothing was written, so a second save does not touch the
			// changed date again.
			IsChanged = false;
			return true;
		}

		/// <summary>
		/// Sets Using date/time Last Changed function
		/// </summary>
		[DefaultValue(false)]
		public bool TrackDateChanged { get; set; }

		/// <summary>
		/// Gets column name to track date/time last changed function
		/// </summary>
		public string DateChangedFieldName => Field + "Changed";


		/// <summary>
		/// Writes date changed value according to field and type.
		/// </summary>
		/// <param name="diItem">The DataItem.</param>
		public void WriteDateChanged(OutlookItem diItem)
		{
			if (!TrackDateChanged)
			{
				return;
			}

			diItem[DateChangedFieldName] = DateTime.Now.Date;
		}

		/// <summary>
		/// Writes additional data into the item.
		/// </summary>
		/// <param name="item">The DataItem.</param>
		public bool SaveAdditionalData(OutlookItem item)
		{
			return true;
		}

		/// <summary>
		/// Apply Mandatory Type to the control and its appearance
		/// </summary>
		public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
		{
			// A forced type takes priority over the rule stored for this folder and field. Setting
			// the same type again raises no MandatoryTypeChanged.
			MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(ItemStore, OutlookItemContainer.FolderName, Field);
			ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
		}

		/// <summary>
		/// Gets string value of text control.
		/// </summary>
		public string GetStringValue()
		{
			return this.Text;
		}
		#endregion

		#region Events

		/// <summary>
		/// Occurs when [set initial state].
		/// </summary>
		public event EventHandler SetInitialState;

		/// <summary>Occurs when a numeric value is needed and no validator type is set.</summary>
		public event EventHandler<NumericValueNeededEventArgs> OnNumericValueNeeded;
		#endregion

		#region Protected Methods

		/// <summary>
		/// Numeric value based on specified validator.
		/// </summary>
		protected virtual object GetNumericValue(object value)
		{
			// The type returned depends on the validator: Currency and Decimal give decimal, Float, Percent
			// and Scientific give double, and Integer gives int. A null value converts to zero.
			switch (this.ValidatorType)
			{
				case ValidatorTypes.Currency:
				case ValidatorTypes.Decimal:
					return Convert.ToDecimal(value);
				case ValidatorTypes.Float:
				case ValidatorTypes.Percent:
				case ValidatorTypes.Scientific:
					return Convert.ToDouble(value);
				case ValidatorTypes.Integer:
					return Convert.ToInt32(value);
				case ValidatorTypes.None:
					// With no validator type, the conversion is left entirely to the subscriber,
					// and a missing handler throws on every load and save.
					if (OnNumericValueNeeded == null)
					{
						throw new NotImplementedException("When using ValidatorTypes.None, you must implement OnNumericValueNeeded event");
					}

					var evArgs = new NumericValueNeededEventArgs(value);
					this.OnNumericValueNeeded(this, evArgs);
					return evArgs.NumericValue;
				default:
					throw new ArgumentException("Unknown number type.");
			}
		}
		#endregion

		#region IPrintableTextBox Members

		/// <summary>
		/// Returns edit control text to print, or null when the control is not filled.
		/// </summary>
		/// <value>thePrintingText</value>
		public string PrintText => IsFilled ? this.Text : null;

		#endregion

		/// <summary>
		/// Passing false unlocks the control. The colour is refreshed because the mandatory
		/// colouring depends on whether the control is read-only.
		/// </summary>
		public void LockItem(bool performLockAction = true)
		{
			Properties.ReadOnly = performLockAction;
			ItemLocked?.Invoke(this, performLockAction);

			ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
		}

		#region overridden OnEditValueChanged


		protected override void OnEditValueChanged()
		{
			// Only edits possible in an editable state count as changes. Values set while the
			// control is locked, disabled or unbound are ignored.
			if (this.Permission != ControlPermissionType.Disabled && Field != null && this.Properties.ReadOnly == false && this.Enabled)
				IsChanged = true;
			base.OnEditValueChanged();
			// Runs after the base handler, so the colour reflects the new value.
			ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
		}

		#endregion

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			new FieldHintHelper(OutlookItemContainer, this).ShowHint(e);
		}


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

		event EventHandler ISimpleFieldControl.EditValueChanged
		{
			add
			{
				base.EditValueChanged += value;
			}

			remove
			{
				base.EditValueChanged -= value;
			}
		}

		bool IOutlookControl.Visible
		{
			get
			{
				return Visible;
			}
		}
	}
}
