/*
 * Static log writer. Each call passes a level check and then becomes a LogEntry appended as an XML
 * fragment to Log.txt under ApplicationSettings.ApplicationDataPath. The file has no root element,
 * only a sequence of LogEntry blocks, and it is opened and closed for every entry.
 */
using System;
using System.IO;


using jalsaRen.Core.Data;


namespace jalsaRen.Core
{
 public static class Logger
 {
  private static readonly string LOGFILE = "Log.txt";
  private static readonly string _logPath = ApplicationSettings.ApplicationDataPath + "\\" + LOGFILE;

  private static int _debugLevel = 1;

  static Logger()
  {
   
   // Replaces the initial 1 with the user's DebugLevel setting, passing 0 as the default.
   _debugLevel = Convert.ToInt32(ApplicationSettings.GetUserSetting("DebugLevel", 0, false));
  }

  public static void LogEntry(string message, LogEntryType entryType)
  {
   LogEntry(message, null, entryType);
  }

  public static void LogEntry(string message, Exception ex, LogEntryType entryType)
  {
   // Entries below the level are dropped: with DebugLevel 2, a type whose value is 1 is skipped,
   // while a value of 2 or more is written.
   if (_debugLevel > (int)entryType)
   {
    return;
   }

   LogEntry logEntry = new LogEntry();
   logEntry.Message = message;
   logEntry.Exception = ex == null ? null : ex.ToString();
   logEntry.LogEntryType = entryType;

   Log(logEntry);
  }

  public static void LogDebug(string message, Exception ex)
  {
   LogEntry(message, ex, LogEntryType.leDebug);
  }

  public static void LogDebug(string message)
  {
   LogEntry(message, LogEntryType.leDebug);
  }

  public static void LogWarning(string message, Exception ex)
  {
   LogEntry(message, ex, LogEntryType.leWarning);
  }

  public static void LogWarning(string message)
  {
   LogEntry(message, LogEntryType.leWarning);
  }

  public static void LogError(string message, Exception ex)
  {
   LogEntry(message, ex, LogEntryType.leError);
  }

  public static void LogError(string message)
  {
   LogEntry(message, LogEntryType.leError);
  }

  
  private static void Log(LogEntry logEntry)
  {
   if (string.IsNullOrEmpty(_logPath))
   {
    return;
   }

   try
   {
    using (StreamWriter sw = File.AppendText(_logPath))
    {
     logEntry.WriteAsXml(sw);
    }
   }
   catch (Exception ex)
   {
    // Any failure to write is swallowed, so logging never throws to the caller.
    return;
   }
  }
 }
}
