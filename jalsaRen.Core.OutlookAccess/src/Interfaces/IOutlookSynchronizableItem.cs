/*
 * Queries on an item's link to Outlook: whether it is synchronized, whether synchronization,
 * import or import to Outlook is enabled, and whether it has been imported.
 */
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.OutlookAccess.Interfaces
{
    public interface IOutlookSynchronizableItem
    {
        bool IsSynchronizedWithOutlook(IUserLicenseLocalItemStore itemStore);
        bool IsSynchronizationWithOutlookEnabled(IUserLicenseLocalItemStore itemStore);
        bool IsImportToOutlookEnabled(IUserLicenseLocalItemStore itemStore);
        bool IsImportEnabled(IUserLicenseLocalItemStore itemStore);
        bool IsImported(ILocalItemStore itemStore);
    }
}
