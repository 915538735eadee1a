/*
 * Layout item whose Text and CustomizationFormText resolve through the resource string named by
 * Translate outside design mode, and fall back to the stored base values otherwise. After it is
 * restored from the customization form, it takes its text location from its group.
 */
using System.ComponentModel;
using System.Reflection;
using DevExpress.Utils.Serializing;
using jalsaRen.Core.GUI.Common.Extensions;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Common.Layout;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Common.Lang
{
	public class LangLayoutControlItem : LayoutControlItem, ITranslatable
	{
		/// <summary>
		/// Protected so subclasses that override GetTranslationFromResourceString can use the same
		/// assembly.
		/// </summary>
		protected readonly Assembly assembly;

		[Category("Appearance")]
		[Description("Resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		[XtraSerializableProperty]
		[XtraSerializablePropertyId(2)]
		public virtual string Translate { get; set; }

		public LangLayoutControlItem() : this(Assembly.GetCallingAssembly())
		{
		}

		public LangLayoutControlItem(Assembly assembly)
		{
			this.assembly = assembly;
			this.SetItemCaptionDefaultNoneHotkeyPrefixItemCaptionTextOptions();
		}

		public override string Text
		{
			// Each read translates again, while the setter still writes the raw value, so clearing
			// Translate brings that value back.
			get => DesignMode || string.IsNullOrEmpty(Translate) ? base.Text : GetTranslationFromResourceString();
            set => base.Text = value;
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		public override string CustomizationFormText
		{
			get => DesignMode || string.IsNullOrEmpty(Translate) ? base.CustomizationFormText : GetTranslationFromResourceString();
            set => base.CustomizationFormText = value;
        }
		
		protected virtual string GetTranslationFromResourceString()
		{
			return StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
		}

		public override void RestoreFromCustomization()
		{
			base.RestoreFromCustomization();
			// An item restored without a parent group takes the root group's text location
			// instead.
			TextLocation = Parent?.TextLocation ?? Owner.RootGroup.TextLocation;
		}
	}
}
