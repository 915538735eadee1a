// Stand-in for DevExpress XtraGrid (not the real library): plain WinForms written from what this project calls.
// GridControl hosts a DataGridView that shows the bound data through the main view's columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum ColumnFilterMode { Value, DisplayText }
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }
    public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }

    public delegate void PaintExEventHandler(object sender, PaintExEventArgs e);
    public class PaintExEventArgs : EventArgs
    {
        public PaintExEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle clip) { Cache = cache; ClipRectangle = clip; }
        public Rectangle ClipRectangle { get; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
    }

    /// <summary>The views a grid holds (main view and level views).</summary>
    public class ViewRepositoryCollection : CollectionBase
    {
        readonly GridControl grid;
        public ViewRepositoryCollection(GridControl grid) { this.grid = grid; }
        public BaseView this[int index] => (BaseView)List[index];
        public void Add(BaseView view) { if (!List.Contains(view)) { List.Add(view); view.SetGridControlCore(grid); } }
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
        public bool Contains(BaseView view) => List.Contains(view);
        public void Remove(BaseView view) => List.Remove(view);
    }

    public class GridControlNavigator : DevExpress.XtraEditors.ControlNavigator
    {
        public GridControlNavigator(GridControl grid) { Grid = grid; Dock = DockStyle.Bottom; }
        public GridControl Grid { get; }
        public string TextStringFormat { get; set; } = "Record {0} of {1}";
    }

    public class GridControl : DevExpress.XtraEditors.Container.EditorContainer, DevExpress.XtraEditors.Filtering.IFilteredComponent
    {
        /// <summary>Raised first for every key pressed in the grid.</summary>
        public event KeyEventHandler ProcessGridKey;
        DevExpress.XtraEditors.Filtering.IBoundPropertyCollection DevExpress.XtraEditors.Filtering.IFilteredComponent.CreateFilterColumnCollection()
            => new DevExpress.XtraGrid.FilterEditor.ViewFilterColumnCollection(MainView as ColumnView);
        public const int InvalidRowHandle = -2147483648;
        public const int NewItemRowHandle = -2147483647;
        public const int AutoFilterRowHandle = -2147483646;

        internal readonly DataGridView Grid;
        internal readonly BindingSource Binding = new ItemTypeBindingSource();
        object dataSource;
        string dataMember = "";
        BaseView mainView;
        InfoCollection availableViews;
        int updateCount;
        GridControlNavigator navigator;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false, BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.None
            };
            Controls.Add(Grid);
            ViewCollection = new ViewRepositoryCollection(this);
            Grid.CellFormatting += (s, e) => (mainView as ColumnView)?.OnCellFormatting(e);
            Grid.CellPainting += (s, e) => (mainView as ColumnView)?.OnCellPainting(e);
            Grid.CurrentCellChanged += (s, e) => (mainView as ColumnView)?.OnCurrentCellChanged();
            // Mono's grid raises CellValueChanged from its commit, before it leaves the cell's edit: the value is in the row, so the edit is
            // left first, as the real grid's editor has posted by then; a handler that binds the rows again (RefreshData) made Mono's grid
            // commit the cell once more into the rows it was clearing, over and over.
            Grid.CellValueChanged += (s, e) => { if (Grid.IsCurrentCellInEditMode) Grid.CancelEdit(); (mainView as ColumnView)?.OnGridCellValueChanged(e); };
            Grid.CellBeginEdit += (s, e) => (mainView as ColumnView)?.OnGridCellBeginEdit(e);
            Grid.CellValidating += (s, e) => (mainView as ColumnView)?.OnGridCellValidating(e);
            // A click on a check box cell is taken at once, as the real grid's in-place check editor takes it; a refused one (no edit
            // begun) leaves the cell showing its value (Mono's cell has flipped the state it paints).
            Grid.CellContentClick += (s, e) => { if (Grid.CurrentCell is DataGridViewCheckBoxCell cell) { if (Grid.IsCurrentCellInEditMode) Grid.EndEdit(); else cell.EditingCellValueChanged = false; } };
            Grid.RowValidating += (s, e) => (mainView as ColumnView)?.OnGridRowValidating(e);
            // A click takes the focus, as in the real grid (Mono's grid, deep in the page's containers, was left without it).
            Grid.MouseDown += (s, e) => { if (!Grid.ContainsFocus) Grid.Focus(); (mainView as ColumnView)?.OnGridMouseDown(e); };
            Grid.MouseUp += (s, e) => { (mainView as ColumnView)?.OnGridMouseUp(e); OnMouseUp(e); };
            Grid.DoubleClick += (s, e) => { mainView?.RaiseDoubleClick(e); OnDoubleClick(e); };
            Grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            Grid.MouseClick += (s, e) => OnMouseClick(e);
            Grid.Click += (s, e) => { mainView?.RaiseClick(e); OnClick(e); };
            Grid.KeyDown += (s, e) => { ProcessGridKey?.Invoke(this, e); if (e.Handled) return; mainView?.RaiseKeyDown(e); if (!e.Handled) OnKeyDown(e); };
            Grid.KeyUp += (s, e) => { mainView?.RaiseKeyUp(e); if (!e.Handled) OnKeyUp(e); };
            // The character of a key that opened a cell's in-place editor comes to the grid: the editor takes it, as in the real grid.
            Grid.KeyPress += (s, e) => { mainView?.RaiseKeyPress(e); if (!e.Handled) OnKeyPress(e); if (!e.Handled && (mainView as ColumnView)?.ActiveEditor is DevExpress.XtraEditors.TextEdit edit) edit.MaskBox.TypeChar(e.KeyChar); };
            Grid.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            Grid.ColumnHeaderMouseClick += (s, e) => (mainView as ColumnView)?.OnHeaderClick(e);
            Grid.Paint += (s, e) => PaintEx?.Invoke(this, new PaintExEventArgs(new DevExpress.Utils.Drawing.GraphicsCache(e.Graphics), e.ClipRectangle));
            Grid.DataError += (s, e) => { e.ThrowException = false; };
            // Focus leaving the grid posts and closes the open editor, as in the real grid.
            Leave += (s, e) => (mainView as ColumnView)?.CloseEditor();
        }

        [DefaultValue(null), AttributeProvider(typeof(IListSource))]
        public object DataSource { get => dataSource; set { if (dataSource is BindingSource old) old.DataSourceChanged -= OnDataSourceChanged; dataSource = value; if (value is BindingSource b) b.DataSourceChanged += OnDataSourceChanged; Bind(); } }
        [DefaultValue("")]
        public string DataMember { get => dataMember; set { dataMember = value ?? ""; Bind(); } }

        public BaseView MainView
        {
            get { if (mainView == null && !DesignMode) MainView = CreateDefaultView(); return mainView; }
            set
            {
                if (mainView == value) return;
                mainView = value;
                if (value != null) { ViewCollection.Add(value); value.SetGridControlCore(this); }
                Bind();
            }
        }
        public BaseView DefaultView => MainView;
        public BaseView FocusedView { get => MainView; set { } }
        public ViewRepositoryCollection ViewCollection { get; }
        public GridControlNavigator EmbeddedNavigator => navigator ?? (navigator = CreateEmbeddedNavigator());
        protected virtual GridControlNavigator CreateEmbeddedNavigator() => new GridControlNavigator(this);
        public bool UseEmbeddedNavigator { get => EmbeddedNavigator.Parent == this; set { if (value && EmbeddedNavigator.Parent != this) Controls.Add(EmbeddedNavigator); else if (!value && EmbeddedNavigator.Parent == this) Controls.Remove(EmbeddedNavigator); } }
        public bool ShowOnlyPredefinedDetails { get; set; }
        public bool ShowLoadingPanelOnAsyncDataLoading { get; set; } = true;
        public bool IsLoading => updateCount > 0;
        public bool IsLoaded => IsHandleCreated;
        public bool IsUpdateLocked => updateCount > 0;

        public event PaintExEventHandler PaintEx;
        public event EventHandler DataSourceChanged;

        protected InfoCollection AvailableViews
        {
            get
            {
                if (availableViews == null) { availableViews = new InfoCollection(); RegisterAvailableViewsCore(availableViews); }
                return availableViews;
            }
        }
        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            collection.Add(new GridInfoRegistrator());
            collection.Add(new DevExpress.XtraGrid.Registrator.BandedGridInfoRegistrator());
            collection.Add(new DevExpress.XtraGrid.Registrator.AdvBandedGridInfoRegistrator());
        }
        protected virtual BaseView CreateDefaultView() => CreateView("GridView");

        /// <summary>Creates a view by its registered name.</summary>
        public BaseView CreateView(string viewName)
        {
            var info = AvailableViews[viewName];
            if (info == null) throw new ArgumentException("Unknown view: " + viewName);
            var view = info.CreateView(this);
            view.Registrator = info;
            return view;
        }

        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); mainView?.RaiseVisibleChanged(); }
        protected override void OnCreateControl() { base.OnCreateControl(); if (!DesignMode) { var v = MainView; } }

        internal void Bind()
        {
            if (updateCount > 0 || mainView == null) return;
            // A source still initializing (a designer's BindingSource or DataSet) is bound once it is initialized.
            if (dataSource is ISupportInitializeNotification init && !init.IsInitialized) { init.Initialized -= OnDataSourceChanged; init.Initialized += OnDataSourceChanged; return; }
            object list = dataSource;
            if (list is DataGridView) list = null;
            if (list is ITypedList && list is IList typed && !(list is IBindingList)) list = new IndexedList(typed);
            var cv = mainView as ColumnView;
            Rebind(() =>
            {
                // The grid lets go of the old rows first: its current cell may lie beyond the new list.
                Grid.DataSource = null;
                try
                {
                    Binding.DataSource = list;
                    Binding.DataMember = list == null ? "" : dataMember;
                }
                catch (ArgumentException) { Binding.DataMember = ""; }
                SourceList = list == null ? null : Binding.List;
                cv?.SyncColumns();
                Grid.DataSource = list == null ? null : Binding;
                cv?.ApplyFilterAndSort();
            });
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
            cv?.OnDataSourceBound();
        }

        /// <summary>The source initialized, or a BindingSource given another list later: the grid shows its rows and fields, as the real grid does.</summary>
        void OnDataSourceChanged(object sender, EventArgs e) => Bind();

        internal IList List => Binding.DataSource == null ? null : Binding.List;
        /// <summary>The bound list itself (the shown list may be a filtered/sorted copy of it).</summary>
        internal IList SourceList { get; private set; }
        /// <summary>Shows a filtered/sorted copy of a list that cannot filter or sort itself; null shows the list itself.</summary>
        internal void ShowProjection(IList projection)
        {
            var target = projection ?? (object)SourceList;
            if (SourceList == null || ReferenceEquals(Binding.DataSource, target) || (projection == null && ReferenceEquals(Binding.List, SourceList))) return;
            // The grid puts its current cell at the list's position as the new list comes: a position beyond it (rows before or at
            // the focused one filtered out) is brought within it first.
            int count = ((IList)target).Count;
            if (count > 0 && Binding.Position >= count) Binding.Position = count - 1;
            shown = projection is DataView ? null : projection;
            shownRows = shown?.Cast<object>().Select(SourceList.IndexOf).ToArray();
            Binding.DataMember = "";
            Binding.DataSource = target;
        }
        IList shown;
        int[] shownRows;
        /// <summary>A shown projection's row read from the bound list at that row's index there, as the real grid reads its rows (a list
        /// filled anew while its data update holds gives its new items); null when no projection of a plain list is shown.</summary>
        internal object GetSourceRow(int row) => shown != null && ReferenceEquals(Binding.DataSource, shown) && shownRows[row] >= 0 && shownRows[row] < SourceList.Count ? SourceList[shownRows[row]] : null;

        public virtual void RefreshDataSource()
        {
            Rebind(() =>
            {
                Binding.ResetBindings(false);
                (mainView as ColumnView)?.SyncColumns();
                (mainView as ColumnView)?.ApplyFilterAndSort();
            });
            Grid.Invalidate();
        }
        /// <summary>Binds the rows again; a column view keeps its focused row across it.</summary>
        void Rebind(Action rebind) { if (mainView is ColumnView cv) cv.KeepFocusedRow(rebind); else rebind(); }
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) Bind(); }
        public override void BeginInit() { base.BeginInit(); updateCount++; }
        public override void EndInit() { base.EndInit(); EndUpdate(); }
        protected override DevExpress.XtraEditors.Container.EditorContainerHelper CreateHelper() => new GridEditorContainerHelper(this);
        public DevExpress.Utils.DefaultBoolean AllowRestoreSelectionAndFocusedRow { get; set; }
        public void ForceInitialize() { var v = MainView; }
        public void ExportToXlsx(string path) => (MainView as ColumnView)?.ExportToXlsx(path);
        public void ExportToXls(string path) => (MainView as ColumnView)?.ExportToXlsx(path);
        public void ExportToCsv(string path) => (MainView as ColumnView)?.ExportToCsv(path);
        public void ShowPrintPreview() { }
        public void Print() { }

        /// <summary>The view under the given client point (this stand-in has one view on screen).</summary>
        public BaseView GetViewAt(Point pt) => MainView;

        /// <summary>A typed list that is no binding list (the core's virtual lists: a row is its index, and they give no enumerator) read
        /// by index, as the real grid reads every list; Mono's BindingSource enumerates a list for its item type.</summary>
        internal sealed class IndexedList : IList, ITypedList
        {
            readonly IList list;
            readonly ITypedList typed;
            /// <param name="typed">The list whose fields the rows have: a filtered/sorted copy of a typed list's rows keeps its fields.</param>
            public IndexedList(IList list, ITypedList typed = null) { this.list = list; this.typed = typed ?? (ITypedList)list; }
            public object this[int index] { get => list[index]; set => list[index] = value; }
            public int Count => list.Count;
            public bool IsReadOnly => list.IsReadOnly;
            public bool IsFixedSize => true;
            public object SyncRoot => list.SyncRoot;
            public bool IsSynchronized => list.IsSynchronized;
            public IEnumerator GetEnumerator() { for (int i = 0; i < list.Count; i++) yield return list[i]; }
            public int IndexOf(object value) { for (int i = 0; i < list.Count; i++) if (Equals(list[i], value)) return i; return -1; }
            public bool Contains(object value) => IndexOf(value) >= 0;
            public void CopyTo(Array array, int index) { foreach (var item in this) array.SetValue(item, index++); }
            public int Add(object value) => list.Add(value);
            public void Clear() => list.Clear();
            public void Insert(int index, object value) => list.Insert(index, value);
            public void Remove(object value) => list.Remove(value);
            public void RemoveAt(int index) => list.RemoveAt(index);
            public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) => typed.GetItemProperties(listAccessors);
            public string GetListName(PropertyDescriptor[] listAccessors) => typed.GetListName(listAccessors);
        }

        /// <summary>A list's fields are those of its item type (a typed list's indexer), as the real grid takes them; Mono's
        /// BindingSource takes the first item's own type, whose properties fail on items of another type derived from the same.</summary>
        sealed class ItemTypeBindingSource : BindingSource
        {
            public override PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
            {
                var itemType = List is ITypedList || listAccessors?.Length > 0 ? null : List?.GetType().GetProperty("Item", new[] { typeof(int) })?.PropertyType;
                return itemType == null || itemType == typeof(object) ? base.GetItemProperties(listAccessors) : TypeDescriptor.GetProperties(itemType, new Attribute[] { BrowsableAttribute.Yes });
            }
        }
    }

}
