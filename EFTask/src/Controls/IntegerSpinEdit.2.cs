/*
 * A fixed-width spin editor for whole numbers that starts at 1 within a range of 1 to 999.
 * CreateRepositoryItem swaps in a private repository item that owns the range, the integer-only
 * entry and the numeric mask. The outer Value and the item's MinValue and MaxValue only cast the
 * base decimals to int. Whenever the range changes, the item rebuilds its mask so entry is limited
 * to as many digits as the maximum has characters.
 */
namespace EFTask.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Repository;
    using jalsaRen.Core.GUI;

    /// <summary>
    /// Integer spin edit control.
    /// </summary>
    internal class IntegerSpinEdit : DevExpress.XtraEditors.SpinEdit
    {
        /// <summary>
        /// Sets 1 so the value starts inside the 1..999 range; equal 50-pixel minimum and maximum
        /// widths pin the width at 50, while a height of 0 leaves height unconstrained.
        /// </summary>
        public IntegerSpinEdit()
        {
            this.Value = 1;
            this.MinimumSize = new Size(50, 0);
            this.MaximumSize = new Size(50, 0);
        }

        /// <summary>
        /// Hidden from the designer so the value is not written into designer code; behaviour stays
        /// the base one.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object EditValue
        {
            get
            {
                return base.EditValue;
            }
            set
            {
                base.EditValue = value;
            }
        }

        /// <summary>
        /// Casting the base decimal to int truncates toward zero, e.g. 3.9 would read as 3, though
        /// the item does not allow fractional entry.
        /// </summary>
        [DefaultValue(1)]
        public int Value
        {
            get
            {
                return (int)base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        /// <summary>
        /// Hidden and unserialized like MaximumSize, so designer code does not replace the 50-pixel
        /// limits set in the constructor.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MaximumSize
        {
            get
            {
                return base.MaximumSize;
            }
            set
            {
                base.MaximumSize = value;
            }
        }

        protected override void CreateRepositoryItem()
        {
            this.fProperties = new RepositoryItemIntegerSpinEdit();
            ((RepositoryItemIntegerSpinEdit)this.fProperties).SetOwnerEdit(this);
        }

        /// <summary>
        /// Editing rules for the outer control: range 1..999, no fractional values, and a numeric
        /// mask with one digit place per character of the maximum.
        /// </summary>
        private class RepositoryItemIntegerSpinEdit : RepositoryItemSpinEdit
        {
            public RepositoryItemIntegerSpinEdit()
            {
                this.MinValue = 1;
                this.MaxValue = 999;
                this.IsFloatValue = false;
                // Three placeholders fit the 999 maximum; OnMinMaxChanged recomputes the mask
                // whenever the range changes later.
                this.Mask.EditMask = "###";
                this.Mask.MaskType = MaskType.Numeric;
                this.Mask.UseMaskAsDisplayFormat = true;
            }

            [Browsable(true), DefaultValue(1)]
            public new int MinValue
            {
                get
                {
                    return (int)base.MinValue;
                }
                set
                {
                    base.MinValue = value;
                }
            }

            [Browsable(true), DefaultValue(999)]
            public new int MaxValue
            {
                get
                {
                    return (int)base.MaxValue;
                }
                set
                {
                    base.MaxValue = value;
                }
            }

            [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public override EditorButtonCollection Buttons
            {
                get
                {
                    return base.Buttons;
                }
            }

            public override void BeginInit()
            {
                base.BeginInit();
                // Adds the default spin button when initialization starts; Buttons is hidden from
                // designer serialization, so designer code does not restore the button.
                this.CreateDefaultButton();
            }

            protected override void OnMinMaxChanged()
            {
                base.OnMinMaxChanged();

                // Builds one '#' per character of MaxValue's text: 999 gives "###" and 1200 gives
                // "####"; a negative maximum also counts its minus sign.
                var newEditMask = new System.Text.StringBuilder(this.MaxValue.ToString().Length);

                foreach (char c in this.MaxValue.ToString())
                {
                    newEditMask.Append('#');
                }
                this.Mask.EditMask = newEditMask.ToString();
            }

            /// <summary>
            /// Public wrapper so the outer CreateRepositoryItem can bind this item to its editor.
            /// </summary>
            public new void SetOwnerEdit(BaseEdit edit)
            {
                base.SetOwnerEdit(edit);
            }
        }
    }
}
