using System;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Xml.Actions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Interfaces
{
    public interface IGridTabPageDataGrid : IDataGrid, IDisposable, IPrintableGrid, IPrintableControl
    {
        #region Events

        /// <summary>
        /// Raised after the data in the grid has been reloaded.
        /// </summary>
        event EventHandler DataGridDataUpdated;

        /// <summary>
        /// Subscribe to this to keep row counts shown elsewhere up to date.
        /// </summary>
        event EventHandler RowsCountChanged;

        /// <summary>
        /// Raised when a hyperlink cell is clicked; the arguments identify the column and the item.
        /// </summary>
        event EventHandler<HyperlinkItemColumnEventArgs> HyperlinkColumnClick;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the datasource of the interface
        /// </summary>
        object DataSource { get; }

        /// <summary>
        /// Indicates whether datagrid's data is automatically refreshed
        /// after recieving the refresh message.
        /// </summary>
        bool AutoRefresh { get; set; }

        /// <summary>
        /// Gets or sets filter, that is applied temporarily to the grid.
        /// Can be used for implementing quick filter.
        /// </summary>
        string ActiveFilterString { get; set; }

        /// <summary>
        /// Indictes whether active filter is enabled or disabled.
        /// </summary>
        bool ActiveFilterEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the data is loaded
        /// </summary>
        bool IsDataLoaded { get; }

        /// <summary>
        /// The name is settable so that persisted layout or state can be tied to a particular grid.
        /// </summary>
        string Name { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Check if grid or any of it's child tabpage supports dropped data.
        /// </summary>
        /// <param name="data">Data to be checked.</param>
        /// <returns>Returns true if the data can be dropped.</returns>
        bool IsDropDataSupported(DataObjectWrapper data);

        /// <summary>
        /// Loads data to datagrid.
        /// </summary>
        void LoadData();

        /// <summary>
        /// Loads data asynchronously.
        /// If LoadData is called during executing anynchronously thread, exception is thrown.
        /// </summary>
        void LoadDataAsync();

        /// <summary>
        /// Handle dropped data function
        /// </summary>
        /// <param name="data">Data to be dropped.</param>
        void OnDropData(DataObjectWrapper data);


        /// <summary>
        /// When clearCurrentFilterString is false, the new column filter is combined with the
        /// existing filter instead of replacing it.
        /// </summary>
        void SetColumnFilter(string columnName, ColumnFilterInfo columnFilterInfo, bool clearCurrentFilterString);

        /// <summary>
        /// Closes the column chooser if it is open.
        /// </summary>
        void HideCustomizationForm();

        #endregion
    }
}
