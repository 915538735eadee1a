// Stand-in for DevExpress XtraNavBar (not the real library): plain WinForms written from what this project calls.
// The bar shows each group as a header button followed by its item links as link labels; clicking a link raises LinkClicked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
    /// <summary>
    /// Imitates the DevExpress navigation bar in plain WinForms: any group or item change calls
    /// Rebuild, which throws away the generated controls and recreates them in a top-down flow
    /// panel. Rebuild keeps group control containers and reuses them rather than disposing them.
    /// BeginUpdate/EndUpdate and BeginInit/EndInit keep a nesting count, and only the last
    /// EndUpdate runs the deferred Rebuild. Header clicks toggle Expanded and make that group
    /// active. Views, paint styles, image lists, appearances and pane options are stored but never
    /// drawn, unlike DevExpress, which renders skins, icons and appearance settings.
    /// </summary>
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum SkinExplorerBarViewScrollStyle { Default, Buttons, ScrollBar }
    public enum NavPaneState { Expanded, Collapsed }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; }
    }

    public class NavPaneOptions
    {
        public int ExpandedWidth { get; set; } = 200;
        public NavPaneState NavPaneState { get; set; }
    }

    /// <summary>A view of the bar (all views draw alike here).</summary>
    public class BaseViewInfoRegistrator
    {
        public BaseViewInfoRegistrator(string viewName) { ViewName = viewName; }
        public string ViewName { get; }
    }
    public class NavBarViewCollection : IEnumerable<BaseViewInfoRegistrator>
    {
        readonly Dictionary<string, BaseViewInfoRegistrator> views = new Dictionary<string, BaseViewInfoRegistrator>();
        public BaseViewInfoRegistrator this[string name] { get { if (name == null) return null; if (!views.TryGetValue(name, out var v)) views[name] = v = new BaseViewInfoRegistrator(name); return v; } }
        public IEnumerator<BaseViewInfoRegistrator> GetEnumerator() => views.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NavElement : Component
    {
        string caption = "";
        public string Caption { get => caption; set { caption = value ?? ""; Changed(); } }
        public string Name { get; set; } = "";
        public string Hint { get; set; }
        public object Tag { get; set; }
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public NavElementImageOptions ImageOptions { get; } = new NavElementImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public NavBarControl NavBar { get; internal set; }
        internal virtual void Changed() => NavBar?.Rebuild();
        public override string ToString() => Caption;
    }
    public class NavElementImageOptions
    {
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class NavBarItem : NavElement
    {
        bool visible = true, enabled = true;
        public NavBarItem() { }
        public NavBarItem(string caption) { Caption = caption; }
        public bool Visible { get => visible; set { visible = value; Changed(); } }
        public bool Enabled { get => enabled; set { enabled = value; Changed(); } }
        public event NavBarLinkEventHandler LinkClicked;
        internal void RaiseLinkClicked(NavBarItemLink link) => LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link));
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; }
        public NavBarGroup Group { get; internal set; }
        public NavBarControl NavBar => Group?.NavBar;
        public string Caption => Item.Caption;
        public bool Visible => Item.Visible;
        public bool Enabled => Item.Enabled;
    }

    public class NavBarItemLinkCollection : CollectionBase, IEnumerable<NavBarItemLink>
    {
        readonly NavBarGroup group;
        public NavBarItemLinkCollection(NavBarGroup group) { this.group = group; }
        public NavBarItemLink this[int index] => (NavBarItemLink)InnerList[index];
        public NavBarItemLink Add(NavBarItem item)
        {
            var link = new NavBarItemLink(item) { Group = group };
            if (group.NavBar != null && !group.NavBar.Items.Contains(item)) group.NavBar.Items.Add(item);
            List.Add(link);
            return link;
        }
        public void AddRange(NavBarItemLink[] links) { foreach (var l in links) { l.Group = group; List.Add(l); } }
        public void Remove(NavBarItemLink link) => List.Remove(link);
        public void Sort(IComparer comparer) { InnerList.Sort(comparer); group.Changed(); }
        protected override void OnInsertComplete(int index, object value) => group.Changed();
        protected override void OnRemoveComplete(int index, object value) => group.Changed();
        protected override void OnClearComplete() => group.Changed();
        public new IEnumerator<NavBarItemLink> GetEnumerator() { foreach (NavBarItemLink l in InnerList) yield return l; }
        IEnumerator<NavBarItemLink> IEnumerable<NavBarItemLink>.GetEnumerator() => GetEnumerator();
    }

    public class NavBarGroupControlContainer : Panel
    {
        public NavBarGroupControlContainer() { }
        public NavBarControl NavBar => Parent as NavBarControl;
        public NavBarGroup OwnerGroup { get; internal set; }
    }

    public class NavBarGroup : NavElement
    {
        bool expanded, visible = true;
        NavBarGroupControlContainer container;
        public NavBarGroup() { ItemLinks = new NavBarItemLinkCollection(this); }
        public NavBarGroup(string caption) : this() { Caption = caption; }
        public NavBarItemLinkCollection ItemLinks { get; }
        public bool Expanded { get => expanded; set { expanded = value; Changed(); } }
        public bool Visible { get => visible; set { visible = value; Changed(); } }
        public NavBarGroupStyle GroupStyle { get; set; }
        public int GroupClientHeight { get; set; } = 80;
        public NavBarGroupControlContainer ControlContainer { get => container; set { container = value; if (value != null) value.OwnerGroup = this; Changed(); } }
        public event EventHandler ItemChanged;
        internal override void Changed() { ItemChanged?.Invoke(this, EventArgs.Empty); base.Changed(); }
    }

    public class NavBarGroupCollection : CollectionBase, IEnumerable<NavBarGroup>
    {
        readonly NavBarControl owner;
        public NavBarGroupCollection(NavBarControl owner) { this.owner = owner; }
        public NavBarGroup this[int index] => (NavBarGroup)InnerList[index];
        public NavBarGroup this[string caption] => this.FirstOrDefault(g => g.Caption == caption || g.Name == caption);
        public NavBarGroup Add() => Add(new NavBarGroup());
        public NavBarGroup Add(NavBarGroup group) { List.Add(group); return group; }
        public void AddRange(NavBarGroup[] groups) { foreach (var g in groups) Add(g); }
        public void Remove(NavBarGroup group) => List.Remove(group);
        public bool Contains(NavBarGroup group) => List.Contains(group);
        public int IndexOf(NavBarGroup group) => List.IndexOf(group);
        protected override void OnInsertComplete(int index, object value) { var g = (NavBarGroup)value; g.NavBar = owner; foreach (var l in g.ItemLinks) if (!owner.Items.Contains(l.Item)) owner.Items.Add(l.Item); owner.Rebuild(); }
        protected override void OnRemoveComplete(int index, object value) { ((NavBarGroup)value).NavBar = null; owner.Rebuild(); }
        protected override void OnClearComplete() => owner.Rebuild();
        public new IEnumerator<NavBarGroup> GetEnumerator() { foreach (NavBarGroup g in InnerList) yield return g; }
        IEnumerator<NavBarGroup> IEnumerable<NavBarGroup>.GetEnumerator() => GetEnumerator();
    }

    public class NavBarItemCollection : CollectionBase, IEnumerable<NavBarItem>
    {
        readonly NavBarControl owner;
        public NavBarItemCollection(NavBarControl owner) { this.owner = owner; }
        public NavBarItem this[int index] => (NavBarItem)InnerList[index];
        public NavBarItem Add() => Add(new NavBarItem());
        public NavBarItem Add(NavBarItem item) { if (!List.Contains(item)) List.Add(item); return item; }
        public void AddRange(NavBarItem[] items) { foreach (var i in items) Add(i); }
        public bool Contains(NavBarItem item) => List.Contains(item);
        public void Remove(NavBarItem item) => List.Remove(item);
        protected override void OnInsertComplete(int index, object value) => ((NavBarItem)value).NavBar = owner;
        public new IEnumerator<NavBarItem> GetEnumerator() { foreach (NavBarItem i in InnerList) yield return i; }
        IEnumerator<NavBarItem> IEnumerable<NavBarItem>.GetEnumerator() => GetEnumerator();
    }

    public class NavBarControl : Panel, ISupportInitialize
    {
        /// <summary>The border: none for NoBorder, else a single line.</summary>
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default;
            set => base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }
        NavBarGroup activeGroup;
        int lockCount;
        readonly FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        public NavBarControl()
        {
            Groups = new NavBarGroupCollection(this);
            Items = new NavBarItemCollection(this);
            Controls.Add(flow);
            flow.SizeChanged += (s, e) => { foreach (Control c in flow.Controls) c.Width = Math.Max(10, flow.ClientSize.Width - 6); };
        }
        public NavBarGroupCollection Groups { get; }
        public NavBarItemCollection Items { get; }
        public NavBarGroup ActiveGroup
        {
            get => activeGroup ?? Groups.FirstOrDefault(g => g.Visible);
            set { if (activeGroup == value) return; activeGroup = value; if (value != null) value.Expanded = true; Rebuild(); }
        }
        public BaseViewInfoRegistrator View { get; set; }
        public NavBarViewCollection AvailableNavBarViews { get; } = new NavBarViewCollection();
        public bool IsDesignMode => DesignMode;
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public NavPaneOptions OptionsNavPane { get; } = new NavPaneOptions();
        public SkinExplorerBarViewScrollStyle SkinExplorerBarViewScrollStyle { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public NavBarAppearances Appearance { get; } = new NavBarAppearances();
        public bool StoreDefaultPaintStyleName { get; set; }
        public string ContentButtonHint { get; set; }
        public int ExplorerBarGroupInterval { get; set; } = 3;
        public int ExplorerBarGroupOuterIndent { get; set; } = 3;
        public int NavigationPaneMaxVisibleGroups { get; set; } = -1;

        public event NavBarLinkEventHandler LinkClicked;

        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (lockCount > 0 && --lockCount == 0) Rebuild(); }
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        /// <summary>
        /// ResetStyles has an empty body in this stub, so no appearance or style setting changes.
        /// </summary>
        public void ResetStyles() { }

        /// <summary>Rebuilds the shown group headers and links.</summary>
        internal void Rebuild()
        {
            if (lockCount > 0) return;
            flow.SuspendLayout();
            foreach (Control c in flow.Controls.Cast<Control>().ToList()) if (!(c is NavBarGroupControlContainer)) c.Dispose(); else flow.Controls.Remove(c);
            int w = Math.Max(10, flow.ClientSize.Width - 6);
            foreach (var g in Groups.Where(g => g.Visible))
            {
                var header = new Button { Text = g.Caption, Width = w, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft, Tag = g };
                header.Click += (s, e) => { g.Expanded = !g.Expanded; ActiveGroup = g; };
                flow.Controls.Add(header);
                if (!g.Expanded) continue;
                if (g.GroupStyle == NavBarGroupStyle.ControlContainer && g.ControlContainer != null)
                {
                    g.ControlContainer.Width = w; g.ControlContainer.Height = g.GroupClientHeight;
                    flow.Controls.Add(g.ControlContainer);
                    continue;
                }
                foreach (var link in g.ItemLinks.Where(l => l.Visible))
                {
                    // Only the caption and the enabled and visible states reach the label; this
                    // stub never draws the item's images or image indexes, unlike DevExpress,
                    // which shows link icons.
                    var label = new LinkLabel { Text = link.Caption, Width = w - 12, Enabled = link.Enabled, Margin = new System.Windows.Forms.Padding(15, 2, 3, 2), AutoSize = false, Height = 22, Tag = link }; // Mono clips a LinkLabel's text by its left padding
                    var l = link;
                    label.LinkClicked += (s, e) => { l.Item.RaiseLinkClicked(l); LinkClicked?.Invoke(this, new NavBarLinkEventArgs(l)); };
                    flow.Controls.Add(label);
                }
            }
            flow.ResumeLayout();
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is NavBarGroupControlContainer c && e.Control.Parent == this) { Controls.Remove(c); }
        }
    }

    public class NavBarAppearances
    {
        public AppearanceObject Background { get; } = new AppearanceObject();
        public AppearanceObject Item { get; } = new AppearanceObject();
    }
}
