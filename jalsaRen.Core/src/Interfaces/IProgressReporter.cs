/*
 * Progress and user-messaging callbacks; the stage-aware variant adds a stage name to each
 * progress report, and percent-only reports may omit text.
 */
namespace jalsaRen.Core.Interfaces
{
  public interface IProgressReporter
  {
    void ReportProgress(int percent, string text = null);

    bool Ask(string message);

    void Inform(string message);

    void Error(string message);
  }

  public interface IStageProgressReporter : IProgressReporter
  {
    void ReportProgress(string stage, string text);

    void ReportProgress(string stage, int percent, string text);
  }
}
