// Stand-in for DevExpress XtraTreeList (not the real library): plain WinForms written from what this project calls.
// The tree list shows its nodes in a TreeView (first column's text); column headers are painted above it through CustomDrawColumnHeader.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Name { get; set; } = "";
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; }
        public int Width { get; set; } = 100;
        public int AbsoluteIndex { get; internal set; }
        /// <summary>
        /// SortOrder is only stored in this stub and never reorders the nodes, unlike DevExpress,
        /// where setting it sorts the tree by that column.
        /// </summary>
        public SortOrder SortOrder { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }
    public class TreeListColumnCollection : List<TreeListColumn>
    {
        public new void Add(TreeListColumn c) { c.AbsoluteIndex = Count; base.Add(c); }
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName, Caption = fieldName }; Add(c); return c; }
        public void AddRange(TreeListColumn[] cs) { foreach (var c in cs) Add(c); }
        public TreeListColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }
}

namespace DevExpress.XtraTreeList
{
    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);
    public class CustomDrawColumnHeaderEventArgs : EventArgs
    {
        public CustomDrawColumnHeaderEventArgs(GraphicsCache cache, Rectangle bounds, TreeListColumn column, bool pressed, AppearanceObject appearance)
        { Cache = cache; Bounds = bounds; Column = column; Pressed = pressed; Appearance = appearance; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public Rectangle Bounds { get; }
        public TreeListColumn Column { get; }
        public bool Pressed { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }

    public class TreeList : UserControl
    {
        const int HeaderHeight = 20;
        readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, BorderStyle = BorderStyle.None };
        readonly Panel header = new Panel { Dock = DockStyle.Top, Height = HeaderHeight };

        public TreeList()
        {
            Controls.Add(tree);
            Controls.Add(header);
            header.Paint += PaintHeader;
        }
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        /// <summary>
        /// Nodes are WinForms TreeNode objects of the inner TreeView, which shows one text per
        /// node, unlike DevExpress, whose TreeListNode objects hold a value for every column.
        /// </summary>
        public TreeNodeCollection Nodes => tree.Nodes;
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;
        public void ExpandAll() => tree.ExpandAll();
        public void CollapseAll() => tree.CollapseAll();
        public void BeginUpdate() => tree.BeginUpdate();
        public void EndUpdate() { tree.EndUpdate(); header.Invalidate(); }

        void PaintHeader(object sender, PaintEventArgs e)
        {
            int x = 0;
            var cache = new GraphicsCache(e.Graphics);
            foreach (var c in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                var b = new Rectangle(x, 0, c.Width, HeaderHeight);
                var args = new CustomDrawColumnHeaderEventArgs(cache, b, c, false, c.AppearanceHeader);
                CustomDrawColumnHeader?.Invoke(this, args);
                if (!args.Handled)
                {
                    ControlPaint.DrawButton(e.Graphics, b, ButtonState.Flat);
                    TextRenderer.DrawText(e.Graphics, c.Caption, Font, Rectangle.Inflate(b, -4, 0), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                }
                x += c.Width;
            }
        }
    }
}
