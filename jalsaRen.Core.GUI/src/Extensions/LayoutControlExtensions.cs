/*
 * Turns the printable controls of a layout control into a flat list for printing, and moves
 * keyboard focus to the first editable control. GetPrintableControls walks the child controls in
 * tab order. It drops those that IsControlVisible or IsControlReadable rejects and groups the rest
 * by the print label of their parent group. It then emits, for each group, a group-box item
 * followed by a label item and the print items of each control in it.
 * GiveFocusToFirstEditableControl walks the focus order of the layout control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Printing.PrintItems;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Extensions
{
    public static class LayoutControlExtensions
    {
        private const string ROOT_LAYOUT_CONTROL_GROUP_NAME = "Root";

        public static List<IPrintableControl> GetPrintableControls(this LayoutControl layoutControl)
        {
            Dictionary<string, List<LayoutControlItem>> printableControls = new Dictionary<string, List<LayoutControlItem>>();
            // Ordering by TabIndex makes the controls inside each print group come out in tab
            // order.
            foreach (Control control in layoutControl.Controls.Cast<Control>().OrderBy(x => x.TabIndex))
            {
                if (control is IPrintableControl printableControl)
                {
                    LayoutControlItem layoutControlItem = control.GetLayoutControlItem();
                    if (layoutControlItem == null)
                    {
                        throw new InvalidOperationException("Unable to find layout control item");
                    }

                    // The visibility and permission filters run before the parent-type check, so a
                    // hidden or disabled control never reaches the IPrintableGroupBox requirement.
                    if (!IsControlVisible(layoutControl, layoutControlItem) || !IsControlReadable(control))
                    {
                        continue;
                    }

                    if (!(layoutControlItem.Parent is IPrintableGroupBox layoutControlGroup))
                    {
                        throw new InvalidOperationException("Parent should be IPrintableGroupBox");
                    }

                    // Groups are keyed by PrintLabel, so two layout groups with the same label
                    // merge into one printed section.
                    if (!printableControls.ContainsKey(layoutControlGroup.PrintLabel))
                    {
                        printableControls.Add(layoutControlGroup.PrintLabel, new List<LayoutControlItem>());
                    }

                    printableControls[layoutControlGroup.PrintLabel].Add(layoutControlItem);
                }
            }

            List<IPrintableControl> printItems = new List<IPrintableControl>();
            foreach (string printablePartName in printableControls.Keys)
            {
                // The group whose label equals the root group name gets a group-box item built
                // without a label; every other group passes its label.
                printItems.Add(printablePartName == ROOT_LAYOUT_CONTROL_GROUP_NAME
                    ? new PrintableGroupBoxItem()
                    : new PrintableGroupBoxItem(printablePartName));
                foreach (LayoutControlItem layoutControlItem in printableControls[printablePartName])
                {
                    IPrintableControl[] printableItems = jalsaRen.Core.GUI.Printing.ItemFactory.CreatePrintItems(layoutControlItem.Control);
                    // Inside jalsaRenAdditionalFieldsControl, each control must yield a single
                    // IPrintableFieldControl item; an empty array also fails, because First throws
                    // on it.
                    if (layoutControl.Parent is jalsaRenAdditionalFieldsControl)
                    {
                        if (printableItems.Length > 1)
                        {
                            throw new InvalidOperationException(
                                "Unexpected number of printable items was returned for additional field control");
                        }

                        if (!(printableItems.First() is IPrintableFieldControl))
                        {
                            throw new InvalidOperationException(
                                "Additional field control must implement IPrintableFieldControl interface");
                        }

                        string fieldName = ((IPrintableFieldControl)printableItems.First()).Field;
                        // Deduplicates by Field across everything emitted so far; the duplicate
                        // control is skipped together with its label. For example, two controls
                        // bound to the same field print only the first one's label and value.
                        if (printItems.Any(x => x is IPrintableFieldControl ifc && ifc.Field == fieldName))
                        {
                            continue;
                        }
                    }

                    // The caption comes from the layout item's Text and is placed before the
                    // control's print items.
                    printItems.Add(new PrintableLabelItem(layoutControlItem.Text));
                    printItems.AddRange(printableItems);
                }
            }

            return printItems;
        }

        public static void GiveFocusToFirstEditableControl(this LayoutControl layoutControl, out Control focusedControl)
        {
            // Controls that are not IOutlookControl count as editable when Enabled;
            // jalsaRenPhotoBox never counts; other outlook controls use IsEditable.
            bool IsControlEditable(Control control)
            {
                if (!(control is IOutlookControl outlookControl))
                    return control.Enabled;
                // jalsaRenPhotoBox does not have set editable status
                if (control is jalsaRenPhotoBox)
                    return false;
                return outlookControl.IsEditable;
            }

            // Assigned first so that every early return leaves the out value null.
            focusedControl = null;
            if (layoutControl.Items.IsEmpty())
            {
                return;
            }

            Control firstControl = layoutControl.FocusHelper.GetFirstControl();
            focusedControl = firstControl;
            if (focusedControl == null)
            {
                return;
            }
            // Stops with focusedControl null, and no focus change, when the helper returns null.
            // Stops after wrapping back to the first control, which is then focused even if it is
            // not editable.
            while (!IsControlEditable(focusedControl))
            {
                focusedControl = layoutControl.FocusHelper.GetNextControl(focusedControl);
                if (focusedControl == null)
                {
                    return;
                }
                if (Equals(focusedControl, firstControl))
                {
                    break;
                }
            }
            focusedControl.Focus();
        }

        private static bool IsControlVisible(LayoutControl layoutControl, BaseLayoutItem layoutItem)
        {
            // An item is invisible if it or any ancestor group is set to Never or hidden; an item
            // with no parent group is treated as invisible.
            if (layoutItem.Visibility == LayoutVisibility.Never || layoutItem.IsHidden)
            {
                return false;
            }

            if (layoutItem.Parent == null)
            {
                return false;
            }

            LayoutGroup parentGroup = layoutItem.Parent;
            while (parentGroup != null)
            {
                if (parentGroup.Visibility == LayoutVisibility.Never || parentGroup.IsHidden)
                {
                    return false;
                }

                parentGroup = parentGroup.Parent;
            }

            // Covers a layout control nested inside another layout: the item hosting this
            // control's parent must also be Always and not hidden.
            LayoutControlItem layoutControlItemThatContainsThis = layoutControl.Parent.GetLayoutControlItem(true);

            // User controls that has not already been removed
            if (layoutControlItemThatContainsThis == null)
            {
                return true;
            }

            return layoutControlItemThatContainsThis.Visibility == LayoutVisibility.Always && !layoutControlItemThatContainsThis.IsHidden;
        }

        private static bool IsControlReadable(Control control)
        {
            // Controls that are not IOutlookControl are always readable; outlook controls are
            // readable unless their permission is Disabled.
            return !(control is IOutlookControl outlookControl) || outlookControl.Permission != jalsaRen.Core.Data.Permissions.ControlPermissionType.Disabled;
        }
    }
}
