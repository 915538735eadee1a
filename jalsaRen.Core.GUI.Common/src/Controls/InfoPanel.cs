/*
 * Panel that paints a fixed background color over its client area from a Paint handler, leaving
 * the bottom pixel row unpainted.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace jalsaRen.Core.GUI.Common.Controls
{
    /// <summary>
    /// Represents panel for displaying messages to the user.
    /// </summary>
    public class InfoPanel : PanelControl
    {
        public readonly Color _backgroundColor = Color.FromArgb(252, 247, 182);

        /// <inheritdoc />
        public InfoPanel()
        {
            this.Paint += InfoPanel_Paint;
        }

        private void InfoPanel_Paint(object sender, PaintEventArgs e)
        {
            using (Brush brush = new SolidBrush(_backgroundColor))
            {
                // Height is reduced by one, so for a client height of 40 the fill covers rows 0 to
                // 38 and row 39 keeps what was drawn beneath it.
                Rectangle rect = new Rectangle(this.ClientRectangle.X,
                                               this.ClientRectangle.Y,
                                               this.ClientRectangle.Width,
                                               this.ClientRectangle.Height - 1);
                e.Graphics.FillRectangle(brush, rect);
            }
        }
    }

}
