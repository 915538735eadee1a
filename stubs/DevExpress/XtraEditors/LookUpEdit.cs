// Stand-in for DevExpress XtraEditors look-up editors and list boxes (not the real library): plain WinForms written from what this project calls.
// A look-up editor's value is a key (ValueMember) of its data source; it shows that row's DisplayMember and picks rows from a drop-down list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    public enum GridLookUpSearchMode { AutoFilter, AutoSearch, AutoComplete, OnlyInPopup }
    public enum HeaderClickMode { Default, AutoSearch, Sorting }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBaseAutoSearchEdit
    {
        object dataSource;
        string displayMember = "", valueMember = "";
        public RepositoryItemLookUpEditBase() { DataController = new CurrencyDataController(); }
        public CurrencyDataController DataController { get; }
        public object DataSource { get => dataSource; set { dataSource = value; DataController.DataSource = value; OnDataSourceChanged(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; OnPropertiesChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; OnPropertiesChanged(); } }
        public string KeyMember { get; set; } = "";
        public bool ThrowExceptionOnInvalidLookUpEditValueType { get; set; }
        public int PopupWidth { get; set; }
        public event ProcessNewValueEventHandler ProcessNewValue;
        public event ListChangedEventHandler ListChanged;
        protected virtual void OnDataSourceChanged() { ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1)); OnPropertiesChanged(); OnDataSourceChanged(this, EventArgs.Empty); }
        protected virtual void OnDataSourceChanged(object sender, EventArgs e) { }
        internal bool RaiseProcessNewValue(object sender, ProcessNewValueEventArgs e) { ProcessNewValue?.Invoke(sender, e); return e.Handled; }

        internal string ValueField => string.IsNullOrEmpty(valueMember) ? displayMember : valueMember;
        internal string DisplayField => string.IsNullOrEmpty(displayMember) ? valueMember : displayMember;

        /// <summary>The row index (in data source order) whose key is the value, or -1.</summary>
        public int GetDataSourceRowIndexByKeyValue(object keyValue)
        {
            if (keyValue == null || keyValue is DBNull) return -1;
            var dc = DataController;
            for (int i = 0; i < dc.ListSourceRowCount; i++)
            {
                var v = string.IsNullOrEmpty(ValueField) ? dc.GetListSourceRow(i) : dc.GetListSourceRowValue(i, ValueField);
                if (Equals(v, keyValue) || v != null && keyValue != null && v.ToString() == keyValue.ToString() && v.GetType() == keyValue.GetType()) return i;
            }
            return -1;
        }
        /// <summary>The key (value member) of a data source row.</summary>
        public object GetKeyValueByControllerRow(int controllerRow) => string.IsNullOrEmpty(ValueField) ? DataController.GetListSourceRow(controllerRow) : DataController.GetListSourceRowValue(controllerRow, ValueField);
        public object GetDataSourceRowByKeyValue(object keyValue) { int i = GetDataSourceRowIndexByKeyValue(keyValue); return i < 0 ? null : DataController.GetListSourceRow(i); }
        public object GetDataSourceRowByDisplayValue(object displayValue) { var k = GetKeyValueByDisplayValue(displayValue); return GetDataSourceRowByKeyValue(k); }
        public object GetDataSourceValue(string fieldName, int rowIndex) => DataController.GetListSourceRowValue(rowIndex, fieldName);
        public object GetDataSourceValue(object column, int rowIndex) => DataController.GetListSourceRowValue(rowIndex, (column as LookUpColumnInfo)?.FieldName ?? column?.ToString());
        public object GetDisplayValueByKeyValue(object keyValue) { int i = GetDataSourceRowIndexByKeyValue(keyValue); return i < 0 ? null : DataController.GetListSourceRowValue(i, DisplayField); }
        public object GetKeyValueByDisplayValue(object displayValue)
        {
            var dc = DataController;
            for (int i = 0; i < dc.ListSourceRowCount; i++)
                if (Equals(dc.GetListSourceRowValue(i, DisplayField)?.ToString(), displayValue?.ToString())) return string.IsNullOrEmpty(ValueField) ? dc.GetListSourceRow(i) : dc.GetListSourceRowValue(i, ValueField);
            return null;
        }
        public object GetKeyValueByDisplayText(string text) => GetKeyValueByDisplayValue(text);
        public int GetIndexByKeyValue(object keyValue) => GetDataSourceRowIndexByKeyValue(keyValue);

        /// <summary>The display member of the row whose key is the value (NullText for none).</summary>
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue is DBNull) return RaiseCustomDisplayText(editValue, NullText);
            int i = GetDataSourceRowIndexByKeyValue(editValue);
            object display = i >= 0 ? DataController.GetListSourceRowValue(i, DisplayField) : (dataSource == null ? editValue : null);
            if (i >= 0 && string.IsNullOrEmpty(DisplayField)) display = DataController.GetListSourceRow(i);
            return RaiseCustomDisplayText(editValue, display == null ? NullText : (format ?? DisplayFormat).GetDisplayText(display));
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEditBase l) { DataSource = l.DataSource; displayMember = l.displayMember; valueMember = l.valueMember; ProcessNewValue += l.ProcessNewValue; }
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public RepositoryItemLookUpEdit() { Columns.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "LookUpEdit";
        public override ViewInfo.BaseEditViewInfo CreateViewInfo() => new ViewInfo.LookUpEditViewInfo(this);
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public SearchMode SearchMode { get; set; }
        public int AutoSearchColumnIndex { get; set; }
        public int SortColumnIndex { get; set; }
        public bool CaseSensitiveSearch { get; set; }
        public HeaderClickMode HeaderClickMode { get; set; }
        public bool HighlightedItemStyle { get; set; }
        public AppearanceObject AppearanceDropDownHeader { get; } = new AppearanceObject();
        public void PopulateColumns()
        {
            Columns.BeginUpdate(); Columns.Clear();
            foreach (PropertyDescriptor p in DataController.Properties) Columns.Add(new LookUpColumnInfo(p.Name, p.DisplayName));
            Columns.EndUpdate();
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEdit l) { Columns.Clear(); foreach (var c in l.Columns) Columns.Add(c); ShowHeader = l.ShowHeader; ShowFooter = l.ShowFooter; DropDownRows = l.DropDownRows; }
        }
    }

    public class RepositoryItemGridLookUpEditBase : RepositoryItemLookUpEditBase
    {
        XtraGrid.Views.Base.ColumnView view;
        public RepositoryItemGridLookUpEditBase() { }
        /// <summary>The popup's view, on a grid of its own (made by CreateGrid) from the start, as the editors build its columns before any popup.</summary>
        public XtraGrid.Views.Base.ColumnView PopupView
        {
            get { if (view == null) { view = CreateViewInstance(); if (view.GridControl == null) view.GridControl = CreateGrid(); } return view; }
            set => view = value;
        }
        public XtraGrid.Views.Base.GridLookUpViewType ViewType { get; set; }
        public DefaultBoolean SelectFirstRowOnEnterKey { get; set; }
        /// <summary>Drops the cached rows and display texts; with fireRefresh the editors show the values again.</summary>
        protected void ResetValuesCache(bool fireRefresh) { controller = null; if (fireRefresh) OnPropertiesChanged(); }
        public bool ShowFooter { get; set; }
        public bool AutoComplete { get; set; }
        public GridLookUpSearchMode SearchMode { get; set; }
        protected virtual XtraGrid.Views.Base.ColumnView CreateViewInstance() => new XtraGrid.Views.Grid.GridView();
        public XtraGrid.Views.Grid.GridView View { get => PopupView as XtraGrid.Views.Grid.GridView; set => PopupView = value; }
        public object GetRowByKeyValue(object keyValue) => GetDataSourceRowByKeyValue(keyValue);
        public bool UseCtrlScroll { get; set; }
        public FindMode PopupFindMode { get; set; }
        protected virtual XtraGrid.GridControl CreateGrid() => new XtraGrid.GridControl();
        protected virtual BaseGridController CreateDataControllerInstance() => new GridDataController();
        BaseGridController controller;
        /// <summary>The controller over the look-up's data source (made by CreateDataControllerInstance).</summary>
        protected BaseGridController Controller
        {
            get
            {
                if (controller == null) controller = CreateDataControllerInstance();
                if (controller != null && !ReferenceEquals(controller.DataSource, DataSource)) controller.DataSource = DataSource;
                return controller;
            }
        }
        public void BestFitPopup() { }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemGridLookUpEditBase g) PopupView = g.PopupView;
        }
    }

    public class RepositoryItemGridLookUpEdit : RepositoryItemGridLookUpEditBase
    {
        public override string EditorTypeName => "GridLookUpEdit";
    }

    public class RepositoryItemSearchLookUpEdit : RepositoryItemGridLookUpEditBase
    {
        public override string EditorTypeName => "SearchLookUpEdit";
        public bool ShowAddNewButton { get; set; }
        public event AddNewValueEventHandler AddNewValue;
        XtraGrid.Editors.SearchEditLookUpPopup lookUpPopup;
        /// <summary>The content of the open drop-down (null while none is open).</summary>
        protected XtraGrid.Editors.SearchEditLookUpPopup LookUpPopup => lookUpPopup;
        protected virtual XtraGrid.Editors.SearchEditLookUpPopup CreateLookUpPopup() => new XtraGrid.Editors.SearchEditLookUpPopup();
        /// <summary>Makes the content of a drop-down (CreateLookUpPopup) for its form; it is the LookUpPopup until it is disposed.</summary>
        internal XtraGrid.Editors.SearchEditLookUpPopup MakeLookUpPopup(Popup.PopupSearchLookUpEditForm form)
        {
            var popup = lookUpPopup = CreateLookUpPopup();
            popup.OwnerForm = form;
            popup.Disposed += (s, e) => { if (lookUpPopup == popup) lookUpPopup = null; };
            return popup;
        }
        internal void RaiseAddNewValue(object sender, AddNewValueEventArgs e) => AddNewValue?.Invoke(sender, e);
    }
    public class AddNewValueEventArgs : EventArgs { public object NewValue { get; set; } public bool Cancel { get; set; } }
    public delegate void AddNewValueEventHandler(object sender, AddNewValueEventArgs e);
}

