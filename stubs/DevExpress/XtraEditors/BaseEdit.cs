// Stand-in for DevExpress XtraEditors editors (not the real library): plain WinForms written from what this project calls.
// Each editor keeps its EditValue, raises EditValueChanging/EditValueChanged and shows its value in plain child controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    /// <summary>Base of all editors: an edit value, its repository item (Properties) and its events.</summary>
    public class BaseEdit : BaseControl
    {
        static readonly ErrorProvider errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        protected RepositoryItem fProperties;
        protected object fEditValue, fOldEditValue;
        string errorText;
        int lockEvents;

        public BaseEdit()
        {
            CreateRepositoryItem();
            if (fProperties == null) fProperties = new RepositoryItem();
            fProperties.SetOwnerEdit(this);
            Size = new Size(100, 20);
            TabStop = true;
        }

        public virtual string EditorTypeName => "BaseEdit";
        protected virtual void CreateRepositoryItem() => fProperties = CreateRepositoryItemCore();
        protected virtual RepositoryItem CreateRepositoryItemCore() => EditorRegistrationInfo.Default.CreateRepositoryItem(EditorTypeName) ?? new RepositoryItem();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual RepositoryItem Properties => fProperties;

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler Modified;
        public event InvalidValueExceptionEventHandler InvalidValue;
        public event CustomDisplayTextEventHandler CustomDisplayText { add => Properties.CustomDisplayText += value; remove => Properties.CustomDisplayText -= value; }
        public bool ShowToolTips { get; set; } = true;

        public virtual object EditValue
        {
            get => fEditValue;
            set
            {
                if (Equals(fEditValue, value) && (fEditValue == null || fEditValue.GetType() == value?.GetType())) { UpdateDisplay(); return; }
                var e = new ChangingEventArgs(fEditValue, value);
                if (lockEvents == 0) OnEditValueChanging(e);
                if (e.Cancel) { UpdateDisplay(); return; }
                fOldEditValue = fEditValue;
                fEditValue = e.NewValue;
                UpdateDisplay();
                if (lockEvents == 0) { if (Properties is RepositoryItemTextEdit t && t.EditValueChangedFiringMode == EditValueChangedFiringMode.Buffered) StartDelayedEditValueTimer(t); else OnEditValueChanged(); }
            }
        }
        Timer delayedEditValueTimer;
        /// <summary>Buffered mode: EditValueChanged is raised once the value has rested for EditValueChangedDelay ms (or on leaving).</summary>
        void StartDelayedEditValueTimer(RepositoryItemTextEdit p)
        {
            if (delayedEditValueTimer == null)
            {
                delayedEditValueTimer = new Timer();
                delayedEditValueTimer.Tick += (s, e) => { if (!((Properties as RepositoryItemTextEdit)?.PostponeDelayedEditValueTimer ?? false)) FlushDelayedEditValueChanged(); };
            }
            delayedEditValueTimer.Stop();
            delayedEditValueTimer.Interval = p.EditValueChangedDelay > 0 ? p.EditValueChangedDelay : 500;
            delayedEditValueTimer.Start();
        }
        void FlushDelayedEditValueChanged()
        {
            if (delayedEditValueTimer == null || !delayedEditValueTimer.Enabled) return;
            delayedEditValueTimer.Stop();
            OnEditValueChanged();
        }
        public object OldEditValue => fOldEditValue;
        /// <summary>Empties the editor's value.</summary>
        protected virtual void SetEmptyEditValue() => EditValue = null;
        /// <summary>The smallest height that shows the editor's text.</summary>
        public virtual int CalcMinHeight() { using (var g = CreateGraphics()) return ViewInfo.CalcMinHeight(g); }
        public bool IsModified { get; set; }
        public virtual bool IsEditorActive => Focused || ContainsFocus;
        public virtual bool IsPopupOpen => false;
        public bool InplaceType { get; set; }
        public bool ReadOnly { get => Properties.ReadOnly; set => Properties.ReadOnly = value; }
        public virtual bool IsEditable => Enabled && !Properties.ReadOnly;
        public bool EnterMoveNextControl { get; set; }
        public virtual BorderStyles BorderStyle { get => Properties.BorderStyle; set => Properties.BorderStyle = value; }
        public Utils.Menu.IDXMenuManager MenuManager { get; set; }
        BaseEditViewInfo viewInfo;
        /// <summary>The editor's layout: bounds and content rectangle of the current size and value.</summary>
        public BaseEditViewInfo ViewInfo
        {
            get
            {
                if (viewInfo == null || viewInfo.Item != Properties) viewInfo = Properties.CreateViewInfo();
                viewInfo.Bounds = ClientRectangle;
                viewInfo.EditValue = EditValue;
                viewInfo.CalcViewInfo(null);
                return viewInfo;
            }
        }

        public string ErrorText
        {
            get => errorText;
            set { errorText = value; errorProvider.SetError(this, value ?? ""); }
        }
        public Image ErrorIcon { get => errorProvider.Icon?.ToBitmap(); set { if (value is Bitmap b) errorProvider.Icon = Icon.FromHandle(b.GetHicon()); } }
        public ErrorIconAlignment ErrorIconAlignment { get => errorProvider.GetIconAlignment(this); set => errorProvider.SetIconAlignment(this, value); }
        public ErrorImageOptions ErrorImageOptions { get; } = new ErrorImageOptions();

        protected virtual void OnEditValueChanging(ChangingEventArgs e)
        {
            Properties.RaiseEditValueChanging(this, e);
            EditValueChanging?.Invoke(this, e);
        }
        protected virtual void OnEditValueChanged()
        {
            IsModified = true;
            Properties.RaiseEditValueChanged(this);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Modified?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Sets the value without raising the change events.</summary>
        protected internal void SetEditValueSilently(object value) { lockEvents++; try { EditValue = value; } finally { lockEvents--; } }

        /// <summary>The text shown for the current value.</summary>
        public virtual string DisplayText => Properties.GetDisplayText(Properties.RaiseFormatEditValue(EditValue));
        public override string Text { get => DisplayText; set => EditValue = value; }

        protected virtual void UpdateDisplay() => Invalidate();
        internal void OnPropertiesChangedInternal() => OnPropertiesChanged();
        protected virtual void OnPropertiesChanged() { AppearanceHelper.Apply(this, Properties.Appearance); UpdateDisplay(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Controls.Count == 0)
                TextRenderer.DrawText(e.Graphics, DisplayText, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        /// <summary>Checks the value (the Validating event); true when it is valid.</summary>
        public virtual bool DoValidate()
        {
            var e = new CancelEventArgs();
            OnValidating(e);
            return !e.Cancel;
        }
        public bool DoValidate(PopupCloseMode closeMode) => DoValidate();
        /// <summary>The look of the editor (its repository item's appearance).</summary>
        public AppearanceObject Appearance => Properties.Appearance;
        public void BeginUpdate() => Properties.BeginUpdate();
        public void EndUpdate() => Properties.EndUpdate();
        protected bool IsDesignMode => DesignMode;
        /// <summary>Validates the value and writes it to the bound data at once.</summary>
        public void CompleteChanges() { if (DoValidate()) foreach (Binding b in DataBindings) b.WriteValue(); }
        protected void RaiseInvalidValue(InvalidValueExceptionEventArgs e) => InvalidValue?.Invoke(this, e);
        public virtual void Reset() => EditValue = null;
        public virtual void SelectAll() { }
        /// <summary>
        /// SendKey and SendMouse do nothing in this stub and ignore their arguments, unlike
        /// DevExpress, where they pass the key or mouse event on to the editor as if it had come
        /// from the user.
        /// </summary>
        public virtual void SendKey(object message, KeyEventArgs e) { }
        public virtual void SendMouse(MouseEventArgs e) { }
        public Utils.Drawing.ObjectState GetState() => Enabled ? Utils.Drawing.ObjectState.Normal : Utils.Drawing.ObjectState.Disabled;
        /// <summary>
        /// CancelUpdate does nothing in this stub, so it does not end an update begun by
        /// BeginUpdate, unlike DevExpress, where it ends the update without applying the changes
        /// made during it.
        /// </summary>
        public void CancelUpdate() { }

        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); Properties.RaiseKeyDown(this, e); if (!e.Handled && EnterMoveNextControl && e.KeyCode == Keys.Enter) Parent?.SelectNextControl(this, true, true, true, true); }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); Properties.RaiseKeyUp(this, e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); Properties.RaiseKeyPress(this, e); }
        protected override void OnClick(EventArgs e) { base.OnClick(e); Properties.RaiseClick(this); }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); Properties.RaiseDoubleClick(this); }
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); Properties.RaiseEnter(this); }
        protected override void OnLeave(EventArgs e) { FlushDelayedEditValueChanged(); base.OnLeave(e); Properties.RaiseLeave(this); }
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); Properties.RaiseMouseDown(this, e); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); Properties.RaiseMouseUp(this, e); }
        protected override void OnMouseWheel(MouseEventArgs e) { if (Properties.AllowMouseWheel) { base.OnMouseWheel(e); Properties.RaiseMouseWheel(this, e); } }

        /// <summary>Hooks a child control's input to this editor's events.</summary>
        protected void ForwardInput(Control child)
        {
            child.KeyDown += (s, e) => OnKeyDown(e);
            child.KeyUp += (s, e) => OnKeyUp(e);
            child.KeyPress += (s, e) => OnKeyPress(e);
            child.Click += (s, e) => OnClick(e);
            child.DoubleClick += (s, e) => OnDoubleClick(e);
            child.MouseDown += (s, e) => OnMouseDown(e);
            child.MouseUp += (s, e) => OnMouseUp(e);
            child.MouseMove += (s, e) => OnMouseMove(e);
            child.MouseEnter += (s, e) => OnMouseEnter(e);
            child.MouseLeave += (s, e) => OnMouseLeave(e);
            child.GotFocus += (s, e) => OnGotFocus(e);
            child.LostFocus += (s, e) => OnLostFocus(e);
            child.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
        }
    }
    public class ErrorImageOptions { public Image Image { get; set; } public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; } public Size SvgImageSize { get; set; } }

    /// <summary>The text box inside a TextEdit.</summary>
    public class TextBoxMaskBox : TextBox
    {
        public TextBoxMaskBox(TextEdit ownerEdit) { OwnerEdit = ownerEdit; BorderStyle = System.Windows.Forms.BorderStyle.None; }
        public TextEdit OwnerEdit { get; }
        public object EditValue { get => OwnerEdit?.EditValue; set { if (OwnerEdit != null) OwnerEdit.EditValue = value; } }
        public string MaskBoxText { get => Text; set => Text = value; }
        public bool IsNeedFocus => true;
        /// <summary>Takes a typed character as the box takes one from the keyboard.</summary>
        internal void TypeChar(char c) { var m = Message.Create(Handle, 0x0102 /* WM_CHAR */, (IntPtr)c, IntPtr.Zero); WndProc(ref m); }
    }

    /// <summary>An editor with a text box; its TextChanged follows the box's text, typed or set.</summary>
    public class TextEdit : BaseEdit
    {
        TextBoxMaskBox maskBox;
        bool updatingText;
        string lastText = "";
        object typedValue;

        public TextEdit()
        {
            CreateMaskBox();
            Padding = new Padding(2);
            BackColor = SystemColors.Window;
            UpdateMaskBoxProperties(true);
            maskBox.ContextMenuStrip = new ContextMenuStrip();
            maskBox.ContextMenuStrip.Opening += (s, e) => { e.Cancel = true; ShowTextMenu(maskBox.PointToClient(Cursor.Position)); };
        }

        /// <summary>The edit menu (undo, cut, copy, paste, delete, select all); Properties.BeforeShowMenu may change it.</summary>
        void ShowTextMenu(Point p)
        {
            if (Properties.ContextMenuStrip != null) { Properties.ContextMenuStrip.Show(maskBox, p); return; }
            var menu = new Utils.Menu.DXPopupMenu();
            bool ro = maskBox.ReadOnly, sel = maskBox.SelectionLength > 0;
            void Add(StringId id, Action a, bool enabled, bool group = false) => menu.Items.Add(new DXMenuItemTextEdit(id, (o, e) => a(), null) { Enabled = enabled, BeginGroup = group });
            Add(StringId.TextEditMenuUndo, Undo, !ro && maskBox.CanUndo);
            Add(StringId.TextEditMenuCut, Cut, !ro && sel, true);
            Add(StringId.TextEditMenuCopy, Copy, sel && maskBox.PasswordChar == '\0' && !maskBox.UseSystemPasswordChar);
            Add(StringId.TextEditMenuPaste, Paste, !ro && Clipboard.ContainsText());
            Add(StringId.TextEditMenuDelete, () => maskBox.SelectedText = "", !ro && sel);
            Add(StringId.TextEditMenuSelectAll, SelectAll, maskBox.TextLength > 0, true);
            var args = new BeforeShowMenuEventArgs(menu, p);
            Properties.RaiseBeforeShowMenu(this, args);
            if (menu.Items.Count > 0) menu.ShowPopup(maskBox, p);
        }

        public override string EditorTypeName => "TextEdit";
        public new RepositoryItemTextEdit Properties => base.Properties as RepositoryItemTextEdit;
        public TextBoxMaskBox MaskBox => maskBox;
        public new TextEditViewInfo ViewInfo => base.ViewInfo as TextEditViewInfo;
        protected virtual TextBoxMaskBox CreateMaskBoxInstance() => new TextBoxMaskBox(this);
        /// <summary>Creates the text box and joins it to the editor.</summary>
        protected virtual void CreateMaskBox()
        {
            maskBox = CreateMaskBoxInstance();
            maskBox.Dock = DockStyle.Fill;
            Controls.Add(maskBox);
            maskBox.TextChanged += MaskBoxTextChanged;
            maskBox.TextChanged += (s, e) => OnTextChanged(e);
            maskBox.DoubleClick += OnMaskBox_DoubleClick;
            ForwardInput(maskBox);
        }
        /// <summary>A double click in the text box (the editor's DoubleClick is raised as well).</summary>
        protected virtual void OnMaskBox_DoubleClick(object sender, EventArgs e) { }
        /// <summary>The mask manager of the current mask (null without a mask).</summary>
        protected Data.Mask.MaskManager MaskManager { get; private set; }
        /// <summary>A manager for the mask; a regular expression mask that does not parse throws ArgumentException.</summary>
        protected virtual Data.Mask.MaskManager CreateMaskManager(MaskProperties mask)
        {
            switch (mask.MaskType)
            {
                case MaskType.RegEx: case MaskType.Regular: return new Data.Mask.RegExpMaskManager(mask.EditMask);
                case MaskType.Numeric: return new Data.Mask.NumericMaskManager();
                case MaskType.DateTime: case MaskType.DateTimeAdvancingCaret: return new Data.Mask.DateTimeMaskManager();
                default: return null;
            }
        }

        public override string Text { get => maskBox.Text; set { maskBox.Text = value; } }
        public int SelectionStart { get => maskBox.SelectionStart; set => maskBox.SelectionStart = value; }
        public int SelectionLength { get => maskBox.SelectionLength; set => maskBox.SelectionLength = value; }
        public string SelectedText { get => maskBox.SelectedText; set => maskBox.SelectedText = value; }
        public bool CanUndo => maskBox.CanUndo;
        public override void SelectAll() => maskBox.SelectAll();
        public void Select(int start, int length) => maskBox.Select(start, length);
        public void DeselectAll() => maskBox.DeselectAll();
        public void ScrollToCaret() => maskBox.ScrollToCaret();
        public void Copy() => maskBox.Copy();
        public void Cut() => maskBox.Cut();
        public void Paste() => maskBox.Paste();
        public void Undo() => maskBox.Undo();
        public void ClearUndo() => maskBox.ClearUndo();
        public event SpinEventHandler Spin;
        protected bool RaiseSpin(SpinEventArgs e) { Spin?.Invoke(this, e); return e.Handled; }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (!maskBox.Focused && maskBox.Visible) maskBox.Focus(); }
        /// <summary>The edit ends: the box shows the value's text (typed text that was no value gives way to the value).</summary>
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); UpdateDisplay(); }

        /// <summary>Copies the text settings of Properties to the text box.</summary>
        protected virtual void UpdateMaskBoxProperties(bool always)
        {
            var p = Properties;
            if (p == null || maskBox == null) return;
            MaskManager = CreateMaskManager(p.Mask);
            maskBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            maskBox.ReadOnly = p.ReadOnly;
            maskBox.CharacterCasing = p.CharacterCasing;
            maskBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
            maskBox.PasswordChar = p.PasswordChar;
            maskBox.HideSelection = p.HideSelection;
            if (p.ContextMenuStrip != null) maskBox.ContextMenuStrip = p.ContextMenuStrip;
            maskBox.TextAlign = p.TextAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : p.TextAlignment == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
            AppearanceHelper.Apply(maskBox, p.Appearance);
            if (p.ReadOnly && p.UseReadOnlyAppearance) AppearanceHelper.Apply(maskBox, p.AppearanceReadOnly);
        }
        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); UpdateMaskBoxProperties(false); }

        /// <summary>The text shown in the box: the edit text when focused, else the display text.</summary>
        protected virtual string GetMaskBoxText() => Properties.GetDisplayText(Properties.RaiseFormatEditValue(EditValue));
        /// <summary>Shows the value's text, except while typed text is taken as the value (or is not yet one: a date or number
        /// half typed keeps the value it had), as the real editor keeps the typed text until the edit ends.</summary>
        protected override void UpdateDisplay()
        {
            if (maskBox == null || updatingText && Equals(EditValue, typedValue)) return;
            updatingText = true;
            try { maskBox.Text = lastText = GetMaskBoxText() ?? ""; }
            finally { updatingText = false; }
            Invalidate();
        }

        void MaskBoxTextChanged(object sender, EventArgs e)
        {
            if (updatingText) return;
            var args = new ChangingEventArgs(lastText, maskBox.Text);
            OnMaskBox_ValueChanging(maskBox, args);
            if (args.Cancel)
            {
                updatingText = true;
                int pos = Math.Max(0, maskBox.SelectionStart - 1);
                maskBox.Text = lastText;
                maskBox.SelectionStart = Math.Min(pos, lastText.Length);
                updatingText = false;
                return;
            }
            lastText = maskBox.Text;
            OnMaskBox_ValueChanged(maskBox, EventArgs.Empty);
        }

        /// <summary>A numeric mask refuses a key that would make the text no number.</summary>
        protected virtual void OnMaskBox_ValueChanging(object sender, ChangingEventArgs e) { if (MaskManager is Data.Mask.NumericMaskManager && ParseText((string)e.NewValue) is string) e.Cancel = true; }
        /// <summary>A numeric mask's literal suffix (" %", a unit) is not edited: a key typed in it goes in front of it.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || !(MaskManager is Data.Mask.NumericMaskManager) || char.IsControl(e.KeyChar)) return;
            string t = maskBox.Text, sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            int end = t.Length, start;
            while (end > 0 && !char.IsDigit(t[end - 1]) && !sep.Contains(t[end - 1])) end--;
            start = Math.Min(maskBox.SelectionStart, end);
            maskBox.Select(start, Math.Max(0, Math.Min(maskBox.SelectionStart + maskBox.SelectionLength, end) - start));
        }

        /// <summary>The typed text becomes the edit value (a number or date for those masks).</summary>
        protected virtual void OnMaskBox_ValueChanged(object sender, EventArgs e)
        {
            updatingText = true;
            try { EditValue = typedValue = Properties.RaiseParseEditValue(ParseText(maskBox.Text)); }
            finally { updatingText = false; }
        }

        protected virtual object ParseText(string text)
        {
            var p = Properties;
            if (p == null) return text;
            if (p.Mask.MaskType == MaskType.Numeric)
            {
                var clean = new string(text.Where(c => char.IsDigit(c) || c == '-' || c.ToString() == CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).ToArray());
                if (clean.Trim('-').Length == 0) return null;
                return decimal.TryParse(clean, NumberStyles.Number, CultureInfo.CurrentCulture, out var d) ? (object)(p.Mask.EditMask.Contains("%") ? d / 100 : d) : text;
            }
            if (p.Mask.MaskType == MaskType.DateTime || p.Mask.MaskType == MaskType.DateTimeAdvancingCaret)
            {
                if (text.Trim().Length == 0) return null;
                return DateTime.TryParse(text, out var dt) ? (object)dt : text;
            }
            return text;
        }
    }

    /// <summary>A multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit() { MaskBox.Multiline = true; MaskBox.AcceptsReturn = true; Size = new Size(100, 96); UpdateMaskBoxProperties(true); }
        public override string EditorTypeName => "MemoEdit";
        public new RepositoryItemMemoEdit Properties => base.Properties as RepositoryItemMemoEdit;
        public string[] Lines { get => MaskBox.Lines; set => MaskBox.Lines = value; }
        int lastHeight;
        public event EventHandler HeightChanged;
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Height != lastHeight) { lastHeight = Height; HeightChanged?.Invoke(this, EventArgs.Empty); }
        }
        protected override void UpdateMaskBoxProperties(bool always)
        {
            base.UpdateMaskBoxProperties(always);
            if (Properties == null || MaskBox == null) return;
            MaskBox.Multiline = true;
            MaskBox.ScrollBars = Properties.ScrollBars;
            MaskBox.WordWrap = Properties.WordWrap;
            MaskBox.AcceptsReturn = Properties.AcceptsReturn;
            MaskBox.AcceptsTab = Properties.AcceptsTab;
        }
    }

    /// <summary>Arguments for a click on an editor button.</summary>
    public class EditorButtonObjectInfoArgs : Utils.Drawing.ObjectInfoArgs
    {
        public EditorButtonObjectInfoArgs(EditorButton button, AppearanceObject appearance) { Button = button; Appearance = appearance; }
        public EditorButton Button { get; }
        public AppearanceObject Appearance { get; }
    }

    /// <summary>A text editor with buttons at its side.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        readonly FlowLayoutPanel leftPanel = new FlowLayoutPanel { Dock = DockStyle.Left, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };

        public ButtonEdit()
        {
            Controls.Add(buttonPanel);
            Controls.Add(leftPanel);
            RebuildButtons();
        }
        public override string EditorTypeName => "ButtonEdit";
        public new RepositoryItemButtonEdit Properties => base.Properties as RepositoryItemButtonEdit;
        public new ButtonEditViewInfo ViewInfo => base.ViewInfo as ButtonEditViewInfo;

        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
        public event ButtonPressedEventHandler ButtonPressed { add => Properties.ButtonPressed += value; remove => Properties.ButtonPressed -= value; }

        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); RebuildButtons(); }

        /// <summary>One plain button per visible EditorButton.</summary>
        void RebuildButtons()
        {
            var p = Properties;
            if (p == null || buttonPanel == null) return;
            buttonPanel.Controls.Clear(); leftPanel.Controls.Clear();
            // A hidden text editor still shows the value (the real editor paints it), only typing is off.
            MaskBox.ReadOnly = p.ReadOnly || p.TextEditStyle != TextEditStyles.Standard;
            foreach (var b in p.Buttons.Where(x => x.Visible))
            {
                var eb = b;
                var btn = new Button
                {
                    Text = b.Image != null ? "" : b.DisplayText, Image = b.Image, Tag = b, FlatStyle = FlatStyle.Flat, TabStop = false, Margin = Padding.Empty,
                    Width = b.Width > 0 ? b.Width : Math.Max(18, TextRenderer.MeasureText(b.DisplayText, Font).Width + 8), Height = Math.Max(16, Height - 4),
                    Enabled = b.Enabled && !(p.ReadOnly && p.ForceDisableButtonOnReadOnlyInternal && b.Kind != ButtonPredefines.Glyph)
                };
                btn.FlatAppearance.BorderSize = 0;
                if (!string.IsNullOrEmpty(b.ToolTip)) new ToolTip().SetToolTip(btn, b.ToolTip);
                btn.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) Properties.RaiseButtonPressed(this, eb); };
                btn.Click += (s, e) => OnClickButton(new EditorButtonObjectInfoArgs(eb, eb.Appearance));
                (b.IsLeft ? leftPanel : buttonPanel).Controls.Add(btn);
            }
        }

        /// <summary>Runs a button: the clear action for a clear button, else the ButtonClick event.</summary>
        protected virtual void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            if (IsClearButton(buttonInfo.Button) && Properties.AllowDefaultClearButtonActionInternal) { PerformDefaultClearButtonAction(); return; }
            Properties.RaiseButtonClick(this, buttonInfo.Button);
        }
        protected virtual bool IsClearButton(EditorButton button) => button != null && (button.Kind == ButtonPredefines.Clear || button.Kind == ButtonPredefines.Delete && Properties.ClearButtonKind == ButtonPredefines.Delete);
        protected virtual void PerformDefaultClearButtonAction() => EditValue = null;
        public void PerformClick(EditorButton button) => OnClickButton(new EditorButtonObjectInfoArgs(button, button?.Appearance));

        /// <summary>Ctrl+Delete / Ctrl+0 clear the value when null input is allowed.</summary>
        protected virtual void DoNullInputKeysCore(KeyEventArgs e)
        {
            if (Properties.AllowNullInput != DefaultBoolean.False && e.Control && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.D0)) { EditValue = null; e.Handled = true; }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            DoNullInputKeysCore(e);
            var sc = Properties.Buttons.FirstOrDefault(b => b.Shortcut.IsExist && b.Shortcut.Key == e.KeyData);
            if (sc != null) { PerformClick(sc); e.Handled = true; }
        }
    }

    /// <summary>A button edit whose value comes from a drop-down window.</summary>
    public class PopupBaseEdit : ButtonEdit, Utils.Win.IPopupControlEx
    {
        Control Utils.Win.IPopupControl.PopupWindow => popupForm;
        bool Utils.Win.IPopupControl.SuppressOutsideMouseClick => false;
        void Utils.Win.IPopupControl.ClosePopup() => ClosePopup();
        void Utils.Win.IPopupControlEx.CheckClosePopup(Control activeControl, IntPtr hWnd) => popupForm?.CheckClosePopup(activeControl, hWnd);
        PopupBaseForm popupForm;
        public PopupBaseEdit()
        {
            // With the text editor disabled, a click on the text opens or closes the drop-down.
            MaskBox.Click += (s, e) =>
            {
                if (Properties.TextEditStyle != TextEditStyles.DisableTextEditor || Properties.ShowDropDown == ShowDropDown.Never) return;
                if (IsPopupOpen) ClosePopup(); else ShowPopup();
            };
        }
        public override string EditorTypeName => "PopupBaseEdit";
        public new RepositoryItemPopupBase Properties => base.Properties as RepositoryItemPopupBase;
        public override bool IsPopupOpen => popupForm != null && popupForm.Visible;
        public PopupBaseForm PopupForm => popupForm;
        protected internal PopupBaseForm GetPopupForm() => popupForm;

        public event CancelEventHandler QueryPopUp { add => Properties.QueryPopUp += value; remove => Properties.QueryPopUp -= value; }
        public event EventHandler Popup { add => Properties.Popup += value; remove => Properties.Popup -= value; }
        public event CloseUpEventHandler CloseUp { add => Properties.CloseUp += value; remove => Properties.CloseUp -= value; }
        public event ClosedEventHandler Closed { add => Properties.Closed += value; remove => Properties.Closed -= value; }
        public event CancelEventHandler QueryCloseUp { add => Properties.QueryCloseUp += value; remove => Properties.QueryCloseUp -= value; }

        protected virtual PopupBaseForm CreatePopupForm() => new PopupBaseForm(this);
        protected virtual Size CalcPopupFormSize()
        {
            var s = Properties.PopupFormSize;
            return new Size(Math.Max(s.Width, Width), s.Height > 0 ? s.Height : 160);
        }
        protected Rectangle CalcPopupFormBounds(Size size)
        {
            var p = PointToScreen(new Point(0, Height));
            var screen = Screen.FromControl(this).WorkingArea;
            if (p.Y + size.Height > screen.Bottom) p.Y = PointToScreen(Point.Empty).Y - size.Height;
            return new Rectangle(p, size);
        }

        public virtual void ShowPopup()
        {
            if (IsPopupOpen || Properties.ReadOnly && Properties.AllowDropDownWhenReadOnly != DefaultBoolean.True) return;
            if (!Properties.RaiseQueryPopUp(this)) return;
            DoShowPopup();
        }
        protected virtual void DoShowPopup()
        {
            popupForm?.Dispose();
            popupForm = CreatePopupForm();
            // Never below the popup form's minimum size (which Mono does not hold a form's bounds to).
            var size = CalcPopupFormSize();
            popupForm.Bounds = CalcPopupFormBounds(new Size(Math.Max(size.Width, popupForm.MinimumSize.Width), Math.Max(size.Height, popupForm.MinimumSize.Height)));
            popupForm.ShowPopupForm();
            Properties.RaisePopup(this);
            OnPopupShown();
        }
        protected virtual void OnPopupShown() { }

        public void ClosePopup() => ClosePopup(PopupCloseMode.Normal);
        public void CancelPopup() => ClosePopup(PopupCloseMode.Cancel);
        public virtual void ClosePopup(PopupCloseMode closeMode)
        {
            if (popupForm == null) return;
            if (closeMode == PopupCloseMode.Normal && !Properties.RaiseQueryCloseUp(this)) return;
            var form = popupForm;
            popupForm = null;
            form.IsPopupFormClosing = true;
            var e = new CloseUpEventArgs(form.ResultValue, closeMode != PopupCloseMode.Cancel, closeMode);
            OnPopupClosing(e);
            form.HidePopupForm();
            if (e.AcceptValue) { IsAcceptingEditValue = true; try { AcceptPopupValue(e.Value); } finally { IsAcceptingEditValue = false; } }
            OnPopupClosed(closeMode);
        }
        protected virtual void AcceptPopupValue(object value) => EditValue = value;
        /// <summary>True while the value chosen in the popup is being put into the editor.</summary>
        protected bool IsAcceptingEditValue { get; private set; }
        protected virtual void OnPopupClosing(CloseUpEventArgs e) => Properties.RaiseCloseUp(this, e);
        protected virtual void OnPopupClosed(PopupCloseMode closeMode) => Properties.RaiseClosed(new ClosedEventArgs(closeMode));
        protected virtual void OnPropertiesChanged_SyncPopup() { }
        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); OnPropertiesChanged_SyncPopup(); }

        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            var k = buttonInfo.Button?.Kind;
            if (k == ButtonPredefines.Combo || k == ButtonPredefines.DropDown || k == ButtonPredefines.Down) { if (IsPopupOpen) ClosePopup(); else ShowPopup(); }
            else base.OnClickButton(buttonInfo);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || e.Alt && e.KeyCode == Keys.Down) { ShowPopup(); e.Handled = true; }
            else if (e.KeyCode == Keys.Escape && IsPopupOpen) { CancelPopup(); e.Handled = true; }
            if (!e.Handled) base.OnKeyDown(e);
        }
        protected virtual void ScrollEditValue(int delta) { }
        protected override void Dispose(bool disposing) { if (disposing) popupForm?.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A drop-down list of plain items.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        int selectedIndex = -1;
        public ComboBoxEdit() { }
        public override string EditorTypeName => "ComboBoxEdit";
        public new RepositoryItemComboBox Properties => base.Properties as RepositoryItemComboBox;
        public event EventHandler SelectedIndexChanged { add => Properties.SelectedIndexChanged += value; remove => Properties.SelectedIndexChanged -= value; }
        public event EventHandler SelectedValueChanged { add => Properties.SelectedValueChanged += value; remove => Properties.SelectedValueChanged -= value; }
        public string AutoSearchText { get; protected set; } = "";

        public int SelectedIndex
        {
            get => selectedIndex;
            set { if (value < -1 || value >= Properties.Items.Count) value = -1; EditValue = value < 0 ? null : Properties.Items[value]; }
        }
        public object SelectedItem { get => selectedIndex >= 0 && selectedIndex < Properties.Items.Count ? Properties.Items[selectedIndex] : null; set => EditValue = value; }

        protected override void OnEditValueChanged()
        {
            int old = selectedIndex;
            selectedIndex = Properties.Items.IndexOf(EditValue);
            if (selectedIndex < 0 && EditValue != null) selectedIndex = Properties.Items.Cast<object>().ToList().FindIndex(i => Equals(i?.ToString(), EditValue.ToString()) && EditValue is string);
            base.OnEditValueChanged();
            if (old != selectedIndex) Properties.RaiseSelectedIndexChanged(this);
        }
        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); if (Properties != null) selectedIndex = Properties.Items.IndexOf(EditValue); }

        protected override PopupBaseForm CreatePopupForm() => new PopupListBoxForm(this, Properties.Items.Cast<object>().ToArray(), selectedIndex, o => o);
        protected override Size CalcPopupFormSize() => new Size(Math.Max(Width, Properties.PopupFormSize.Width), Math.Max(40, Math.Min(Properties.DropDownRows, Math.Max(1, Properties.Items.Count)) * (Font.Height + 3) + 8));

        /// <summary>Moves the selection by delta items (cycling when asked).</summary>
        protected virtual void ScrollValue(int delta, bool cycle)
        {
            int n = Properties.Items.Count;
            if (n == 0) return;
            int i = selectedIndex + delta;
            if (cycle) i = (i % n + n) % n; else i = Math.Max(0, Math.Min(n - 1, i));
            SelectedIndex = i;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!IsPopupOpen && !e.Alt && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !Properties.ReadOnly) { ScrollValue(e.KeyCode == Keys.Up ? -1 : 1, false); e.Handled = true; }
            if (!e.Handled) base.OnKeyDown(e);
        }
        protected override void OnMouseWheel(MouseEventArgs e) { if (Properties.AllowMouseWheel && !Properties.ReadOnly && Focused) ScrollValue(e.Delta > 0 ? -1 : 1, false); }
        protected override void OnTextChanged(EventArgs e) => base.OnTextChanged(e);
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public override string EditorTypeName => "ImageComboBoxEdit";
        public new RepositoryItemImageComboBox Properties => base.Properties as RepositoryItemImageComboBox;
        public new ImageComboBoxItem SelectedItem { get => Properties.Items.GetItem(EditValue); set => EditValue = value?.Value; }
        public new int SelectedIndex { get => Properties.Items.IndexOf(Properties.Items.GetItem(EditValue)); set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        protected override PopupBaseForm CreatePopupForm() => new PopupListBoxForm(this, Properties.Items.ToArray(), SelectedIndex, o => ((ImageComboBoxItem)o).Value);
        protected override Size CalcPopupFormSize() => new Size(Width, Math.Max(40, Math.Min(Properties.DropDownRows, Math.Max(1, Properties.Items.Count)) * (Font.Height + 3) + 8));
        protected override void ScrollValue(int delta, bool cycle)
        {
            int n = Properties.Items.Count; if (n == 0) return;
            int i = SelectedIndex + delta; i = cycle ? (i % n + n) % n : Math.Max(0, Math.Min(n - 1, i)); SelectedIndex = i;
        }
    }

    public class MRUEdit : ComboBoxEdit
    {
        public override string EditorTypeName => "MRUEdit";
        public new RepositoryItemMRUEdit Properties => base.Properties as RepositoryItemMRUEdit;
    }

    /// <summary>A date editor with a calendar drop-down.</summary>
    public class DateEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "DateEdit";
        public new RepositoryItemDateEdit Properties => base.Properties as RepositoryItemDateEdit;
        public DateTime DateTime { get => EditValue is DateTime d ? d : Properties.NullDate; set => EditValue = value; }
        public event EventHandler DateTimeChanged;
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); DateTimeChanged?.Invoke(this, EventArgs.Empty); }
        public DateTime DateTimeOffset2 => DateTime;
        protected override object ParseText(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (!string.IsNullOrEmpty(Properties.Mask.EditMask) && DateTime.TryParseExact(text, Properties.Mask.EditMask, CultureInfo.CurrentCulture, DateTimeStyles.None, out var e)) return e;
            // Text that is no date: a cell's editor posts it for the row to judge; a form's editor keeps its date.
            return DateTime.TryParse(text, out var d) ? (object)d : InplaceType ? text : EditValue;
        }
        protected override PopupBaseForm CreatePopupForm() => new PopupDateForm(this);
        protected override Size CalcPopupFormSize() => new Size(240, 200);
        protected override bool IsClearButton(EditorButton button) => base.IsClearButton(button);
        protected override void PerformDefaultClearButtonAction() => EditValue = null;
        protected override void DoNullInputKeysCore(KeyEventArgs e) => base.DoNullInputKeysCore(e);
    }

    /// <summary>Base of the spin editors: up/down change the value.</summary>
    public class BaseSpinEdit : ButtonEdit
    {
        public new RepositoryItemBaseSpinEdit Properties => base.Properties as RepositoryItemBaseSpinEdit;
        protected virtual void OnSpin(SpinEventArgs e) { if (!Properties.RaiseSpin(this, e) && !RaiseSpin(e)) DoSpin(e.IsSpinUp); }
        protected virtual void DoSpin(bool up) { }
        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            var k = buttonInfo.Button?.Kind;
            if (k == ButtonPredefines.SpinUp || k == ButtonPredefines.SpinDown) { if (!Properties.ReadOnly) OnSpin(new SpinEventArgs(k == ButtonPredefines.SpinUp)); }
            else base.OnClickButton(buttonInfo);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !Properties.ReadOnly) { OnSpin(new SpinEventArgs(e.KeyCode == Keys.Up)); e.Handled = true; }
            if (!e.Handled) base.OnKeyDown(e);
        }
    }

    /// <summary>A numeric editor.</summary>
    public class SpinEdit : BaseSpinEdit
    {
        public SpinEdit() { SetEditValueSilently(0m); }
        public override string EditorTypeName => "SpinEdit";
        public new RepositoryItemSpinEdit Properties => base.Properties as RepositoryItemSpinEdit;
        public decimal Value
        {
            get { try { return EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue, CultureInfo.CurrentCulture); } catch (FormatException) { return 0m; } }
            set => EditValue = Properties.CheckValue(value);
        }
        protected override object ParseText(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (!decimal.TryParse(text.Replace("%", "").Trim(), NumberStyles.Any, CultureInfo.CurrentCulture, out var d)) return EditValue;
            // As in .NET's numeric formats, a "%" in the mask shows the value times 100: the typed text is read back divided by 100.
            return Properties.CheckValue(Properties.Mask.EditMask.Contains("%") ? d / 100 : d);
        }
        protected override void DoSpin(bool up) => Value = Value + (up ? Properties.Increment : -Properties.Increment);
        protected override void OnMouseWheel(MouseEventArgs e) { if (Properties.AllowMouseWheel && Focused && !Properties.ReadOnly) DoSpin(e.Delta > 0); }
    }

    /// <summary>A time editor.</summary>
    public class TimeEdit : BaseSpinEdit
    {
        public TimeEdit() { SetEditValueSilently(DateTime.Today); }
        public override string EditorTypeName => "TimeEdit";
        public new RepositoryItemTimeEdit Properties => base.Properties as RepositoryItemTimeEdit;
        public virtual DateTime Time { get => EditValue is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }
        protected override object ParseText(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return DateTime.TryParse(text, out var d) ? (object)(Time.Date + d.TimeOfDay) : EditValue;
        }
        protected override void DoSpin(bool up) => Time = Time.AddMinutes(up ? 1 : -1);
        /// <summary>As in a masked time editor, a typed digit replaces the time's digit at the caret (the rest of its part
        /// becomes 0 when the time would not be valid otherwise), and the caret moves on; a separator moves the caret to the
        /// next part, and A or P sets AM or PM when the time shows them.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || Properties.ReadOnly) return;
            e.Handled = true;
            var text = MaskBox.Text.ToCharArray();
            int i = MaskBox.SelectionStart;
            if (!char.IsDigit(e.KeyChar))
            {
                string tt = Time.ToString("tt"), key = e.KeyChar.ToString();
                bool pm = CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator.StartsWith(key, StringComparison.CurrentCultureIgnoreCase);
                if (char.IsLetter(e.KeyChar) && tt.Length > 0 && MaskBox.Text.Contains(tt) && (pm || CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator.StartsWith(key, StringComparison.CurrentCultureIgnoreCase)) && pm != Time.Hour >= 12) Time = Time.AddHours(pm ? 12 : -12);
                else if (!char.IsLetter(e.KeyChar)) { while (i < text.Length && char.IsLetterOrDigit(text[i])) i++; while (i < text.Length && !char.IsLetterOrDigit(text[i])) i++; }
                MaskBox.SelectionStart = i;
                return;
            }
            while (i < text.Length && !char.IsDigit(text[i])) i++;
            if (i == text.Length) return;
            text[i] = e.KeyChar;
            if (!DateTime.TryParse(new string(text), out var d)) { for (int j = i + 1; j < text.Length && char.IsDigit(text[j]); j++) text[j] = '0'; if (!DateTime.TryParse(new string(text), out d)) return; }
            Time = Time.Date + d.TimeOfDay;
            MaskBox.SelectionStart = i + 1;
        }
    }

    /// <summary>A text editor showing its value as a link.</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        public HyperLinkEdit() { MaskBox.ForeColor = Color.Blue; MaskBox.Font = new Font(MaskBox.Font, FontStyle.Underline); MaskBox.Cursor = Cursors.Hand; MaskBox.Click += (s, e) => { if (Properties.SingleClick) ShowBrowser(); }; MaskBox.MouseMove += (s, e) => CheckMouseCursorShape(PointToClient(MaskBox.PointToScreen(e.Location))); }
        protected override void OnMaskBox_DoubleClick(object sender, EventArgs e) { base.OnMaskBox_DoubleClick(sender, e); ShowBrowser(); }
        /// <summary>Sets the cursor for the point (editor coordinates): a hand over the link text.</summary>
        protected virtual void CheckMouseCursorShape(Point pt) { MaskBox.Cursor = ViewInfo.TextRectangle.Contains(pt) ? Cursors.Hand : Cursors.Default; }
        public override string EditorTypeName => "HyperLinkEdit";
        public new RepositoryItemHyperLinkEdit Properties => base.Properties as RepositoryItemHyperLinkEdit;
        public event OpenLinkEventHandler OpenLink { add => Properties.OpenLink += value; remove => Properties.OpenLink -= value; }
        protected override string GetMaskBoxText() => string.IsNullOrEmpty(Properties?.Caption) ? base.GetMaskBoxText() : Properties.Caption;

        /// <summary>Raises OpenLink; unless handled, opens the link with the system.</summary>
        public void ShowBrowser() => ShowBrowser(EditValue);
        public void ShowBrowser(object link)
        {
            var e = new OpenLinkEventArgs(link);
            if (Properties.RaiseOpenLink(this, e) || e.EditValue == null) return;
            try { System.Diagnostics.Process.Start(e.EditValue.ToString()); } catch (Exception) { }
        }
    }

    /// <summary>A check box editor.</summary>
    public class CheckEdit : BaseEdit
    {
        readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill, AutoSize = false };
        /// <summary>Lets a layout item size itself to the check box's text (a layout hint only here).</summary>
        public bool AutoSizeInLayoutControl { get; set; }
        bool syncing;
        public CheckEdit()
        {
            Controls.Add(box);
            ForwardInput(box);
            box.CheckStateChanged += (s, e) =>
            {
                if (syncing) return;
                EditValue = box.CheckState == CheckState.Checked ? Properties.ValueChecked : box.CheckState == CheckState.Unchecked ? Properties.ValueUnchecked : Properties.ValueGrayed;
            };
            SetEditValueSilently(false);
        }
        public override string EditorTypeName => "CheckEdit";
        public new RepositoryItemCheckEdit Properties => base.Properties as RepositoryItemCheckEdit;
        public bool Checked { get => CheckState == CheckState.Checked; set => EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; }
        public CheckState CheckState
        {
            get => Equals(EditValue, Properties.ValueChecked) ? CheckState.Checked : Equals(EditValue, Properties.ValueUnchecked) || !Properties.AllowGrayed ? CheckState.Unchecked : CheckState.Indeterminate;
            set => EditValue = value == CheckState.Checked ? Properties.ValueChecked : value == CheckState.Unchecked ? Properties.ValueUnchecked : Properties.ValueGrayed;
        }
        public event EventHandler CheckedChanged { add => Properties.CheckedChanged += value; remove => Properties.CheckedChanged -= value; }
        public event EventHandler CheckStateChanged { add => Properties.CheckStateChanged += value; remove => Properties.CheckStateChanged -= value; }
        public override string Text { get => Properties?.Caption ?? ""; set { if (Properties != null) { Properties.Caption = value; UpdateDisplay(); } } }

        protected override void OnEditValueChanged() { base.OnEditValueChanged(); Properties.RaiseCheckedChanged(this); }
        protected override void UpdateDisplay()
        {
            if (box == null || Properties == null) return;
            syncing = true;
            box.ThreeState = Properties.AllowGrayed;
            box.CheckState = CheckState;
            box.Text = Properties.Caption;
            box.AutoCheck = !Properties.ReadOnly;
            box.Appearance = Properties.CheckStyle == CheckStyles.Radio ? System.Windows.Forms.Appearance.Normal : System.Windows.Forms.Appearance.Normal;
            syncing = false;
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Properties.CheckStyle == CheckStyles.Radio && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (var other in Parent.Controls.OfType<CheckEdit>().Where(c => c != this && c.Properties.RadioGroupIndex == Properties.RadioGroupIndex)) other.Checked = false;
        }
    }

    /// <summary>An on/off switch.</summary>
    public class ToggleSwitch : BaseEdit
    {
        readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill, Appearance = System.Windows.Forms.Appearance.Button, TextAlign = ContentAlignment.MiddleCenter };
        bool syncing;
        public ToggleSwitch() { Controls.Add(box); ForwardInput(box); box.CheckedChanged += (s, e) => { if (!syncing) IsOn = box.Checked; }; SetEditValueSilently(false); }
        public override string EditorTypeName => "ToggleSwitch";
        public new RepositoryItemToggleSwitch Properties => base.Properties as RepositoryItemToggleSwitch;
        public bool IsOn { get => Equals(EditValue, Properties.ValueOn); set => EditValue = value ? Properties.ValueOn : Properties.ValueOff; }
        public event EventHandler Toggled;
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); Properties.RaiseCheckedChanged(this); Toggled?.Invoke(this, EventArgs.Empty); }
        protected override void UpdateDisplay()
        {
            if (box == null || Properties == null) return;
            syncing = true; box.Checked = IsOn; box.Text = Properties.ShowText ? (IsOn ? Properties.OnText : Properties.OffText) : ""; box.AutoCheck = !Properties.ReadOnly; syncing = false;
        }
    }

    /// <summary>An image editor: the value is an Image or the bytes of one.</summary>
    public class PictureEdit : BaseEdit
    {
        readonly PictureBox picture = new PictureBox { Dock = DockStyle.Fill };
        DevExpress.Utils.Svg.SvgImage svgImage;
        public PictureEdit() { Controls.Add(picture); ForwardInput(picture); }
        public override string EditorTypeName => "PictureEdit";
        public new RepositoryItemPictureEdit Properties => base.Properties as RepositoryItemPictureEdit;
        public Image Image
        {
            get => EditValue as Image ?? (EditValue is byte[] b && b.Length > 0 ? ByteImageConverter.FromByteArray(b) : null);
            set => EditValue = Properties.PictureStoreMode == PictureStoreMode.ByteArray ? (object)ByteImageConverter.ToByteArray(value) : value;
        }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get => svgImage; set { svgImage = value; UpdateDisplay(); } }
        public Size SvgImageSize { get; set; }
        public event EventHandler ImageChanged;
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); ImageChanged?.Invoke(this, EventArgs.Empty); }
        protected override void UpdateDisplay()
        {
            if (picture == null || Properties == null) return;
            var img = Image ?? (svgImage != null && Width > 0 && Height > 0 ? svgImage.Render(SvgImageSize.IsEmpty ? Size : SvgImageSize) : null);
            picture.Image = img;
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Stretch: picture.SizeMode = PictureBoxSizeMode.StretchImage; break;
                case PictureSizeMode.Zoom: case PictureSizeMode.Squeeze: picture.SizeMode = PictureBoxSizeMode.Zoom; break;
                default: picture.SizeMode = Properties.PictureAlignment == ContentAlignment.MiddleCenter ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Normal; break;
            }
        }
        public void LoadImage() { using (var d = new OpenFileDialog { Filter = "Images|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.ico|All|*.*" }) if (d.ShowDialog(FindForm()) == DialogResult.OK) Image = Image.FromFile(d.FileName); }
        public void SaveImage() { if (Image == null) return; using (var d = new SaveFileDialog { Filter = "PNG|*.png" }) if (d.ShowDialog(FindForm()) == DialogResult.OK) Image.Save(d.FileName); }
        public void CutImage() { CopyImage(); Image = null; }
        public void CopyImage() { if (Image != null) Clipboard.SetImage(Image); }
        public void PasteImage() { if (Clipboard.ContainsImage()) Image = Clipboard.GetImage(); }
    }

    /// <summary>Image to bytes and back (PNG).</summary>
    public static class ByteImageConverter
    {
        public static byte[] ToByteArray(Image image) => ToByteArray(image, System.Drawing.Imaging.ImageFormat.Png);
        public static byte[] ToByteArray(Image image, System.Drawing.Imaging.ImageFormat format)
        {
            if (image == null) return null;
            using (var ms = new System.IO.MemoryStream()) { image.Save(ms, format); return ms.ToArray(); }
        }
        public static Image FromByteArray(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) return null;
            try { using (var ms = new System.IO.MemoryStream(bytes)) return new Bitmap(Image.FromStream(ms)); } catch (ArgumentException) { return null; }
        }
    }

    /// <summary>A group of radio buttons; the value is the chosen item's value.</summary>
    public class RadioGroup : BaseEdit
    {
        readonly TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill };
        bool syncing;
        public RadioGroup() { Controls.Add(panel); Rebuild(); }
        public override string EditorTypeName => "RadioGroup";
        public new RepositoryItemRadioGroup Properties => base.Properties as RepositoryItemRadioGroup;
        public int SelectedIndex { get => Properties.Items.GetItemIndexByValue(EditValue); set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        public event EventHandler SelectedIndexChanged;
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); Rebuild(); }
        void Rebuild()
        {
            if (panel == null || Properties == null) return;
            panel.Controls.Clear();
            var items = Properties.Items;
            int cols = Properties.Columns > 0 ? Properties.Columns : Math.Max(1, items.Count);
            panel.ColumnCount = cols; panel.RowCount = Math.Max(1, (items.Count + cols - 1) / cols);
            for (int i = 0; i < items.Count; i++)
            {
                int index = i;
                var rb = new RadioButton { Text = items[i].Description, Enabled = items[i].Enabled, Visible = items[i].Visible, AutoSize = true, Tag = items[i] };
                rb.CheckedChanged += (s, e) => { if (!syncing && rb.Checked) SelectedIndex = index; };
                ForwardInput(rb);
                panel.Controls.Add(rb);
            }
            UpdateDisplay();
        }
        protected override void UpdateDisplay()
        {
            if (panel == null) return;
            syncing = true;
            int sel = SelectedIndex;
            for (int i = 0; i < panel.Controls.Count; i++) ((RadioButton)panel.Controls[i]).Checked = i == sel;
            syncing = false;
        }
    }

    /// <summary>A track bar; the value is an int.</summary>
    public class TrackBarControl : BaseEdit
    {
        readonly TrackBar bar = new TrackBar { Dock = DockStyle.Fill };
        bool syncing;
        public TrackBarControl() { Controls.Add(bar); ForwardInput(bar); bar.ValueChanged += (s, e) => { if (!syncing) Value = bar.Value; }; SetEditValueSilently(0); UpdateDisplay(); }
        public override string EditorTypeName => "TrackBarControl";
        public new RepositoryItemTrackBar Properties => base.Properties as RepositoryItemTrackBar;
        public int Value { get => EditValue == null || EditValue is DBNull ? 0 : Convert.ToInt32(EditValue); set => EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        public event EventHandler ValueChanged;
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); Properties.RaiseValueChanged(this); ValueChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); UpdateDisplay(); }
        protected override void UpdateDisplay()
        {
            if (bar == null || Properties == null) return;
            syncing = true;
            bar.Minimum = Properties.Minimum; bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.TickFrequency = Math.Max(1, Properties.TickFrequency); bar.SmallChange = Properties.SmallChange; bar.LargeChange = Properties.LargeChange;
            bar.TickStyle = Properties.TickStyle; bar.Orientation = Properties.Orientation;
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Value));
            syncing = false;
        }
    }

    public class ZoomTrackBarControl : TrackBarControl
    {
        public override string EditorTypeName => "ZoomTrackBarControl";
        public new RepositoryItemZoomTrackBar Properties => base.Properties as RepositoryItemZoomTrackBar;
    }

    /// <summary>Base of the progress bars.</summary>
    public class ProgressBarBaseControl : BaseEdit
    {
        protected readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill };
        public ProgressBarBaseControl() { Controls.Add(bar); }
        public new RepositoryItemBaseProgressBar Properties => base.Properties as RepositoryItemBaseProgressBar;
    }

    public class ProgressBarControl : ProgressBarBaseControl
    {
        public ProgressBarControl() { SetEditValueSilently(0); }
        public override string EditorTypeName => "ProgressBarControl";
        public new RepositoryItemProgressBar Properties => base.Properties as RepositoryItemProgressBar;
        public int Position { get => EditValue == null || EditValue is DBNull ? 0 : Convert.ToInt32(EditValue); set => EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        public event EventHandler PositionChanged;
        public void Increment(int value) => Position += value;
        public void PerformStep() => Position += Properties.Step;
        public void Decrement(int value) => Position -= value;
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); PositionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); UpdateDisplay(); }
        protected override void UpdateDisplay()
        {
            if (bar == null || Properties == null) return;
            bar.Minimum = Properties.Minimum; bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum); bar.Step = Properties.Step;
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Position));
        }
    }

    public class MarqueeProgressBarControl : ProgressBarBaseControl
    {
        public MarqueeProgressBarControl() { bar.Style = ProgressBarStyle.Marquee; }
        public override string EditorTypeName => "MarqueeProgressBarControl";
        public new RepositoryItemMarqueeProgressBar Properties => base.Properties as RepositoryItemMarqueeProgressBar;
    }

    /// <summary>The control shown in a PopupContainerEdit's drop-down.</summary>
    public class PopupContainerControl : PanelControl
    {
        public PopupContainerEdit OwnerEdit { get; internal set; }
        public bool IsPopupOpen => OwnerEdit?.IsPopupOpen ?? false;
    }

    /// <summary>An editor whose drop-down shows a PopupContainerControl.</summary>
    public class PopupContainerEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "PopupContainerEdit";
        public new RepositoryItemPopupContainerEdit Properties => base.Properties as RepositoryItemPopupContainerEdit;
        public event QueryResultValueEventHandler QueryResultValue { add => Properties.QueryResultValue += value; remove => Properties.QueryResultValue -= value; }
        public event QueryDisplayTextEventHandler QueryDisplayText { add => Properties.QueryDisplayText += value; remove => Properties.QueryDisplayText -= value; }
        protected override string GetMaskBoxText() => Properties.RaiseQueryDisplayText(this, EditValue, base.GetMaskBoxText());
        protected override PopupBaseForm CreatePopupForm() => new PopupContainerForm(this);
        protected override Size CalcPopupFormSize() { var c = Properties.PopupControl; return c == null ? base.CalcPopupFormSize() : new Size(Math.Max(c.Width, 20), Math.Max(c.Height, 20)); }
    }
}

