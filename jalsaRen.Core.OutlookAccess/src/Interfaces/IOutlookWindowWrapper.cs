/*
 * Lets an Outlook window wrapper return the item it shows.
 */
namespace jalsaRen.Core.OutlookAccess.Interfaces
{
    public interface IOutlookWindowWrapper
    {
        ItemBase GetItemBase();
    }
}
