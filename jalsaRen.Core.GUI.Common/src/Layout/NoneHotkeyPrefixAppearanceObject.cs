/*
 * Appearance object whose text options force the hotkey prefix to None and whose option flags
 * always report UseTextOptions as true; text options bind to the parent appearance when there is
 * one.
 */
using DevExpress.Utils;
using DevExpress.XtraLayout.Helpers;

namespace jalsaRen.Core.GUI.Common.Layout
{
	public class NoneHotkeyPrefixAppearanceObject : AppearanceObject
	{
		public NoneHotkeyPrefixAppearanceObject()
		{
		}

		public NoneHotkeyPrefixAppearanceObject(AppearanceObject parentAppearance)
            : base(parentAppearance)
		{
		}

		protected override TextOptions CreateTextOptions()
		{
			return new NoneHotkeyPrefixItemCaptionTextOptions(ParentAppearance ?? this);
		}

		protected override AppearanceOptions CreateOptions()
		{
			return new UseTextOptionsAppearanceOptions();
		}
	}
}
