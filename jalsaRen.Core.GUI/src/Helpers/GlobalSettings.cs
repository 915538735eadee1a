namespace jalsaRen.Core.GUI.Helpers
{
    /// <summary>
    /// Registry locations and value names under which the popup forms keep their sizes.
    /// </summary>
    internal static class GlobalSettings
    {
        /// <summary>
        /// The client's registry key under HKEY_CURRENT_USER.
        /// </summary>
        public const string REGISTRY_OUTLOOK_PATH = jalsaRen.Core.RegistrySettings.REGISTRY_KEY;

        /// <summary>
        /// The layouts key below <see cref="REGISTRY_OUTLOOK_PATH"/>; the layout paths start with it.
        /// </summary>
        public const string REGISTRY_LAYOUT_PATH = "\\Layouts";

        /// <summary>
        /// The look-ups key below <see cref="REGISTRY_LAYOUT_PATH"/>.
        /// </summary>
        public const string REGISTRY_LOOKUPS_KEY = "LookUp";

        public const string POPUP_FORM_WIDTH_VALUE_NAME = "PopupFormWidth";

        public const string POPUP_FORM_HEIGHT_VALUE_NAME = "PopupFormHeight";
    }
}
