using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Triggers.Configuration
{
  /// <summary>
  /// Dostupne hodnoty typov zakladnych eventov. Kazda akcia je ohranicena s jednym z tychto typov
  /// </summary>
  [Serializable]
  public enum TriggerWhen
  {
    /// <summary>
    /// XML names must stay stable; definitions store these strings.
    /// </summary>
    [XmlEnum("BeforeSave")]
    BeforeSave,
    [XmlEnum("AfterSave")]
    AfterSave,
    [XmlEnum("BeforeRemove")]
    BeforeRemove,
    [XmlEnum("AfterRemove")]
    AfterRemove,
    /// <summary>
    /// Zavali sa uloha zadana cez: ScheduledAt = "Monday 08:00"; alebo ScheduledAt = "* * 08:00";
    /// </summary>
    [XmlEnum("ScheduledAtTime")]
    ScheduledAtTime,
    [XmlEnum("BeforeSaveToRemote")]
    BeforeSaveToRemote,
    [XmlEnum("SaveToOutlook")]
    SaveToOutlook,
    [XmlEnum("SaveToLocal")]
    SaveToLocal,
    [XmlEnum("RemoveFromLocal")]
    RemoveFromLocal,
    [XmlEnum("SaveToRemote")]
    SaveToRemote,
    [XmlEnum("DiscardChanges")]
    DiscardChanges,
    [XmlEnum("Manually")]
    Manually,
    /// <summary>
    /// Triggers every timer tick if files were changed since the previous tick.
    /// Note: if there are task that have finished between the ticks, the trigger will fire only once if any file was changed
    /// </summary>
    [XmlEnum("AfterTimerStart")]
    AfterTimerStart
  }
}