namespace DevExpress.XtraEditors.Popup
{

    /// <summary>The drop-down window of a popup editor; its content control gives the result value.</summary>
    public class PopupBaseForm : Form
    {
        public PopupBaseForm(PopupBaseEdit ownerEdit)
        {
            OwnerEdit = ownerEdit;
            OldEditValue = ownerEdit?.EditValue;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ControlBox = false; Text = ""; ShowInTaskbar = false; StartPosition = FormStartPosition.Manual; TopMost = true; KeyPreview = true;
            Deactivate += (s, e) => { if (Visible && !FormContainsFocus && OwnerEdit?.GetPopupForm() == this && OwnerEdit.Properties.CloseOnLostFocus) OwnerEdit.ClosePopup(PopupCloseMode.Normal); };
            KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape) { OwnerEdit?.ClosePopup(PopupCloseMode.Cancel); e.Handled = true; }
                else if (e.KeyCode == Keys.Enter) { ValueChosen = true; OwnerEdit?.ClosePopup(PopupCloseMode.Normal); e.Handled = true; }
            };
        }
        public PopupBaseEdit OwnerEdit { get; }
        /// <summary>The editor's value when the popup was made.</summary>
        public object OldEditValue { get; }
        public virtual void ClosePopup() => OwnerEdit?.ClosePopup(PopupCloseMode.Normal);
        public virtual void CancelPopup() => OwnerEdit?.ClosePopup(PopupCloseMode.Cancel);
        /// <summary>Whether the focus is inside this popup; a popup losing activation while it holds the focus stays open.</summary>
        public virtual bool FormContainsFocus => ContainsFocus;
        public Control EmbeddedControl { get; protected set; }
        /// <summary>True from the moment the editor starts closing this popup.</summary>
        public bool IsPopupFormClosing { get; internal set; }
        /// <summary>True once the user picked a value in the popup; closing otherwise keeps the editor's value.</summary>
        protected bool ValueChosen { get; set; }
        public virtual object ResultValue => QueryResultValue();
        protected virtual object QueryResultValue() => OwnerEdit?.EditValue;
        protected virtual Size PopupFormMinSize => new Size(80, 40);
        protected virtual void ShowingPopupForm() { }
        public virtual void ShowPopupForm() { ShowingPopupForm(); if (OwnerEdit?.FindForm() is Form f) Owner = f; Show(); Activate(); }
        public virtual void HidePopupForm() { Hide(); Controls.Clear(); Dispose(); }
        public virtual void ClosePopupForm(PopupCloseMode mode) => OwnerEdit?.ClosePopup(mode);
        public virtual void CheckClosePopup(Control activeControl, IntPtr hWnd) { if (activeControl != null && activeControl.FindForm() != this && activeControl != OwnerEdit) OwnerEdit?.ClosePopup(PopupCloseMode.Normal); }
        protected virtual void ClearClick() => OwnerEdit.EditValue = null;
        protected virtual void UpdateDisplayFilter(string filter) { }
    }


    /// <summary>A popup holding a plain list; the chosen item is the result.</summary>
    public class PopupListBoxForm : PopupBaseForm
    {
        readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        readonly object[] values;
        public PopupListBoxForm(PopupBaseEdit owner, object[] items, int selected, Func<object, object> value, string[] texts = null) : base(owner)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            values = items.Select(value).ToArray();
            if (texts != null) list.Items.AddRange(texts); else list.Items.AddRange(items.Select(i => (object)(i?.ToString() ?? "")).ToArray());
            if (selected >= 0 && selected < list.Items.Count) list.SelectedIndex = selected;
            list.Click += (s, e) => { ValueChosen = true; owner.ClosePopup(PopupCloseMode.Normal); };
            list.KeyDown += (s, e) => ValueChosen |= e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Enter;
            Controls.Add(list);
            EmbeddedControl = list;
        }
        protected override object QueryResultValue() => ValueChosen && list.SelectedIndex >= 0 ? values[list.SelectedIndex] : OwnerEdit.EditValue;
    }


    public class PopupDateForm : PopupBaseForm
    {
        readonly MonthCalendar calendar = new MonthCalendar { MaxSelectionCount = 1, Dock = DockStyle.Fill };
        public PopupDateForm(DateEdit owner) : base(owner)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            if (owner.EditValue is DateTime d) { var old = owner.EditValue; calendar.SetDate(d); }
            if (owner.Properties.MinValue != DateTime.MinValue) calendar.MinDate = owner.Properties.MinValue;
            if (owner.Properties.MaxValue != DateTime.MinValue && owner.Properties.MaxValue > calendar.MinDate) calendar.MaxDate = owner.Properties.MaxValue;
            calendar.ShowWeekNumbers = owner.Properties.ShowWeekNumbers;
            calendar.DateSelected += (s, e) => { ValueChosen = true; owner.ClosePopup(PopupCloseMode.Normal); };
            Controls.Add(calendar);
            EmbeddedControl = calendar;
        }
        protected override object QueryResultValue()
        {
            if (!ValueChosen) return OwnerEdit.EditValue;
            var old = OwnerEdit.EditValue is DateTime d ? d : DateTime.MinValue;
            return calendar.SelectionStart.Date + old.TimeOfDay;
        }
    }


    public class PopupContainerForm : PopupBaseForm
    {
        Control oldParent;
        public PopupContainerForm(PopupContainerEdit owner) : base(owner)
        {
            var c = owner.Properties.PopupControl;
            if (c == null) return;
            c.OwnerEdit = owner;
            oldParent = c.Parent;
            c.Dock = DockStyle.Fill; c.Visible = true;
            Controls.Add(c);
            EmbeddedControl = c;
        }
        protected override object QueryResultValue() => ((PopupContainerEdit)OwnerEdit).Properties.RaiseQueryResultValue(OwnerEdit, OwnerEdit.EditValue);
        public override void HidePopupForm()
        {
            if (EmbeddedControl != null) { Controls.Remove(EmbeddedControl); EmbeddedControl.Visible = false; if (oldParent != null) oldParent.Controls.Add(EmbeddedControl); }
            base.HidePopupForm();
        }
    }
}
