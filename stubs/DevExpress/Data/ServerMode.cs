// Stand-in for DevExpress server-mode data controllers (not the real library): plain .NET written from what this project calls.
// Server mode reads rows through an async list server (the XPO instant feedback source over SQL Server); here the
// server answers from the list it is given, synchronously.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Async;
using DevExpress.Data.Helpers;

namespace DevExpress.Data
{
    public class DataColumnInfo
    {
        public DataColumnInfo(PropertyDescriptor descriptor) { PropertyDescriptor = descriptor; }
        public PropertyDescriptor PropertyDescriptor { get; }
        public string Name => PropertyDescriptor.Name;
        public string FieldName => Name;
        public string Caption => PropertyDescriptor.DisplayName;
        public Type Type => Nullable.GetUnderlyingType(PropertyDescriptor.PropertyType) ?? PropertyDescriptor.PropertyType;
        public bool ReadOnly => PropertyDescriptor.IsReadOnly;
    }
    public class DataColumnInfoCollection : List<DataColumnInfo>
    {
        public DataColumnInfo this[string name] => Find(c => c.Name == name);
        public int IndexOf(string name) => FindIndex(c => c.Name == name);
    }

    /// <summary>Counts and reads the rows of a controller's list source.</summary>
    public class BaseDataControllerHelper
    {
        public BaseDataControllerHelper(DataControllerBase controller) { Controller = controller; }
        public DataControllerBase Controller { get; }
        public virtual int Count => 0;
    }
    public class ListDataControllerHelper : BaseDataControllerHelper
    {
        public ListDataControllerHelper(DataControllerBase controller) : base(controller) { }
        public override int Count => Controller.ListSource?.Count ?? 0;
    }

    /// <summary>A grid controller whose rows come from an async list server.</summary>
    public class AsyncServerModeDataController : BaseGridController
    {
        public override bool IsServerMode => true;
        public IAsyncListServer Server => (ListSource as AsyncListWrapper)?.Server;
        public string LastErrorText { get; set; }
        public object DataClient { get; set; }
        public object VisualClient { get; set; }
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        /// <summary>
        /// Clients are only stored here and never notified, because nothing runs on another thread.
        /// DevExpress calls its thread clients as background work starts and ends.
        /// </summary>
        readonly List<object> threadClients = new List<object>();
        /// <summary>Clients told of the controller's background work; this controller loads in the caller's thread.</summary>
        public void AddThreadClient(object client) { if (client != null && !threadClients.Contains(client)) threadClients.Add(client); }
        protected override IList GetListSource()
        {
            var list = base.GetListSource();
            return list is IAsyncListServer server ? new AsyncListWrapper(this, server) : list;
        }
        protected virtual IClassicRowKeeper CreateControllerRowsKeeperCore() => new AsyncNewServerModeRowKeeper(this, new ServerModeExpandedGroupKeeper(this), new AsyncServerModeSelectionAndCurrentKeeper(this));
        public IClassicRowKeeper RowsKeeper => rowsKeeper ?? (rowsKeeper = CreateControllerRowsKeeperCore());
        IClassicRowKeeper rowsKeeper;
    }

    public interface IClassicRowKeeper { void Save(); bool Restore(); void Clear(); }

    public struct SelectedRowInfo
    {
        public int ListSourceRow { get; set; }
        public object ListSourceRowKey { get; set; }
        public object SelectionObject { get; set; }
        public bool IsRestored { get; set; }
    }

    public class ServerModeExpandedGroupKeeper
    {
        public ServerModeExpandedGroupKeeper(AsyncServerModeDataController controller) { Controller = controller; }
        public AsyncServerModeDataController Controller { get; }
    }

    /// <summary>Keeps the selected and current rows by key over a refresh.</summary>
    public class AsyncServerModeSelectionAndCurrentKeeper
    {
        readonly Dictionary<int?, object> dataRows = new Dictionary<int?, object>();
        public AsyncServerModeSelectionAndCurrentKeeper(AsyncServerModeDataController controller) { Controller = controller; }
        public AsyncServerModeDataController Controller { get; }
        public bool HasRowsToRestore { get; protected set; }
        public void Save() { dataRows.Clear(); SaveDataRows(dataRows); HasRowsToRestore = dataRows.Count > 0; }
        /// <summary>
        /// Only the current row is saved here, keyed by its controller row with the row object as
        /// value. The DevExpress keeper also keeps the selected rows, which this stub neither saves
        /// nor restores; OnRestoreSelection has an empty body.
        /// </summary>
        protected virtual void SaveDataRows(Dictionary<int?, object> rows)
        {
            int r = Controller.CurrentControllerRow;
            if (r >= 0 && r < Controller.VisibleCount) rows[r] = Controller.GetRow(r);
        }
        public void Restore()
        {
            foreach (var kv in dataRows.ToList())
            {
                var info = new SelectedRowInfo { ListSourceRow = kv.Key ?? -1, ListSourceRowKey = kv.Value, SelectionObject = true };
                RestoreDataRow(ref info, true);
            }
            OnRestoreSelection();
        }
        protected virtual bool RestoreDataRow(ref SelectedRowInfo info, bool allowIndexOf)
        {
            var key = info.ListSourceRowKey;
            for (int i = 0; i < Controller.VisibleCount; i++)
                if (Equals(Controller.GetRow(i), key)) { OnRestoreDataRow(ref info, i); return true; }
            return false;
        }
        protected void OnRestoreDataRow(ref SelectedRowInfo info, int index) { info.IsRestored = true; info.ListSourceRow = index; Controller.CurrentControllerRow = index; }
        protected virtual void OnRestoreSelection() { }
        public virtual void Clear() { dataRows.Clear(); HasRowsToRestore = false; }
    }

