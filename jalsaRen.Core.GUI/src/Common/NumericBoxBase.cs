/*
 * A DevExpress text box for numbers whose numeric mask is built from three designer properties:
 * validator type, decimal places and unit. Each setter stores its value and then calls
 * SetValidator. SetValidator asks NumericValidator for a format mask, appends the unit for integer
 * types, and hands the result to SetEditMask. SetEditMask keeps the existing mask when
 * UseCustomEditMask is set. Each rebuild reads the current values of all three properties, so the
 * mask follows the values present at the last setter call. Focus events switch the mouse wheel on
 * and off.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.GUI.Common
{
    public class NumericBoxBase : DevExpress.XtraEditors.TextEdit
    {
        /// <summary>
        /// Added after a space only to integer masks; null or empty adds nothing.
        /// </summary>
        private string unit;
        /// <summary>
        /// Null is passed unchanged to NumericValidator.GetFormatMask, which decides the default
        /// precision.
        /// </summary>
        private int? decimalPlaces;
        /// <summary>
        /// Starts as None, so a new box keeps TextEdit's own mask until a type is chosen.
        /// </summary>
        private ValidatorTypes validatorType;

        /// <summary>
        /// The mouse wheel is enabled only while focused, so scrolling the form does not change the
        /// value.
        /// </summary>
        public NumericBoxBase()
        {
            Properties.AllowMouseWheel = false;
        }

        [Category("jalsaRen")]
        [Description("Type of validator.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(ValidatorTypes.None)]
        public ValidatorTypes ValidatorType
        {
            get
            {
                return validatorType;
            }

            set
            {
                validatorType = value;
                SetValidator();
            }
        }

        [Category("jalsaRen")]
        [Description("Value indicating whether will cusotm edit mask used.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public bool UseCustomEditMask { get; set; }

        [Category("jalsaRen")]
        [Description("Number of decimal places to be displayed for floating point numbers.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public int? DecimalPlaces
        {
            get
            {
                return decimalPlaces;
            }

            set
            {
                decimalPlaces = value;
                SetValidator();
            }
        }

        [Category("jalsaRen")]
        [Description("Value unit (e.g. 'CZK' or 'kg/m3').")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public string Unit
        {
            get
            {
                return unit;
            }

            set
            {
                unit = value;
                SetValidator();
            }
        }

        /// <summary>
        /// Every change to type, decimals or unit rebuilds the mask. None leaves the current mask
        /// alone, and unlisted types throw.
        /// </summary>
        protected virtual void SetValidator()
        {
            switch (ValidatorType)
            {
                case ValidatorTypes.Integer32:
                case ValidatorTypes.Integer64:
                    {
                        // Only integer types get the unit suffix. For example, with unit "kg" the
                        // format mask is followed by " kg".
                        SetEditMask(AddMaskForUnit(NumericValidator.GetFormatMask(ValidatorType.ToCore(), decimalPlaces)));
                    }

                    break;

                case ValidatorTypes.Float:
                case ValidatorTypes.Decimal:
                // Percentage and Currency never get the unit suffix, even when Unit is set.
                case ValidatorTypes.Percentage:
                case ValidatorTypes.Currency:
                    {
                        SetEditMask(NumericValidator.GetFormatMask(ValidatorType.ToCore(), decimalPlaces));
                    }

                    break;

                case ValidatorTypes.None:
                    // Returning here rather than breaking also skips setting the mask type and
                    // display flag below.
                    return;

                default:
                    throw new NotImplementedException();
            }

            // Reached for every integer and floating type, including when SetEditMask kept a
            // custom mask.
            Properties.Mask.MaskType = MaskType.Numeric;
            // The mask also formats the text shown when not editing, so an integer unit suffix
            // stays visible.
            Properties.Mask.UseMaskAsDisplayFormat = true;
        }

        private string AddMaskForUnit(string formatMask)
        {
            string unitMask = formatMask;
            if (!string.IsNullOrEmpty(Unit))
            {
                unitMask = formatMask + " " + Unit;
            }

            return unitMask;
        }

        /// <summary>
        /// With a custom edit mask the designer's mask is kept; the mask type and display flags are
        /// still set.
        /// </summary>
        protected void SetEditMask(string mask)
        {
            if (UseCustomEditMask)
            {
                return;
            }

            Properties.Mask.EditMask = mask;
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            // Set after the base handler, so the wheel only changes the value once the box has
            // focus.
            Properties.AllowMouseWheel = true;
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            Properties.AllowMouseWheel = false;
        }
    }
}
