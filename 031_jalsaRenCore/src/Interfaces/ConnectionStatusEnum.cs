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
        csError = 3
    }

    public delegate void ConnectionStatusEvent(ConnectionStatusEnum status);
}
