/*
 * Contract for ribbon items that refresh themselves through one Invalidate call.
 */
namespace jalsaRen.Core.Office.Controls.RibbonItems
{
    internal interface IInvalidateableItem
    {
        void Invalidate();
    }
}
