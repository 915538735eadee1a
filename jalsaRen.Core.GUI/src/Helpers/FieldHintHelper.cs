/*
 * Shows a context hint for one field control when Alt+F1 is pressed. The container receives the
 * relation's permission key or the field name.
 */
using System;
using System.Windows.Forms;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.Helpers
{
    public class FieldHintHelper
    {
        private readonly IFieldControl fieldControl;
        private readonly IOutlookItemContainer outlookItemContainer;

        public FieldHintHelper(IOutlookItemContainer outlookItemContainer, IFieldControl fieldControl)
        {
            if (outlookItemContainer == null)
            {
                throw new ArgumentNullException("outlookItemContainer");
            }

            if (fieldControl == null)
            {
                throw new ArgumentNullException("fieldControl");
            }

            this.fieldControl = fieldControl;
            this.outlookItemContainer = outlookItemContainer;
        }

        /// <summary>
        /// Returns true only for Alt+F1 after requesting the hint, so the caller can mark the key
        /// as handled.
        /// </summary>
        public bool ShowHint(KeyEventArgs e)
        {
            if (!(e.Alt && e.KeyCode == Keys.F1))
                return false;

            string key;
            if (fieldControl is IRelationControl relationControl)
            {
                key = relationControl.PermissionKey;
            }
            else
            {
                key = fieldControl.Field;
            }

            // The field control must also be a Control, or this cast throws.
            outlookItemContainer.ShowHint(key, (Control)fieldControl);
            return true;
        }
    }
}
