/*
 * Gives the grid view an Xp table look by hand-drawing column headers and some cells, and by
 * setting flat appearance values in SetStyle. Both draw handlers are attached in the constructor
 * and act only while the shared current style is Xp; otherwise the default drawing runs. Colors
 * and header pieces come from the Xp Table style class, and the expand and collapse glyphs come
 * from ResourceManager icons. GridControl.OnCreateControl calls SetStyle when this view is the
 * grid's default view.
 */
namespace Office.Windows.Controls.DataGrid.Views.Grid
{
  using System.Drawing;
  using System.Windows.Forms;
  using DevExpress.Utils.Drawing;
  using DevExpress.XtraEditors.Controls;
  using DevExpress.XtraGrid.Views.Grid;
  using DevExpress.XtraGrid.Views.Grid.ViewInfo;
  using Office.Windows.Controls.Interfaces;
  using Office.Windows.Controls.Styles;

  using XpTable = Office.Windows.Controls.Styles.Xp.Table;

  public class GridView : DevExpress.XtraGrid.Views.Grid.GridView, IStyleControl
  {
    public GridView()
      : base()
    {
      this.CustomDrawColumnHeader += new ColumnHeaderCustomDrawEventHandler(this.GridView_CustomDrawColumnHeader);
      this.CustomDrawCell+=new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
    }

    void GridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
    {
      if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
      {
        // Selected rows keep their selection color; only unselected cells in a sorted column get
        // the sort background.
        if (!this.IsRowSelected(e.RowHandle))
        {
          if (e.Column.SortOrder != DevExpress.Data.ColumnSortOrder.None)
          {
            e.Appearance.BackColor = XpTable.SortBackColor;
          }
        }

        // The first visible cell of a master row is drawn entirely here: background, text, then a
        // 16x16 plus or minus icon at the cell's top-left corner, chosen by whether the row is
        // expanded.
        if (this.IsMasterRow(e.RowHandle) && e.Column.VisibleIndex == 0)
        {
          var cellInfo = e.Cell as GridCellInfo;
          if (cellInfo != null)
          {
            e.Appearance.FillRectangle(e.Cache, e.Bounds);
            e.Appearance.DrawString(e.Cache, e.DisplayText, e.Bounds);

            // Master-detail grids can contain more than one relation
            if (!IsMasterRowEmptyAllRelations(this, e.RowHandle))
            {
              e.Graphics.DrawIcon(
                ResourceManager.GetIcon(base.GetMasterRowExpanded(e.RowHandle) ? "MinusSign" : "PlusSign"),
                new Rectangle(cellInfo.Bounds.Location, new Size(16, 16)));
            }
            // Marking the event handled stops the grid's default painting of this cell.
            e.Handled = true;
          }
        }
      }
    }

    /// <summary>
    /// Returns true when the row has no relations or every relation is empty, and false as soon as
    /// one relation has detail rows. For example, with two relations where the first is empty, the
    /// loop returns false at index 1.
    /// </summary>
    static bool IsMasterRowEmptyAllRelations(GridView gridView, int rowHandle)
    {
      if (gridView.GetRelationCount(rowHandle) == 0)
        return true;

      for (int i = 0; i < gridView.GetRelationCount(rowHandle); i++)
      {
        if(!gridView.IsMasterRowEmptyEx(rowHandle, i))
          return false;
      }

      return true;
    }

