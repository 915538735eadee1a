using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.FormsCommon.Interfaces
{
    /// <summary>
    /// Represents a base jalsaRen marketing item detail container interface.
    /// </summary>
    public interface IMarketingItemDetailContainer : IOutlookItemContainer, IDataItemContainer, ISkipChildControls
    {
        /// <summary>
        /// Recalculates the target group.
        /// </summary>
        void RecalculateTargetGroup();
    }
}
