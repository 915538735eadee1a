using System.ComponentModel;


namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Represents a background worker thread, based on .NET implementation of the BackgroundWorker which bring much more usefull functionality.
  /// </summary>
  /// <remarks>
  /// CancellationPending - Gets a value indicating whether the application has requested cancellation of a background operation. (aka Was cancelled)
  /// IsAborted - Gets a value indicating whether the application has requested an abortion of a background operation.
  /// IsBusy - Gets a value indicating whether the application is busy running(=Runs asynchronously) a background operation.
  /// </remarks>
  public interface IBackgroundWorker
  {
    /// <summary>
    /// Events use the System.ComponentModel delegate types, so handlers written for
    /// BackgroundWorker fit.
    /// </summary>
    event DoWorkEventHandler DoWork;
    event ProgressChangedEventHandler ProgressChanged;
    event RunWorkerCompletedEventHandler RunWorkerCompleted;

    /// <summary>
    /// Abort is tracked apart from cancellation: IsAborted reflects it, CancellationPending
    /// reflects a cancel request.
    /// </summary>
    bool Abort();
    /// <summary>
    /// Three overloads: a percentage, a percentage with text, or text alone.
    /// </summary>
    void ReportProgress(int percentProgress);
    void ReportProgress(int percentProgress, string progressDescription);
    void ReportProgress(string progressDescription);
    void RunWorkerAsync(object argument = null);

    bool CancellationPending { get; }
    bool IsAborted { get; }
    bool IsBusy { get; }
    bool WorkerSupportsCancellation { get; set; }
    bool WorkerReportsProgress { get; set; }
  }
}
