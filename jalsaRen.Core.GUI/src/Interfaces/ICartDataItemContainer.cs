/*
 * An item container that also exposes a nested container for cart goods.
 */
namespace jalsaRen.Core.GUI.Interfaces
{
    public interface ICartDataItemContainer : IOutlookItemContainer
    {
        /// <summary>
        /// Gets GoodsInCartContainer
        /// </summary>
        IOutlookItemContainer GoodsInCartContainer { get; }

    }
}
