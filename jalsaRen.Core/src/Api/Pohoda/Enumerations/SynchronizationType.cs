namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    /// <summary>
    /// Direction of a field mapping, as stored in the SynchronizationType column of Mappings.
    /// </summary>
    public enum SynchronizationType
    {
        PohodaToOutlook = 0
    }
}
