/*
 * Wraps the DevExpress XLS export provider for one grid view so that lookup-edit columns are
 * written as display text rather than stored key values. Every IExportProvider member forwards to
 * an inner provider created for the target file. SetCellData is the only member that adds logic:
 * it resolves the value through the column's lookup repository item before passing it on. Progress
 * events from the inner provider are re-raised with this wrapper as sender, and Dispose disposes
 * the inner provider.
 */
using System;
using System.IO;

using DevExpress.XtraExport;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Class for overriding the <see cref="DevExpress.XtraExport.ExportXlsProvider">DevExpress.XtraExport.ExportXlsProvider</see>;
	/// </summary>
	public class ExportXlsProvider : IExportProvider, IDisposable
	{
		/// <summary>
		/// Inner provider that does all the actual writing; it is created in the constructor and
		/// owned by this wrapper.
		/// </summary>
		private readonly DevExpress.XtraExport.ExportXlsProvider provider;

		/// <summary>
		/// Grid whose visible columns are matched to export column indexes in SetCellData.
		/// </summary>
		private readonly GridView gridView;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fileName">Target file name</param>
		/// <param name="gridView">Exported grid view</param>
		public ExportXlsProvider(string fileName, GridView gridView)
		{
			provider = new DevExpress.XtraExport.ExportXlsProvider(fileName);
			this.gridView = gridView;
			// Subscribing here lets progress reported by the inner provider reach this wrapper's
			// ProviderProgress subscribers.
			provider.ProviderProgress += new ProviderProgressEventHandler(provider_ProviderProgress);
		}

		private void provider_ProviderProgress(object sender, ProviderProgressEventArgs e)
		{
			// With no subscribers nothing is raised; otherwise the sender becomes this wrapper,
			// while the inner event args are passed through.
			if (ProviderProgress != null) { ProviderProgress(this, e); }
		}

		public IExportProvider Clone(string fileName, Stream stream)
		{
			// The clone comes from the inner provider, so it does not do this wrapper's lookup
			// translation.
			return provider.Clone(fileName, stream);
		}

		public void Commit()
		{
			provider.Commit();
		}

		public ExportCacheCellStyle GetCellStyle(int col, int row)
		{
			return provider.GetCellStyle(col, row);
		}

		public int GetColumnWidth(int col)
		{
			return provider.GetColumnWidth(col);
		}

		public ExportCacheCellStyle GetDefaultStyle()
		{
			return provider.GetDefaultStyle();
		}

		public int GetRowHeight(int row)
		{
			return provider.GetRowHeight(row);
		}

		public ExportCacheCellStyle GetStyle(int styleIndex)
		{
			return provider.GetStyle(styleIndex);
		}

		public int RegisterStyle(ExportCacheCellStyle style)
		{
			return provider.RegisterStyle(style);
		}

		public void SetCellData(int col, int row, object data)
		{
			// The col index is used directly into VisibleColumns, so export column numbers must
			// follow the grid's visible column order.
			if (gridView.VisibleColumns[col].ColumnEdit is RepositoryItemLookUpEdit)
			{
				RepositoryItemLookUpEdit repo = gridView.VisibleColumns[col].ColumnEdit as RepositoryItemLookUpEdit;
				object dataSourceRow = repo.GetDataSourceRowByKeyValue(data);
				// Only a DataBindingItem row changes the value, for example key 5 whose row has
				// Text "Open" is written as "Open"; any other result writes the original data
				// unchanged.
				if (dataSourceRow is DataBindingItem) { data = (dataSourceRow as DataBindingItem).Text; }
			}

			provider.SetCellData(col, row, data);
		}

		public void SetCellString(int col, int row, string str)
		{
			// Strings go straight to the inner provider without lookup translation.
			provider.SetCellString(col, row, str);
		}

		public void SetCellStyle(int col, int row, int exampleCol, int exampleRow)
		{
			provider.SetCellStyle(col, row, exampleCol, exampleRow);
		}

		public void SetCellStyle(int col, int row, ExportCacheCellStyle style)
		{
			provider.SetCellStyle(col, row, style);
		}

		public void SetCellStyle(int col, int row, int styleIndex)
		{
			provider.SetCellStyle(col, row, styleIndex);
		}

		public void SetCellStyleAndUnion(int col, int row, int width, int height, ExportCacheCellStyle style)
		{
			provider.SetCellStyleAndUnion(col, row, width, height, style);
		}

		public void SetCellStyleAndUnion(int col, int row, int width, int height, int styleIndex)
		{
			provider.SetCellStyleAndUnion(col, row, width, height, styleIndex);
		}

		public void SetCellUnion(int col, int row, int width, int height)
		{
			provider.SetCellUnion(col, row, width, height);
		}

		public void SetColumnWidth(int col, int width)
		{
			provider.SetColumnWidth(col, width);
		}

		public void SetDefaultStyle(ExportCacheCellStyle style)
		{
			provider.SetDefaultStyle(style);
		}

		public void SetRange(int width, int height, bool isVisible)
		{
			provider.SetRange(width, height, isVisible);
		}

		public void SetRowHeight(int row, int height)
		{
			provider.SetRowHeight(row, height);
		}

		public void SetStyle(int styleIndex)
		{
			provider.SetStyle(styleIndex);
		}

		public void SetStyle(ExportCacheCellStyle style)
		{
			provider.SetStyle(style);
		}

		public bool IsStreamMode
		{
			get { return provider.IsStreamMode; }
		}

		public event ProviderProgressEventHandler ProviderProgress;

		public Stream Stream
		{
			get { return provider.Stream; }
		}

		public void Dispose()
		{
			provider.Dispose();
		}
	}
}
