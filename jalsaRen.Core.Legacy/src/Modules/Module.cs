/*
 * Describes which folder modules exist and whether each is enabled. The settings load once, from
 * an XML resource embedded in the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace jalsaRen.Core.Modules
{
  [Serializable]
  public class Module
  {
    public bool Enabled;
    public string Folder;
  }

  [Serializable]
  public class ModulesSettings
  {
    /// <summary>
    /// Guards the one-time load; the second null check inside the lock stops two threads from both
    /// deserializing.
    /// </summary>
    private static readonly object _settingsLock = new object();

    [NonSerialized]
    private static ModulesSettings instance;
    [NonSerialized]
    private readonly Dictionary<string, Module> folderNameModules = new Dictionary<string, Module>(40);

    [XmlArray("Items")]
    public Module[] Modules { get; set; }

    public static ModulesSettings Instance
    {
      get
      {
        if (instance != null)
        {
          return instance;
        }

        lock (_settingsLock)
        {
          if (instance != null)
          {
            return instance;
          }

          ModulesSettings settings;
          Assembly assembly = typeof(SynchronizationSettings).Assembly;
          using (Stream stream = assembly.GetManifestResourceStream("jalsaRen.Core.ConfigurationFiles.Modules.xml"))
          {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ModulesSettings));
            settings = (ModulesSettings)xmlSerializer.Deserialize(stream);
          }

          // The lookup is filled before instance is published, so readers never see an empty map.
          // A Folder listed twice makes Add throw and leaves instance null.
          Array.ForEach(settings.Modules, x => settings.folderNameModules.Add(x.Folder, x));
          instance = settings;
        }

        return instance;
      }
    }

    /// <summary>
    /// Unknown folders count as disabled, while IsModule still reports a disabled module as known.
    /// </summary>
    public bool IsEnabled(string folderName)
    {
      if (folderNameModules.TryGetValue(folderName, out Module value) == false)
      {
        return false;
      }

      return value.Enabled;
    }

    public bool IsModule(string folderName)
    {
      return folderNameModules.ContainsKey(folderName);
    }
  }
}
