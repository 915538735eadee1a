/*
 * Defines a layout item pinned to a DPI-scaled height of 80, with equal minimum and maximum
 * heights and Custom constraints so the layout honors them. Its three size-constraint properties
 * are hidden from the property grid and from designer serialization, so generated designer code
 * never writes values over the ones set in the constructor.
 */
using System.ComponentModel;
using System.Drawing;

using DevExpress.XtraLayout;

using jalsaRen.Core.GUI.Common.Helpers;

namespace EFTeam.Controls
{
    internal class BannerLayoutControlItem : LayoutControlItem
    {
        public BannerLayoutControlItem()
        {
            // Setting minimum and maximum to the same height fixes the item at 80 scaled pixels
            // tall, for example 120 at 150% scaling.
            this.MinSize = this.MaxSize = new Size(0, DevExpressGuiHelper.GetDpiScaledSize(80));
            this.SizeConstraintsType = SizeConstraintsType.Custom;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MinSize
        {
            get => base.MinSize;
            set => base.MinSize = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MaxSize
        {
            get => base.MaxSize;
            set => base.MaxSize = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override SizeConstraintsType SizeConstraintsType
        {
            get => base.SizeConstraintsType;
            set => base.SizeConstraintsType = value; 
        }
    }
}
