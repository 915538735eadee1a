/*
 * Auto-save item store that can also run its save-to-Outlook triggers for a local item against an
 * Outlook application.
 */
using Redemption;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.SynchronizationSettings;

namespace jalsaRen.Core.OutlookAccess.Interfaces
{
    public interface IOutlookItemStore : IOutlookAutoSaveItemStore
    {
        void ExecuteSaveToOutlookTriggers(OutlookItem diItem, IOutlookApplication application);
    }
}
