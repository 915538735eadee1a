using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Helpers
{
    public class VisualStyleHelper
    {
        private readonly ILocalItemStore itemStore;

        public VisualStyleHelper(ILocalItemStore itemStore)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            this.itemStore = itemStore;
        }

        /// <summary>
        /// Gets the visual style from user settings.
        /// </summary>
        /// <returns></returns>
        public ApplicationVisualStyle GetVisualStyleFromUserSettings()
        {
            var userSettings = new UserSettings(itemStore);

            // The stored user setting wins; the application-wide style is only the fallback when
            // none is stored.
            return (ApplicationVisualStyle)userSettings.GetSettingInteger("ApplicationVisualStyle", "\\OutlookClient\\", (int)ApplicationSettings.ApplicationVisualStyle);
        }

        /// <summary>
        /// Sets visual style user setting.
        /// </summary>
        /// <param name="applicationVisualStyle">The application visual style.</param>
        /// <param name="applyImmediatelly">if set to <c>true</c> [apply immediatelly].</param>
        public void SetVisualStyleUserSetting(ApplicationVisualStyle applicationVisualStyle, bool applyImmediatelly)
        {
            var userSettings = new UserSettings(itemStore);
            userSettings.SetSetting("ApplicationVisualStyle", "\\OutlookClient\\", Convert.ToString((int)applicationVisualStyle), false);

            // Applying now clears any pending restart style; otherwise the style is kept only as
            // pending and the registry value is left unchanged.
            if (applyImmediatelly)
            {
                ApplicationSettings.ApplicationVisualStyleAfterRestart = null;
                SetVisualStyleApplicationSetting(applicationVisualStyle);
            }
            else
            {
                ApplicationSettings.ApplicationVisualStyleAfterRestart = applicationVisualStyle;
            }
        }

        /// <summary>
        /// Sets the visual style application setting.
        /// </summary>
        /// <param name="applicationVisualStyle">The application visual style.</param>
        public void SetVisualStyleApplicationSetting(ApplicationVisualStyle applicationVisualStyle)
        {
            RegistrySettings.SaveUserSetting("ApplicationVisualStyle", (int)applicationVisualStyle);
        }
    }
}