namespace DevExpress.XtraEditors
{
    public enum FindMode { Default, Always, FindClick }

    public class PopupBaseAutoSearchEdit : PopupBaseEdit
    {
        public new RepositoryItemPopupBaseAutoSearchEdit Properties => base.Properties as RepositoryItemPopupBaseAutoSearchEdit;
    }

    /// <summary>Base of the look-up editors: the value is a key of the data source.</summary>
    public class LookUpEditBase : PopupBaseAutoSearchEdit
    {
        public new RepositoryItemLookUpEditBase Properties => base.Properties as RepositoryItemLookUpEditBase;
        public event ProcessNewValueEventHandler ProcessNewValue { add => Properties.ProcessNewValue += value; remove => Properties.ProcessNewValue -= value; }
        public event ListChangedEventHandler ListChanged { add => Properties.ListChanged += value; remove => Properties.ListChanged -= value; }
        protected virtual bool CanShowPopup => Properties.DataSource != null || true;
        public override void ShowPopup() { if (CanShowPopup) base.ShowPopup(); }

        /// <summary>Typed text selects the row with that display text; unknown text goes to ProcessNewValue.</summary>
        protected override object ParseText(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            var key = Properties.GetKeyValueByDisplayText(text);
            if (key != null) return key;
            var e = new ProcessNewValueEventArgs(text);
            if (Properties.RaiseProcessNewValue(this, e)) return Properties.GetKeyValueByDisplayText(e.DisplayValue?.ToString()) ?? e.DisplayValue;
            return EditValue;
        }
        public object GetSelectedDataRow() => Properties.GetDataSourceRowByKeyValue(EditValue);
        public object GetColumnValue(string fieldName) { int i = Properties.GetDataSourceRowIndexByKeyValue(EditValue); return i < 0 ? null : Properties.DataController.GetListSourceRowValue(i, fieldName); }
        public int ItemIndex
        {
            get => Properties.GetDataSourceRowIndexByKeyValue(EditValue);
            set
            {
                var dc = Properties.DataController;
                EditValue = value < 0 || value >= dc.ListSourceRowCount ? null : string.IsNullOrEmpty(Properties.ValueField) ? dc.GetListSourceRow(value) : dc.GetListSourceRowValue(value, Properties.ValueField);
            }
        }

