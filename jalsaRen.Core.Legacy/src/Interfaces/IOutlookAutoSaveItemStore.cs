/*
 * Local item store contract that adds a read-only Outlook auto-save flag.
 */
namespace jalsaRen.Core.Interfaces
{
    public interface IOutlookAutoSaveItemStore : IUserLicenseLocalItemStore
    {
        bool OutlookAutoSave { get; }
    }
}
