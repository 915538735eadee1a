/*
 * Base button for team layouts: it has a DPI-scaled minimum height of 23 and no minimum width.
 * MinimumSize is hidden from designer serialization so generated code cannot override it.
 * IXtraResizableControl's members are supplied by the base class.
 */
using System.ComponentModel;
using System.Drawing;

using DevExpress.Utils.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Lang;

namespace EFTeam.Controls
{
    internal class TeamLayoutButton : PrintableLangButton, IXtraResizableControl
    {
        public TeamLayoutButton() : base()
        {
            MinimumSize = new Size(0, DevExpressGuiHelper.GetDpiScaledSize(23));

        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MinimumSize
        {
            get => base.MinimumSize;
            set => base.MinimumSize = value;
        }
    }
}
