/*
 * Draws a two-pixel horizontal rule at the top of the control, a dark gray row over a white row,
 * to separate sections. Its Paint handler is wired inside InitializeComponent.
 */
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Benutzersteurung zum Trennen von Themengebieten.
    /// </summary>
    public partial class DividingLine : UserControl
    {
        #region constructors

        public DividingLine()
        {
            InitializeComponent();
        }

        #endregion

        #region private events

        private void DividingLine_Paint(object sender, PaintEventArgs e)
        {
            // The line spans only the clip rectangle's left and right, so just the repainted strip
            // is drawn. Rows 0 and 1 stay fixed whatever the control's height.
            e.Graphics.DrawLine(System.Drawing.Pens.DarkGray, e.ClipRectangle.Left, 0, e.ClipRectangle.Right, 0);
            e.Graphics.DrawLine(System.Drawing.Pens.White, e.ClipRectangle.Left, 1, e.ClipRectangle.Right, 1);
        }

        #endregion
    }
}
