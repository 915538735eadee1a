/*
 * Supplies layout-item text that joins a translated caption with a translated suffix in
 * parentheses. It does this only at run time and only when a translation key is set.
 */
using System.ComponentModel;
using System.Reflection;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.FormsCommon.Controls
{
    public abstract class AddressLayoutControlItem : LangLayoutControlItem
    {
        public AddressLayoutControlItem(Assembly assembly)
            : base(assembly)
        {
        }

        #region Design time properties

        [Category("Appearance")]
        [Description("Resource string name.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValueAttribute(null)]
        public string CustomizationTextSuffixTranslate
        {
            get;
            set;
        }

        #endregion

        #region Public Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValueAttribute(null)]
        public override string CustomizationFormText
        {
            get
            {
                if (DesignMode)
                {
                    return base.CustomizationFormText;
                }
                if (string.IsNullOrEmpty(Translate))
                {
                    return base.CustomizationFormText;
                }
                // The suffix key is resolved in the assembly handed to the base constructor. For
                // example, a caption of "Address" with a suffix of "Billing" gives "Address
                // (Billing)".
                string suffix = StaticCachedResourceStringManager.GetResourceString(assembly, CustomizationTextSuffixTranslate);
                return GetTranslationFromResourceString() + " (" + suffix + ")";
            }
            set
            {
                // The value is stored only in the base class. At run time, with a key set, the
                // getter ignores it and builds the text from resources instead.
                base.CustomizationFormText = value;
            }
        }

        #endregion Public Properties
    }
}
