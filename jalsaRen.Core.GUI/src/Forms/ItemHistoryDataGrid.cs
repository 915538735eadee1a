/*
 * Fills a history grid for one item: when the grid asks for data, it fetches the item's history as
 * a DataSet from the web service, turns each row into a HistoryEntry, and keeps the visible ones.
 * It then merges the records and hands the visible result to the grid. If loading fails, it logs a
 * warning and raises LoadItemHistoryFailed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.WebService;
using jalsaRen.Core.Xml.TableDefinition;
using DevExpress.Utils.Menu;
using DataLoadEventArgs = jalsaRen.Core.GUI.Grid.DataLoadEventArgs;

namespace jalsaRen.Core.GUI.Forms
{
  internal class ItemHistoryDataGrid : jalsaRenDataGrid
  {
    private readonly ItemIdentificator itemIdentificator;
    private readonly jalsaRen.Core.Xml.TableDefinition.TableView tableView;
    private readonly PermissionsManager permissionsManager;

    /// <summary>
    /// Raised only when the web service call fails; the grid then gets no data source.
    /// </summary>
    internal event EventHandler LoadItemHistoryFailed;

    public ItemHistoryDataGrid(ItemIdentificator itemIdentificator, jalsaRen.Core.Xml.TableDefinition.TableView tableView, PermissionsManager permissionsManager, IDXMenuManager menuManager)
    {
      if (itemIdentificator == null)
        throw new ArgumentNullException("itemIdentificator");
      if (tableView == null)
        throw new ArgumentNullException("tableView");
      if (permissionsManager == null)
        throw new ArgumentNullException("permissionsManager");
      if (menuManager == null)
        throw new ArgumentNullException("menuManager");

      this.itemIdentificator = itemIdentificator;
      this.tableView = tableView;
      this.permissionsManager = permissionsManager;
      this.MenuManager = menuManager;

      Name = "HistoryDataGrid";

      // Subscribed for the grid's lifetime and removed in Dispose.
      this.ProvideData += OnHistoryDataGridProvideData;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      this.ProvideData -= OnHistoryDataGridProvideData;
    }

    private void OnHistoryDataGridProvideData(object sender, DataLoadEventArgs e)
    {
      try
      {
        System.Data.DataSet historyResult = null;

        try
        {
          // The call runs through Invoke on the thread that owns the grid's handle. Any exception
          // from it is caught below, logged, and reported through LoadItemHistoryFailed, and
          // loading stops there.
          this.Invoke((System.Windows.Forms.MethodInvoker)(() =>
            {
              historyResult = AuthorizeDialogHelper.DoWithNewWebServiceConnection(connection => connection.GetItemHistory(itemIdentificator));
            }));
        }
        catch (Exception ex)
        {
          Logger.LogWarning("Could not display history.", ex);

          this.LoadItemHistoryFailed?.Invoke(this, System.EventArgs.Empty);
          return; // exit data loading
        }

        // An empty result leaves e.DataSource unset, so the grid gets nothing new.
        if (!historyResult.DataSetHasData())
          return;

        // A HashSet, so entries that compare equal are kept only once before merging.
        HashSet<HistoryEntry> historyEntryList = new HashSet<HistoryEntry>();
        foreach (System.Data.DataRow resultItem in historyResult.GetDataTable().Rows)
        {
          HistoryEntry historyEntry = new HistoryEntry(ItemStore, permissionsManager, tableView, resultItem);
          if (historyEntry.IsVisible)
            historyEntryList.Add(historyEntry);
        }

        ItemHistoryTrackingHelper.MergeHistoryRecords(historyEntryList);
        // IsVisible is checked again after merging, so any entry hidden by then is left out of the
        // array given to the grid.
        e.DataSource = historyEntryList.Where(x => x.IsVisible).ToArray();
      }
      catch (Exception ex)
      {
        Logger.LogError("An exception occurred during loading of item history.", ex);
      }
    }
  }
}
