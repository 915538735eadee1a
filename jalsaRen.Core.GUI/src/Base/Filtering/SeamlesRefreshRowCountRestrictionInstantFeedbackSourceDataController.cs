/*
 * Extends the row-limited instant feedback controller so that refreshing an
 * XPInstantFeedbackSource does not clear the rows currently shown and can restore selection
 * afterwards. RefreshDataSource sets IsDataSourceRefreshing and starts the source refresh. It then
 * attaches a one-shot AsyncCompleted handler that clears the flag and invalidates the cached rows
 * in SeamlesRefreshAsyncListWrapper. While the flag is set, the wrapper's ResetValidate only marks
 * its async state Invalid through reflection instead of running the base reset. The overridden
 * factory methods plug in the wrapper and custom row and selection keepers. The selection keeper
 * asks the server for a row's index by key when a row cannot be restored locally.
 */
using DevExpress.Data;
using DevExpress.Data.Async;
using DevExpress.Data.Helpers;
using DevExpress.Xpo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using jalsaRen.Core.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace jalsaRen.Core.GUI.Base.Filtering
{
    internal class SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController :
        RowCountRestrictionInstantFeedbackSourceDataController
    {
        public SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController(GridViewBase gridView) : base(gridView)
        {
        }

        internal bool IsDataSourceRefreshing { get; private set; }

        public void RefreshDataSource()
        {
            // Clears any error text left by an earlier load before the new refresh starts.
            LastErrorText = null;
            IsDataSourceRefreshing = true;
            ((XPInstantFeedbackSource)DataSource).Refresh();

            #region MakeGridViewDoNotRecreateData

            // The flag is cleared only by this handler, so if DataClient is not a GridViewBase,
            // IsDataSourceRefreshing stays true.
            GridViewBase gridView = DataClient as GridViewBase;
            if (gridView != null)
            {
                // Declared as null first so the delegate can refer to itself and unsubscribe,
                // which makes it run once.
                EventHandler asyncCompletedHandler = null;
                asyncCompletedHandler = delegate (object sender, System.EventArgs e)
                {
                    gridView.AsyncCompleted -= asyncCompletedHandler;
                    IsDataSourceRefreshing = false;
                    (((DataController)this).ListSource as SeamlesRefreshAsyncListWrapper)?.ClearInvalidRows();
                };
                gridView.AsyncCompleted += asyncCompletedHandler;
            }

            #endregion MakeGridViewDoNotRecreateData
        }

        /// <summary>
        /// Issues a GetRow request for each handle that is not loaded yet but waits only on the
        /// last request issued, polling every 10 ms. Returns true when nothing needed loading or
        /// the wait completed, and false after cancelling on request. Example: handles 3, 4 and 5
        /// with only 4 and 5 unloaded send two requests and wait on the one for 5.
        /// </summary>
        public bool PreloadDataRows(IEnumerable<int> rowHandles, Function<bool> cancelCallBackMethod = null)
        {
            CommandGetRow commandGetRow = null;
            foreach (int rowHandle in rowHandles)
            {
                if (!IsRowLoaded(rowHandle))
                {
                    commandGetRow = Server.GetRow(rowHandle);
                }
            }
            if (commandGetRow == null)
                return true;
            while (!Server.WaitFor(commandGetRow))
            {
                Thread.Sleep(10);
                // The cancel callback is checked after each sleep; a true result cancels pending
                // CommandGetRow commands.
                if (cancelCallBackMethod != null && cancelCallBackMethod())
                {
                    Server.Cancel<CommandGetRow>();
                    return false;
                }
            }
            return true;
        }

        #region Override methods

        protected override IList GetListSource()
        {
            if (DataSource != null)
            {
                object dataSource = DataSource;
                // An IListSource is unwrapped through GetList before its interfaces are checked.
                IListSource listSource = dataSource as IListSource;
                if (listSource != null)
                {
                    dataSource = listSource.GetList();
                }

                // The wrapper is used only when the source is both an IAsyncListServer and an
                // ITypedList; otherwise the base list source is returned.
                if (dataSource is IAsyncListServer && dataSource is ITypedList)
                {
                    return new SeamlesRefreshAsyncListWrapper(this, (IAsyncListServer)dataSource);
                }
            }
            return base.GetListSource();
        }

        protected override IClassicRowKeeper CreateControllerRowsKeeperCore()
        {
            // The same selection keeper is passed to the base and stored in the row keeper, so
            // RestoreCore can read HasRowsToRestore.
            jalsaRenSelectionKeeper seamlesRefreshSelectionKeeper = new jalsaRenSelectionKeeper(this);
            return new jalsaRenServerModeRowKeeper(this, new ServerModeExpandedGroupKeeper(this),
                seamlesRefreshSelectionKeeper);
        }

        #endregion

        #region RowKeeper

        private class jalsaRenServerModeRowKeeper : AsyncNewServerModeRowKeeper
        {
            private readonly jalsaRenSelectionKeeper selectionKeeper;

            public jalsaRenServerModeRowKeeper(AsyncServerModeDataController controller,
                                           ServerModeExpandedGroupKeeper groupsKeeper,
                                           jalsaRenSelectionKeeper selectionKeeper)
             : base(controller, groupsKeeper, selectionKeeper)
            {
                this.selectionKeeper = selectionKeeper;
            }

            private new SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController Controller
            {
                get { return (SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController)base.Controller; }
            }

            /// <summary>
            /// Requires a GridView visual client. When AllowRestoreSelectionAndFocusedRow is True,
            /// it returns false without restoring while an async operation is running. When saved
            /// selection rows exist, it sets the base NewListSourceRowKeeper's private hasData flag
            /// to true before calling the base restore.
            /// </summary>
            protected override bool RestoreCore()
            {
                if (!(Controller.VisualClient is GridView))
                    throw new InvalidOperationException("DataController VisualClient of GridView type is expected");
                if (((GridViewBase)Controller.DataClient).GridControl.AllowRestoreSelectionAndFocusedRow == DefaultBoolean.True)
                {
                    if (((GridView)Controller.VisualClient).IsAsyncInProgress)
                        return false;
                    if (selectionKeeper.HasRowsToRestore)
                        SetHasDataFlag(true);
                }
                return base.RestoreCore();
            }

            private void SetHasDataFlag(bool value)
            {
                if (ReflectionHelper.SetPrivateMemberOfClass(this, typeof(NewListSourceRowKeeper), "hasData", value) == false)
                {
                    throw new InvalidOperationException("HasData flag could not be set");
                }
            }
        }

        private class jalsaRenSelectionKeeper : AsyncServerModeSelectionAndCurrentKeeper
        {
            public jalsaRenSelectionKeeper(AsyncServerModeDataController controller) : base(controller)
            {
            }

            private new SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController Controller
            {
                get
                {
                    return (SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController)base.Controller;
                }
            }

            /// <summary>
            /// Set by SaveDataRows when it receives a non-empty dictionary, and reset by
            /// OnRestoreSelection and Clear.
            /// </summary>
            public bool HasRowsToRestore { get; private set; }

            protected override void SaveDataRows(Dictionary<int?, object> dataRows)
            {
                base.SaveDataRows(dataRows);
                if (!dataRows.IsEmpty())
                {
                    HasRowsToRestore = true;
                }
            }

            protected override void OnRestoreSelection()
            {
                base.OnRestoreSelection();
                HasRowsToRestore = false;
            }

            /// <summary>
            /// If the base cannot restore the row, an async request looks up its index by key. The
            /// callback builds a fresh SelectedRowInfo and restores it then, while this call
            /// returns false right away.
            /// </summary>
            protected override bool RestoreDataRow(ref SelectedRowInfo info, bool allowIndexOf)
            {
                if (base.RestoreDataRow(ref info, allowIndexOf))
                {
                    return true;
                }

                // The key is copied to a local because a ref parameter cannot be captured by the
                // lambda.
                object rowKey = info.ListSourceRowKey;
                Controller.Server.GetRowIndexByKey(info.ListSourceRowKey, AsyncOperationCompletedHelper.GetCommandParameter((args) => {
                    int index = ((CommandGetRowIndexByKey)args).Index;
                    var newInfo = new SelectedRowInfo() { IsRestored = false, ListSourceRow = index, ListSourceRowKey = rowKey, SelectionObject = true };
                    OnRestoreDataRow(ref newInfo, index);
                }, false));
                return false;
            }

            public override void Clear()
            {
                HasRowsToRestore = false;
                base.Clear();
            }
        }

        private class SeamlesRefreshAsyncListWrapper : AsyncListWrapper
        {
            public SeamlesRefreshAsyncListWrapper(AsyncServerModeDataController controller, IAsyncListServer server) : base(controller, server)
            {
            }

            private new SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController Controller
            {
                get
                {
                    return (SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController)base.Controller;
                }
            }

            /// <summary>
            /// During a refresh the wrapper is only marked Invalid and the base reset is skipped.
            /// </summary>
            public override void ResetValidate()
            {
                if (Controller.IsDataSourceRefreshing)
                {
                    if (ReflectionHelper.SetPrivateMemberOfClass(this, typeof(AsyncListWrapper), "state", AsyncState.Invalid) == false)
                    {
                        throw new System.InvalidOperationException("Could invalidate async state");
                    }
                    return;
                }
                base.ResetValidate();
            }

            /// <summary>
            /// Called from the refresh completion handler; marks every row in the private rows
            /// cache invalid.
            /// </summary>
            internal void ClearInvalidRows()
            {
                if (ReflectionHelper.GetNonPublicFieldValue(this, typeof(AsyncListWrapper), "rows", out AsyncRowsInfo rows) == false)
                {
                    throw new System.InvalidOperationException("Could obtain rows collection");
                }
                rows.MakeAllRowsInvalid();
            }
        }
        #endregion RowKeeper
    }
}
