namespace jalsaRen.Core.Interfaces
{    
    /// <summary>
    /// Connection states stored as ints, from 0 (offline) to 3 (error).
    /// </summary>
    public enum ConnectionStatusEnum:int
    {
        csOffline = 0,
        csConnecting = 1,
        csConnected = 2,
        csError = 3,
        // The same states under the names that the synchronization code (jalsaRen.Core.Synchronization) uses; a warning shows as an error.
        Offline = csOffline,
        Disconnected = csOffline,
        Unknown = csOffline,
        Connecting = csConnecting,
        Connected = csConnected,
        Ok = csConnected,
        Warning = csError,
        Error = csError
    }

    public delegate void ConnectionStatusEvent(ConnectionStatusEnum status);
}