        /// <summary>The columns shown in the drop-down: (field, caption).</summary>
        internal virtual List<(string Field, string Caption)> PopupColumns()
        {
            var f = Properties.DisplayField;
            return new List<(string, string)> { (f, f) };
        }
        protected override PopupBaseForm CreatePopupForm() => new PopupLookUpGridForm(this);
        protected override Size CalcPopupFormSize() => new Size(Math.Max(Width, Math.Max(Properties.PopupWidth, Properties.PopupFormSize.Width)), Math.Max(Properties.PopupFormSize.Height, 180));
    }

    public class LookUpEdit : LookUpEditBase
    {
        public override string EditorTypeName => "LookUpEdit";
        public new RepositoryItemLookUpEdit Properties => base.Properties as RepositoryItemLookUpEdit;
        internal override List<(string Field, string Caption)> PopupColumns()
        {
            var cols = Properties.Columns.Where(c => c.Visible).Select(c => (c.FieldName, c.Caption)).ToList();
            return cols.Count > 0 ? cols : base.PopupColumns();
        }
    }

    public class GridLookUpEditBase : LookUpEditBase
    {
        public new RepositoryItemGridLookUpEditBase Properties => base.Properties as RepositoryItemGridLookUpEditBase;
        protected override PopupBaseForm CreatePopupForm() => new PopupGridLookUpEditForm(this);
        /// <summary>The key (value member) of a data source row.</summary>
        protected object GetKeyValueByControllerRow(int controllerRow) => Properties.GetKeyValueByControllerRow(controllerRow);
        internal override List<(string Field, string Caption)> PopupColumns()
        {
            var cols = new List<(string, string)>();
            if (Properties.PopupView != null)
                foreach (XtraGrid.Columns.GridColumn c in Properties.PopupView.Columns) if (c.Visible) cols.Add((c.FieldName, string.IsNullOrEmpty(c.Caption) ? c.FieldName : c.Caption));
            return cols.Count > 0 ? cols : base.PopupColumns();
        }
    }

