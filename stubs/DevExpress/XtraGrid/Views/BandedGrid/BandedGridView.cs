// Stand-in for DevExpress XtraGrid banded views (not the real library): plain WinForms written from what this project calls.
// Bands only group column headers; the rows show the band columns side by side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class OptionsBand
    {
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowHotTrack { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
    }
    public class BandedGridOptionsView : GridOptionsView { public bool ShowBands { get; set; } = true; }

    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; internal set; }
        public int RowIndex { get; set; }
        public bool AutoFillDown { get; set; }
        public int RowCount { get; set; } = 1;
    }

    public class BandedGridColumnCollection : GridColumnCollection
    {
        public BandedGridColumnCollection(BandedGridView view) : base(view) { }
        public new BandedGridColumn this[int index] => (BandedGridColumn)base[index];
        public new BandedGridColumn this[string fieldName] => (BandedGridColumn)base[fieldName];
        public new BandedGridColumn AddField(string fieldName) => (BandedGridColumn)base.AddField(fieldName);
        public void AddRange(BandedGridColumn[] columns) { foreach (var c in columns) Add(c); }
    }

    public class GridBandColumnCollection : List<BandedGridColumn>
    {
        readonly GridBand band;
        public GridBandColumnCollection(GridBand band) { this.band = band; }
        public new void Add(BandedGridColumn c) { c.OwnerBand = band; base.Add(c); band.View?.Columns.Add(c); }
        public void AddRange(BandedGridColumn[] cs) { foreach (var c in cs) Add(c); }
    }

    public class GridBand
    {
        public GridBand() { Columns = new GridBandColumnCollection(this); Children = new GridBandCollection(null, this); }
        public string Caption { get; set; } = "";
        public string Name { get; set; } = "";
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public int VisibleIndex { get; set; }
        public bool Visible { get; set; } = true;
        public bool AutoFillDown { get; set; }
        public int RowCount { get; set; } = 1;
        public object Tag { get; set; }
        public FixedStyle Fixed { get; set; }
        public OptionsBand OptionsBand { get; } = new OptionsBand();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public ColumnImageOptions ImageOptions { get; } = new ColumnImageOptions();
        public GridBandColumnCollection Columns { get; }
        public GridBandCollection Children { get; }
        public GridBand ParentBand { get; internal set; }
        public BandedGridView View { get; internal set; }
    }

    public class GridBandCollection : List<GridBand>
    {
        readonly BandedGridView view; readonly GridBand parent;
        public GridBandCollection(BandedGridView view, GridBand parent) { this.view = view; this.parent = parent; }
        public new GridBand Add(GridBand band) { band.View = view ?? parent?.View; band.ParentBand = parent; base.Add(band); return band; }
        public GridBand AddBand(string caption) => Add(new GridBand { Caption = caption });
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        public GridBand this[string name] => this.FirstOrDefault(b => b.Name == name || b.Caption == name);
    }

    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this, null); }
        public BandedGridView(GridControl grid) : this() { GridControl = grid; }
        protected internal override string ViewName => "BandedGridView";
        protected override GridColumnCollection CreateColumnCollection() => new BandedGridColumnCollection(this);
        protected internal override GridColumn CreateColumnCore() => new BandedGridColumn();
        public new BandedGridColumnCollection Columns => (BandedGridColumnCollection)base.Columns;
        public GridBandCollection Bands { get; }
        public new BandedGridOptionsView OptionsView { get; } = new BandedGridOptionsView();
    }

    /// <summary>
    /// Only the view name differs from BandedGridView in this stub; in DevExpress this is the view
    /// that can lay a band's columns out in several rows by their RowIndex.
    /// </summary>
    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView() { }
        public AdvBandedGridView(GridControl grid) : this() { GridControl = grid; }
        protected internal override string ViewName => "AdvBandedGridView";
    }
}
