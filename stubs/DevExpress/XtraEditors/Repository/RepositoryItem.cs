// Stand-in for DevExpress XtraEditors.Repository (not the real library): plain .NET written from what this project calls.
// A repository item holds an editor's settings; editors read them when they show and parse values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;
using ItemCheckEventHandler = DevExpress.XtraEditors.Controls.ItemCheckEventHandler;

namespace DevExpress.XtraEditors.Repository
{
    public enum CalendarView { Default, Classic, Vista, TouchUI, Fluent }
    public enum VistaCalendarViewStyle { Default, MonthView, YearView, YearsGroupView, CenturyView, QuarterView }

    public class RepositoryItem : Component, ISupportInitialize
    {
        BaseEdit ownerEdit;
        bool readOnly;
        protected string fNullText = "";
        int lockUpdate;

        public RepositoryItem() { }

        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public virtual string EditorTypeName => "BaseEdit";
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public virtual bool ReadOnly { get => readOnly; set { if (readOnly == value) return; readOnly = value; ReadOnlyChanged?.Invoke(this, EventArgs.Empty); OnPropertiesChanged(); } }
        public virtual string NullText { get => fNullText; set { fNullText = value ?? ""; OnPropertiesChanged(); } }
        protected bool fAllowMouseWheel = true;
        public virtual bool AllowMouseWheel { get => fAllowMouseWheel; set => fAllowMouseWheel = value; }
        public bool AllowFocused { get; set; } = true;
        public bool AutoHeight { get; set; } = true;
        public virtual BorderStyles BorderStyle { get; set; }
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public DefaultBoolean AllowInplaceAutoFilter { get; set; }
        public ExportMode ExportMode { get; set; }
        public string AccessibleName { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public BaseEdit OwnerEdit => ownerEdit;
        public bool IsDesignMode => DesignMode;
        public bool IsLoading { get; private set; }
        public bool IsLockUpdate => lockUpdate > 0;

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler PropertiesChanged;
        public event EventHandler ReadOnlyChanged;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event ConvertEditValueEventHandler ParseEditValue;
        public event ConvertEditValueEventHandler FormatEditValue;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event EventHandler Validating;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseWheel;

        public void SetOwnerEdit(BaseEdit edit) => ownerEdit = edit;

        /// <summary>True until the first initialization starts.</summary>
        protected bool IsFirstInit { get; private set; } = true;
        public virtual void BeginInit() { IsLoading = true; IsFirstInit = false; }
        public virtual void EndInit() { IsLoading = false; OnPropertiesChanged(); }
        public void BeginUpdate() => lockUpdate++;
        public void EndUpdate() { if (--lockUpdate <= 0) { lockUpdate = 0; OnPropertiesChanged(); } }
        public void CancelUpdate() { if (lockUpdate > 0) lockUpdate--; }
        protected virtual void OnPropertiesChanged()
        {
            if (lockUpdate > 0 || IsLoading) return;
            PropertiesChanged?.Invoke(this, EventArgs.Empty);
            ownerEdit?.OnPropertiesChangedInternal();
        }
        public void ForceInitialize() { }
        public virtual void ResetEvents() { EditValueChanged = null; EditValueChanging = null; CustomDisplayText = null; ParseEditValue = null; FormatEditValue = null; }

        /// <summary>Makes a new editor of this item's kind (by the registered editor name).</summary>
        public virtual BaseEdit CreateEditor()
        {
            var edit = EditorRegistrationInfo.Default.CreateEditor(EditorTypeName);
            edit?.Properties.Assign(this);
            return edit;
        }

        /// <summary>
        /// This stub copies only the settings and event handlers named below, so properties such as
        /// Enabled, ExportMode and AccessibleName keep their defaults on a clone or an in-place
        /// copy. DevExpress's Assign carries over all of an item's settings.
        /// </summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            BeginUpdate();
            AssignedFrom = item; Name = item.Name; Tag = item.Tag; readOnly = item.readOnly; fNullText = item.fNullText; AllowMouseWheel = item.AllowMouseWheel; AllowFocused = item.AllowFocused;
            AutoHeight = item.AutoHeight; BorderStyle = item.BorderStyle; AllowHtmlDraw = item.AllowHtmlDraw;
            Appearance.Assign(item.Appearance); AppearanceReadOnly.Assign(item.AppearanceReadOnly); AppearanceDisabled.Assign(item.AppearanceDisabled); AppearanceFocused.Assign(item.AppearanceFocused);
            DisplayFormat.Assign(item.DisplayFormat); EditFormat.Assign(item.EditFormat);
            EditValueChanged += item.EditValueChanged; EditValueChanging += item.EditValueChanging; CustomDisplayText += item.CustomDisplayText;
            ParseEditValue += item.ParseEditValue; FormatEditValue += item.FormatEditValue;
            EndUpdate();
        }
        /// <summary>The item whose settings were last assigned to this one (an in-place editor's column item).</summary>
        internal RepositoryItem AssignedFrom { get; private set; }
        public virtual RepositoryItem Clone() { var r = (RepositoryItem)Activator.CreateInstance(GetType()); r.Assign(this); return r; }

