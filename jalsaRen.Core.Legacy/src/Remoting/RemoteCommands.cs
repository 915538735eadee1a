namespace jalsaRen.Core.Remoting
{
    /// <summary>
    /// Remote commands which can be executed via Outlook command line.
    /// </summary>
    public enum RemoteCommands
    {
        /// <summary>
        /// Names are parsed from the command line, so keep them stable when renaming.
        /// </summary>
        Print,
        OpenRecord,
        NewRecord,
        OnRemoveItem,
        CopyRecords,
        RefreshRelationControls,
        PrintLabels,
        PrintEnvelopes,
        GetSupportForFunctionality,
        ExecuteFunctionality
    }
}
