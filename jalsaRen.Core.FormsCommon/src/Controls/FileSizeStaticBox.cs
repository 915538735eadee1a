/*
 * Shows a long byte count in whole kilobytes, or "-" when the value is null.
 */
using System;
using jalsaRen.Core.GUI;

namespace jalsaRen.Core.FormsCommon.Controls
{
    public class FileSizeStaticBox : jalsaRenStaticBox
    {
        protected override void SetText(object value)
        {
            // A disabled control keeps its previous text.
            if (Permission == Data.Permissions.ControlPermissionType.Disabled)
            {
                return;
            }

            if (value == null)
            {
                Text = "-";
                return;
            }
            if (!(value is long))
            {
                throw new InvalidOperationException("Value is of unexpected data type.");
            }
            // Integer division truncates: 1536000 bytes shows as "1,500 kB", and 1023 bytes shows
            // as "0 kB".
            Text = string.Format("{0:n0} kB", (long)value / 1024);
        }
    }
}
