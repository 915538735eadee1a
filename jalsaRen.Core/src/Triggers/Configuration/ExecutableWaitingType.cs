using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Triggers.Configuration
{
  /// <summary>
  /// Sets whether an executable action is awaited and whether it runs in the transaction.
  /// </summary>
  [Serializable]
  public enum ExecutableWaitingType
  {
    /// <summary>
    /// Pocka na skoncenie procesu zadaneho EntryPoint uriadenia/aplikacie v ramci zadaneho transakcie
    /// </summary>
    [XmlEnum("WaitInTransaction")]
    WaitInTransaction,
    
    /// <summary>
    /// Pocka na skoncenie procesu zadaneho EntryPoint uriadenia/aplikacie mimo transakcia
    /// </summary>
    [XmlEnum("WaitOutsideTransaction")]
    WaitOutsideTransaction,
    
    /// <summary>
    /// Pocka na skoncenie procesu zadaneho EntryPoint uriadenia/aplikacie mimo transakcie, terminuje ak vratia chybu
    /// </summary>
    [XmlEnum("WaitOutsideTransactionAndFailOnError")]
    WaitOutsideTransactionAndFailOnError,

    /// <summary>
    /// Nepocka na skoncenie procesu zadaneho EntryPoint uriadenia/aplikacie mimo transakcia
    /// </summary>
    [XmlEnum("NoWaiting")]
    NoWaiting
  }
}