    public class GridLookUpEdit : GridLookUpEditBase
    {
        public override string EditorTypeName => "GridLookUpEdit";
        public new RepositoryItemGridLookUpEdit Properties => base.Properties as RepositoryItemGridLookUpEdit;
    }

    /// <summary>A grid look-up with a find box in its drop-down.</summary>
    public class SearchLookUpEdit : GridLookUpEditBase
    {
        public override string EditorTypeName => "SearchLookUpEdit";
        public new RepositoryItemSearchLookUpEdit Properties => base.Properties as RepositoryItemSearchLookUpEdit;
        protected override PopupBaseForm CreatePopupForm() => new PopupSearchLookUpEditForm(this);
        public event AddNewValueEventHandler AddNewValue { add => Properties.AddNewValue += value; remove => Properties.AddNewValue -= value; }
    }

    /// <summary>A drop-down of check boxes; the value is the checked values joined by the separator.</summary>
    public class CheckedComboBoxEdit : PopupContainerEdit
    {
        public override string EditorTypeName => "CheckedComboBoxEdit";
        public new RepositoryItemCheckedComboBoxEdit Properties => base.Properties as RepositoryItemCheckedComboBoxEdit;
        protected virtual CheckedListBoxControl CreateCheckedListBox(bool forFilter) => new CheckedListBoxControl();
        protected override Size CalcPopupFormSize() => new Size(Math.Max(Width, 120), Math.Max(60, Math.Min(Properties.DropDownRows, Math.Max(1, Properties.Items.Count + 1)) * (Font.Height + 4) + 30));
        protected override string GetMaskBoxText() => Properties.GetDisplayText(EditValue);

        /// <summary>Checks the items whose values are in the value text.</summary>
        public void SetEditValue(object value) => EditValue = value;
        public void RefreshEditValue() => EditValue = string.Join(Properties.SeparatorChar + " ", Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value?.ToString()));
        public void CheckAll() { foreach (var i in Properties.Items) i.CheckState = CheckState.Checked; RefreshEditValue(); }
        public void SetItemChecked(int index, bool value) { Properties.Items[index].Checked = value; RefreshEditValue(); }
        protected override void OnEditValueChanged()
        {
            var parts = (EditValue as string ?? "").Split(Properties.SeparatorChar).Select(s => s.Trim()).ToList();
            foreach (var i in Properties.Items) i.CheckState = parts.Contains(i.Value?.ToString()) ? CheckState.Checked : CheckState.Unchecked;
            base.OnEditValueChanged();
        }
        protected override PopupBaseForm CreatePopupForm() => new PopupCheckedForm(this);

