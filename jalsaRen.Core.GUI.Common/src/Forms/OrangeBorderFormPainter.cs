/*
 * Uses the corporate orange constant as the colour of the one-pixel border drawn by
 * CustomColorBorderFormPainter.
 */
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils.Drawing;
using jalsaRen.Core.Constants;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Forms
{
    public class OrangeBorderFormPainter : CustomColorBorderFormPainter
    {
        public OrangeBorderFormPainter(Control owner, ISkinProvider provider)
            : base(CorporateIdentityColors.jalsaRenOrange, owner, provider)
        {
        }
    }
}
