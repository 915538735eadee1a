namespace jalsaRen.Core.OutlookAccess.Interfaces
{
    /// <summary>
    /// A wrapped Outlook contact, as the contact copy extension sees it.
    /// </summary>
    public interface IContactItem : IItemBase
    {
    }
}