    /// <summary>
    /// Draws the whole header by hand: background, borders, caption, image, sort arrow and the
    /// remaining inner elements. Handled is set even when the column is null, so then only the
    /// background and bottom border appear.
    /// </summary>
    private void GridView_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
    {
      if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
      {
        if (e.Info.State == ObjectState.Pressed)
        {
          XpTable.DrawPressedColumnHeaderBackground(e.Graphics, e.Bounds);
        }
        else
        {
          XpTable.DrawColumnHeaderBackground(e.Graphics, e.Bounds);
        }

        //draw separator for all columns except first column
        if (e.Column != null && e.Column.AbsoluteIndex != 0)
        {
          XpTable.DrawColumnHeaderVerticalBorders(e.Graphics, e.Bounds);
        }

        XpTable.DrawColumnHeaderBottomBorder(e.Graphics, e.Bounds);

        if (e.Column != null)
        {
          if (e.Column.OptionsColumn.ShowCaption)
          {
            Rectangle textBounds = e.Bounds;
            textBounds.Offset(5, 0);
            // The caption is shifted 5 px right; a pressed header gets white text over the pressed
            // background, others get black.
            e.Appearance.DrawString(e.Cache, e.Column.Caption, textBounds, e.Info.State == ObjectState.Pressed ? Brushes.White : Brushes.Black);
          }

          // Draw column image
          if (e.Column.ImageIndex != -1 && e.Column.View.Images is ImageList)
          {
            ImageList imageList = e.Column.View.Images as ImageList;
            // -1 marks "no position", so Near alignment draws no image. For bounds left 100, width
            // 80 and icon width 16, Center gives x = 100 + (80 - 16) / 2 = 132, and Far gives 100
            // + 80 - 18 = 162.
            int imageX = -1;
            int imageY = -1;

            // Give the image the correct alignement
            if (e.Column.ImageAlignment == StringAlignment.Center)
            {
              imageX = (e.Bounds.Left + (e.Bounds.Width - imageList.Images[e.Column.ImageIndex].Width) / 2);
              imageY = (e.Bounds.Top + (e.Bounds.Height - imageList.Images[e.Column.ImageIndex].Height) / 2);
            }
            else if (e.Column.ImageAlignment == StringAlignment.Far)
            {
              imageX = (e.Bounds.Left + (e.Bounds.Width - (imageList.Images[e.Column.ImageIndex].Width + 2)));
              imageY = (e.Bounds.Top + (e.Bounds.Height - imageList.Images[e.Column.ImageIndex].Height) / 2);
            }

            if (imageX != -1 && imageY != -1)
            {
              imageList.Draw(e.Graphics, imageX, imageY, imageList.Images[e.Column.ImageIndex].Width, imageList.Images[e.Column.ImageIndex].Height, e.Column.ImageIndex);
            }
          }

          // Hide the default sort arrow
          foreach (DrawElementInfo info in e.Info.InnerElements)
          {
            if (info.ElementInfo is SortedShapeObjectInfoArgs)
            {
              // Only the first sort shape is removed. The break leaves the loop at once, so the
              // enumeration does not go on over the collection it just changed; the hand-drawn
              // arrow below takes its place.
              e.Info.InnerElements.Remove(info);
              break;
            }
          }

          if (e.Column.SortOrder != DevExpress.Data.ColumnSortOrder.None)
          {
            Rectangle arrowRect = Rectangle.Empty;
            if (e.Column.OptionsFilter.AllowFilter)
            {
              // A 13x13 arrow, centred vertically, sits 25 px in from the right edge when
              // filtering is allowed and 15 px otherwise; for example, a header height of 21 gives
              // a top offset of (21 - 13) / 2 = 4.
              arrowRect = new Rectangle(e.Bounds.X + e.Bounds.Width - 25, e.Bounds.Y + (e.Bounds.Height - 13) / 2, 13, 13);
            }
            else
            {
              arrowRect = new Rectangle(e.Bounds.X + e.Bounds.Width - 15, e.Bounds.Y + (e.Bounds.Height - 13) / 2, 13, 13);
            }

            XpTable.DrawSortArrow(e.Graphics, arrowRect, e.Column.SortOrder);
          }

          // Draw extra column elements (funnel, select combobox, more image, buttons, integrated edits, etc.)
          e.Info.InnerElements.DrawObjects(e.Info, e.Info.Cache, Point.Empty);
        }

        e.Handled = true;
      }
    }

    /// <summary>
    /// Acts only in Xp style; the Use options are switched on so the group panel, hidden-selection
    /// row and grid line colors set here are applied.
    /// </summary>
    public void SetStyle()
    {
      if (Office.Windows.Controls.LookAndFeel.CurrentStyle == global::Office.Windows.Controls.Style.Xp)
      {
        this.BorderStyle = BorderStyles.NoBorder;
        this.OptionsView.GroupDrawMode = GroupDrawMode.Office2003;
        this.FocusRectStyle = DrawFocusRectStyle.RowFocus;

        // Set selected color
        this.Appearance.SelectedRow.BackColor = XpTable.SelectionColor;


        this.Appearance.GroupPanel.Options.UseBackColor = true;
        this.Appearance.GroupPanel.Options.UseForeColor = true;
				this.Appearance.GroupPanel.BackColor = XpTable.GroupPanelBackColor;
				this.Appearance.GroupPanel.ForeColor = XpTable.GroupFontColor;

        this.Appearance.HideSelectionRow.Options.UseBackColor = true;
        this.Appearance.HideSelectionRow.Options.UseForeColor = true;
        this.Appearance.HideSelectionRow.BackColor = XpTable.HeaderBackColor;
        this.Appearance.HideSelectionRow.ForeColor = Color.Black;

        this.Appearance.HorzLine.Options.UseBackColor = true;
        this.Appearance.VertLine.Options.UseBackColor = true;
        this.Appearance.HorzLine.BackColor = XpTable.CellBorderColor;
        this.Appearance.VertLine.BackColor = XpTable.CellBorderColor;
      }
    }
  }
}
