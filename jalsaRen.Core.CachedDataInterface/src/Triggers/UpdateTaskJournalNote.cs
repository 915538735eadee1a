/*
 * Ties the journal-note update to Tasks, and reads both save conditions from the application's
 * task synchronization settings.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using jalsaRen.Core.OutlookAccess;
  using jalsaRen.Core.Triggers.Configuration;

  public class UpdateTaskJournalNote : JournalNoteUpdaterBase<TaskItem>
  {
    public UpdateTaskJournalNote(TriggerDefinition triggerDefinition) 
      : base(triggerDefinition)
    {
    }

    protected override string FolderName
    {
      get
      {
        return "Tasks";
      }
    }

    protected override bool IsAutomaticSynchronizationEnabled
    {
      get
      {
        // Automatic synchronization counts only when sync on start is off. For example, with both
        // settings true this is false, but IsSynchronizeOnStartEnabled is true, so the task is
        // still saved.
        return ApplicationSettings.AutomaticTaskSynchronization && !ApplicationSettings.SynchronizeTasksOnStart;
      }
    }

    protected override bool IsSynchronizeOnStartEnabled
    {
      get
      {
        return ApplicationSettings.SynchronizeTasksOnStart;
      }
    }
  }
}
