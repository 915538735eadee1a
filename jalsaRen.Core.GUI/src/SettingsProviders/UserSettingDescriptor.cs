namespace jalsaRen.Core.GUI.SettingsProviders
{
    /// <summary>
    /// Describes where the user settings are stored: one item per setting in the UserSettings folder.
    /// </summary>
    public static class UserSettingDescriptor
    {
        /// <summary>
        /// Name of the table (folder) that holds the user settings.
        /// </summary>
        public const string TableName = "UserSettings";
    }
}
