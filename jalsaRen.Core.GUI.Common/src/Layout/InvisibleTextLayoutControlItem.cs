/*
 * Layout item that hides its own caption and hands caption sizing to its hosted control, which
 * must implement ILabelContainingControl. The Control setter caches that interface, and each
 * CalcControlSize pass pushes a label width and a text-to-control distance into it, computed
 * through jalsaRenTextHelperDispatcher from the owner's TextAlignManager.
 */
using System;
using DevExpress.XtraLayout;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraLayout.Customization;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Layout
{
    public class InvisibleTextLayoutControlItem : LangLayoutControlItem
	{
		private ILabelContainingControl control;
		public InvisibleTextLayoutControlItem()
		{
			base.TextVisible = false;
		}

		/// <summary>
		/// Each caption property below only forwards to the base but is hidden from the property
		/// grid and not written by the designer.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool TextVisible
		{
			get => base.TextVisible;
			set => base.TextVisible = value;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int TextToControlDistance
		{
			get => base.TextToControlDistance;
			set => base.TextToControlDistance = value;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size TextSize
		{
			get => base.TextSize;
			set => base.TextSize = value;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
			// A null caption is read back as an empty string.
			get => (base.Text ?? string.Empty);
			set => base.Text = value;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override TextAlignModeItem TextAlignMode
		{
			get => base.TextAlignMode;
			set => base.TextAlignMode = value;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DevExpress.Utils.Locations TextLocation
		{
			get => base.TextLocation;
			set => base.TextLocation = value;
		}

	    public override Control Control
	    {
	        get => base.Control;
	        set
	        {
	            base.Control = value;
	            // Null detaches the control and clears the cached interface; any other control
	            // lacking ILabelContainingControl makes the setter throw.
	            if (value != null && !(value is ILabelContainingControl))
	            {
	                throw new InvalidOperationException("Control must implement ILabelContainingControl interface");
	            }
	            this.control = value as ILabelContainingControl;
	        }
	    }

		protected override string GetTranslationFromResourceString()
		{
            if (Control != null) {
                // With a control attached, the Translate key is looked up in the hosted control's
                // assembly rather than through the base lookup.
                return StaticCachedResourceStringManager.GetResourceString(this.Control.GetType().Assembly, Translate);
            }

            return base.GetTranslationFromResourceString();
		}

        protected override Size CalcControlSize()
        {
            Size result = base.CalcControlSize();

            if (this.control != null)
            {
                control.SuspendLayout();
                control.TextWidth = GetTextWidth();
                control.TextToControlDistance = GetTextToControlDistance();
                control.ResumeLayout();
            }

            return result;
        }

        private int GetTextWidth()
        {
            // The larger of the aligned width and the control's own minimum wins, e.g. aligned 120
            // and minimum 80 give 120, while the UseMinSize result of -1 leaves the minimum.
            return Math.Max(new jalsaRenTextHelperDispatcher(Owner.TextAlignManager).GetTextWidth(this), control.MinTextWidth);
        }

        private int GetTextToControlDistance()
        {
                if (Owner == null)
                    return GetCustomTextToControlDistance();

                var width = new jalsaRenTextHelperDispatcher(Owner.TextAlignManager).GetTextToControlDistance(this);
                // The dispatcher answers -1 for items whose options owner is a LayoutControlItem;
                // in that case the item's custom distance is used.
                if (width < 0)
                    width = GetCustomTextToControlDistance();
                return width;
            }
	}
}