        internal class PopupCheckedForm : PopupBaseForm
        {
            readonly CheckedListBoxControl list;
            public PopupCheckedForm(CheckedComboBoxEdit owner) : base(owner)
            {
                list = owner.CreateCheckedListBox(false);
                list.Dock = DockStyle.Fill; list.CheckOnClick = true;
                foreach (var i in owner.Properties.Items) list.Items.Add(new CheckedListBoxItem(i.Value, i.Description, i.CheckState, i.Enabled));
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
                ok.Click += (s, e) => owner.ClosePopup(PopupCloseMode.Normal);
                Controls.Add(list); Controls.Add(ok);
                EmbeddedControl = list;
            }
            protected override object QueryResultValue()
            {
                var owner = (CheckedComboBoxEdit)OwnerEdit;
                for (int i = 0; i < owner.Properties.Items.Count && i < list.Items.Count; i++)
                {
                    var st = list.Items[i].CheckState;
                    if (owner.Properties.Items[i].CheckState != st) { owner.Properties.Items[i].CheckState = st; owner.Properties.RaiseItemCheck(owner, new Controls.ItemCheckEventArgs(i, st)); }
                }
                return string.Join(owner.Properties.SeparatorChar + " ", owner.Properties.Items.Where(x => x.CheckState == CheckState.Checked).Select(x => x.Value?.ToString()));
            }
        }
    }

    /// <summary>Base of the list boxes: a plain list box over items or a data source.</summary>
    /// <summary>Scroll bars of a list box: the vertical one shows when the items do not fit.</summary>
    public class ListBoxScrollInfo
    {
        public ListBoxScrollInfo(ListBox list)
        {
            bool overflow = list.Items.Count * list.ItemHeight > list.ClientSize.Height;
            VScroll = new ScrollBarInfo(overflow, SystemInformation.VerticalScrollBarWidth);
        }
        public ScrollBarInfo VScroll { get; }
        public class ScrollBarInfo { public ScrollBarInfo(bool visible, int width) { Visible = visible; Width = width; } public bool Visible { get; } public int Width { get; } }
    }

    public class BaseListBoxControl : BaseStyleControl, System.ComponentModel.ISupportInitialize
    {
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
        protected readonly ListBox list;
        public Padding ItemPadding { get; set; }
        /// <summary>State of the list's scroll bars.</summary>
        protected ListBoxScrollInfo ScrollInfo => new ListBoxScrollInfo(list);
        public BaseListBoxControl()
        {
            list = CreateListBox();
            list.Dock = DockStyle.Fill; list.IntegralHeight = false;
            Controls.Add(list);
            list.SelectedIndexChanged += (s, e) => { SelectedIndexChanged?.Invoke(this, EventArgs.Empty); SelectedValueChanged?.Invoke(this, EventArgs.Empty); };
            list.Click += (s, e) => OnClick(e);
            list.DoubleClick += (s, e) => OnDoubleClick(e);
            list.MouseDown += (s, e) => OnMouseDown(e);
            list.MouseUp += (s, e) => OnMouseUp(e);
            list.MouseMove += (s, e) => OnMouseMove(e);
            list.KeyDown += (s, e) => OnKeyDown(e);
            list.MouseLeave += (s, e) => OnMouseLeave(e);
            list.FormattingEnabled = true;
            list.Format += (s, e) => { if (Templates.Count > 0 && string.IsNullOrEmpty(DisplayMember)) e.Value = GetTemplateText(e.ListItem); };
        }
        /// <summary>Item templates: without a display member, an item shows the text fields of the first template.</summary>
        public TableLayout.ItemTemplateBaseCollection Templates { get; } = new TableLayout.ItemTemplateBaseCollection();
        string GetTemplateText(object item)
        {
            var props = item == null ? null : TypeDescriptor.GetProperties(item);
            return string.Join("  ", Templates[0].Elements.Where(el => el.Visible && !string.IsNullOrEmpty(el.FieldName))
                .Select(el => props?[el.FieldName]?.GetValue(item)).Where(v => v != null && !(v is Image)).Select(v => v.ToString()));
        }
        protected virtual ListBox CreateListBox() => new ListBox();
        public object DataSource { get => list.DataSource; set => list.DataSource = value; }
        public string DisplayMember { get => list.DisplayMember; set => list.DisplayMember = value; }
        public string ValueMember { get => list.ValueMember; set => list.ValueMember = value; }
        public int SelectedIndex { get => list.SelectedIndex; set => list.SelectedIndex = value; }
        public object SelectedItem { get => list.SelectedItem; set => list.SelectedItem = value; }
        public object SelectedValue { get => list.SelectedValue; set => list.SelectedValue = value; }
        public ListBox.SelectedIndexCollection SelectedIndices => list.SelectedIndices;
        public ListBox.SelectedObjectCollection SelectedItems => list.SelectedItems;
        public SelectionMode SelectionMode { get => list.SelectionMode; set => list.SelectionMode = value; }
        public bool MultiColumn { get => list.MultiColumn; set => list.MultiColumn = value; }
        public int ItemHeight { get => list.ItemHeight; set => list.ItemHeight = value; }
        public int ItemCount => list.Items.Count;
        public bool HotTrackItems { get; set; }
        public int TopIndex { get => list.TopIndex; set => list.TopIndex = value; }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public int IndexFromPoint(Point p) => list.IndexFromPoint(p);
        public Rectangle GetItemRectangle(int index) => list.GetItemRectangle(index);
        public object GetItem(int index) => list.Items[index];
        public string GetItemText(int index) => list.GetItemText(list.Items[index]);
        public object GetItemValue(int index) => list.Items[index] is CheckedListBoxItem c ? c.Value : list.Items[index];
        public void SetSelected(int index, bool value) => list.SetSelected(index, value);
        public void ClearSelected() => list.ClearSelected();
        public void BeginUpdate() => list.BeginUpdate();
        public void EndUpdate() => list.EndUpdate();
        protected virtual void OnLoaded() { }
        protected override void OnCreateControl() { base.OnCreateControl(); OnLoaded(); }
    }

    public class ListBoxControl : BaseListBoxControl
    {
        public ListBoxControl() { Items.CollectionChanged += (s, e) => SyncItems(); }
        /// <summary>The items; changes raise ListChanged and are shown in the list (unless a data source is bound).</summary>
        public Controls.ListBoxItemCollection Items { get; } = new Controls.ListBoxItemCollection();
        void SyncItems()
        {
            if (list.DataSource != null) return;
            var selected = list.SelectedItem;
            list.BeginUpdate(); list.Items.Clear(); list.Items.AddRange(Items.ToArray()); list.EndUpdate();
            if (selected != null && Items.Contains(selected)) list.SelectedItem = selected;
        }
    }

    public class ImageListBoxControl : ListBoxControl { public object ImageList { get; set; } }

    /// <summary>A list of check boxes.</summary>
    public class CheckedListBoxControl : BaseListBoxControl
    {
        bool syncing;
        public CheckedListBoxControl()
        {
            list.Format += (s, e) => { int i = e.ListItem is CheckedListBoxItem item ? Items.IndexOf(item) : -1; if (i >= 0) e.Value = GetDrawItemText(i); };
            Items.CollectionChanged += (s, e) => Sync();
            list.DataSourceChanged += (s, e) => Items.Clear();
            Box.ItemCheck += (s, e) =>
            {
                if (syncing || e.Index >= Math.Max(Items.Count, list.DataSource != null ? list.Items.Count : 0)) return;
                var args = new ItemCheckingEventArgs(e.Index, e.NewValue, e.CurrentValue);
                RaiseItemChecking(args);
                if (args.Cancel || !Item(e.Index).Enabled) { e.NewValue = e.CurrentValue; return; }
                Items[e.Index].CheckState = e.NewValue;
                BeginInvokeSafe(() => RaiseItemCheck(new Controls.ItemCheckEventArgs(e.Index, e.NewValue)));
            };
        }
        CheckedListBox Box => (CheckedListBox)list;
        /// <summary>The item at <paramref name="index"/>; a bound list keeps one check item per data row.</summary>
        CheckedListBoxItem Item(int index)
        {
            while (list.DataSource != null && Items.Count <= index && Items.Count < list.Items.Count) Items.Add(new CheckedListBoxItem(list.Items[Items.Count]));
            return Items[index];
        }
        protected override ListBox CreateListBox() => new CheckedListBox();
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public bool CheckOnClick { get => Box.CheckOnClick; set => Box.CheckOnClick = value; }
        public CheckStyles CheckStyle { get; set; }
        public bool ReadOnly { get; set; }
        protected override BaseStyleControlViewInfo CreateViewInfo() => new CheckedListBoxViewInfo(this);
        public new CheckedListBoxViewInfo ViewInfo => (CheckedListBoxViewInfo)base.ViewInfo;
        internal System.Collections.IList GetVisibleItemInfos()
        {
            var result = new List<CheckedListBoxViewInfo.CheckedItemInfo>();
            for (int i = list.TopIndex; i < Items.Count && i < list.Items.Count; i++)
            {
                var r = list.GetItemRectangle(i);
                if (r.Top > list.ClientSize.Height) break;
                var info = new CheckedListBoxViewInfo.CheckedItemInfo { Index = i, Bounds = r };
                info.CheckArgs.CheckState = Items[i].CheckState;
                info.CheckArgs.Bounds = new Rectangle(r.X, r.Y, r.Height, r.Height);
                result.Add(info);
            }
            return result;
        }
        public event Controls.ItemCheckEventHandler ItemCheck;
        public event ItemCheckingEventHandler ItemChecking;
        public int CheckedItemsCount => Items.Count(i => i.CheckState == CheckState.Checked);
        public List<CheckedListBoxItem> CheckedItems => Items.Where(i => i.CheckState == CheckState.Checked).ToList();
        public List<int> CheckedIndices => Enumerable.Range(0, Items.Count).Where(i => Items[i].CheckState == CheckState.Checked).ToList();
        public CheckState GetItemCheckState(int index) => Item(index).CheckState;
        public bool GetItemChecked(int index) => Item(index).CheckState == CheckState.Checked;
        public void SetItemChecked(int index, bool value) => SetItemCheckState(index, value ? CheckState.Checked : CheckState.Unchecked);
        public void SetItemCheckState(int index, CheckState state)
        {
            // A change made in code is asked for (ItemChecking) like a click.
            var args = new ItemCheckingEventArgs(index, state, Item(index).CheckState);
            if (state != args.OldValue) RaiseItemChecking(args);
            if (args.Cancel) return;
            Items[index].CheckState = state; Sync(); RaiseItemCheck(new Controls.ItemCheckEventArgs(index, state));
        }
        public void CheckAll() { foreach (var i in Items) i.CheckState = CheckState.Checked; Sync(); }
        public void UnCheckAll() { foreach (var i in Items) i.CheckState = CheckState.Unchecked; Sync(); }
        public void UnCheckSelectedItems() { foreach (int i in SelectedIndices) Items[i].CheckState = CheckState.Unchecked; Sync(); }
        void BeginInvokeSafe(Action a) { if (IsHandleCreated) BeginInvoke(a); else a(); }

        /// <summary>Shows the items with their check states in the plain list.</summary>
        protected virtual void RaiseItemChecking(ItemCheckingEventArgs e) => ItemChecking?.Invoke(this, e);
        protected virtual void RaiseItemCheck(Controls.ItemCheckEventArgs e) => ItemCheck?.Invoke(this, e);
        /// <summary>The text shown for an item.</summary>
        protected virtual string GetDrawItemText(int index) => Items[index].ToString();
        SortOrder sortOrder;
        /// <summary>Keeps the items sorted by their text.</summary>
        public SortOrder SortOrder { get => sortOrder; set { sortOrder = value; Sync(); } }
        void Sync()
        {
            if (syncing) return;
            syncing = true;
            if (sortOrder != SortOrder.None && Items.Count > 1 && list.DataSource == null)
            {
                var sorted = (sortOrder == SortOrder.Ascending ? Items.OrderBy(i => i.ToString(), StringComparer.CurrentCulture) : Items.OrderByDescending(i => i.ToString(), StringComparer.CurrentCulture)).ToList();
                if (!sorted.SequenceEqual(Items)) { Items.BeginUpdate(); Items.Clear(); foreach (var i in sorted) Items.Add(i); Items.EndUpdate(); }
            }
            list.BeginUpdate();
            if (list.DataSource != null)
            {
                for (int i = 0; i < Items.Count && i < list.Items.Count; i++) Box.SetItemCheckState(i, Items[i].CheckState);
            }
            else
            {
                list.Items.Clear();
                for (int i = 0; i < Items.Count; i++) Box.Items.Add(Items[i], Items[i].CheckState);
            }
            list.EndUpdate();
            syncing = false;
        }
        protected override void OnPaint(PaintEventArgs e) => base.OnPaint(e);
    }
}

