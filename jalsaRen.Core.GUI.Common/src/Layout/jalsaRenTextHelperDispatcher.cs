/*
 * Computes caption widths and text-to-control distances for layout items, including
 * InvisibleTextLayoutControlItem. GetTextWidth picks a strategy from the item's effective align
 * mode and, for group alignment, scans the parent group or the top alignment group for the widest
 * caption. GetTextToControlDistance finds the item carrying non-default text options and scales a
 * group's exposed distance by the manager's horizontal scale.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Common.Layout
{
    internal class jalsaRenTextHelperDispatcher : TextHelperDispatcher
    {
        private TextAlignManager textAlignManager;

        public jalsaRenTextHelperDispatcher(TextAlignManager manager)
            : base(manager)
        {
            this.textAlignManager = manager;
        }

        internal BaseLayoutItem GetNonDefaultOptions(BaseLayoutItem item)
        {
            return base.GetNonDefaultOptions(item);
        }

        public int GetTextWidth(BaseLayoutItem item)
        {
            TextAlignMode alignType = GetAvailableAlignType(item);
            // Results: 0 for DoNotAlign and unhandled modes, and -1 for UseMinSize, which
            // InvisibleTextLayoutControlItem replaces with its control's minimum width.
            switch (alignType)
            {
                case TextAlignMode.DoNotAlign:
                    return 0;
                case TextAlignMode.UseMinSize:
                    return -1;
                case TextAlignMode.AlignInsideLayoutGroup:
                    // Only the direct parent's items are scanned, without descending into nested
                    // groups.
                    return GetTextAlignedWidthCore(item.Parent, false);
                case TextAlignMode.AlignInsideTopLayoutGroup:
                    {
                        LayoutGroup topGroup = GetTopLayoutGroupForTextAlign(item);
                        return GetTextAlignedWidthCore(topGroup, true);
                    }
                case TextAlignMode.UseItemCaptionWidth:
                    return base.GetTextWidth(item);
            }
            return 0;
        }

        private int GetTextAlignedWidthCore(LayoutGroup group, bool recursive)
        {
            int result = 0;
            foreach (BaseLayoutItem item in group.Items)
            {
                var am = GetAvailableAlignType(item);
                if (am == TextAlignMode.DoNotAlign || am == TextAlignMode.UseMinSize)
                    continue;

                // Outside recursive mode only items with a visible caption or invisible-text items
                // count; in recursive mode every aligning item counts, so nested groups are
                // reached.
                if ((item is InvisibleTextLayoutControlItem) || item.TextVisible || recursive)
                {
                    int itemResult = 0;
                    LayoutGroup itemAsGroup = item as LayoutGroup;
                    // A nested group inheriting its parent's alignment contributes its own widest
                    // caption; a tabbed group contributes the widest over those pages that
                    // inherit.
                    if (itemAsGroup != null && recursive && itemAsGroup.OptionsItemText.TextAlignMode == TextAlignModeGroup.UseParentOptions)
                        itemResult = GetTextAlignedWidthCore(itemAsGroup, true);

                    TabbedGroup itemAsTabbedGroup = item as TabbedGroup;

                    if (itemAsTabbedGroup != null && recursive)
                        foreach (LayoutGroup group2 in itemAsTabbedGroup.TabPages)
                            if (group2.OptionsItemText.TextAlignMode == TextAlignModeGroup.UseParentOptions)
                                itemResult = Math.Max(itemResult, GetTextAlignedWidthCore(group2, true));



                    // With no nested result, an invisible-text item contributes its control's
                    // MinTextWidth and any other item its auto-measured caption width; e.g.
                    // captions of 60 and 80 plus an invisible item with minimum 100 give 100.
                    if (itemResult == 0)
                        itemResult = (item) is InvisibleTextLayoutControlItem ? GetInvisibleTextLayoutControlMinTextWidth(item) : GetTextAutoWidth(item);

                    if (itemResult > result)
                        result = itemResult;
                }
            }
            return result;
        }

        public int GetTextToControlDistance(BaseLayoutItem item)
        {
            if (item == null)
            {
                return -1;
            }

            var nonDefaultOptionsItem = GetNonDefaultOptions(item);
            LayoutControlItem controlItem = nonDefaultOptionsItem as LayoutControlItem;
            LayoutGroup groupItem = nonDefaultOptionsItem as LayoutGroup;
            if (controlItem != null)
            {
                // -1 tells the caller to fall back to the item's own custom distance.
                return -1;
            }
            else
            {
                TextToControlDistanceExposingOptionsItemTextGroup opitemText = groupItem.OptionsItemText as TextToControlDistanceExposingOptionsItemTextGroup;
                if (opitemText != null)
                {
                    // Example: a scale width of 1.25 and a distance of 6 give 7.5, rounded to 8.
                    return CalcScaled(textAlignManager.Scale.Width, opitemText.GetTextToControlDistance(item));
                }
            }

            // 0 when the group's options are not the exposing subclass.
            return 0;
        }

        private int CalcScaled(float factor, int size)
        {
            return (int)Math.Round((float)(factor * size));
        }

        private int GetInvisibleTextLayoutControlMinTextWidth(BaseLayoutItem tItem)
        {
            var item = (InvisibleTextLayoutControlItem)tItem;
            if (item.Control == null)
                return 0;
            return ((ILabelContainingControl)(item.Control)).MinTextWidth;
        }
    }
}
