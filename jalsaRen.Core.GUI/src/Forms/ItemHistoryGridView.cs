/*
 * Shows item history in a read-only grid and draws image-valued changes in the PrevValue and
 * NewValue cells as scaled, centred previews. Rows holding images are made taller to fit the
 * previews, within a maximum taken once from global settings. Columns come from an embedded table
 * definition, and the saved layout is restored afterwards. The user's grid state is saved before
 * each data source update and restored after it.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Forms
{
  internal class ItemHistoryGridView : GridViewBase
  {
    private readonly IGridUserStateKeeper stateKeeper;
    private const int imageToBorderOffset = 2;
    /// <summary>
    /// Holds -1 until RowImageMaxHeight first reads the setting; the value is cached from then on.
    /// </summary>
    private int previewMaxHeight = -1;

    public ItemHistoryGridView(ItemHistoryDataGrid historyDataGrid)
    {
      this.GridControl = historyDataGrid;

      this.FocusRectStyle = DrawFocusRectStyle.CellFocus;

      Name = "HistoryGridView";

      this.OptionsBehavior.Editable = false;
      // When a saved layout is restored, columns missing from it are not added, and grid columns
      // absent from it are kept.
      this.OptionsLayout.Columns.AddNewColumns = false;
      this.OptionsLayout.Columns.RemoveOldColumns = false;

      this.OptionsView.ColumnAutoWidth = false;
      this.OptionsMenu.EnableFooterMenu = false;
      this.OptionsView.ShowGroupPanel = false;
      this.OptionsView.ShowIndicator = false;

      this.CustomDrawCell += this.OnCustomDrawCell;
      this.CalcRowHeight += this.OnCalcRowHeight;

      stateKeeper = new IdColumnGridUserStateKeeper(this);

      // These two handlers bracket each data source update, so the user's grid state survives a
      // reload.
      historyDataGrid.BeforeDataSourceUpdated += this.OnBeforeDataSourceUpdated;
      historyDataGrid.AfterDataSourceUpdated += this.OnAfterDataSourceUpdated;
    }

    public void CreateColumns(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore)
    {
      var currentAssembly = typeof(OutlookForm).Assembly;
      jalsaRen.Core.Xml.TableDefinition.TableDefinition tableDefinition = jalsaRen.Core.Xml.TableDefinition.TableDefinition.LoadTableDefinitionFromAssembly("ItemHistory.xml", "jalsaRen.Core.GUI.TableDefinitions", currentAssembly, new jalsaRen.Core.Expressions.ExpressionValuesFormatterExtended(itemStore, currentAssembly));

      // Columns are built from the definition's default view, so the PrevValue and NewValue
      // columns indexed below must exist in it.
      CreateColumns(tableDefinition.DefaultView, itemStore, 0, null);

      // No sorting on images
      this.Columns["PrevValue"].OptionsColumn.AllowSort = DefaultBoolean.False;
      this.Columns["NewValue"].OptionsColumn.AllowSort = DefaultBoolean.False;

      // Sets CurrentSettingsBasePath before the layout is restored from it.
      InitializeGridRegistryPath();

      RestoreLayoutFromRegistry();
    }

    private void InitializeGridRegistryPath()
    {
      CurrentSettingsBasePath = LayoutPathProvider.BuildGridSettingsPath(null, "ItemHistoryDataGrid");
      this.InitSaveLayoutTimer();
    }

    private int RowImageMaxHeight
    {
      get
      {
        if (this.previewMaxHeight == -1)
        {
          this.previewMaxHeight = new Core.Data.GlobalSettingsManager(this.ItemStore).ItemPreviewMaxHeight;
          // Never lower than the normal row height, so image rows are never made shorter than text
          // rows.
          if (this.previewMaxHeight < this.RowHeight)
            this.previewMaxHeight = this.RowHeight;
        }

        return this.previewMaxHeight;
      }
    }

    private void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
      if (this.IsFilterRow(e.RowHandle)) return;
      // Only the two value columns of rows flagged as images are drawn here. Every other cell
      // keeps default drawing.
      if (e.Column.FieldName != "PrevValue" && e.Column.FieldName != "NewValue") return;

      var historyEntry = (Core.Data.HistoryEntry)this.GetRow(e.RowHandle);
      if (historyEntry.IsImage == false) return;

      // Set before the empty check, so an image row with no data shows an empty cell instead of
      // default drawing.
      e.Handled = true; // No Default drawing of ImageInfo
      if (IsImageDataEmpty(e.CellValue))
        return;

      System.Drawing.Image image = ImagePreviewHelperBase.GetImageFromByteArray((byte[])e.CellValue);
      if (image == null)
        return; // Could not load image

      var originalInterpolationMode = e.Graphics.InterpolationMode;
      try
      {
        e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

        var sourceRectangle = new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), new System.Drawing.Size(image.Width, image.Height));
        var imageSize = this.CalculateImagePreviewSize(image, e.Column.Width);

        // Centres the scaled image in the cell. For example, bounds Left 10, Width 100 and an
        // image 60 wide give x = 10 + 50 - 30 = 30.
        var imageToCenterPoint = new System.Drawing.Point(e.Bounds.Left + e.Bounds.Width / 2 - imageSize.Width / 2, e.Bounds.Top + e.Bounds.Height / 2 - imageSize.Height / 2);
        var imageRectangle = new System.Drawing.Rectangle(imageToCenterPoint, imageSize);

        e.Graphics.DrawImage(image, imageRectangle, sourceRectangle, System.Drawing.GraphicsUnit.Pixel);
      }
      finally
      {
        // Restores the shared Graphics setting and frees the image decoded for this one paint.
        e.Graphics.InterpolationMode = originalInterpolationMode;
        image.Dispose();
      }
    }

    /// <summary>
    /// Row height for an image row is the taller of its two scaled previews plus the border offset
    /// above and below. It is capped at RowImageMaxHeight and is never below RowHeight.
    /// </summary>
    private void OnCalcRowHeight(object sender, RowHeightEventArgs e)
    {
      if (this.IsFilterRow(e.RowHandle)) return;
      if (((Core.Data.HistoryEntry)this.GetRow(e.RowHandle)).IsImage == false) return;

      object prevValue = this.GetRowCellValue(e.RowHandle, "PrevValue");
      object newValue = this.GetRowCellValue(e.RowHandle, "NewValue");

      System.Drawing.Image prevImage = null;
      System.Drawing.Image newImage = null;

      if (!IsImageDataEmpty(prevValue))
        prevImage = ImagePreviewHelperBase.GetImageFromByteArray((byte[])prevValue);

      if (!IsImageDataEmpty(newValue))
        newImage = ImagePreviewHelperBase.GetImageFromByteArray((byte[])newValue);

      var prevRect = this.CalculateImagePreviewSize(prevImage, this.Columns["PrevValue"].Width);
      var newRect = this.CalculateImagePreviewSize(newImage, this.Columns["NewValue"].Width);
      prevImage?.Dispose();
      newImage?.Dispose();

      // Example: a 400x200 image in a 104-wide column with a maximum of 100 scales by 0.25 to
      // 100x50, giving 50 + 4 = 54. With RowHeight 20, the row becomes 54.
      var maxHeight = Math.Max(prevRect.Height + imageToBorderOffset * 2, newRect.Height + imageToBorderOffset * 2);
      e.RowHeight = Math.Max(Math.Min(maxHeight, this.RowImageMaxHeight), this.RowHeight);
    }

    private void OnBeforeDataSourceUpdated(object sender, System.EventArgs e)
    {
      // With no data source yet, there is no state to save.
      if (this.GridControl == null || this.GridControl.DataSource == null)
        return;

      this.stateKeeper.SaveGridUserState();
    }

    private void OnAfterDataSourceUpdated(object sender, System.EventArgs e)
    {
      if (this.GridControl == null || this.GridControl.DataSource == null)
        return;

      this.stateKeeper.RestoreGridUserState();
    }

    /// <summary>
    /// Fits the image inside the column width and RowImageMaxHeight, less the border offset on each
    /// side, keeping its aspect ratio. Decimal arithmetic avoids integer division. The ratio can
    /// exceed 1, so a 10x10 image in a 104-wide column with a maximum of 100 grows by 9.6 to 96x96.
    /// </summary>
    private System.Drawing.Size CalculateImagePreviewSize(System.Drawing.Image image, int maxWidth)
    {
      if (image == null)
        return new System.Drawing.Size(0, 0);

      decimal ratio = Math.Min(
        ((decimal)maxWidth - imageToBorderOffset * 2) / image.Width,
        ((decimal)this.RowImageMaxHeight - imageToBorderOffset * 2) / image.Height);

      return new System.Drawing.Size(
        Convert.ToInt32((decimal)image.Width * ratio),
        Convert.ToInt32((decimal)image.Height * ratio));
    }

    /// <summary>
    /// Null and zero-length byte arrays both count as no image, so neither is decoded.
    /// </summary>
    private bool IsImageDataEmpty(object data)
    {
      if (data is null)
        return true;

      if (((byte[])data).Length == 0)
        return true;

      return false;
    }
  }
}
