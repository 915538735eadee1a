/*
 * Builds the item history tab, whose controls are added to the root panel when the tab is selected
 * rather than returned from CreateContent. Depending on the window's CanShowItemHistory, the panel
 * holds either a history grid with an export-to-Excel button or a centered label from the
 * ItemHistoryIsAvailableOnlineOnly resource. While the tab is selected, a 3000 ms timer repeats
 * that check and swaps the content when the answer flips. The grid's load-failure and
 * data-source-changed events also swap it, through SafeBeginInvoke on the panel. In a process that
 * is not 64-bit, the grid is destroyed when the tab is deselected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Licence.Enumerations;

namespace jalsaRen.Core.GUI.WPF.Forms.Models.TabDescriptors
{
    internal class HistoryTabDescriptor : TabDescriptor
    {
        /// <summary>
        /// Unscaled gap in pixels between the export button and the panel's bottom-left corner,
        /// passed through DevExpressGuiHelper.GetDpiScaledSize before use.
        /// </summary>
        private const Int32 EXPORT_BUTTON_PADDING = 12;

        private ItemHistoryDataGrid? historyDataGrid;
        private ItemHistoryGridView? historyGridView;
        private PrintableLangButton? btnExport;
        /// <summary>
        /// Created on the first selection change and enabled only while the tab is selected;
        /// Dispose stops and releases it.
        /// </summary>
        private Timer? contentRefresher;

        public HistoryTabDescriptor(ItemDetailWindow itemDetailWindow) : base(itemDetailWindow, Functionality.HistoryTracking)
        {
            // This handler, not CreateContent, is what fills the tab.
            SelectionChanged += OnSelectionChanged;
        }

        public override string Header => parentForm.GetSystemResourceString("MI_History");

        public override void Dispose()
        {
            base.Dispose();

            if (contentRefresher != null)
            {
                contentRefresher.Stop();
                contentRefresher.Dispose();
            }

            historyDataGrid?.Dispose();
        }

        protected override Control? CreateContent()
        {
            // Nothing is returned because RefreshContent adds the tab's controls to
            // ContentRootPanelControl later.
            return null;
        }

        /// <summary>
        /// Every caller either clears the panel or has found it empty first. The button is placed
        /// before the grid is created because the grid's height is computed from the button's top.
        /// </summary>
        private void CreateInnerContent(bool canShowItemHistory)
        {
            if (canShowItemHistory)
            {
                ContentRootPanelControl.Controls.Add(btnExport = new PrintableLangButton()
                {
                    Name = "btnExport",
                    Translate = "ExportToExcel",
                    Size = DevExpressGuiHelper.GetDpiScaledSize(150, 32),
                    Anchor = AnchorStyles.Bottom | AnchorStyles.Left
                });

                Int32 padding = DevExpressGuiHelper.GetDpiScaledSize(EXPORT_BUTTON_PADDING);
                // This anchors the button at the bottom-left. For example, a 400-pixel-high panel
                // with a scaled height of 32 and a padding of 12 puts the button's top at 400 - 32
                // - 12 = 356.
                btnExport.Location = new Point(padding, ContentRootPanelControl.Height - btnExport.Height - padding);
                btnExport.Click += OnExportButtonClick;

                if (historyDataGrid == null)
                {
                    CreateHistoryDataGrid();
                }
                else
                {
                    // An existing grid is re-added and refilled instead of rebuilt. This happens
                    // when a data-source change brings back a grid that a load failure had taken
                    // off the panel.
                    ContentRootPanelControl.Controls.Add(historyDataGrid);
                    historyDataGrid.FillGrid(false, true);
                }
            }
            else
            {
                ContentRootPanelControl.Controls.Add(new Label()
                {
                    Text = ResourceManager.GetResourceString("ItemHistoryIsAvailableOnlineOnly"),
                    TextAlign = ContentAlignment.MiddleCenter,
                    Dock = DockStyle.Fill,
                    Font = new Font("Segoe UI", 10.5f)
                });
            }
        }

        private void CreateHistoryDataGrid()
        {
            // The window's DataItem is treated as non-null here.
            historyDataGrid = new ItemHistoryDataGrid(parentForm.DataItem!, parentForm.TableDefinition.DefaultView, parentForm.PermissionsManager, parentForm.LayoutControl.MenuManager);
            historyGridView = new ItemHistoryGridView(historyDataGrid)
            {
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
            };

            // BeginInit defers initialization while the view, size and anchors are set, and the
            // finally makes sure EndInit still runs if that setup throws.
            historyDataGrid.BeginInit();
            try
            {
                ContentRootPanelControl.Controls.Add(historyDataGrid);
                historyDataGrid.MainView = historyGridView;
                historyDataGrid.ViewCollection.Add(historyGridView);

                // The grid spans the panel's width and stops above the export button, so btnExport
                // must already exist. For example, with the button's top at 356 and both margins
                // 3, the height is 356 - 3 - 3 = 350.
                historyDataGrid.Size = new Size(Convert.ToInt32(ContentRootPanelControl.Width), btnExport!.Top - btnExport.Margin.Top - historyDataGrid.Margin.Bottom);
                historyDataGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                historyDataGrid.ShowLoadingPanelOnAsyncDataLoading = true;
            }
            finally
            {
                historyDataGrid.EndInit();
            }

            // Handlers are attached before InitializeDataGrid and the first fill, so a failure or
            // data-source change during that first load is still caught.
            historyDataGrid.LoadItemHistoryFailed += OnLoadItemHistoryFailed;
            historyDataGrid.DataSourceChanged += OnHistoryGridDataSourceChanged;
            historyDataGrid.InitializeDataGrid(parentForm.ItemStore);
            historyGridView.CreateColumns(parentForm.ItemStore);

            // When the grid has no window handle yet, the first fill is deferred to its
            // HandleCreated event.
            if (historyDataGrid.IsHandleCreated)
            {
                FillData();
            }
            else
            {
                historyDataGrid.HandleCreated += (sender, e) => FillData();
            }

            void FillData()
            {
                historyDataGrid.FillGrid(false, true);
            }
        }

        private void OnSelectionChanged(object? sender, System.EventArgs e)
        {
            // On selection, the content is refreshed under a wait cursor before the tab draws. On
            // deselection, only a process that is not 64-bit destroys the grid; otherwise the grid
            // is kept for the next selection.
            if (IsSelected)
            {
                GUI.Common.Design.DisplayWaitCursor(() =>
                {
                    RefreshContent(parentForm.CanShowItemHistory()); // refresh content before actual drawing
                });
            }
            else if (!Utility.Is64Bit() && historyDataGrid != null)
            {
                DestroyItemHistoryGrid();
            }

            // The timer and the grid's AutoRefresh follow IsSelected, so both run only while this
            // tab is showing.
            if (contentRefresher == null)
            {
                contentRefresher = new()
                {
                    Interval = 3000,
                    Enabled = false
                };
                contentRefresher.Tick += OnContentRefresherTick;
            }

            contentRefresher.Enabled = IsSelected;
            if (historyDataGrid != null)
            {
                historyDataGrid.AutoRefresh = IsSelected;
            }
        }

        private void OnLoadItemHistoryFailed(object? sender, System.EventArgs e)
        {
            ContentRootPanelControl.SafeBeginInvoke(() =>
            {
                // The handler acts only while the grid is on the panel, so a repeated failure
                // after the label is up does nothing. The grid is swapped for the label but not
                // disposed, so a later data-source change can bring it back.
                if (!ContentRootPanelControl.Controls.Contains(historyDataGrid))
                {
                    return;
                }

                ContentRootPanelControl.Controls.Clear();
                CreateInnerContent(false);
            });
        }

        private void OnHistoryGridDataSourceChanged(object? sender, System.EventArgs e)
        {
            ContentRootPanelControl.SafeBeginInvoke(() =>
            {
                // This mirrors the failure handler. If the data source changes while the label is
                // showing, the panel is rebuilt with the existing grid and a new export button.
                if (ContentRootPanelControl.Controls.Contains(historyDataGrid))
                {
                    return;
                }

                ContentRootPanelControl.Controls.Clear();
                CreateInnerContent(true);
            });
        }

        private void RefreshContent(bool canLoadHistory)
        {
            // This runs on selection and on every timer tick, so it only changes the panel when
            // the state flips. A grid is built only if none exists, and the label is added only to
            // an empty panel.
            if (canLoadHistory)
            {
                if (historyDataGrid == null)
                {
                    ContentRootPanelControl.Controls.Clear();
                    CreateInnerContent(true);
                }
            }
            else
            {
                if (historyDataGrid != null)
                {
                    // After a load failure the grid is already off the panel and the label is up.
                    // In that case only the grid is disposed, and the non-empty panel keeps its
                    // label.
                    if (ContentRootPanelControl.Controls.Contains(historyDataGrid))
                    {
                        ContentRootPanelControl.Controls.Clear();
                    }
                    DestroyItemHistoryGrid();
                }

                if (ContentRootPanelControl.Controls.Count == 0)
                {
                    CreateInnerContent(false);
                }
            }
        }

        private void DestroyItemHistoryGrid()
        {
            // Both the grid and its view are disposed and nulled so the next selection builds
            // fresh ones; each caller checks historyDataGrid for null first.
            ContentRootPanelControl.Controls.Remove(historyDataGrid);
            historyDataGrid!.Dispose();
            historyGridView!.Dispose();

            historyDataGrid = null;
            historyGridView = null;
        }

        private void OnContentRefresherTick(object? sender, System.EventArgs e)
        {
            RefreshContent(parentForm.CanShowItemHistory());
        }

        private void OnExportButtonClick(object? sender, System.EventArgs e)
        {
            historyDataGrid!.ExportToXlsx();
        }
    }
}