        /// <summary>The text shown for a value: the display format applied, then the CustomDisplayText handlers.</summary>
        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            string text = editValue == null || editValue is DBNull ? NullText : (format ?? DisplayFormat).GetDisplayText(editValue);
            return RaiseCustomDisplayText(editValue, text);
        }
        public virtual string GetDisplayText(object editValue) => GetDisplayText(DisplayFormat, editValue);
        protected string RaiseCustomDisplayText(object value, string text)
        {
            if (CustomDisplayText == null) return text;
            var e = new CustomDisplayTextEventArgs(value, text);
            CustomDisplayText(ownerEdit ?? (object)this, e);
            return e.DisplayText;
        }

        internal object RaiseParseEditValue(object value)
        {
            if (ParseEditValue == null) return value;
            var e = new ConvertEditValueEventArgs(value);
            ParseEditValue(ownerEdit ?? (object)this, e);
            return e.Value;
        }
        internal object RaiseFormatEditValue(object value)
        {
            if (FormatEditValue == null) return value;
            var e = new ConvertEditValueEventArgs(value);
            FormatEditValue(ownerEdit ?? (object)this, e);
            return e.Value;
        }
        internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);
        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) => EditValueChanging?.Invoke(sender, e);
        internal void RaiseKeyDown(object sender, KeyEventArgs e) => KeyDown?.Invoke(sender, e);
        internal void RaiseKeyUp(object sender, KeyEventArgs e) => KeyUp?.Invoke(sender, e);
        internal void RaiseKeyPress(object sender, KeyPressEventArgs e) => KeyPress?.Invoke(sender, e);
        internal void RaiseClick(object sender) => Click?.Invoke(sender, EventArgs.Empty);
        internal void RaiseDoubleClick(object sender) => DoubleClick?.Invoke(sender, EventArgs.Empty);
        internal void RaiseEnter(object sender) => Enter?.Invoke(sender, EventArgs.Empty);
        internal void RaiseLeave(object sender) => Leave?.Invoke(sender, EventArgs.Empty);
        internal void RaiseMouseDown(object sender, MouseEventArgs e) => MouseDown?.Invoke(sender, e);
        internal void RaiseMouseUp(object sender, MouseEventArgs e) => MouseUp?.Invoke(sender, e);
        internal void RaiseMouseWheel(object sender, MouseEventArgs e) => MouseWheel?.Invoke(sender, e);

        public virtual ViewInfo.BaseEditViewInfo CreateViewInfo() => new ViewInfo.BaseEditViewInfo(this);
        public virtual Drawing.BaseEditPainter CreatePainter() => new Drawing.BaseEditPainter();

        /// <summary>The printed form of a cell: a bordered text brick with the display text.</summary>
        public virtual XtraPrinting.IVisualBrick GetBrick(PrintCellHelperInfo info) => CreateTextBrick(info);
        /// <summary>A view info laid out over the cell (bounds relative to the cell).</summary>
        protected virtual ViewInfo.BaseEditViewInfo PreparePrintViewInfo(PrintCellHelperInfo info, bool allowDraw)
        {
            var vi = CreateViewInfo();
            vi.EditValue = info.EditValue;
            vi.Bounds = new Rectangle(Point.Empty, info.Rectangle.Size);
            vi.CalcViewInfo(info.Graphics);
            return vi;
        }
        protected virtual XtraPrinting.BrickStyle CreateBrickStyle(PrintCellHelperInfo info, string type)
        {
            var style = new XtraPrinting.BrickStyle { BackColor = info.Appearance.BackColor.IsEmpty ? Color.Transparent : info.Appearance.BackColor, BorderColor = info.LineColor, Sides = XtraPrinting.BorderSide.All };
            if (type == "text") SetupTextBrickStyleProperties(info, style);
            return style;
        }
        protected virtual void SetupTextBrickStyleProperties(PrintCellHelperInfo info, XtraPrinting.BrickStyle style)
        {
            style.Font = info.Appearance.GetFont();
            style.ForeColor = info.Appearance.ForeColor.IsEmpty ? Color.Black : info.Appearance.ForeColor;
            using (var f = info.Appearance.GetStringFormat()) style.StringFormat = new XtraPrinting.BrickStringFormat(f.Alignment, f.LineAlignment, (f.FormatFlags & StringFormatFlags.NoWrap) == 0);
        }
        protected virtual XtraPrinting.IPanelBrick CreatePanelBrick(PrintCellHelperInfo info, bool checkSides, XtraPrinting.BrickStyle style)
            => new XtraPrinting.PanelBrick { Style = style, Rect = info.Rectangle };
        protected virtual XtraPrinting.ITextBrick CreateTextBrick(PrintCellHelperInfo info)
            => new XtraPrinting.TextBrick { Style = CreateBrickStyle(info, "text"), Text = GetDisplayText(info.EditValue), Value = info.EditValue, Rect = info.Rectangle };
    }

    public class BeforeShowMenuEventArgs : EventArgs
    {
        public BeforeShowMenuEventArgs(Utils.Menu.DXPopupMenu menu, System.Drawing.Point location) { Menu = menu; Location = location; }
        public Utils.Menu.DXPopupMenu Menu { get; }
        public System.Drawing.Point Location { get; }
        public bool RestoreMenu { get; set; }
    }
    public delegate void BeforeShowMenuEventHandler(object sender, BeforeShowMenuEventArgs e);

    public enum ExportMode { Default, Value, DisplayText }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        protected int fMaxLength;
        public RepositoryItemTextEdit() { MaskSettings = new MaskSettings(Mask); }
        public override string EditorTypeName => "TextEdit";
        public override ViewInfo.BaseEditViewInfo CreateViewInfo() => new ViewInfo.TextEditViewInfo(this);
        public int MaxLength { get => fMaxLength; set { fMaxLength = value; OnPropertiesChanged(); } }
        public MaskProperties Mask { get; } = new MaskProperties();
        public MaskSettings MaskSettings { get; }
        public char PasswordChar { get; set; }
        public bool UseSystemPasswordChar { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public string NullValuePrompt { get; set; } = "";
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ShowNullValuePromptWhenFocused { get; set; }
        public virtual DefaultBoolean AllowNullInput { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public bool HideSelection { get; set; } = true;
        public bool UseReadOnlyAppearance { get; set; } = true;
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; }
        /// <summary>While true, a buffered EditValueChanged keeps waiting.</summary>
        protected internal virtual bool PostponeDelayedEditValueTimer => false;
        public HorzAlignment TextAlignment { get; set; }
        public Padding MaskBoxPadding { get; set; }
        public ContextMenuStrip ContextMenuStrip { get; set; }
        public bool AutoSelectAllOnFocus { get; set; }
        public event BeforeShowMenuEventHandler BeforeShowMenu;
        internal void RaiseBeforeShowMenu(object sender, BeforeShowMenuEventArgs e) => BeforeShowMenu?.Invoke(sender, e);

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (Mask.UseMaskAsDisplayFormat && Mask.MaskType != MaskType.None && !string.IsNullOrEmpty(Mask.EditMask)
                && editValue is IFormattable f && (Mask.MaskType == MaskType.Numeric || Mask.MaskType == MaskType.DateTime))
                return RaiseCustomDisplayText(editValue, f.ToString(Mask.EditMask, Mask.Culture ?? System.Globalization.CultureInfo.CurrentCulture));
            return base.GetDisplayText(format, editValue);
        }

        /// <summary>
        /// Settings left out here, such as HideSelection, NullValuePromptShowForEmptyValue,
        /// MaskBoxPadding, EditValueChangedDelay and ContextMenuStrip, are not copied by this stub.
        /// DevExpress copies them.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemTextEdit t)
            {
                fMaxLength = t.fMaxLength; Mask.Assign(t.Mask); PasswordChar = t.PasswordChar; UseSystemPasswordChar = t.UseSystemPasswordChar; CharacterCasing = t.CharacterCasing;
                NullValuePrompt = t.NullValuePrompt; AllowNullInput = t.AllowNullInput; EditValueChangedFiringMode = t.EditValueChangedFiringMode; TextAlignment = t.TextAlignment;
            }
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName => "MemoEdit";
        public override ViewInfo.BaseEditViewInfo CreateViewInfo() => new ViewInfo.MemoEditViewInfo(this);
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public int LinesCount { get; set; }
        /// <summary>
        /// LinesCount is not copied by this stub, so a copied memo item goes back to its default
        /// line count. DevExpress copies it with the other settings.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemMemoEdit m) { ScrollBars = m.ScrollBars; WordWrap = m.WordWrap; AcceptsReturn = m.AcceptsReturn; AcceptsTab = m.AcceptsTab; }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        EditorButtonCollection buttons;
        TextEditStyles textEditStyle;
        public RepositoryItemButtonEdit()
        {
            buttons = CreateButtonCollection();
            buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
            CreateDefaultButton();
        }
        public override string EditorTypeName => "ButtonEdit";
        public override ViewInfo.BaseEditViewInfo CreateViewInfo() => new ViewInfo.ButtonEditViewInfo(this);
        public virtual EditorButtonCollection Buttons => buttons;
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get; set; }
        public ButtonPredefines? ClearButtonKind { get; set; }
        public bool ShowClearButton { get; set; }
        protected virtual bool AllowDefaultClearButtonAction => false;
        protected virtual bool AllowHideClearButtonWhenNotFocused => false;
        protected virtual bool ForceDisableButtonOnReadOnly => true;
        internal bool AllowDefaultClearButtonActionInternal => AllowDefaultClearButtonAction;
        internal bool ForceDisableButtonOnReadOnlyInternal => ForceDisableButtonOnReadOnly;

        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        protected virtual EditorButtonCollection CreateButtonCollection() => new EditorButtonCollection();
        public virtual void CreateDefaultButton() { if (Buttons.Count == 0) Buttons.Add(new EditorButton()); }

        internal void RaiseButtonClick(object sender, EditorButton b) { ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(b)); b.RaiseClick(); }
        internal void RaiseButtonPressed(object sender, EditorButton b) => ButtonPressed?.Invoke(sender, new ButtonPressedEventArgs(b));

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemButtonEdit b)
            {
                Buttons.Assign(b.Buttons); textEditStyle = b.textEditStyle; ButtonsStyle = b.ButtonsStyle;
                ButtonClick += b.ButtonClick; ButtonPressed += b.ButtonPressed;
            }
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "HyperLinkEdit";
        public override ViewInfo.BaseEditViewInfo CreateViewInfo() => new ViewInfo.HyperLinkEditViewInfo(this);
        public override void CreateDefaultButton() { }
        public string Caption { get; set; }
        public Color LinkColor { get; set; }
        public bool SingleClick { get; set; }
        public bool Browser { get; set; }
        public string StartKey { get; set; }
        public Image Image { get; set; }
        public HorzAlignment ImageAlignment { get; set; }
        public bool StartLinkOnClickingEmptySpace { get; set; } = true;
        public bool LinkColorUseParentAppearance { get; set; }
        public event OpenLinkEventHandler OpenLink;
        internal bool RaiseOpenLink(object sender, OpenLinkEventArgs e) { OpenLink?.Invoke(sender, e); return e.Handled; }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemHyperLinkEdit h) { Caption = h.Caption; LinkColor = h.LinkColor; SingleClick = h.SingleClick; OpenLink += h.OpenLink; }
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "PopupBaseEdit";
        public override void CreateDefaultButton() { if (Buttons.Count == 0) Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
        public bool CloseOnLostFocus { get; set; } = true;
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
        public bool ShowPopupCloseButton { get; set; } = true;
        public bool ShowPopupShadow { get; set; } = true;
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public Size PopupFormSize { get; set; }
        public int PopupFormWidth { get => PopupFormSize.Width; set => PopupFormSize = new Size(value, PopupFormSize.Height); }
        public Size PopupFormMinSize { get; set; }
        public bool PopupSizeable { get; set; } = true;
        public ResizeMode PopupResizeMode { get; set; }
        public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }
        public bool ImmediatePopup { get; set; }
        public PopupWidthMode PopupWidthMode { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;
        public event CancelEventHandler QueryCloseUp;
        internal bool RaiseQueryPopUp(object sender) { var e = new CancelEventArgs(); QueryPopUp?.Invoke(sender, e); return !e.Cancel; }
        internal bool RaiseQueryCloseUp(object sender) { var e = new CancelEventArgs(); QueryCloseUp?.Invoke(sender, e); return !e.Cancel; }
        internal void RaisePopup(object sender) => Popup?.Invoke(sender, EventArgs.Empty);
        internal void RaiseCloseUp(object sender, CloseUpEventArgs e) => CloseUp?.Invoke(sender, e);
        protected internal virtual void RaiseClosed(ClosedEventArgs e) => Closed?.Invoke(OwnerEdit ?? (object)this, e);
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemPopupBase p)
            {
                ShowDropDown = p.ShowDropDown; PopupFormSize = p.PopupFormSize; PopupSizeable = p.PopupSizeable; AllowDropDownWhenReadOnly = p.AllowDropDownWhenReadOnly;
                QueryPopUp += p.QueryPopUp; Popup += p.Popup; CloseUp += p.CloseUp; Closed += p.Closed; QueryCloseUp += p.QueryCloseUp;
            }
        }
    }
    public enum PopupBorderStyles { Default, Simple, Flat, Style3D, NoBorder }
    public enum ResizeMode { Default, FrameResize, LiveResize }

    public class RepositoryItemPopupBaseAutoSearchEdit : RepositoryItemPopupBase
    {
        public PopupFilterMode PopupFilterMode { get; set; }
        public bool ImmediatePopupAutoSearch { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBaseAutoSearchEdit
    {
        public RepositoryItemComboBox() { Items = new ComboBoxItemCollection(this); Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "ComboBoxEdit";
        public ComboBoxItemCollection Items { get; }
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public bool Sorted { get; set; }
        public bool AutoComplete { get; set; } = true;
        public bool CaseSensitiveSearch { get; set; }
        public bool CycleOnDblClick { get; set; } = true;
        public bool HighlightedItemStyle { get; set; }
        public bool UseCtrlScroll { get; set; }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event ListBoxDrawItemEventHandler DrawItem;
        public event CancelEventHandler BeforePopup;
        internal bool RaiseBeforePopup(object sender) { var e = new CancelEventArgs(); BeforePopup?.Invoke(sender, e); return !e.Cancel; }
        internal void RaiseSelectedIndexChanged(object sender) { if (IsLoading) return; SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); SelectedValueChanged?.Invoke(sender, EventArgs.Empty); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemComboBox c)
            {
                Items.Clear(); foreach (var i in c.Items) Items.Add(i);
                DropDownRows = c.DropDownRows; Sorted = c.Sorted; SelectedIndexChanged += c.SelectedIndexChanged; SelectedValueChanged += c.SelectedValueChanged;
            }
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox() { Items = new ImageComboBoxItemCollection(this); }
        public override string EditorTypeName => "ImageComboBoxEdit";
        public new ImageComboBoxItemCollection Items { get; }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var i = Items.GetItem(editValue);
            return i != null ? RaiseCustomDisplayText(editValue, i.Description) : base.GetDisplayText(format, editValue);
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemImageComboBox c) { Items.Clear(); foreach (var i in c.Items) Items.Add(i); SmallImages = c.SmallImages; GlyphAlignment = c.GlyphAlignment; }
        }
    }

    public class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
        public override string EditorTypeName => "MRUEdit";
        public int MaxItemCount { get; set; } = 10;
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit() { }
        public override string EditorTypeName => "DateEdit";
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MinValue;
        public DateTime NullDate { get; set; } = DateTime.MinValue;
        public CalendarView CalendarView { get; set; }
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public VistaCalendarViewStyle VistaCalendarViewStyle { get; set; }
        public bool ShowWeekNumbers { get; set; }
        public bool ShowToday { get; set; } = true;
        public bool ShowClear { get; set; } = true;
        public DefaultBoolean ShowOk { get; set; }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; }
        public string EditMask { get => Mask.EditMask; set => Mask.EditMask = value; }
        public bool UseMaskAsDisplayFormat { get => Mask.UseMaskAsDisplayFormat; set => Mask.UseMaskAsDisplayFormat = value; }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue is DateTime d && d == NullDate && NullDate == DateTime.MinValue) return RaiseCustomDisplayText(editValue, NullText);
            if (editValue is DateTime dt && (format ?? DisplayFormat).IsEmpty && (Mask.EditMask ?? "") != "") return RaiseCustomDisplayText(editValue, dt.ToString(Mask.EditMask));
            if (editValue is DateTime dt2 && (format ?? DisplayFormat).IsEmpty) return RaiseCustomDisplayText(editValue, dt2.ToShortDateString());
            return base.GetDisplayText(format, editValue);
        }
        /// <summary>
        /// This stub carries over only the range, NullDate and view settings. Options such as
        /// ShowToday, ShowClear, FirstDayOfWeek, CalendarTimeEditing and the nested
        /// CalendarTimeProperties keep their defaults on the copy, while DevExpress copies them
        /// too.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemDateEdit d) { MinValue = d.MinValue; MaxValue = d.MaxValue; NullDate = d.NullDate; CalendarView = d.CalendarView; VistaDisplayMode = d.VistaDisplayMode; }
        }
    }

    public class RepositoryItemBaseSpinEdit : RepositoryItemButtonEdit
    {
        public override void CreateDefaultButton() { if (Buttons.Count == 0) Buttons.Add(new EditorButton(ButtonPredefines.SpinUp)); }
        public bool AllowNullInputSpin { get; set; }
        public SpinStyles SpinStyle { get; set; }
        public event SpinEventHandler Spin;
        internal bool RaiseSpin(object sender, SpinEventArgs e) { Spin?.Invoke(sender, e); return e.Handled; }
    }
    public enum SpinStyles { Vertical, Horizontal }

    public class RepositoryItemSpinEdit : RepositoryItemBaseSpinEdit
    {
        decimal minValue, maxValue;
        public override string EditorTypeName => "SpinEdit";
        public decimal MinValue { get => minValue; set { minValue = value; OnMinMaxChanged(); } }
        public decimal MaxValue { get => maxValue; set { maxValue = value; OnMinMaxChanged(); } }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
        public bool AllowMouseWheelSpin { get; set; } = true;
        public string EditMask { get => Mask.EditMask; set => Mask.EditMask = value; }
        protected virtual object DoParseEditValue(object value) { if (value is string s) return decimal.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out var d) ? (object)d : null; return value; }
        protected virtual void OnMinMaxChanged() => OnPropertiesChanged();

        /// <summary>The value kept inside MinValue..MaxValue (no limit when both are zero).</summary>
        public decimal CheckValue(decimal value)
        {
            if (minValue == 0 && maxValue == 0) return value;
            return Math.Max(minValue, Math.Min(maxValue, value));
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemSpinEdit s) { minValue = s.minValue; maxValue = s.maxValue; Increment = s.Increment; IsFloatValue = s.IsFloatValue; }
        }
    }

    public class RepositoryItemTimeEdit : RepositoryItemBaseSpinEdit
    {
        public override string EditorTypeName => "TimeEdit";
        public string EditMaskTime { get => Mask.EditMask; set => Mask.EditMask = value; }
        public TimeEditStyle TimeEditStyle { get; set; }
        public bool ShowMeridian { get; set; }
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MinValue;
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue is DateTime d && (format ?? DisplayFormat).IsEmpty) return RaiseCustomDisplayText(editValue, d.ToString(string.IsNullOrEmpty(Mask.EditMask) ? "T" : Mask.EditMask));
            return base.GetDisplayText(format, editValue);
        }
    }
    public enum TimeEditStyle { SpinButtons, TouchUI }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "PopupContainerEdit";
        public PopupContainerControl PopupControl { get; set; }
        public bool ShowPopupCloseButton2 { get; set; }
        public event QueryResultValueEventHandler QueryResultValue;
        public event QueryDisplayTextEventHandler QueryDisplayText;
        internal object RaiseQueryResultValue(object sender, object value) { var e = new QueryResultValueEventArgs { Value = value }; QueryResultValue?.Invoke(sender, e); return e.Value; }
        internal string RaiseQueryDisplayText(object sender, object value, string text) { var e = new QueryDisplayTextEventArgs(value, text); QueryDisplayText?.Invoke(sender, e); return e.DisplayText; }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemPopupContainerEdit p) { PopupControl = p.PopupControl; QueryResultValue += p.QueryResultValue; QueryDisplayText += p.QueryDisplayText; }
        }
    }
    public class QueryResultValueEventArgs : EventArgs { public object Value { get; set; } }
    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);
    public class QueryDisplayTextEventArgs : EventArgs
    {
        public QueryDisplayTextEventArgs(object value, string text) { EditValue = value; DisplayText = text; }
        public object EditValue { get; }
        public string DisplayText { get; set; }
    }
    public delegate void QueryDisplayTextEventHandler(object sender, QueryDisplayTextEventArgs e);

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupContainerEdit
    {
        public RepositoryItemCheckedComboBoxEdit() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "CheckedComboBoxEdit";
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public char SeparatorChar { get; set; } = ',';
        public bool SelectAllItemVisible { get; set; } = true;
        public string SelectAllItemCaption { get; set; } = "(Select All)";
        public object DataSource { get; set; }
        public string DisplayMember { get; set; } = "";
        public string ValueMember { get; set; } = "";
        public bool ShowButtons { get; set; } = true;
        public bool AllowMultiSelect { get; set; }
        public int DropDownRows { get; set; } = 7;
        public bool IncrementalSearch { get; set; }
        public EditValueTypeCollection EditValueType { get; set; }
        public bool ForceUpdateEditValue2 { get; set; }
        public DefaultBoolean ForceUpdateEditValue { get; set; }
        public bool ShowAllItemCaption { get; set; }
        public event ItemCheckEventHandler ItemCheck;
        internal void RaiseItemCheck(object sender, ItemCheckEventArgs e) => ItemCheck?.Invoke(sender, e);
        public List<object> GetCheckedItems() => Items.GetCheckedValues();
        public CheckedListBoxItemCollection GetItems() => Items;

        /// <summary>The checked values joined by the separator (or the edit value's text).</summary>
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue is string s && Items.Count > 0)
            {
                var parts = s.Split(SeparatorChar).Select(p => p.Trim()).Where(p => p != "").ToList();
                var texts = parts.Select(p => Items.FirstOrDefault(i => Equals(i.Value?.ToString(), p))?.ToString() ?? p);
                return RaiseCustomDisplayText(editValue, string.Join(SeparatorChar + " ", texts));
            }
            return base.GetDisplayText(format, editValue);
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemCheckedComboBoxEdit c)
            {
                Items.Clear(); foreach (var i in c.Items) Items.Add(new CheckedListBoxItem(i.Value, i.Description, i.CheckState, i.Enabled));
                SeparatorChar = c.SeparatorChar; SelectAllItemVisible = c.SelectAllItemVisible; DataSource = c.DataSource; DisplayMember = c.DisplayMember; ValueMember = c.ValueMember;
            }
        }
    }
    public enum EditValueTypeCollection { CSV, List }

    public class BaseRepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; } = "";
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;
        internal void RaiseCheckedChanged(object sender) { CheckedChanged?.Invoke(sender, EventArgs.Empty); CheckStateChanged?.Invoke(sender, EventArgs.Empty); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is BaseRepositoryItemCheckEdit b) { Caption = b.Caption; CheckedChanged += b.CheckedChanged; CheckStateChanged += b.CheckStateChanged; }
        }
    }
    public class QueryCheckStateByValueEventArgs : EventArgs { public object Value { get; set; } public object CheckState { get; set; } public bool Handled { get; set; } }
    public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);

    public class RepositoryItemCheckEdit : BaseRepositoryItemCheckEdit
    {
        public override string EditorTypeName => "CheckEdit";
        public override ViewInfo.BaseEditViewInfo CreateViewInfo() => new ViewInfo.CheckEditViewInfo(this);
        public CheckStyles CheckStyle { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public bool AllowGrayed { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public VertAlignment GlyphVerticalAlignment { get; set; }
        public Image ImageChecked { get; set; }
        public Image ImageUnchecked { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public bool FullFocusRect { get; set; }
        public bool HotTrackWhenReadOnly { get; set; } = true;
        public bool AutoWidth { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue) => RaiseCustomDisplayText(editValue, Equals(editValue, ValueChecked) ? "Checked" : "Unchecked");
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemCheckEdit c) { CheckStyle = c.CheckStyle; RadioGroupIndex = c.RadioGroupIndex; AllowGrayed = c.AllowGrayed; ValueChecked = c.ValueChecked; ValueUnchecked = c.ValueUnchecked; ValueGrayed = c.ValueGrayed; }
        }
    }
    public class CheckBoxOptions
    {
        public CheckBoxStyle Style { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImageChecked { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImageUnchecked { get; set; }
        public Size SvgImageSize { get; set; }
        public Color SvgColorChecked { get; set; }
        public Color SvgColorUnchecked { get; set; }
    }
    public enum CheckBoxStyle { Default, CheckBox, Radio, SvgCheckBox1, SvgRadio1, SvgToggle1, SvgStar1, SvgHeart1, SvgFlag1, Custom }

    public class RepositoryItemToggleSwitch : BaseRepositoryItemCheckEdit
    {
        public override string EditorTypeName => "ToggleSwitch";
        public override ViewInfo.BaseEditViewInfo CreateViewInfo() => new ViewInfo.ToggleSwitchViewInfo(this);
        public string OnText { get; set; } = "On";
        public string OffText { get; set; } = "Off";
        public bool ShowText { get; set; } = true;
        public HorzAlignment GlyphAlignment { get; set; }
        public bool AllowThumbAnimation { get; set; }
        public object ValueOn { get; set; } = true;
        public object ValueOff { get; set; } = false;
        public override string GetDisplayText(FormatInfo format, object editValue) => RaiseCustomDisplayText(editValue, Equals(editValue, ValueOn) ? OnText : OffText);
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public override string EditorTypeName => "PictureEdit";
        public override ViewInfo.BaseEditViewInfo CreateViewInfo() => new ViewInfo.PictureEditViewInfo(this);
        public PictureSizeMode SizeMode { get; set; }
        public PictureStoreMode PictureStoreMode { get; set; }
        public System.Drawing.Drawing2D.InterpolationMode PictureInterpolationMode { get; set; }
        public HorzAlignment PictureAlignment2 { get; set; }
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public bool ShowMenu { get; set; } = true;
        public DefaultBoolean ShowZoomSubMenu { get; set; }
        public DefaultBoolean ShowEditMenuItem { get; set; }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public DefaultBoolean AllowZoom { get; set; }
        public DefaultBoolean AllowZoomOnMouseWheel { get; set; }
        public DefaultBoolean AllowScrollOnMouseWheel { get; set; }
        public bool AllowScrollViaMouseDrag { get; set; }
        public bool ShowScrollBars { get; set; }
        public DefaultBoolean AllowAnimationOnValueChanged { get; set; }
        public int ZoomPercent { get; set; } = 100;
        public Image InitialImage { get; set; }
        public Image ErrorImage { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Color NullImageColor { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue) => RaiseCustomDisplayText(editValue, "");
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "RadioGroup";
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get; set; }
        public bool EnableFocusRect { get; set; }
        public RadioGroupItemsLayout ItemsLayout { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            int i = Items.GetItemIndexByValue(editValue);
            return i >= 0 ? RaiseCustomDisplayText(editValue, Items[i].Description) : base.GetDisplayText(format, editValue);
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemRadioGroup r) { Items.Clear(); foreach (var i in r.Items) Items.Add(i); Columns = r.Columns; ItemsLayout = r.ItemsLayout; }
        }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        public override string EditorTypeName => "TrackBarControl";
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
        public int TickFrequency { get; set; } = 1;
        public int SmallChange { get; set; } = 1;
        public int LargeChange { get; set; } = 5;
        public TickStyle TickStyle { get; set; } = TickStyle.BottomRight;
        public Orientation Orientation { get; set; }
        public bool ShowValueToolTip { get; set; }
        public bool ShowLabels { get; set; }
        public event EventHandler ValueChanged;
        internal void RaiseValueChanged(object sender) => ValueChanged?.Invoke(sender, EventArgs.Empty);
    }

    public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar
    {
        public override string EditorTypeName => "ZoomTrackBarControl";
        public bool ScrollThumbOutsideOfTrack { get; set; }
        public int Middle { get; set; }
        public int SnapToMiddle { get; set; }
        public bool AllowUseMiddleValue { get; set; }
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public ProgressKind ProgressKind { get; set; }
        public bool ShowTitle { get; set; }
        public bool FlowAnimationEnabled { get; set; }
    }
    public enum ProgressKind { Horizontal, Vertical }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        public override string EditorTypeName => "ProgressBarControl";
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        public bool PercentView { get; set; } = true;
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        public override string EditorTypeName => "MarqueeProgressBarControl";
        public int MarqueeAnimationSpeed { get; set; } = 100;
        public bool Stopped { get; set; }
    }

    /// <summary>The repository items of a grid or persistent repository.</summary>
    public class RepositoryItemCollection : ChangedCollection<RepositoryItem>
    {
        public RepositoryItemCollection() { }
        public RepositoryItemCollection(object owner) { }
        public void AddRange(RepositoryItem[] items) => base.AddRange(items);
        public RepositoryItem this[string name] => this.FirstOrDefault(i => i.Name == name);
        public RepositoryItem Add(string editorName) { var r = EditorRegistrationInfo.Default.CreateRepositoryItem(editorName); if (r != null) Add(r); return r; }
    }

    public class PersistentRepository : Component
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) { container?.Add(this); }
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }
}

namespace DevExpress.XtraEditors
{
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }
    public enum PopupFilterMode { Default, StartsWith, Contains }
    public enum PopupWidthMode { Default, ContentWidth, UseEditorWidth }
    public enum RadioGroupItemsLayout { Default, Columns, Flow }
}

namespace DevExpress.XtraEditors
{
    /// <summary>What a repository item needs to print one cell.</summary>
    public class PrintCellHelperInfo
    {
        public PrintCellHelperInfo(Color lineColor, object editValue, AppearanceObject appearance, Rectangle rectangle, Graphics graphics = null)
        { LineColor = lineColor; EditValue = editValue; Appearance = appearance ?? new AppearanceObject(); Rectangle = rectangle; Graphics = graphics; }
        public Color LineColor { get; }
        public object EditValue { get; }
        public AppearanceObject Appearance { get; }
        public Rectangle Rectangle { get; }
        public Graphics Graphics { get; }
    }
}
