namespace jalsaRen.Core.CachedDataInterface.Interfaces
{
    /// <summary>
    /// Marks a resolver after whose resolving the corrected local item is uploaded again.
    /// </summary>
    public interface IItemUploadedAfterConflictResolved
    {
    }
}
