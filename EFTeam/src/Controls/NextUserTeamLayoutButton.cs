/*
 * Keeps this button's minimum width in step with its text: each text change measures the best
 * size, adds padding on both sides and fixes the height at 23, DPI-scaled.
 */
using DevExpress.XtraLayout.Utils;

using jalsaRen.Core.GUI.Common.Helpers;

namespace EFTeam.Controls
{
    internal class NextUserTeamLayoutButton : TeamLayoutButton
    {
        private int TEXT_HORIZONTAL_PADDING = 4;

        public NextUserTeamLayoutButton() : base()
        {             
        }

        private void SetButtonMinimumSize()
        {
            var bestSize = CalcBestSize();
            // Example: a best width of 60 gives 60 + 4 * 2 = 68 before scaling.
            MinimumSize = DevExpressGuiHelper.GetDpiScaledSize(bestSize.Width + TEXT_HORIZONTAL_PADDING * 2, 23);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            SetButtonMinimumSize();
        }
    }
}
