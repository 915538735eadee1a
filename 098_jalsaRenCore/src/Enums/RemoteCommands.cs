namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Defines remote commands which can be received from the agent. Agent is asking to invoke the specific command.
  /// </summary>
  public enum RemoteCommands
  {
    /// <summary>
    /// Implicit numbering from 0 (Print) to 28 (RefreshLicense); inserting a member renumbers every
    /// one after it.
    /// </summary>
    Print,
    OpenRecord,
    NewRecord,
    CopyRecords,
    PrintLabels,
    PrintEnvelopes,
    MailMerge,
    MergeRecordsIntoNewRecord,
    CloseForm,
    ShowWindowNotification,
    ShowFeedbackRequest,
    RefreshForm,
    RefreshFormRestrictions,
    CloseAgent,
    ShowUpdateProgressWindow,
    IsAgentLoaded,
    ProcessHotKey,
    CallPhoneNumber,
    IsLineOpen,
    IsCallFeatureSupported,
    SynchronizeNow,
    GetSynchronizationStatusText,
    DefragmentIndexes,
    ShowApplicationLog,
    LinkWithNewCategory,
    ConvertWordDocumentToPdf,
    ImportFromExcel,
    GoToURL,
    RefreshLicense
  }
}
