/*
 * A checkbox that uses "VATRate" as its permission key, so it follows the same permission as the
 * rate combo box.
 */
using System.ComponentModel;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.FormsCommon.Controls
{
    public class VatIncludedBox : jalsaRenCheckBox
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string PermissionKey
        {
            get
            {
                return "VATRate";
            }
        }

        public override void OnLoadItem(OutlookItem item)
        {
            base.OnLoadItem(item);
            // Set after the base load on every item, overriding any state the base load left.
            Enabled = IsEditAllowed(item);
        }

        private bool IsEditAllowed(OutlookItem item)
        {
            if (Permission != ControlPermissionType.Enabled)
            {
                return false;
            }

            if (OutlookItemContainer.IsFormLocked)
            {
                return false;
            }

            // Editing is allowed only when the permission is Enabled, the form is unlocked, and
            // IsPriceSum is false; a missing IsPriceSum counts as false.
            return !item.GetBoolean("IsPriceSum",   false).Value;
        }
    }
}
