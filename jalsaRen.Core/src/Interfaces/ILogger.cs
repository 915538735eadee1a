/*
 * Logging contract with debug, warning and error levels, each taking a message with or without an
 * exception.
 */
using System;

namespace jalsaRen.Core.Interfaces
{
  public interface ILogger
  {
    void LogDebug(string message, Exception ex);
    void LogDebug(string message);
    void LogWarning(string message, Exception ex);
    void LogWarning(string message);
    void LogError(string message, Exception ex);
    void LogError(string message);
  }
}
