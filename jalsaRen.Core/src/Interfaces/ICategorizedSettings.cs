namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Settings kept under paths (user settings in the database, registry settings), loaded by
  /// PluginLoader from the settings plug-ins.
  /// </summary>
  public interface ICategorizedSettings
  {
    object GetSetting(string name, string path, object defaultValue = null);

    bool SetSetting(string name, string path, object value);

    string[] GetSettingsAt(string path);

    string[] GetSubPathsAt(string path);

    bool RemovePath(string path);

    bool SettingsPathExists(string path);
  }
}
