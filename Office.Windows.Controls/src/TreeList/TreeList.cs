/*
 * Extends the DevExpress TreeList so its look follows the static LookAndFeel settings. The
 * constructor reads CurrentStyle once to choose XP or skin rendering, so a later style change does
 * not re-skin an existing tree. The column-header event reads CurrentStyle again on every paint.
 * In Office2003 mode it draws the whole header with the XP Table helpers and marks the event
 * handled.
 */
using Office.Windows.Controls;

namespace Office.Windows.Controls.TreeList
{
    public class TreeList : DevExpress.XtraTreeList.TreeList
    {
        public TreeList()
        {
            // Office2003 switches to XP style, and Office2007 applies the skin named for the
            // current scheme. Xp matches no case and keeps the control's default look and feel.
            switch (Office.Windows.Controls.LookAndFeel.CurrentStyle)
            {
                case Office.Windows.Controls.Style.Office2003:
                    this.LookAndFeel.SetWindowsXPStyle();
                    break;
                case Office.Windows.Controls.Style.Office2007:
                    this.LookAndFeel.SetSkinStyle(Office2007.GetOfficeSkinName(Office.Windows.Controls.LookAndFeel.CurrentOffice2007Scheme));
                    break;
            }
            this.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(TreeList_CustomDrawColumnHeader);
        }

        /// <summary>
        /// Only Office2003 is custom-drawn. For other styles e.Handled stays false and DevExpress
        /// paints the header itself.
        /// </summary>
        void TreeList_CustomDrawColumnHeader(object sender, DevExpress.XtraTreeList.CustomDrawColumnHeaderEventArgs e)
        {
            switch (Office.Windows.Controls.LookAndFeel.CurrentStyle)
            {
                case Office.Windows.Controls.Style.Office2003:
                    if (e.Pressed)
                    {
                        Office.Windows.Controls.Styles.Xp.Table.DrawPressedColumnHeaderBackground(e.Graphics, e.Bounds);
                    }
                    else
                    {
                        Office.Windows.Controls.Styles.Xp.Table.DrawColumnHeaderBackground(e.Graphics, e.Bounds);
                    }
                    // The column at AbsoluteIndex 0 gets no left divider. When the column is null,
                    // only the background and bottom border are drawn.
                    if (e.Column != null && e.Column.AbsoluteIndex != 0)
                    {
                        Office.Windows.Controls.Styles.Xp.Table.DrawColumnHeaderVerticalBorders(e.Graphics, e.Bounds);
                    }
                    Office.Windows.Controls.Styles.Xp.Table.DrawColumnHeaderBottomBorder(e.Graphics, e.Bounds);
                    if (e.Column != null)
                    {
                        System.Drawing.Rectangle r = e.Bounds;
                        // The caption is shifted 5 pixels right. It is drawn white on the dark
                        // pressed background and black otherwise.
                        r.Offset(5, 0);
                        e.Appearance.DrawString(e.Cache, e.Column.Caption, r, e.Pressed ? System.Drawing.Brushes.White : System.Drawing.Brushes.Black);
                        if (e.Column.SortOrder != System.Windows.Forms.SortOrder.None)
                        {
                            // The 13×13 sort icon sits 2 pixels inside the right edge and is
                            // centered vertically. Example: bounds (0, 0, 100, 21) give x=85 and
                            // y=4. The WinForms SortOrder is mapped to the DevExpress
                            // ColumnSortOrder that DrawSortArrow expects.
                            Office.Windows.Controls.Styles.Xp.Table.DrawSortArrow(e.Graphics, new System.Drawing.Rectangle(e.Bounds.X + e.Bounds.Width - 15, e.Bounds.Y + (e.Bounds.Height - 13) / 2, 13, 13), e.Column.SortOrder == System.Windows.Forms.SortOrder.Ascending ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending);
                        }
                    }
                    // Setting Handled stops DevExpress from painting its own header over the
                    // custom drawing.
                    e.Handled = true;
                    break;
            }
        }
    }
}
