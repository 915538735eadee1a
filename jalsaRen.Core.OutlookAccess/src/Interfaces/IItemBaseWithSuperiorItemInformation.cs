/*
 * Item contract that can drop its link to a superior item; the appointment and task contracts
 * extend it.
 */
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.OutlookAccess.Interfaces
{
    public interface IItemBaseWithSuperiorItemInformation : IItemBase
    {
        void RemoveSuperiorItemInformation();
    }
}
