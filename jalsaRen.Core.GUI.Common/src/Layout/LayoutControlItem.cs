using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Common.Lang;
using System.Drawing;

namespace jalsaRen.Core.GUI.Common.Layout
{


    public class LayoutControlItem : DevExpress.XtraLayout.LayoutControlItem
	{
        public const string TRANSLATE_PROPERTY_NAME = "Translate";

        /// <summary>
        /// Translate is never deserialized; every other property is.
        /// </summary>
        public virtual bool CanDeserializeProperty(string name)
		{
            if (name == TRANSLATE_PROPERTY_NAME)
                return false;

			return true;
		}

		// ReSharper disable Unused AC/TC/MUL: this method is a virtual function and hasn't got any parameters
        protected override Size GetTextSize()
		{
			Size result = base.GetTextSize();
			// the minimal text Width for controls inside LayoutControl set by TextAlign method
			if (!(Owner is LayoutControl) || !isTextVisible)
				return result;

		    var textAlignMode = Owner.TextAlignManager.GetAllowedAlignType(this);
		    // Modes that do not align keep the base size.
		    if (textAlignMode == DevExpress.XtraLayout.TextAlignMode.DoNotAlign || textAlignMode == DevExpress.XtraLayout.TextAlignMode.UseMinSize)
		    {
		        return result;
		    }

		    // Only the width is replaced, by the aligned width; the height stays as the base
		    // computed it.
		    result.Width = GetMinTextWidthBasedOnInvisibleTextLayoutControlItems();
			return result;
		}

		private int GetMinTextWidthBasedOnInvisibleTextLayoutControlItems()
		{
			if (Owner == null)
				return 0;
			return new jalsaRenTextHelperDispatcher(Owner.TextAlignManager).GetTextWidth(this);
		}
    }
}