namespace DevExpress.XtraEditors.Popup
{

    /// <summary>The drop-down of the look-up editors: a read-only grid of the data source rows.</summary>
    public class PopupLookUpGridForm : PopupBaseForm
    {
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        readonly TextBox find = new TextBox { Dock = DockStyle.Top };
        readonly List<int> rows = new List<int>();
        readonly List<(string Field, string Caption)> cols;
        public PopupLookUpGridForm(LookUpEditBase owner, bool showFind = false) : base(owner)
        {
            var p = owner.Properties;
            cols = owner.PopupColumns();
            foreach (var c in cols) grid.Columns.Add(c.Field ?? "", c.Caption ?? c.Field ?? "");
            grid.ColumnHeadersVisible = !(p is RepositoryItemLookUpEdit l) || l.ShowHeader;
            Fill("");
            int cur = p.GetDataSourceRowIndexByKeyValue(owner.EditValue);
            int at = rows.IndexOf(cur);
            if (at >= 0 && at < grid.Rows.Count) { grid.ClearSelection(); grid.Rows[at].Selected = true; grid.CurrentCell = grid.Rows[at].Cells[0]; }
            grid.CellClick += (s, e) => { if (e.RowIndex >= 0) { ValueChosen = true; owner.ClosePopup(PopupCloseMode.Normal); } };
            grid.KeyDown += (s, e) => ValueChosen |= e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Enter;
            Controls.Add(grid);
            if (showFind) { Controls.Add(find); find.TextChanged += (s, e) => ApplyFind(); }
            EmbeddedControl = grid;
        }
        /// <summary>The find box (shown with showFind): its text filters the rows.</summary>
        protected TextBox FindBox => find;
        /// <summary>Shows the rows that hold the find text and passes the text on as the display filter.</summary>
        protected void ApplyFind() { Fill(find.Text); UpdateDisplayFilter(find.Text); }
        void Fill(string filter)
        {
            var owner = (LookUpEditBase)OwnerEdit; var dc = owner.Properties.DataController;
            grid.Rows.Clear(); rows.Clear();
            for (int i = 0; i < dc.ListSourceRowCount; i++)
            {
                var values = cols.Select(c => string.IsNullOrEmpty(c.Field) ? dc.GetListSourceRow(i) : dc.GetListSourceRowValue(i, c.Field)).ToArray();
                if (filter.Length > 0 && !values.Any(v => v != null && v.ToString().IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0)) continue;
                rows.Add(i);
                grid.Rows.Add(values.Select(v => v is DBNull ? null : v).ToArray());
            }
        }
        protected override object QueryResultValue()
        {
            var owner = (LookUpEditBase)OwnerEdit; var p = owner.Properties;
            if (!ValueChosen || grid.CurrentRow == null || grid.CurrentRow.Index < 0 || grid.CurrentRow.Index >= rows.Count) return owner.EditValue;
            int i = rows[grid.CurrentRow.Index];
            return string.IsNullOrEmpty(p.ValueField) ? p.DataController.GetListSourceRow(i) : p.DataController.GetListSourceRowValue(i, p.ValueField);
        }
    }

