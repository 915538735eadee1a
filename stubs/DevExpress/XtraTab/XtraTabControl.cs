// Stand-in for DevExpress XtraTab (not the real library): plain WinForms TabControl/TabPage written from what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
    [Flags] public enum TabButtons { None = 0, Prev = 1, Next = 2, Close = 4, Default = 8 }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageCancelEventHandler(object sender, TabPageCancelEventArgs e);
    public class TabPageCancelEventArgs : CancelEventArgs
    {
        public TabPageCancelEventArgs(XtraTabPage page, TabControlAction action) { Page = page; Action = action; }
        public XtraTabPage Page { get; }
        public TabControlAction Action { get; }
    }
    public enum TabControlAction { Selecting, Selected, Deselecting, Deselected }

    public delegate void TabHeaderCustomDrawEventHandler(object sender, TabHeaderCustomDrawEventArgs e);
    public class TabHeaderCustomDrawEventArgs : EventArgs
    {
        readonly Action drawBackground, drawText;
        public TabHeaderCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, TabHeaderInfo tabHeaderInfo, Action drawBackground, Action drawText)
        { Cache = cache; Bounds = bounds; TabHeaderInfo = tabHeaderInfo; this.drawBackground = drawBackground; this.drawText = drawText; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache?.Graphics;
        public Rectangle Bounds { get; }
        public TabHeaderInfo TabHeaderInfo { get; }
        public bool Handled { get; set; }
        public void DefaultDrawBackground() => drawBackground?.Invoke();
        public void DefaultDrawText() => drawText?.Invoke();
    }

    /// <summary>What a tab header shows: its page and state.</summary>
    public class TabHeaderInfo
    {
        public TabHeaderInfo(object page, ObjectState state) { Page = page; PageState = state; }
        public object Page { get; }
        public ObjectState PageState { get; }
    }

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class XtraTabPageImageOptions
    {
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class XtraTabPage : TabPage
    {
        bool pageVisible = true;
        public XtraTabPage() { UseVisualStyleBackColor = true; }
        public override string Text { get => base.Text; set => base.Text = value; }
        public bool PageEnabled { get => Enabled; set => Enabled = value; }
        public bool PageVisible
        {
            get => pageVisible;
            set { if (pageVisible == value) return; pageVisible = value; (TabControl as XtraTabControl)?.OnPageVisibleChanged(this); }
        }
        /// <summary>
        /// Image settings are kept but never passed to the WinForms TabPage, so no header image
        /// appears, unlike DevExpress, which draws the image on the tab header.
        /// </summary>
        public XtraTabPageImageOptions ImageOptions { get; } = new XtraTabPageImageOptions();
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public PageAppearance Appearance { get; } = new PageAppearance();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public string Tooltip { get => ToolTipText; set => ToolTipText = value; }
        public DevExpress.Utils.SuperToolTip SuperTip { get; set; }
        /// <summary>
        /// No close button is drawn in this stub, so this value has no effect, unlike DevExpress,
        /// where it shows or hides the page's close button.
        /// </summary>
        public DefaultBoolean ShowCloseButton { get; set; }
        public XtraTabControl TabControl => Parent as XtraTabControl ?? owner;
        internal XtraTabControl owner;
    }

    /// <summary>The pages of a tab control, hidden pages included.</summary>
    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        readonly XtraTabControl control;
        internal readonly List<XtraTabPage> All = new List<XtraTabPage>();
        public XtraTabPageCollection(XtraTabControl control) { this.control = control; }
        public XtraTabControl TabControl => control;
        public int Count => All.Count;
        public XtraTabPage this[int index] => All[index];
        public XtraTabPage this[string name] => All.FirstOrDefault(p => p.Name == name);
        public XtraTabPage Add() => Add("");
        public XtraTabPage Add(string text) { var p = new XtraTabPage { Text = text }; Add(p); return p; }
        public void Add(XtraTabPage page) { if (All.Contains(page)) return; All.Add(page); page.owner = control; control.SyncPages(); }
        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Add(p); }
        public void Insert(int index, XtraTabPage page) { All.Insert(Math.Min(index, All.Count), page); page.owner = control; control.SyncPages(); }
        public void Remove(XtraTabPage page) { if (All.Remove(page)) { control.BaseTabPages.Remove(page); control.SyncPages(); } }
        public void RemoveAt(int index) => Remove(All[index]);
        public void Clear() { All.Clear(); control.BaseTabPages.Clear(); }
        public bool Contains(XtraTabPage page) => All.Contains(page);
        public int IndexOf(XtraTabPage page) => All.IndexOf(page);
        public void Move(int newIndex, XtraTabPage page) { All.Remove(page); All.Insert(Math.Min(newIndex, All.Count), page); control.SyncPages(); }
        public IEnumerator<XtraTabPage> GetEnumerator() => All.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage lastSelected, pendingSelected;
        int updateCount;
        bool syncing;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            DrawMode = TabDrawMode.Normal;
        }
        internal TabPageCollection BaseTabPages => base.TabPages;
        public new XtraTabPageCollection TabPages { get; }
        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set { if (value != null && base.TabPages.Contains(value)) SelectedTab = value; else pendingSelected = value; }
        }
        public int SelectedTabPageIndex
        {
            get => SelectedTabPage == null ? -1 : TabPages.IndexOf(SelectedTabPage);
            set { if (value >= 0 && value < TabPages.Count) SelectedTabPage = TabPages[value]; }
        }
        /// <summary>
        /// Kept but never applied to drawing here, whereas DevExpress uses these appearance
        /// settings for headers and pages.
        /// </summary>
        public new AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// Stored only; nothing draws the border from it here, unlike DevExpress.
        /// </summary>
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public TabHeaderLocation HeaderLocation { get => (TabHeaderLocation)(int)Alignment; set => Alignment = (TabAlignment)(int)value; }
        /// <summary>
        /// Stored only: this stub draws no header buttons, while DevExpress shows the previous,
        /// next and close buttons these flags select.
        /// </summary>
        public TabButtons HeaderButtons { get; set; }
        public DefaultBoolean MultiLine { get => base.Multiline ? DefaultBoolean.True : DefaultBoolean.False; set => base.Multiline = value == DefaultBoolean.True; }
        public object Images { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);

        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event TabPageCancelEventHandler Selecting;

        /// <summary>
        /// Pages with PageVisible false are taken out of the base WinForms collection, since a
        /// WinForms TabPage header cannot be hidden otherwise; DevExpress keeps hidden pages among
        /// its pages and just leaves out their headers.
        /// </summary>
        internal void SyncPages()
        {
            if (syncing || updateCount > 0) return;
            syncing = true;
            try
            {
                var want = TabPages.All.Where(p => p.PageVisible).ToList();
                for (int i = 0; i < want.Count; i++)
                {
                    var cur = base.TabPages.IndexOf(want[i]);
                    if (cur == i) continue;
                    if (cur >= 0) base.TabPages.RemoveAt(cur);
                    base.TabPages.Insert(i, want[i]);
                }
                while (base.TabPages.Count > want.Count) base.TabPages.RemoveAt(want.Count);
            }
            finally { syncing = false; }
            if (pendingSelected != null && base.TabPages.Contains(pendingSelected)) { var p = pendingSelected; pendingSelected = null; SelectedTab = p; }
        }
        internal void OnPageVisibleChanged(XtraTabPage p) => SyncPages();

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!syncing && e.Control is XtraTabPage p && !TabPages.Contains(p)) { TabPages.All.Add(p); p.owner = this; }
        }
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (syncing) return;
            var next = e.TabPage as XtraTabPage;
            if (next != null && !next.PageEnabled) { e.Cancel = true; return; }
            var args = new TabPageChangingEventArgs(lastSelected, next);
            SelectedPageChanging?.Invoke(this, args);
            if (args.Cancel) { e.Cancel = true; return; }
            var c = new TabPageCancelEventArgs(next, TabControlAction.Selecting);
            Selecting?.Invoke(this, c);
            e.Cancel = c.Cancel;
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var prev = lastSelected;
            lastSelected = SelectedTabPage;
            if (!syncing && prev != lastSelected) OnSelectedPageChanged(this, new ViewInfoTabPageChangedEventArgs(prev, lastSelected));
        }
        protected virtual void OnSelectedPageChanged(object sender, ViewInfoTabPageChangedEventArgs e) => SelectedPageChanged?.Invoke(this, e);
        /// <summary>
        /// Only page headers are hit-tested in this stub, so a point on header buttons or the page
        /// area gives None, whereas DevExpress reports PageHeaderButtons and PageClient for them.
        /// </summary>
        public XtraTabHitInfo CalcHitInfo(Point pt)
        {
            var hi = new XtraTabHitInfo { HitPoint = pt };
            for (int i = 0; i < base.TabPages.Count; i++)
                if (GetTabRect(i).Contains(pt)) { hi.Page = base.TabPages[i] as XtraTabPage; hi.HitTest = XtraTabHitTest.PageHeader; }
            return hi;
        }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) SyncPages(); }
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        public void MakePageVisible(XtraTabPage page) => SelectedTabPage = page;
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    public enum XtraTabHitTest { None, PageHeader, PageHeaderButtons, PageClient }
    public class XtraTabHitInfo
    {
        public Point HitPoint { get; set; }
        public XtraTabPage Page { get; set; }
        public XtraTabHitTest HitTest { get; set; }
        public bool IsValid => HitTest != XtraTabHitTest.None;
    }
    public class ViewInfoTabPageChangedEventArgs : TabPageChangedEventArgs
    {
        public ViewInfoTabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
    }
    public class ClosePageButtonEventArgs : EventArgs
    {
        public ClosePageButtonEventArgs(XtraTabPage page, XtraTabPage prevPage) { Page = page; PrevPage = prevPage; }
        public XtraTabPage Page { get; }
        public XtraTabPage PrevPage { get; }
    }
}
