// Stand-in for DevExpress XtraGrid views (not the real library): plain WinForms written from what this project calls.
// A view describes how its GridControl's DataGridView shows the bound rows; row handles are positions in the shown list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ViewAppearances
    {
        readonly Dictionary<string, AppearanceObject> items = new Dictionary<string, AppearanceObject>();
        protected AppearanceObject Get(string name) { if (!items.TryGetValue(name, out var a)) items[name] = a = new AppearanceObject { Name = name }; return a; }
        public AppearanceObject this[string name] => Get(name);
        public AppearanceObject ViewCaption => Get("ViewCaption");
        public AppearanceObject Empty => Get("Empty");
    }

    public class OptionsLayoutGridColumns { public bool AddNewColumns { get; set; } = true; public bool RemoveOldColumns { get; set; } = true; public bool StoreAllOptions { get; set; } public bool StoreAppearance { get; set; } }
    public class OptionsLayoutGrid : OptionsLayoutBase
    {
        public OptionsLayoutGridColumns Columns { get; } = new OptionsLayoutGridColumns();
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public bool StoreFormatRules { get; set; }
    }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public bool FocusLeaveOnTab { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public bool SmartVertScrollBar { get; set; } = true;
    }
    public class ColumnViewOptionsView
    {
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public bool EnableTransparentBackColor { get; set; }
        public DevExpress.XtraEditors.FilterCriteriaDisplayStyle FilterCriteriaDisplayStyle { get; set; }
    }
    public class ColumnViewOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool InvertSelection { get; set; }
    }
    public class ColumnViewOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
        public bool ShowAllTableValuesInFilterPopup { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowCustomFunctions { get; set; }
        public DevExpress.XtraEditors.FilterEditorViewMode DefaultFilterEditorView { get; set; }
        public DefaultBoolean FilterEditorAggregateEditing { get; set; }
        public bool FilterEditorUseMenuForOperandsAndOperators { get; set; } = true;
    }
    public class ColumnViewOptionsFind { public string FindNullPrompt { get; set; } public FindMode FindMode { get; set; } public DevExpress.XtraGrid.Views.Grid.GridFindPanelLocation FindPanelLocation { get; set; } public bool ShowCloseButton { get; set; } = true; public bool ShowFindButton { get; set; } = true; public bool ShowClearButton { get; set; } = true; }
    public enum FindMode { Default, Always, FindClick }

    /// <summary>Base of all views: the grid it belongs to, its name, updating and the plain control events.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        GridControl gridControl;
        int updateCount, dataUpdateCount;
        DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel;

        protected BaseView() { }

        [Browsable(false)] public GridControl GridControl { get => gridControl; set => SetGridControlCore(value); }
        internal void SetGridControlCore(GridControl grid) { if (gridControl != grid) SetGridControl(grid); }
        protected virtual void SetGridControl(GridControl newControl)
        {
            var prev = gridControl;
            gridControl = newControl;
            if (newControl != null && !newControl.ViewCollection.Contains(this)) newControl.ViewCollection.Add(this);
            OnGridControlChanged(prev);
        }
        protected virtual void OnGridControlChanged(GridControl prevControl) { }
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public string ViewCaption { get; set; } = "";
        public BorderStyles BorderStyle { get; set; }
        public BaseInfoRegistrator Registrator { get; internal set; }
        protected internal virtual string ViewName => "BaseView";
        public string BaseInfoName => ViewName;
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => lookAndFeel ?? (lookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(this));
        public virtual bool IsFocusedView => gridControl != null && gridControl.FocusedView == this;
        public bool IsLoading => updateCount > 0 || (gridControl?.IsLoading ?? false);
        public bool IsDisposing { get; private set; }
        public bool IsInitialized => gridControl != null && !IsLoading;
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public object DataSource => gridControl?.DataSource;
        public DevExpress.Data.BaseGridController DataController => dataController ?? (dataController = CreateDataController());
        DevExpress.Data.BaseGridController dataController;
        protected virtual DevExpress.Data.BaseGridController CreateDataController() => IsServerModeSource
            ? new DevExpress.Data.AsyncServerModeDataController() : (DevExpress.Data.BaseGridController)new DevExpress.Data.CurrencyDataController();
        /// <summary>As the real view, a view bound to a server-mode source (XPO's instant feedback) has a server-mode controller over it.</summary>
        bool IsServerModeSource => GridControl?.DataSource is DevExpress.Xpo.XPInstantFeedbackSource;
        internal void OnGridDataSourceChanged()
        {
            if (DataController.IsServerMode != IsServerModeSource) dataController = null;
            if (IsServerModeSource) DataController.DataSource = GridControl.DataSource;
        }
        internal DataGridView Grid => gridControl?.Grid;

        public event EventHandler Click, DoubleClick, Layout, DataSourceChanged;
        public event KeyEventHandler KeyDown, KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown, MouseUp, MouseMove, MouseWheel;
        public event EventHandler GotFocus, LostFocus;
        internal void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
        internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        internal void RaiseKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);
        internal void RaiseKeyPress(KeyPressEventArgs e) => KeyPress?.Invoke(this, e);
        internal void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        internal void RaiseMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
        protected void RaiseDataSourceChanged() => DataSourceChanged?.Invoke(this, EventArgs.Empty);

        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate() { if (updateCount > 0 && --updateCount == 0) LayoutChanged(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public virtual void BeginDataUpdate() => dataUpdateCount++;
        public virtual void EndDataUpdate() { if (dataUpdateCount > 0 && --dataUpdateCount == 0) RefreshData(); }
        public virtual void BeginInit() => updateCount++;
        public virtual void EndInit() => EndUpdate();
        public virtual void BeginSort() => BeginUpdate();
        public virtual void EndSort() => EndUpdate();
        public bool IsUpdateLocked => updateCount > 0;
        protected bool IsDataUpdateLocked => dataUpdateCount > 0;
        public virtual void LayoutChanged() { if (updateCount == 0) { OnLayoutChangedCore(); Layout?.Invoke(this, EventArgs.Empty); } }
        protected virtual void OnLayoutChangedCore() { }
        public virtual void RefreshData() { if (dataUpdateCount == 0) gridControl?.RefreshDataSource(); }
        public void Invalidate() => Grid?.Invalidate();
        public void InvalidateRect(Rectangle r) => Grid?.Invalidate(r);
        public bool Focus() => Grid?.Focus() ?? false;
        public virtual void PopulateColumns() { }
        protected virtual void OnLoaded() { }
        protected virtual void OnVisibleChanged() { }
        internal void RaiseVisibleChanged() => OnVisibleChanged();
        internal void RaiseLoaded() => OnLoaded();
        protected virtual void ShowDataControllerErrorPanel(string error) { if (!string.IsNullOrEmpty(error)) System.Diagnostics.Trace.WriteLine(error); }
        /// <summary>
        /// Only the grid control's wait cursor changes in this stub, where DevExpress shows an
        /// animated loading panel over the view.
        /// </summary>
        public void ShowLoadingPanel() { if (gridControl != null) gridControl.UseWaitCursor = true; }
        public void HideLoadingPanel() { if (gridControl != null) gridControl.UseWaitCursor = false; }
        public virtual object GetRow(int rowHandle) => null;
        public virtual int FocusedRowHandle { get => GridControl.InvalidRowHandle; set { } }
        public virtual int GetDataSourceRowIndex(int rowHandle) => -1;
        public bool IsServerMode => DataController.IsServerMode;
        public virtual bool PostEditor() => true;
        public event EventHandler RowCountChanged;
        protected void RaiseRowCountChanged() => RowCountChanged?.Invoke(this, EventArgs.Empty);
        public object Images { get; set; }
        public virtual object CreateExportLink(object provider) => new DevExpress.XtraGrid.Export.GridViewExportLink(this as DevExpress.XtraGrid.Views.Grid.GridView, provider);
        /// <summary>
        /// Assign copies only Name here and ignores copyEvents, while DevExpress copies the view's
        /// settings and, when copyEvents is true, its event handlers as well.
        /// </summary>
        public virtual void Assign(BaseView v, bool copyEvents) { Name = v.Name; }
        public BaseView CreateInstance() => (BaseView)Activator.CreateInstance(GetType());
        /// <summary>
        /// Both are empty in this stub: no preview window opens and nothing reaches a printer,
        /// where DevExpress builds a printable document from the view for them.
        /// </summary>
        public void ShowPrintPreview() { }
        public void Print() { }
        /// <summary>
        /// These base versions write no file in this stub, where DevExpress writes the view's rows
        /// to an XLSX or CSV file at the given path.
        /// </summary>
        public virtual void ExportToXlsx(string path) { }
        public virtual void ExportToCsv(string path) { }

        // Layout (de)serialisation through an XtraSerializer: the properties marked [XtraSerializableProperty] (columns, filter).
        public virtual void SaveLayoutToStream(Stream stream) => SaveLayoutToStream(stream, OptionsLayout);
        public virtual void SaveLayoutToStream(Stream stream, OptionsLayoutBase options) => SaveLayoutCore(new DevExpress.Utils.Serializing.XmlXtraSerializer(), stream, options);
        public virtual void SaveLayoutToXml(string path) => SaveLayoutToXml(path, OptionsLayout);
        public virtual void SaveLayoutToXml(string path, OptionsLayoutBase options) => SaveLayoutCore(new DevExpress.Utils.Serializing.XmlXtraSerializer(), path, options);
        public virtual void RestoreLayoutFromStream(Stream stream) => RestoreLayoutFromStream(stream, OptionsLayout);
        public virtual void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options) => RestoreLayoutCore(new DevExpress.Utils.Serializing.XmlXtraSerializer(), stream, options);
        public virtual void RestoreLayoutFromXml(string path) => RestoreLayoutFromXml(path, OptionsLayout);
        public virtual void RestoreLayoutFromXml(string path, OptionsLayoutBase options) => RestoreLayoutCore(new DevExpress.Utils.Serializing.XmlXtraSerializer(), path, options);
        /// <summary>
        /// The registry variants save and read nothing in this stub, where DevExpress keeps the
        /// layout under the given Windows registry key.
        /// </summary>
        public virtual void SaveLayoutToRegistry(string path) { }
        public virtual void RestoreLayoutFromRegistry(string path) { }
        protected virtual void SaveLayoutCore(DevExpress.Utils.Serializing.XtraSerializer serializer, object path, OptionsLayoutBase options)
        {
            if (path is Stream s) serializer.SerializeObject(this, s, ViewName, options);
            else if (path is string f) serializer.SerializeObject(this, f, ViewName, options);
        }
        protected virtual void RestoreLayoutCore(DevExpress.Utils.Serializing.XtraSerializer serializer, object path, OptionsLayoutBase options)
        {
            BeginUpdate();
            try
            {
                if (path is Stream s) serializer.DeserializeObject(this, s, ViewName, options);
                else if (path is string f) serializer.DeserializeObject(this, f, ViewName, options);
            }
            finally { EndUpdate(); }
            // restoredVersion is always null in this stub, where DevExpress passes on the layout
            // version read from the saved layout.
            OnEndDeserializing(null);
            OnLayoutRestored();
        }
        /// <summary>Runs after a layout was read into the view.</summary>
        protected virtual void OnEndDeserializing(string restoredVersion) { }
        protected virtual void OnLayoutRestored() { }

        protected override void Dispose(bool disposing) { IsDisposing = true; base.Dispose(disposing); }
    }
}
