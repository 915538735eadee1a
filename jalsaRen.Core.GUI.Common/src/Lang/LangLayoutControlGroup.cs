/*
 * Layout group whose Text and CustomizationFormText are translated on every read from the resource
 * string named by Translate, while the setters store the untranslated value in the base. At design
 * time, or with no key, the stored value is returned, so the designer edits the raw text. The
 * constructors also apply the no-hot-key-prefix text options, and the two appearance properties
 * are kept out of saved layouts.
 */
using System.ComponentModel;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Common.Extensions;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Common.Lang
{
	public class LangLayoutControlGroup : LayoutControlGroup, ITranslatable
	{
		private readonly Assembly assembly;

		[Category("Appearance")]
		[Description("Resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		[XtraSerializableProperty]
		[XtraSerializablePropertyId(2)]
		public string Translate { get; set; }

		
		public LangLayoutControlGroup() : this(Assembly.GetCallingAssembly())
		{
		}

		public LangLayoutControlGroup(Assembly assembly)
		{
			this.assembly = assembly;
			SetNoHotKeyPrefix();
		}

		/// <summary>
		/// Used when the group is created under a parent. GetCallingAssembly then yields the
		/// assembly of whoever called this constructor.
		/// </summary>
		public LangLayoutControlGroup(LayoutGroup parent)
			: base(parent)
		{
			assembly = Assembly.GetCallingAssembly();
			SetNoHotKeyPrefix();
		}

		[XtraSerializableProperty]
		[XtraSerializablePropertyId(2)]
		public override string Text
		{
			get => GetLocalizedString(base.Text);
            set => base.Text = value;
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		public override string CustomizationFormText
		{
			get => GetLocalizedString(base.CustomizationFormText);
            set => base.CustomizationFormText = value;
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		public override AppearanceObject AppearanceItemCaption => base.AppearanceItemCaption;

		/// <summary>
		/// Returning false for AppearanceItemCaption and AppearanceGroup keeps them out of layout
		/// serialization, and every other property follows the base rule.
		/// </summary>
		protected override bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id)
		{
			if (propertyName == "AppearanceItemCaption" || propertyName == "AppearanceGroup")
			{
				var options2 = AppearanceItemCaption.TextOptions;
				var options3 = AppearanceGroup.TextOptions;
				return false;
			}

			return base.OnAllowSerializationProperty(options, propertyName, id);
		}

		private void SetNoHotKeyPrefix()
		{
			this.SetItemCaptionDefaultNoneHotkeyPrefixItemCaptionTextOptions();
			this.SetGroupDefaultNoneHotkeyPrefixItemCaptionTextOptions();
            this.SetTabGroupDefaultNoneHotkeyPrefixItemCaptionTextOptions();
		}

        /// <summary>
        /// Text and CustomizationFormText both use this, so with a key set both return the same
        /// resource string whatever their stored values. It is virtual so subclasses can change the
        /// lookup.
        /// </summary>
        protected virtual string GetLocalizedString(string defaultValue)
        {
            if (DesignMode || string.IsNullOrEmpty(Translate))
            {
                return defaultValue;
            }

            return StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
        }
    }
}
