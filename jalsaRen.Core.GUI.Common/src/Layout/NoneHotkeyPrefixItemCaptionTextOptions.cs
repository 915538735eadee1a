/*
 * Text options whose hotkey prefix starts as None. When the inherited value differs, the
 * constructor writes the base class's private field through reflection, then throws
 * InvalidOperationException if the value still reads as something other than None.
 */
using DevExpress.Utils;

namespace jalsaRen.Core.GUI.Common.Layout
{
	public class NoneHotkeyPrefixItemCaptionTextOptions : TextOptions
	{
		public NoneHotkeyPrefixItemCaptionTextOptions(AppearanceObject owner)
            : base(owner)
		{
			SetDefaultHotkeyPrefix();
		}

		[System.ComponentModel.DefaultValue(HKeyPrefix.None)]
		public override HKeyPrefix HotkeyPrefix
		{
			get => base.HotkeyPrefix;
			set => base.HotkeyPrefix = value;
		}

		private void SetDefaultHotkeyPrefix()
		{
			if (HotkeyPrefix == HKeyPrefix.None)
				return;

			ReflectionHelper.SetPrivateMemberOfClass(this, typeof(TextOptions), "hotKeyPrefix", HKeyPrefix.None);

			// test that is did wok
			if (HotkeyPrefix != HKeyPrefix.None)
			{
                throw new System.InvalidOperationException("HotKeyPrefix could not be set to HKeyPrefix.None");
			}
		}
	}
}