    /// <summary>The drop-down of grid look-ups; Controller is the editor's data controller.</summary>
    public class CustomBlogGridPopupForm : PopupLookUpGridForm
    {
        public CustomBlogGridPopupForm(LookUpEditBase owner, bool showFind) : base(owner, showFind) { }
        protected DevExpress.Data.DataController Controller => ((LookUpEditBase)OwnerEdit).Properties.DataController;
    }

    public class PopupGridLookUpEditForm : CustomBlogGridPopupForm
    {
        public PopupGridLookUpEditForm(GridLookUpEditBase ownerEdit) : this(ownerEdit, false) { }
        protected PopupGridLookUpEditForm(GridLookUpEditBase ownerEdit, bool showFind) : base(ownerEdit, showFind) { }
        /// <summary>The popup's grid view (the repository item's PopupView).</summary>
        public XtraGrid.Views.Grid.GridView View => (OwnerEdit as GridLookUpEditBase)?.Properties is RepositoryItemGridLookUpEditBase p ? p.View : null;
        public XtraGrid.Views.Grid.GridView GridView => View;
        protected virtual bool ShouldStoreGridLayout => true;
        /// <summary>The find text becomes the popup view's find filter.</summary>
        protected override void UpdateDisplayFilter(string displayFilter) => View?.ApplyFindFilter(displayFilter);
    }

