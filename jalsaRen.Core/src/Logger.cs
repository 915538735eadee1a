/*
 * Routes the application's logging to log4net through static methods that delegate to a private
 * ILogger implementation bound to a logger named after the current process. A second logger, named
 * WebAccessLogger, is created lazily and exposed for web access. Each logged exception is tagged
 * on log4net's NDC stack with an MD5 hash of its base exception's type, message and stack trace.
 * The file also supplies a file-lock model that refuses to write when the log folder is missing,
 * and a helper that appends the current stack trace.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using jalsaRen.Core;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Enums;
using log4net;
using log4net.Core;
using log4net.Appender;
using ILogger = jalsaRen.Core.Interfaces.ILogger;

namespace jalsaRen.Core
{
  /// <summary>
  /// Provides basic logging methods
  /// </summary>
  public static class Logger
  {
      public const string WEBVIEW2_LOG_PREFIX = "WebView2:";

      /// <summary>
      /// This file lock for log4net's FileAppender remembers the path given to OpenFile. On every
      /// lock acquisition it throws if that file's folder does not exist, before delegating to the
      /// base minimal lock.
      /// </summary>
      public class DoNotCreateParentFoldersMinimalLock : FileAppender.MinimalLock
      {
          private string fileName;
          public override void OpenFile(string fileName, bool append, Encoding encoding)
          {
              this.fileName = fileName;
              base.OpenFile(fileName, append, encoding);
          }

          public override Stream AcquireLock()
          {
              var folder = Path.GetDirectoryName(fileName);
              if (!Directory.Exists(folder))
              {
                  throw new InvalidOperationException(String.Format("Directory '{0}' does not exist", folder));
              }

              return base.AcquireLock();
          }
      }

      /// <summary>
      /// The logger name is the current process name, so log4net configuration selects this logger
      /// by that name.
      /// </summary>
      private static readonly ILog _log = LogManager.GetLogger(Process.GetCurrentProcess().ProcessName);

      private static readonly InternalLogger _logger = new InternalLogger(_log);

      /// <summary>
      /// Lazy, so the WebAccessLogger is fetched and wrapped only when WebAccess is first read.
      /// </summary>
      private static readonly Lazy<InternalLogger> _waLoggerLazy = new Lazy<InternalLogger>(() => new InternalLogger(LogManager.GetLogger("WebAccessLogger")));

      /// <summary>
      /// Tell if current log4net level is DEBUG
      /// </summary>
      public static bool IsDebugLevel
      {
          get { return _log.IsDebugEnabled; }
      }

      public static ILogger WebAccess
      {
          get { return _waLoggerLazy.Value; }
      }

      public static void LogEntry(string message, LogEntryType entryType)
      {
          LogEntry(message, null, entryType);
      }

      public static void LogEntry(string message, Exception ex, LogEntryType entryType)
      {
          _logger.LogEntry(message, ex, entryType);
      }

      public static void LogDebug(string message, Exception ex)
      {
          _logger.LogDebug(message, ex);

      }

      public static void LogDebug(string message)
      {
          _logger.LogDebug(message);
      }

      public static void LogTrace(string message, Exception ex = null)
      {
          _logger.LogTrace(message, ex);
      }

      public static void LogWarning(string message, Exception ex)
      {
          _logger.LogWarning(message, ex);
      }
      
      public static void LogWarning(string message)
      {
          _logger.LogWarning(message);
      }

      public static void LogError(string message, Exception ex)
      {
          _logger.LogError(message, ex);
      }

      public static void LogError(string message)
      {
          _logger.LogError(message);
      }

      /// <summary>
      /// Signal that message is already complete and stack trace is ment to be appended
      /// </summary>
      /// <param name="message">Formated message to log</param>
      public static string AppendStackTraceToMessage(string message, bool onlyWhenDebugLevelActive = true)
      {
          // An empty message is rejected with ArgumentNullException, just like null.
          if (string.IsNullOrEmpty(message))
          {
              throw new ArgumentNullException("message");
          }

          // By default the trace is added only at DEBUG level; at other levels the message comes
          // back unchanged.
          if (onlyWhenDebugLevelActive && !IsDebugLevel)
              return message;

          // log message and stack trace
          StringBuilder completeMessage = new StringBuilder();
          completeMessage.AppendLine(message);
          // StackTrace(true) captures file and line info where symbols allow, and its frames begin
          // inside this method.
          completeMessage.AppendLine(new StackTrace(true).ToString());

          return completeMessage.ToString();
      }

      public static string GetExceptionHash(Exception exception)
      {
          if (exception == null)
          {
              throw new ArgumentNullException("exception");
          }

          // Hashes the innermost exception without file info. For example, a
          // TargetInvocationException wrapping an IOException hashes as the IOException.
          return GetExceptionTextHash(GetExceptionText(exception.GetBaseException(), false));
      }

      public static string GetExceptionTextHash(string exceptionText)
      {
          if (string.IsNullOrEmpty(exceptionText))
          {
              throw new ArgumentException("'exceptionText' cannot be null or empty", "exceptionText");
          }

          // Sometimes exception message is mixed with paths containing random numbers
          exceptionText = Utility.RemoveTextBetweenDelimiters(exceptionText, '\'');

          // The input is the exception text after Utility.RemoveTextBetweenDelimiters has run on
          // it with a single-quote delimiter.
          return Security.GetMD5(exceptionText, true);
      }

      private static string GetExceptionText(Exception exception, bool needFileInfo)
      {
          StringBuilder errorText = new StringBuilder();

          // Getting exception message
          string message = exception.Message;

          string errormessage = exception.GetType().ToString();
          // Text begins with the full type name, plus ": message" when a message exists, e.g.
          // "System.IO.IOException: Disk full".
          if (String.IsNullOrEmpty(message))
          {
              errorText.Append(errormessage);
          }
          else
          {
              errorText.Append(errormessage + ": " + message);
          }

          // Getting the stack trace lines
          string stackTrace = new StackTrace(exception, needFileInfo).ToString();

          // It is possible to get an empty StackTrace message. In such
          // cases to avoid adding a new line (if not adding the stack trace
          // not to the text and not to the source, just a new line is added to
          // the text or to the source if applicably.
          if (!String.IsNullOrEmpty(stackTrace))
          {
              errorText.AppendLine();
              errorText.Append(stackTrace);
          }

          // Returning the error information
          return errorText.ToString();
      }

      private sealed class InternalLogger : ILogger
      {
          /// <summary>
          /// Evaluated once, when InternalLogger is first used, and reused by LogEntry.
          /// </summary>
          private static bool _isInsideNUnit = Utility.IsInsideNUnit();

          private readonly ILog log;

          public InternalLogger(ILog log)
          {
              // A null log4net logger is rejected at construction, so Log can call it without
              // checks.
              this.log = log ?? throw new ArgumentNullException("log");
          }

          private void LogEntry(string message, LogEntryType entryType)
          {
              LogEntry(message, null, entryType);
          }

          public void LogEntry(string message, Exception ex, LogEntryType entryType)
          {
              // Null becomes empty and surrounding whitespace is trimmed before logging.
              message = (message ?? String.Empty).Trim();
              Log(message, ex, entryType);
              // Under NUnit the text also goes to the console, the exception's full text taking
              // precedence over the message.
              if (_isInsideNUnit)
              {
                  Console.WriteLine(ex == null ? message : ex.ToString());
              }
          }

          public void LogDebug(string message, Exception ex)
          {
              LogEntry(message, ex, LogEntryType.leDebug);
          }

          public void LogDebug(string message)
          {
              LogEntry(message, LogEntryType.leDebug);
          }

          public void LogTrace(string message, Exception ex = null)
          {
              LogEntry(message, ex, LogEntryType.leTrace);
          }

          public void LogWarning(string message, Exception ex)
          {
              LogEntry(message, ex, LogEntryType.leWarning);
          }

          public void LogWarning(string message)
          {
              LogEntry(message, LogEntryType.leWarning);
          }

          public void LogError(string message, Exception ex)
          {
              LogEntry(message, ex, LogEntryType.leError);
          }

          public void LogError(string message)
          {
              LogEntry(message, LogEntryType.leError);
          }

          /// <summary>
          /// Maps the entry type to a log4net level; any other entry type logs nothing. Anything
          /// thrown inside the try, by hashing or by log4net, is swallowed, so callers never see
          /// it.
          /// </summary>
          private void Log(string message, Exception exception, LogEntryType logEntryType)
          {
              if (Utility.IsInsideNUnit())
              {
                  Console.WriteLine(exception == null ? message : exception.ToString());
              }

              try
              {
                  // When an exception is present, its hash is pushed on the NDC stack for this one
                  // call and popped when the using block disposes it. With no exception, the using
                  // gets null, which C# allows and skips.
                  using (exception != null ? log4net.ThreadContext.Stacks["NDC"].Push(GetExceptionHash(exception)) : null)
                  {
                      switch (logEntryType)
                      {
                          case LogEntryType.leTrace:
                              // ILog has no Trace method, so the underlying ILogger is called with
                              // Level.Trace, passing this declaring type as the boundary log4net
                              // uses to find the caller's location.
                              log.Logger.Log(MethodBase.GetCurrentMethod().DeclaringType, Level.Trace, message, exception);
                              break;
                          case LogEntryType.leDebug:
                              log.Debug(message, exception);
                              break;
                          case LogEntryType.leError:
                              log.Error(message, exception);
                              break;
                          case LogEntryType.leWarning:
                              log.Warn(message, exception);
                              break;
                      }
                  }
              }
              catch (Exception)
              {
              }
          }

          private string GetDebugFailMessage(LogEntryType logEntryType, string message)
          {
              return (logEntryType == LogEntryType.leWarning ? "Warning" : "Error") + " has been logged: " + message;
          }
      }
  }
}
