using System;
using System.Security;
using DevExpress.Export;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Class for exporting the XLSX files.
	/// </summary>
	public class XlsxExporter : IDisposable
	{
		private readonly GridView gridView;
		private readonly DevExpress.XtraGrid.Columns.GridColumn itemGuidColumn;
		private readonly string oldActiveFilterString;
		private readonly bool oldShowFooter;
		private readonly bool oldItemGuidColumnVisible;

		/// <summary>
		/// This event is used for custom exporting cell manipulation.
		/// </summary>
		public event CustomizeCellEventHandler CustomizeCell;

		/// <summary>
		/// Initializes a new instance of the <see cref="XlsxExporter"/> class.
		/// </summary>
		/// <param name="gridView">Grid view to work with.</param>
		/// <param name="exportColumnsOnly">Specify whether export only column names. The grid must contain the ItemID column in this case.</param>
		/// <exception cref="ArgumentNullException"><paramref name="gridView"/> can not be null.</exception>
		/// <exception cref="ArgumentException"><paramref name="exportColumnsOnly"/> is <see langword="true"/> but grid does not have ItemID column.</exception>
		public XlsxExporter(GridView gridView, bool exportColumnsOnly = false)
		{
			if (gridView == null)
				throw new ArgumentNullException("gridView");

			this.gridView = gridView;

			// The ItemID column is needed for the headers-only template; its original
			// visibility is restored on dispose.
			this.itemGuidColumn = this.gridView.Columns["ItemID"];
			if (exportColumnsOnly && itemGuidColumn == null)
				throw new ArgumentException(@"This parameter works only when grid has ItemID column", "exportColumnsOnly");

			// save grid settings to be able to revert them
			this.oldActiveFilterString = this.gridView.ActiveFilterString;
			this.oldShowFooter = this.gridView.OptionsView.ShowFooter;
			this.oldItemGuidColumnVisible = itemGuidColumn != null && itemGuidColumn.Visible;

			// set custom settings for grid
			if (exportColumnsOnly)
			{
				// No row has a null _ID, so this filter leaves only the headers in the grid.
				this.gridView.ActiveFilterString = "[_ID] IS NULL";
				this.gridView.OptionsView.ShowFooter = false;
				this.itemGuidColumn.Visible = false;
			}
		}

		/// <summary>
		/// Exports grid data into specified path to XLSX file.
		/// </summary>
		/// <param name="filePath">Path for result XLSX file.</param>
		/// <param name="progressReporter">Maanges and reports progress.</param>
		public void Export(string filePath, IProgressReporter progressReporter = null)
		{
			if (string.IsNullOrEmpty(filePath))
				throw new ArgumentNullException("filePath");

			XlsxExportOptionsEx xlsxExportOptions = new XlsxExportOptionsEx
			{
				ExportMode = XlsxExportMode.SingleFile,
				RawDataMode = false,
				ShowGridLines = false,
				TextExportMode = TextExportMode.Value,
				AllowHyperLinks = DevExpress.Utils.DefaultBoolean.False,
				ExportType = ExportType.DataAware,
				ShowTotalSummaries = DevExpress.Utils.DefaultBoolean.False,
				SuppressEmptyStrings = true,
				ExportHyperlinks = false
			};

			// When the loaded licence restricts xlsx formatting, conditional formats and their
			// icons are left out of the file.
			if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.GridConditionalFormating))
			{
				xlsxExportOptions.AllowConditionalFormatting = DevExpress.Utils.DefaultBoolean.False;
				xlsxExportOptions.AllowConditionalFormattingGlyphs = DevExpress.Utils.DefaultBoolean.False;
			}

			if (progressReporter != null)
			{
				xlsxExportOptions.ExportProgress += args => progressReporter.ReportProgress(args.ProgressPercentage, null);
			}

			// The handlers present now are attached; handlers added after this call are not used
			// for this export.
			if (CustomizeCell != null)
				xlsxExportOptions.CustomizeCell += CustomizeCell;

			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				gridView.ExportToXlsx(filePath, xlsxExportOptions);
			});
		}

		#region IDisposable implementation for revert of grid settings on dispose

		/// <summary>
		/// Reverts changes made to grid view.
		/// </summary>
		public void Dispose()
		{
			RevertGridChanges();
		}

		/// <summary>
		/// Return the last grid settings.
		/// </summary>
		private void RevertGridChanges()
		{
			// revert the active filter
			if (gridView.ActiveFilterString != oldActiveFilterString)
				gridView.ActiveFilterString = oldActiveFilterString;

			// revert footer
			if (gridView.OptionsView.ShowFooter != oldShowFooter)
				gridView.OptionsView.ShowFooter = oldShowFooter;

			// revert visibility of item guid column 
			if (itemGuidColumn != null && itemGuidColumn.Visible != oldItemGuidColumnVisible)
				itemGuidColumn.Visible = oldItemGuidColumnVisible;
		}

		#endregion
	}
}