    /// <summary>
    /// Holds the search popup that the repository item makes for it (CreateLookUpPopup), with the find box and the rows in
    /// the popup's layout: Find applies the find text, Clear empties it, Add new closes the drop-down and raises AddNewValue.
    /// </summary>
    public class PopupSearchLookUpEditForm : PopupGridLookUpEditForm
    {
        readonly XtraGrid.Editors.SearchEditLookUpPopup lookUpPopup;
        public PopupSearchLookUpEditForm(SearchLookUpEdit ownerEdit) : base(ownerEdit, true)
        {
            lookUpPopup = ownerEdit.Properties.MakeLookUpPopup(this);
            // The popup's layout places the find box and the rows.
            FindBox.Dock = EmbeddedControl.Dock = DockStyle.None;
            FindBox.Name = "teFind";
            lookUpPopup.lciLabelFind.Control = FindBox;
            lookUpPopup.lciGrid.Control = EmbeddedControl;
            lookUpPopup.Dock = DockStyle.Fill;
            Controls.Add(lookUpPopup);
            lookUpPopup.lc.GetControlByName("btFind").Click += (s, e) => ApplyFind();
            lookUpPopup.lc.GetControlByName("btClear").Click += (s, e) => FindBox.Text = "";
            FindBox.TextChanged += (s, e) => lookUpPopup.lc.GetControlByName("labelControl1").Text = ((DataGridView)EmbeddedControl).Rows.Count == 0 ? "No rows match the find text." : "";
            lookUpPopup.lc.GetControlByName("btAddNew").Click += (s, e) =>
            {
                var args = new AddNewValueEventArgs();
                ownerEdit.CancelPopup();
                ownerEdit.Properties.RaiseAddNewValue(ownerEdit, args);
                if (!args.Cancel && args.NewValue != null) ownerEdit.EditValue = args.NewValue;
            };
        }
        protected override void ShowingPopupForm() { base.ShowingPopupForm(); lookUpPopup.ShowPopup(); }
        public override void HidePopupForm() { base.HidePopupForm(); lookUpPopup.Dispose(); }
    }
}
