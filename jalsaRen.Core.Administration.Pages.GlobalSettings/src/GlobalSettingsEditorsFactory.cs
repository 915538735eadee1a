/*
 * Picks the editor for a global setting by the setting's name.
 */
using System.Collections.Generic;

using jalsaRen.Core.Administration.Pages.GlobalSettings.GlobalSettingsEditors;
using jalsaRen.Core.Administration.Pages.GlobalSettings.Interfaces;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings
{
	public static class GlobalSettingsEditorsFactory
	{
		/// <summary>
		/// Every setting without its own registered editor gets this one shared instance.
		/// </summary>
		private static Interfaces.IGlobalSettingsEditor _defaultEditor = new BasicGlobalSettingsEditor();

		/// <summary>
		/// Keys must match the stored "Name" field exactly, because dictionary lookup is
		/// case-sensitive. The instances are created once and reused for every edit, so an editor
		/// must not keep state from one edit to the next.
		/// </summary>
		private static Dictionary<string, Interfaces.IGlobalSettingsEditor> _registeredEditors = new Dictionary<string, Interfaces.IGlobalSettingsEditor>()
		{
			["EmailCampaignAccount"] = new EmailCampaignEditor(),
			["AdminAppInactiveLogoutTime"] = new AdminAppInactiveLogoutTimeEditor(),
			["ApplyGeneralDataProtectionRules"] = new ApplyGeneralDataProtectionRulesEditor(),
			["PohodaHighVAT"] = new PohodaVatRateValidatingEditor(),
			["PohodaLowVAT"] = new PohodaVatRateValidatingEditor(),
			["PohodaThirdVAT"] = new PohodaVatRateValidatingEditor()
		};

		public static Interfaces.IGlobalSettingsEditor GetEditor(string name)
		{
			// An unknown name is not an error; it falls back to the basic editor.
			return _registeredEditors.TryGetValue(name, out var editor)
				? editor
				: _defaultEditor;
		}
	}
}
