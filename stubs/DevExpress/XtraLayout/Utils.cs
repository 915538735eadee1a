// Stand-in for DevExpress XtraLayout utilities (not the real library): plain .NET written from what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public enum LayoutType { Horizontal, Vertical }
    public enum LayoutMode { Regular, Flow, Table }

    /// <summary>Inner spacing of a layout item, in pixels.</summary>
    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int All { get => Left == Right && Left == Top && Left == Bottom ? Left : -1; set { Left = Right = Top = Bottom = value; } }
        public int Width => Left + Right;
        public int Height => Top + Bottom;
        public static readonly Padding Empty = new Padding(0);
        public static bool operator ==(Padding a, Padding b) => a.Left == b.Left && a.Right == b.Right && a.Top == b.Top && a.Bottom == b.Bottom;
        public static bool operator !=(Padding a, Padding b) => !(a == b);
        public override bool Equals(object obj) => obj is Padding p && p == this;
        public override int GetHashCode() => Left ^ (Right << 8) ^ (Top << 16) ^ (Bottom << 24);
        public static implicit operator System.Windows.Forms.Padding(Padding p) => new System.Windows.Forms.Padding(p.Left, p.Top, p.Right, p.Bottom);
    }

    /// <summary>The items of a layout group.</summary>
    public class BaseItemCollection : CollectionBase, IEnumerable<BaseLayoutItem>
    {
        public BaseItemCollection() { }
        public BaseItemCollection(IEnumerable<BaseLayoutItem> items) { foreach (var i in items) InnerList.Add(i); }
        public BaseLayoutItem this[int index] => (BaseLayoutItem)List[index];
        public BaseLayoutItem this[string name] => this.FirstOrDefault(i => i.Name == name);
        public int ItemCount => Count;
        public virtual int Add(BaseLayoutItem item) => List.Contains(item) ? List.IndexOf(item) : List.Add(item);
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(BaseLayoutItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(BaseLayoutItem item) => List.Contains(item);
        public int IndexOf(BaseLayoutItem item) => List.IndexOf(item);
        public BaseLayoutItem FindByName(string name) => this[name];
        public BaseLayoutItem[] ToArray() => this.ToList().ToArray();
        public new IEnumerator<BaseLayoutItem> GetEnumerator() { foreach (BaseLayoutItem i in InnerList) yield return i; }
        IEnumerator<BaseLayoutItem> IEnumerable<BaseLayoutItem>.GetEnumerator() => GetEnumerator();
    }

    public class LayoutGroupItemCollection : BaseItemCollection
    {
        readonly LayoutGroup owner;
        public LayoutGroupItemCollection(LayoutGroup owner) { this.owner = owner; }
        public override int Add(BaseLayoutItem item) { var r = base.Add(item); item.SetParent(owner); item.PassOwner(owner.Owner); owner.OnItemsChanged(); return r; }
        protected override void OnRemoveComplete(int index, object value) { ((BaseLayoutItem)value).SetParent(null); owner.OnItemsChanged(); }
        protected override void OnClearComplete() => owner.OnItemsChanged();
    }

}