    public class NewListSourceRowKeeper : IClassicRowKeeper
    {
        public NewListSourceRowKeeper(AsyncServerModeDataController controller) { Controller = controller; }
        public AsyncServerModeDataController Controller { get; }
        public virtual void Save() { }
        public bool Restore() => RestoreCore();
        protected virtual bool RestoreCore() => true;
        public virtual void Clear() { }
    }

    public class AsyncNewServerModeRowKeeper : NewListSourceRowKeeper
    {
        readonly AsyncServerModeSelectionAndCurrentKeeper selection;
        bool hasData;
        /// <summary>
        /// groupsKeeper is ignored here, so expanded groups are not kept over a refresh, as they
        /// are in DevExpress server mode.
        /// </summary>
        public AsyncNewServerModeRowKeeper(AsyncServerModeDataController controller, ServerModeExpandedGroupKeeper groupsKeeper, AsyncServerModeSelectionAndCurrentKeeper selectionKeeper) : base(controller) { selection = selectionKeeper; }
        protected void SetHasDataFlag(bool value) => hasData = value;
        public override void Save() { selection.Save(); hasData = selection.HasRowsToRestore; }
        protected override bool RestoreCore() { if (hasData) selection.Restore(); hasData = false; return true; }
        public override void Clear() { selection.Clear(); hasData = false; }
    }
}

namespace DevExpress.Data.Async
{
    public class Command { public bool IsCompleted { get; internal set; } public object Result { get; internal set; } }
    public class CommandGetRow : Command { public int Index { get; internal set; } public object Row => Result; }
    public class CommandGetRowIndexByKey : Command { public object Key { get; internal set; } public int Index { get; internal set; } }

    /// <summary>Reads rows of a list by index and key.</summary>
    public interface IAsyncListServer
    {
        int Count { get; }
        CommandGetRow GetRow(int index, params object[] parameters);
        CommandGetRowIndexByKey GetRowIndexByKey(object key, params object[] parameters);
        bool WaitFor(Command command);
        void Cancel(Command command);
        /// <summary>Cancels the pending commands of one kind.</summary>
        void Cancel<T>() where T : Command;
    }
}

namespace DevExpress.Data.Helpers
{
    public enum AsyncState { Invalid, Valid, Requested }

    public class AsyncRowsInfo
    {
        readonly Dictionary<int, object> rows = new Dictionary<int, object>();
        public bool TryGet(int index, out object row) => rows.TryGetValue(index, out row);
        public void Set(int index, object row) => rows[index] = row;
        public void MakeAllRowsInvalid() => rows.Clear();
    }

    /// <summary>The list a server-mode controller reads: rows fetched from the server and cached.</summary>
    public class AsyncListWrapper : IList
    {
        AsyncState state = AsyncState.Invalid;
        readonly AsyncRowsInfo rows = new AsyncRowsInfo();
        public AsyncListWrapper(AsyncServerModeDataController controller, IAsyncListServer server) { Controller = controller; Server = server; }
        public AsyncServerModeDataController Controller { get; }
        public IAsyncListServer Server { get; }
        public AsyncState State => state;
        public virtual void ResetValidate() { state = AsyncState.Valid; rows.MakeAllRowsInvalid(); }
        public int Count => Server.Count;
        public object this[int index]
        {
            get
            {
                if (rows.TryGet(index, out var r)) return r;
                var cmd = Server.GetRow(index);
                Server.WaitFor(cmd);
                rows.Set(index, cmd.Row);
                return cmd.Row;
            }
            set => throw new NotSupportedException();
        }
        public bool IsReadOnly => true;
        public bool IsFixedSize => false;
        public object SyncRoot => this;
        public bool IsSynchronized => false;
        public int Add(object value) => throw new NotSupportedException();
        public void Clear() => throw new NotSupportedException();
        public bool Contains(object value) => IndexOf(value) >= 0;
        public int IndexOf(object value) { for (int i = 0; i < Count; i++) if (Equals(this[i], value)) return i; return -1; }
        public void Insert(int index, object value) => throw new NotSupportedException();
        public void Remove(object value) => throw new NotSupportedException();
        public void RemoveAt(int index) => throw new NotSupportedException();
        public void CopyTo(Array array, int index) { for (int i = 0; i < Count; i++) array.SetValue(this[i], index + i); }
        public IEnumerator GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }
    }

    public static class AsyncOperationCompletedHelper
    {
        public static object GetCommandParameter(OperationCompleted completed, bool isUserCallback = true) => completed;
    }
}

namespace DevExpress.Data.Async.Helpers
{
    /// <summary>A row read on another thread, with its original object.</summary>
    public class ReadonlyThreadSafeProxyForObjectFromAnotherThread
    {
        public ReadonlyThreadSafeProxyForObjectFromAnotherThread(object originalRow) { OriginalRow = originalRow; }
        public object OriginalRow { get; }
    }
}

namespace DevExpress.Data.Helpers
{
    public static class FilterHelperBase
    {
        /// <summary>Converts a filter value to the column type (e.g. a Guid from its text); false when it cannot.</summary>
        public static bool TryCorrectFilterValueType(Type type, object value, IFormatProvider provider, ref object result)
        {
            try
            {
                if (value == null || type.IsInstanceOfType(value)) { result = value; return true; }
                if (type == typeof(Guid)) { result = Guid.Parse(value.ToString()); return true; }
                result = Convert.ChangeType(value, type, provider);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return false; }
        }
    }
}
