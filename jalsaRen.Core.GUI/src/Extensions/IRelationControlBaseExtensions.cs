/*
 * Turns a relation control's selection into an ItemIdentificator from the selected guid and folder
 * name, or returns null when nothing is selected.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.Extensions
{
    public static class IRelationControlBaseExtensions
    {
        public static ItemIdentificator GetSelectedItemIdentificator(this IRelationControlBase relationControl)
        {
            if (relationControl.SelectedItemGuid.HasValue)
            {
                return new ItemIdentificator(relationControl.SelectedItemGuid.Value, relationControl.SelectedItemFolderName);
            }
            return null;
        }
    }
}
