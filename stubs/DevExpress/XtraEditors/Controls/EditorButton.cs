// Stand-in for DevExpress XtraEditors.Controls buttons and item lists (not the real library): plain .NET written from what this project calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A list that raises Changed when its items change (once after BeginUpdate/EndUpdate).</summary>
    public class ChangedCollection<T> : Collection<T>
    {
        int lockCount;
        public event EventHandler CollectionChanged;
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (--lockCount <= 0) { lockCount = 0; OnChanged(); } }
        protected void OnChanged() { if (lockCount == 0) { CollectionChanged?.Invoke(this, EventArgs.Empty); ListChanged?.Invoke(this, new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.Reset, -1)); } }
        public void AddRange(IEnumerable<T> items) { BeginUpdate(); foreach (var i in items) Add(i); EndUpdate(); }
        public bool IsEmpty => Count == 0;
        public T[] ToArray() { var a = new T[Count]; CopyTo(a, 0); return a; }
        public event System.ComponentModel.ListChangedEventHandler ListChanged;
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }

    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get => svg; set => svg = value; }
        DevExpress.Utils.Svg.SvgImage svg;
        public Size SvgImageSize { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public ImageLocation Location { get; set; }
        public object Images { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool EnableTransparency { get; set; }
        public void Assign(EditorButtonImageOptions o) { if (o == null) return; Image = o.Image; SvgImage = o.SvgImage; SvgImageSize = o.SvgImageSize; Location = o.Location; Images = o.Images; ImageIndex = o.ImageIndex; }
    }

    /// <summary>A button shown inside a ButtonEdit.</summary>
    public class EditorButton
    {
        ButtonPredefines kind;
        bool enabled = true, visible = true;
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { this.kind = kind; }
        public EditorButton(object tag, ButtonPredefines kind) : this(kind) { Tag = tag; }
        public EditorButton(EditorButtonImageOptions imageOptions) : this(ButtonPredefines.Glyph) { ImageOptions.Assign(imageOptions); }
        public EditorButton(ButtonPredefines kind, EditorButtonImageOptions imageOptions) : this(kind) { ImageOptions.Assign(imageOptions); }
        /// <summary>
        /// imageAlignment is ignored in this stub, while DevExpress uses it to place the button
        /// image.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment imageAlignment, Image image, KeyShortcut shortcut, string toolTip, object tag)
            : this(kind) { Caption = caption; Width = width; this.enabled = enabled; this.visible = visible; IsLeft = isLeft; ImageOptions.Image = image; Shortcut = shortcut; ToolTip = toolTip; Tag = tag; }
        /// <summary>
        /// This stub drops appearanceHovered, appearancePressed, appearanceDisabled and
        /// toolTipAnchor and copies only appearance, while DevExpress keeps all of them on the
        /// button.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions, KeyShortcut shortcut,
            AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
            : this(kind) { Caption = caption; Width = width; this.enabled = enabled; this.visible = visible; IsLeft = isLeft; ImageOptions.Assign(imageOptions); Shortcut = shortcut; Appearance.Assign(appearance); ToolTip = toolTip; Tag = tag; SuperTip = superTip; }

        public virtual ButtonPredefines Kind { get => kind; set { kind = value; OnChanged(); } }
        public string Caption { get; set; } = "";
        public int Width { get; set; } = -1;
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public bool Visible { get => visible; set { visible = value; OnChanged(); } }
        public bool IsLeft { get; set; }
        public bool IsDefaultButton { get; set; }
        public Utils.Drawing.ObjectState State { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public KeyShortcut Shortcut { get; set; } = KeyShortcut.Empty;
        public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();
        public Image Image { get => ImageOptions.Image; set { ImageOptions.Image = value; OnChanged(); } }
        public AppearanceObject Appearance { get; } = new SerializableAppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new SerializableAppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new SerializableAppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new SerializableAppearanceObject();
        public EditorButtonCollection Collection { get; internal set; }
        public int Index => Collection?.IndexOf(this) ?? -1;

        public event EventHandler Click;
        public event EventHandler Changed;
        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public virtual void Assign(EditorButton source)
        {
            if (source == null) return;
            kind = source.Kind; Caption = source.Caption; Width = source.Width; enabled = source.Enabled; visible = source.Visible; IsLeft = source.IsLeft;
            IsDefaultButton = source.IsDefaultButton; Tag = source.Tag; ToolTip = source.ToolTip; SuperTip = source.SuperTip; Shortcut = source.Shortcut;
            ImageOptions.Assign(source.ImageOptions); Appearance.Assign(source.Appearance);
            OnChanged();
        }

        /// <summary>The text shown on the plain button for this kind.</summary>
        internal string DisplayText
        {
            get
            {
                // DevExpress draws skinned glyphs for button kinds; this stub shows text instead.
                // A non-empty Caption wins over the kind, and kinds not listed, such as Redo, Undo
                // or Separator, fall back to an ellipsis.
                if (!string.IsNullOrEmpty(Caption)) return Caption;
                switch (Kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.Down: case ButtonPredefines.DropDown: return "▼";
                    case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "▲";
                    case ButtonPredefines.SpinDown: return "▼";
                    case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "◄";
                    case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return "►";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.Delete: case ButtonPredefines.Close: case ButtonPredefines.Clear: return "×";
                    case ButtonPredefines.OK: return "OK";
                    case ButtonPredefines.Search: return "?";
                    case ButtonPredefines.Glyph: return "";
                    default: return "…";
                }
            }
        }
    }

    /// <summary>The buttons of a button editor; Changed fires when a button or the list changes (once after an update).</summary>
    public class EditorButtonCollection : System.Collections.CollectionBase, IEnumerable<EditorButton>
    {
        int lockCount;
        public event EventHandler CollectionChanged;
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (--lockCount <= 0) { lockCount = 0; OnChanged(); } }
        void OnChanged() { if (lockCount == 0) CollectionChanged?.Invoke(this, EventArgs.Empty); }
        void ItemChanged(object sender, EventArgs e) => OnChanged();
        public EditorButton this[int index] => (EditorButton)List[index];
        public EditorButton this[object tag] => this.FirstOrDefault(b => Equals(b.Tag, tag));
        public int VisibleCount => this.Count(b => b.Visible);
        public int Add(EditorButton button) => List.Add(button);
        public void AddRange(EditorButton[] buttons) { BeginUpdate(); foreach (var b in buttons) Add(b); EndUpdate(); }
        public void Insert(int index, EditorButton button) => List.Insert(index, button);
        public void Remove(EditorButton button) => List.Remove(button);
        public bool Contains(EditorButton button) => List.Contains(button);
        public int IndexOf(EditorButton button) => List.IndexOf(button);
        protected override void OnInsertComplete(int index, object value) { var b = (EditorButton)value; b.Collection = this; b.Changed += ItemChanged; OnChanged(); }
        protected override void OnRemoveComplete(int index, object value) { ((EditorButton)value).Changed -= ItemChanged; OnChanged(); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { ((EditorButton)oldValue).Changed -= ItemChanged; var b = (EditorButton)newValue; b.Collection = this; b.Changed += ItemChanged; OnChanged(); }
        protected override void OnClearComplete() => OnChanged();
        public new IEnumerator<EditorButton> GetEnumerator() => InnerList.Cast<EditorButton>().GetEnumerator();
        public virtual void Assign(EditorButtonCollection source)
        {
            BeginUpdate();
            Clear();
            if (source != null)
                foreach (var b in source) { var n = (EditorButton)Activator.CreateInstance(b.GetType()); n.Assign(b); Add(n); }
            EndUpdate();
        }
    }

    /// <summary>A column shown in the drop-down list of a LookUpEdit.</summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) : this(fieldName, fieldName) { }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public LookUpColumnInfo(string fieldName, int width) : this(fieldName) { Width = width; }
        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption) { Width = width; }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
            : this(fieldName, caption, width) { FormatType = formatType; FormatString = formatString; Visible = visible; Alignment = alignment; }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment, Data.ColumnSortOrder sortOrder)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment) { SortOrder = sortOrder; }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment, Data.ColumnSortOrder sortOrder, DefaultBoolean allowSort)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment, sortOrder) { AllowSort = allowSort; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 20;
        public bool Visible { get; set; } = true;
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public HorzAlignment Alignment { get; set; }
        public Data.ColumnSortOrder SortOrder { get; set; }
        public DefaultBoolean AllowSort { get; set; }
    }

    public class LookUpColumnInfoCollection : ChangedCollection<LookUpColumnInfo>
    {
        public LookUpColumnInfo this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public int VisibleCount => this.Count(c => c.Visible);
        public void AddRange(LookUpColumnInfo[] columns) => base.AddRange(columns);
        public LookUpColumnInfo Add(string fieldName) { var c = new LookUpColumnInfo(fieldName); Add(c); return c; }
    }

    /// <summary>Items of a combo box: plain objects shown by their text.</summary>
    public class ListBoxItemCollection : ChangedCollection<object> { }

    public class ComboBoxItemCollection : ChangedCollection<object>
    {
        public ComboBoxItemCollection() { }
        /// <summary>
        /// owner is ignored in this stub, while DevExpress keeps it so the owning repository item
        /// learns of item changes.
        /// </summary>
        public ComboBoxItemCollection(object owner) { }
        public void AddRange(object[] items) => base.AddRange(items);
        public new int Add(object item) { base.Add(item); return Count - 1; }
    }

    public class CheckedListBoxItem
    {
        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object value) { Value = value; }
        public CheckedListBoxItem(object value, bool isChecked) : this(value) { CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked; }
        public CheckedListBoxItem(object value, CheckState checkState) : this(value) { CheckState = checkState; }
        public CheckedListBoxItem(object value, string description) : this(value) { Description = description; }
        public CheckedListBoxItem(object value, string description, CheckState checkState) : this(value, description) { CheckState = checkState; }
        public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled) : this(value, description, checkState) { Enabled = enabled; }
        public object Value { get; set; }
        public string Description { get; set; }
        public CheckState CheckState { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public bool Checked { get => CheckState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public override string ToString() => Description ?? Value?.ToString() ?? "";
    }

    public class CheckedListBoxItemCollection : ChangedCollection<CheckedListBoxItem>
    {
        public int Add(object value) { base.Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value)); return Count - 1; }
        public int Add(object value, bool isChecked) { base.Add(new CheckedListBoxItem(value, isChecked)); return Count - 1; }
        public int Add(object value, string description) { base.Add(new CheckedListBoxItem(value, description)); return Count - 1; }
        public int Add(object value, string description, CheckState checkState, bool enabled) { base.Add(new CheckedListBoxItem(value, description, checkState, enabled)); return Count - 1; }
        public int Add(object value, CheckState checkState, bool enabled) { base.Add(new CheckedListBoxItem(value, checkState) { Enabled = enabled }); return Count - 1; }
        public void AddRange(CheckedListBoxItem[] items) => base.AddRange(items);
        public new CheckedListBoxItem this[int index] => base[index];
        public CheckedListBoxItem this[object value] => this.FirstOrDefault(i => Equals(i.Value, value));
        public List<object> GetCheckedValues() => this.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) { Value = value; Description = value?.ToString(); }
        public ImageComboBoxItem(object value, int imageIndex) : this(value) { ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }
        public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { ImageIndex = imageIndex; }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() => Description ?? Value?.ToString() ?? "";
    }

    public class ImageComboBoxItemCollection : ChangedCollection<ImageComboBoxItem>
    {
        public ImageComboBoxItemCollection() { }
        /// <summary>
        /// owner is ignored here as well, unlike DevExpress.
        /// </summary>
        public ImageComboBoxItemCollection(object owner) { }
        public void AddRange(ImageComboBoxItem[] items) => base.AddRange(items);
        public ImageComboBoxItem GetItem(object value) => this.FirstOrDefault(i => Equals(i.Value, value));
        public void AddEnum(Type enumType) { foreach (var v in Enum.GetValues(enumType)) Add(new ImageComboBoxItem(v.ToString(), v)); }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public RadioGroupItem(object value, string description, bool enabled) : this(value, description) { Enabled = enabled; }
        public RadioGroupItem(object value, string description, bool enabled, object tag) : this(value, description, enabled) { Tag = tag; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
    }

    public class RadioGroupItemCollection : ChangedCollection<RadioGroupItem>
    {
        public void AddRange(RadioGroupItem[] items) => base.AddRange(items);
        public int GetItemIndexByValue(object value) { for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value)) return i; return -1; }
    }
}
