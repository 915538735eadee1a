using System;
using System.Linq;
using DevExpress.XtraLayout;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.GUI.Common.Helpers
{
    /// <summary>
    /// Contains tools to manage the appearance and visibility of <see cref="DevExpress.XtraLayout"/> layout items.
    /// </summary>
    public class LayoutItemsHelper
    {
        /// <summary>
        /// Hides all the child elements of the given group (of each tab page for a tabbed group).
        /// The group itself is left to the caller: its HideToCustomization override hides it after this call.
        /// </summary>
        public static void HideToCustomization(LayoutItemContainer layoutItem)
        {
            // Stays null for tabbed groups, which are handled by recursing into their tab pages.
            BaseLayoutItem[] itemsToProcess = null;
            switch (layoutItem)
            {
                case TabbedGroup _:
                    foreach (LayoutGroup tabPage in ((TabbedGroup)layoutItem).TabPages)
                        HideToCustomization(tabPage);
                    break;

                case LayoutGroup _:
                    itemsToProcess = ((LayoutGroup)layoutItem).Items.ToArray();
                    break;

                default:
                    throw new InvalidOperationException($"'{layoutItem.GetType()}' is unknown layoutItem type");
            }

            // Covers both a tabbed group (null array) and a group with no children.
            if (itemsToProcess.IsEmpty())
                return;

            // Iterates over a snapshot taken in reverse, because hiding an item removes it from
            // the group's Items collection.
            for (int i = itemsToProcess.Length - 1; i >= 0; i--)
            {
                BaseLayoutItem item = itemsToProcess[i];
                switch (item)
                {
                    case LayoutItemContainer _:
                        // Nested containers are emptied first, so their children are hidden
                        // individually before the container itself.
                        HideToCustomization((LayoutItemContainer)item);
                        break;
                }

                // Hide: all subitems (and their subitems) are hidden as well
                item.HideToCustomization();
            }
        }
    }
}
