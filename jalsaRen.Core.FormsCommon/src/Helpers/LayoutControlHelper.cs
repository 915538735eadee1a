/*
 * Sets the initial focus on a form layout. When at least one of the given relation fields already
 * has a value, the named field gets focus if it is editable. Otherwise focus goes to the first
 * editable control. The chosen control is returned through focusedControl.
 */
using System;
using System.Linq;

using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using System.Windows.Forms;

namespace jalsaRen.Core.FormsCommon.Helpers
{
    public static class LayoutControlHelper
    {
        public static void GiveFocusToItemNameWhenRelationFieldsAreFilled(jalsaRenOutlookFormLayoutControl layoutControl,
            string[] fieldsToCheck, string fieldToFocus, out Control focusedControl)
        {
            // An empty fieldsToCheck array makes Any false, so focus goes to the first editable
            // control.
            if (!fieldsToCheck.Any(
                (fieldName) => GetFieldControl(layoutControl, fieldName).IsFilled))
            {
                (layoutControl).GiveFocusToFirstEditableControl(out focusedControl);
                return;
            }

            IFieldControl control = GetFieldControl(layoutControl, fieldToFocus);
            if (control.IsEditable)
            {
                focusedControl = (Control)control;
                focusedControl.Select();
            }
            else
            {
                 (layoutControl).GiveFocusToFirstEditableControl(out focusedControl);
            }
        }
        
        private static IFieldControl GetFieldControl(jalsaRenOutlookFormLayoutControl layoutContainer, string fieldName)
        {
            // Single throws if the layout has no field control for the name, or more than one, so
            // every name passed in must match exactly one control.
            return (from x in layoutContainer.Controls.OfType<IFieldControl>()
                    where x.Field == fieldName select x).Single();
        }
    }
}
